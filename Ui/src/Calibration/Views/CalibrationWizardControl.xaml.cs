/*
 * Code-behind for the calibration wizard user control; its constructor only loads the XAML-defined
 * content.
 */
namespace Ui.Calibration.Views {
    using System.Windows.Controls;

    /// <summary>
    /// CalibrationWizardControl
    /// </summary>
    public partial class CalibrationWizardControl : UserControl {

        public CalibrationWizardControl() {
            InitializeComponent();
        }
    }
}
