/*
 * Code-behind for the probing tab view; it only loads its XAML.
 */
namespace Ui.Views
{
    public partial class ProbingTabControl
    {
        public ProbingTabControl()
        {
            InitializeComponent();
        }
    }
}
