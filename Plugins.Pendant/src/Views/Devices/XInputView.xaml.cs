using System.Windows.Controls;

namespace Plugins.Pendant.Views.Devices
{
    /// <summary>
    /// Editor of a gamepad profile: modifier buttons, button shortcuts and stick shortcuts.
    /// </summary>
    public partial class XInputView : UserControl
    {
        public XInputView()
        {
            InitializeComponent();
        }
    }
}
