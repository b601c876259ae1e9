using System.Windows;
using Wpf.DialogService.Abstract;
using Shared.Core;

namespace Ui.Views.ChildWindows.AccessControl
{
    /// <summary>
    /// Asks for the access password; the dialog service pairs it with AccessPasswordRequestViewModel.
    /// </summary>
    public partial class AccessPasswordRequestWindow : Window, IDialog, IModelessDialog
    {
        public AccessPasswordRequestWindow()
        {
            InitializeComponent();
            Closed += (a, c) => Logger.LogWindowClosed(this);
        }
    }
}
