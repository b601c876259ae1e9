/*
 * Code-behind for a WPF user control; its constructor only loads the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
    public partial class mFeedRate4ControlHeaderView : UserControl
    {
        public mFeedRate4ControlHeaderView()
        {
            InitializeComponent();
        }
    }
}
