using System;
using Wpf.DialogService.EventArgs;

namespace Wpf.DialogService.Abstract
{
    /// <summary>
    /// A view model that asks the dialog service to close the window it is shown in.
    /// </summary>
    public interface IDialogRequestClose
    {
        /// <summary>
        /// Raised when the view model's window should close.
        /// </summary>
        event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;
    }
}
