/*
 * Code-behind for a settings user control that loads its XAML layout and binds it to itself.
 */
using System.Windows.Controls;

namespace Ui.Views.SettingsWindow
{
    /// <summary>
    ///     Interaction logic for PasswordChangeControl.xaml
    /// </summary>
    public partial class PasswordChangeControl : UserControl
    {
        public PasswordChangeControl()
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so it replaces any data context set in the XAML
            // or inherited from the parent.
            DataContext = this;
        }
    }
}
