using System.Windows.Controls;

namespace Ui.Calibration.Views {
    /// <summary>
    /// Interaction logic for ControlStepsPerCalibration.xaml
    /// </summary>
    public partial class ControlStepsPerCalibration : UserControl {
        /// <summary>
        /// DarkeningControlWhenChildWindowOpened is declared last, so it spans and draws above
        /// every other grid row.
        /// </summary>
        public ControlStepsPerCalibration() {
            InitializeComponent();
        }
    }
}
