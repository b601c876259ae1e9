/*
 * WPF code-behind for a user control whose constructor only loads its XAML markup; it adds no
 * behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
    /// <summary>
    /// Interaction logic for mFeedRateView.xaml
    /// </summary>
    public partial class mFeedRateView : UserControl
    {
        #region constructors
        public mFeedRateView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
