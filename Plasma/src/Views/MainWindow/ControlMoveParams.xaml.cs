/*
 * Code-behind for a WPF user control whose entire display is declared in its XAML.
 */
#pragma warning disable 1591

namespace Plasma.Views.MainWindow
{
    /// <summary>
    /// ControlMoveParams
    /// </summary>
    public partial class ControlMoveParams : System.Windows.Controls.UserControl {
        
        public ControlMoveParams()
        {
            // Loads that markup; without this call the control would render empty.
            this.InitializeComponent();
        }
    }
}
