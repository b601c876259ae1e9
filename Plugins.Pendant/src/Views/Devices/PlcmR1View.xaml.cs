using System.Windows.Controls;

namespace Plugins.Pendant.Views.Devices
{
    /// <summary>
    /// Editor of a PLCM-R1 profile: the function keys and the FRO knob.
    /// </summary>
    public partial class PlcmR1View : UserControl
    {
        public PlcmR1View()
        {
            InitializeComponent();
        }
    }
}
