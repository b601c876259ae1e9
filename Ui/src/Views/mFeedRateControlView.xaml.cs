using System.Windows;
using System.Windows.Controls;


namespace Ui.Views
{
    /// <summary> Interaction logic for mFeedRateControlView.xaml </summary>
    public partial class mFeedRateControlView
    {
        public mFeedRateControlView()
        {
            // InitializeComponent loads the slider, presets and readouts from the XAML; without it
            // the panel stays empty.
            InitializeComponent();
        }
    }
}
