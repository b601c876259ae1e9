using System.Windows.Controls;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for TabSettingsVisualView.xaml
    /// </summary>
    public partial class tabSettingsVisualView : UserControl
    {
        public tabSettingsVisualView()
        {
            // Loads the XAML, which creates the named checkboxes, colour pickers and shortcut
            // grid.
            InitializeComponent();
        }
    }
}
