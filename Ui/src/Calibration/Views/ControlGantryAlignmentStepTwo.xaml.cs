/*
 * WPF user control whose code-behind only loads the content declared in its XAML.
 */
using System.Windows.Controls;

namespace Ui.Calibration.Views {
    /// <summary>
    /// Interaction logic for ControlGantryAlignmentStepTwo.xaml
    /// </summary>
    public partial class ControlGantryAlignmentStepTwo : UserControl {
        public ControlGantryAlignmentStepTwo() {
            // Builds the XAML-declared elements; without this call the control shows no content.
            InitializeComponent();
        }
    }
}
