namespace Ui.Views.VerticalDesign.VerticalSettingsControls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TabSettingsSpindleVerticalView.xaml
    /// </summary>
    public partial class TabSettingsSpindleVerticalView : UserControl
    {
        /// <inheritdoc cref="UserControl" />
        public TabSettingsSpindleVerticalView()
        {
            // Creates the spindle mode combo box and the darkening overlay; the overlay shares the
            // grid cell and is drawn above the combo box.
            InitializeComponent();
        }
    }
}
