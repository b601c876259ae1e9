/*
 * Code-behind for a second WPF user control whose constructor likewise only loads its
 * XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
    public partial class mFeedRate4ControlView : UserControl
    {
        public mFeedRate4ControlView()
        {
            InitializeComponent();
        }
    }
}
