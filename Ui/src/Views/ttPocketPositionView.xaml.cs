/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent, adding no logic of its own.
 */
namespace Ui.Views
{
    using System.CodeDom.Compiler;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ttPocketPositionView.xaml
    /// </summary>
    public partial class ttPocketPositionView : UserControl
    {
        #region Constructors

        public ttPocketPositionView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
