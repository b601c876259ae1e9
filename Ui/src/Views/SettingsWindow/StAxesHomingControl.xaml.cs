
namespace Ui.Views.SettingsWindow
{
    /// <summary>
    /// Interaction logic for StAxesHomingControl.xaml
    /// </summary>
    public partial class StAxesHomingControl
    {
        /// <summary>
        /// Builds the homing direction checkbox and the four CalculateTextBoxData fields declared
        /// in the markup.
        /// </summary>
        public StAxesHomingControl()
        {
            InitializeComponent();
        }
    }
}
