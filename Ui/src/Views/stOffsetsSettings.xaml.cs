/*
 * Code-behind that builds this control's visual tree from its XAML markup.
 */
using Ui.ViewModels.Settings;
using System.Windows.Controls;

namespace Ui.Views
{
    public partial class stOffsetsSettings : UserControl {

        public stOffsetsSettings() {
            this.InitializeComponent();
        }
    }
}
