using System;
using System.ComponentModel;
using System.Windows;

namespace Wpf.DialogService.Abstract
{
    /// <summary>
    /// A window that the dialog service can show (the members of <see cref="Window"/>).
    /// </summary>
    public interface IModelessDialog
    {
        /// <summary>
        /// Gets or sets the window that owns this one.
        /// </summary>
        Window Owner { get; set; }

        /// <summary>
        /// Gets or sets the view model the window is bound to.
        /// </summary>
        object DataContext { get; set; }

        /// <summary>
        /// Raised when the window has closed.
        /// </summary>
        event EventHandler Closed;

        /// <summary>
        /// Raised when the window is about to close.
        /// </summary>
        event CancelEventHandler Closing;

        /// <summary>
        /// Shows the window and returns at once.
        /// </summary>
        void Show();

        /// <summary>
        /// Closes the window.
        /// </summary>
        void Close();
    }
}
