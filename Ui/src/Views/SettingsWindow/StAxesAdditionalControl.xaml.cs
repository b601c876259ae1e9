
namespace Ui.Views.SettingsWindow
{
    /// <summary>
    /// Interaction logic for StAxesAdditionalControl.xaml
    /// </summary>
    public partial class StAxesAdditionalControl
    {
        /// <summary>
        /// Builds the named jog, homing, motor, step and roller-conveyor controls declared in the
        /// markup.
        /// </summary>
        public StAxesAdditionalControl()
        {
            InitializeComponent();
        }
    }
}
