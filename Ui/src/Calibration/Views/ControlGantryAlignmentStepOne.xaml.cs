/*
 * WPF user control whose code-behind only loads the content declared in its XAML.
 */
using System.Windows.Controls;

namespace Ui.Calibration.Views {
    /// <summary>
    /// Interaction logic for ControlGantryAlignmentStepOne.xaml
    /// </summary>
    public partial class ControlGantryAlignmentStepOne : UserControl {
        public ControlGantryAlignmentStepOne() {
            // Builds the XAML-declared elements; without this call the control shows no content.
            InitializeComponent();
        }
    }
}
