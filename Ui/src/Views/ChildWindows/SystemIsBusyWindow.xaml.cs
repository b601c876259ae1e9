/*
 * Shows a busy-notice window whose title and message come from resource keys, so the text follows
 * resource changes; the constructor needs a message key and stamps the window with the given Guid.
 */
using System;
using System.Windows.Controls;
using Common.Views;

namespace Ui.Views.ChildWindows
{
    public partial class SystemIsBusyWindow
    {
        public readonly Guid Id;

        #region Constructor

        /// <exception cref="ArgumentNullException"></exception>
        public SystemIsBusyWindow(Guid tag, string captionResourceKey, string messageResKey)
        {
            // The caption key may be null, but the message key may not.
            if (string.IsNullOrEmpty(messageResKey)) throw new ArgumentNullException("messageResKey");

            // Builds the XAML content before the resource references below are attached.
            InitializeComponent();
            Id = tag;
            Tag = tag;
            // A null caption key is passed on as an empty key.
            SetResourceReference(TitleProperty, captionResourceKey ?? string.Empty);
            Label.SetResourceReference(TextBlock.TextProperty, messageResKey);
        }

        #endregion
    }
}
