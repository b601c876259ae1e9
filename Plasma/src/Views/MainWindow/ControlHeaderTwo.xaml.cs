/*
 * Code-behind for another XAML-defined WPF user control that adds no logic.
 */
#pragma warning disable 1591

namespace Plasma.Views.MainWindow
{
    /// <summary>
    /// ControlHeaderTwo
    /// </summary>
    public partial class ControlHeaderTwo : System.Windows.Controls.UserControl {
        
        public ControlHeaderTwo()
        {
            // Must run first so that elements named in the markup exist.
            this.InitializeComponent();
        }
    }
}
