/*
 * WPF code-behind for a user control; the constructor just loads the XAML markup, which defines
 * everything shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
    /// <summary>
    /// Interaction logic for mWPCuttingButtonsView.xaml
    /// </summary>
    public partial class mWPCuttingButtonsView : UserControl
    {
        #region constructors
        public mWPCuttingButtonsView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
