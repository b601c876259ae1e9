/*
 * Code-behind for a settings grid control that loads its XAML and becomes its own binding source.
 */
using System.Windows.Controls;

namespace Ui.Views.SettingsWindow
{
    /// <summary>
    ///     Interaction logic for StMotorsGridControl.xaml
    /// </summary>
    public partial class StMotorsGridControl : UserControl
    {
        public StMotorsGridControl()
        {
            InitializeComponent();
            // Bindings without an explicit source now resolve against this control's own
            // properties.
            DataContext = this;
        }
    }
}
