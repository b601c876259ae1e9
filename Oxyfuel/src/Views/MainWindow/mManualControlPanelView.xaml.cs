/*
 * Code-behind of a WPF user control whose constructor just loads its XAML-defined layout.
 */
namespace Oxyfuel.Views.MainWindow
{
    using System.Windows.Controls;

    public partial class mManualControlPanelView : UserControl
    {
        public mManualControlPanelView()
        {
            this.InitializeComponent();
        }
    }
}
