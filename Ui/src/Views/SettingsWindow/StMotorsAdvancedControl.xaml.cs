/*
 * Code-behind for a settings user control whose XAML bindings resolve against the control instance
 * itself.
 */
using System.Windows.Controls;

namespace Ui.Views.SettingsWindow
{
    /// <summary>
    ///     Interaction logic for StMotorsAdvancedControl.xaml
    /// </summary>
    public partial class StMotorsAdvancedControl : UserControl
    {
        public StMotorsAdvancedControl()
        {
            InitializeComponent();
            // A local value here stops the parent window's data context from flowing into this
            // control.
            DataContext = this;
        }
    }
}
