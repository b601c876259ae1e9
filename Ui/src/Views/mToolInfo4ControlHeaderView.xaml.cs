/*
 * WPF user control code-behind for a header view; its layout lives in XAML and the class only
 * loads it.
 */
namespace Ui.Views {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// mToolInfo4ControlHeaderView
    /// </summary>
    public partial class mToolInfo4ControlHeaderView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        public mToolInfo4ControlHeaderView() {
            // Builds the element tree from XAML; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
