/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ui.Views
{
    ///   <summary>
    ///   TabSettingsMotorsControl
    ///   </summary>
    public partial class TabSettingsMotorsControl : UserControl {

        public TabSettingsMotorsControl() {
            this.InitializeComponent();
        }
    }
}
