using System.Windows.Controls;

namespace Plugins.Pendant.Views.Devices
{
    /// <summary>
    /// Asks whether a new WHB04B pendant is the gray or the orange one.
    /// </summary>
    public partial class Whb04BNewDeviceSelectionView : UserControl
    {
        public Whb04BNewDeviceSelectionView()
        {
            InitializeComponent();
        }
    }
}
