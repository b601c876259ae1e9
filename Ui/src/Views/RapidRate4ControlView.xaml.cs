/*
 * WPF user control code-behind; the constructor only builds the visual tree declared in XAML.
 */
namespace Ui.Views {
    using System.Windows.Controls;
    

    /// <summary>
    /// mRapidRate4ControlView.xaml 的互動邏輯
    /// </summary>
    public partial class mRapidRate4ControlView : UserControl {
        public mRapidRate4ControlView() {
            InitializeComponent();
        }
    }
}
