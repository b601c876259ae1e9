/*
 * WPF user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
namespace Oxyfuel.Views.MainWindow {
    using System.Windows.Controls;
    
    
    public partial class DiagnosticTabView : UserControl {
        
        public DiagnosticTabView() {
            this.InitializeComponent();
        }
    }
}
