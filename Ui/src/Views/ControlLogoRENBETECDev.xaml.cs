using System.Windows.Controls;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for ControlLogoRENBETECDev.xaml
    /// </summary>
    public partial class ControlLogoRENBETECDev : UserControl
    {
        /// <summary>
        /// Shows the development-build logo image, scaled by the enclosing Viewbox to fit.
        /// </summary>
        public ControlLogoRENBETECDev()
        {
            InitializeComponent();
        }
    }

}
