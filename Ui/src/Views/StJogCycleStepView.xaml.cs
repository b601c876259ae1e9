using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for StJogCycleStepView.xaml
    /// </summary>
    public partial class StJogCycleStepView : UserControl
    {
        /// <summary>
        /// Nothing is handled here; the step list and the continuous-mode option are edited through
        /// the markup's bindings.
        /// </summary>
        public StJogCycleStepView()
        {
            InitializeComponent();
        }
    }
}
