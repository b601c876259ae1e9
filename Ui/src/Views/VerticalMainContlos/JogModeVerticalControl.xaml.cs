/*
 * Code-behind for a user control whose constructor only loads its layout declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ui.Views.VerticalMainContlos
{
    public partial class JogModeVerticalControl : UserControl
    {
        #region Constructor

        public JogModeVerticalControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
