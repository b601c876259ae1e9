namespace Ui.Views.VerticalDesign.VerticalSettingsControls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TabSettingsPinoutsVerticalView.xaml
    /// </summary>
    public partial class TabSettingsPinoutsVerticalView : UserControl
    {
        /// <inheritdoc cref="UserControl" />
        public TabSettingsPinoutsVerticalView()
        {
            // Builds the two pinout grids and their named columns from the XAML; code that reaches
            // those columns by name must run after this call.
            InitializeComponent();
        }
    }
}
