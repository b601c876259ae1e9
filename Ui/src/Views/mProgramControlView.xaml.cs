namespace Ui.Views {
    using System.Windows.Controls;
    

    /// <summary>
    ///     mProgramControlView.xaml 的互動邏輯
    /// </summary>
    public partial class mProgramControlView : UserControl {
        public mProgramControlView() {
            // InitializeComponent loads the markup: the start, stop, hold/run and enable buttons.
            InitializeComponent();
        }
    }
}
