namespace Ui.Views.ProbingTab
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SquareStockControl.xaml
    /// </summary>
    public partial class SquareStockControl : UserControl
    {
        /// <summary>
        /// Constructor for the SquareStockControl class.
        /// </summary>
        public SquareStockControl()
        {
            // Loads the XAML layout; TbLengthworkwidth, ChbUseRotateCs and the canvas image are
            // unset before this call, so nothing may touch them earlier.
            InitializeComponent();
        }
    }
}
