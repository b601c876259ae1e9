/*
 * Code-behind for a WPF user control whose content is defined in XAML.
 */
#pragma warning disable 1591

namespace Plasma.Views.MainWindow
{
    /// <summary>
    /// ControlHeaderOne
    /// </summary>
    public partial class ControlHeaderOne : System.Windows.Controls.UserControl {
        
        public ControlHeaderOne()
        {
            // Builds the control's visual tree from its markup.
            this.InitializeComponent();
        }
    }
}
