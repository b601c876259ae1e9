using System.Windows.Controls;

namespace Ui.Modbus.Views
{
    /// <summary>
    ///     Interaction logic for RegisterControlView.xaml
    /// </summary>
    public partial class RegisterControlView : UserControl
    {
        /// <summary>
        /// The nine register columns are templates without content, so cells show nothing until
        /// their templates are set.
        /// </summary>
        public RegisterControlView()
        {
            InitializeComponent();
        }
    }
}
