/*
 * WPF user control whose content is defined entirely in its XAML markup; the class adds no logic
 * of its own.
 */
namespace Ui.Views {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// mSpindle4ControlView
    /// </summary>
    public partial class mSpindle4ControlView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        public mSpindle4ControlView() {
            // Loads the XAML and connects named elements; anything touching them must come after
            // this call.
            InitializeComponent();
        }
    }
}
