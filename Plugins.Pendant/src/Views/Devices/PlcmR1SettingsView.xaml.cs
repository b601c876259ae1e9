using System.Windows.Controls;

namespace Plugins.Pendant.Views.Devices
{
    /// <summary>
    /// Network settings of a PLCM-R1 pendant.
    /// </summary>
    public partial class PlcmR1SettingsView : UserControl
    {
        public PlcmR1SettingsView()
        {
            InitializeComponent();
        }
    }
}
