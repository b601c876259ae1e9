/*
 * A user control whose constructor writes a debug line naming its runtime type before loading its
 * XAML.
 */
namespace Ui.Calibration.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ControlGantryAlignment.xaml
    /// </summary>
    public partial class ControlGantryAlignment : UserControl
    {
        public ControlGantryAlignment()
        {
            System.Diagnostics.Debug.WriteLine("*** Create new instance {0} ***", this.GetType().Name);

            InitializeComponent();
        }
    }
}
