namespace Wpf.DialogService.EventArgs
{
    /// <summary>
    /// Data of <see cref="Abstract.IDialogRequestClose.CloseRequested"/>: the result the view model
    /// closes its window with.
    /// </summary>
    public class DialogCloseRequestedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DialogCloseRequestedEventArgs"/> class.
        /// </summary>
        /// <param name="dialogResult">The result of the dialog.</param>
        public DialogCloseRequestedEventArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        /// <summary>
        /// Gets the result of the dialog; a modal window is closed with it as its DialogResult.
        /// </summary>
        public bool? DialogResult { get; }
    }
}
