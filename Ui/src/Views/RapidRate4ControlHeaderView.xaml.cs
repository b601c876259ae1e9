/*
 * Code-behind for a WPF user control whose only setup is loading its XAML markup.
 */
namespace Ui.Views {
    using System.Windows.Controls;

    /// <summary>
    ///     mRapidRate4ControlHeaderView.xaml 的互動邏輯
    /// </summary>
    public partial class mRapidRate4ControlHeaderView : UserControl {
        public mRapidRate4ControlHeaderView() {
            InitializeComponent();
        }
    }
}
