using System.Windows.Controls;

namespace Ui.Modbus.Views
{
    /// <summary>
    ///     Interaction logic for VerticalMasterControl.xaml
    /// </summary>
    public partial class VerticalMasterControl : UserControl
    {
        /// <summary>
        /// Same named elements as MasterControlView, but the buttons are stacked in a left column
        /// beside the list.
        /// </summary>
        public VerticalMasterControl()
        {
            InitializeComponent();
        }
    }
}
