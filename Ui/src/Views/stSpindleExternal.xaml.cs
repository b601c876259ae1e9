/*
 * Code-behind whose constructor creates the control's elements from its paired XAML markup.
 */
using Ui.Helpers;
using Ui.ViewModels.Settings;
using System.Windows.Controls;

namespace Ui.Views
{
    public partial class stSpindleExternal : UserControl {

        public stSpindleExternal() {
            this.InitializeComponent();
        }
    }
}
