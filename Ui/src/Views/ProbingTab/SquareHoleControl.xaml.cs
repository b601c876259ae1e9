namespace Ui.Views.ProbingTab
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SquareHoleControl.xaml
    /// </summary>
    public partial class SquareHoleControl : UserControl
    {
        /// <summary>
        /// Constructor for the SquareHoleControl class.
        /// </summary>
        public SquareHoleControl()
        {
            // Builds the named elements from the XAML, so CanvasForm, ImgHoleProbing and
            // ChbUseRotateCs stay null until this call returns.
            InitializeComponent();
        }
    }
}
