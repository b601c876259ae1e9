/*
 * Code-behind for a WPF user control; construction builds its XAML-declared visual tree, nothing
 * more.
 */
namespace Oxyfuel.Views.MainWindow {
    using System.Windows.Controls;
    
    
    public partial class mRegParamsView : UserControl {
        
        public mRegParamsView() {
            this.InitializeComponent();
        }
    }
}
