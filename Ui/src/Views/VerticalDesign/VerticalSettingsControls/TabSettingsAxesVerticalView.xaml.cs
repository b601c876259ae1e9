namespace Ui.Views.VerticalDesign.VerticalSettingsControls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TabSettingsAxesVerticalView.xaml
    /// </summary>
    public partial class TabSettingsAxesVerticalView : UserControl
    {
        /// <inheritdoc cref="UserControl" />
        public TabSettingsAxesVerticalView()
        {
            // Creates the checkbox, plot view and darkening overlay; the overlay is declared last
            // in the grid, so it draws above the chart.
            InitializeComponent();
        }
    }
}
