/*
 * Code-behind of a WPF user control; InitializeComponent builds its visual content from XAML.
 */
namespace Oxyfuel.Views.MainWindow
{
    using System.Windows.Controls;

    public partial class mPreheatView : UserControl
    {
        public mPreheatView()
        {
            this.InitializeComponent();
        }
    }
}
