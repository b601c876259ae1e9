using System.Windows.Controls;

namespace Ui.Modbus.Views
{
    /// <summary>
    ///     Interaction logic for MasterControlView.xaml
    /// </summary>
    public partial class MasterControlView : UserControl
    {
        /// <summary>
        /// Button clicks have no handlers here, so any behaviour must be attached through bindings
        /// or the DataContext.
        /// </summary>
        public MasterControlView()
        {
            InitializeComponent();
        }
    }
}
