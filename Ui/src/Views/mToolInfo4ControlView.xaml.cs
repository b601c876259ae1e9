/*
 * WPF user control whose visual tree and bindings come solely from its XAML markup; no extra
 * behavior.
 */
namespace Ui.Views {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// mToolInfo4ControlView
    /// </summary>
    public partial class mToolInfo4ControlView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        public mToolInfo4ControlView() {
            // Loads the markup through the IComponentConnector wiring; later constructor code must
            // follow it.
            InitializeComponent();
        }
    }
}
