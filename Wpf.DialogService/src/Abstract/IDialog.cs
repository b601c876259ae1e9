namespace Wpf.DialogService.Abstract
{
    /// <summary>
    /// A window that the dialog service can show modally (the members of <see cref="System.Windows.Window"/>).
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// Gets or sets the result of the dialog; setting it closes a modal window.
        /// </summary>
        bool? DialogResult { get; set; }

        /// <summary>
        /// Shows the window modally and returns when it is closed.
        /// </summary>
        /// <returns>The result the window was closed with.</returns>
        bool? ShowDialog();
    }
}
