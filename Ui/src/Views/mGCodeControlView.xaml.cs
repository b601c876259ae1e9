/*
 * Code-behind for a user control whose constructor only builds the element tree declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Ui.Views
{
    public partial class mGCodeControlView : UserControl
    {
        #region Constructor

        public mGCodeControlView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
