// Stand-in for WPFFolderBrowser's WPFFolderBrowserDialog (the library is not served by any registry
// here): it hands on to the WinForms FolderBrowserDialog. Only the members the client calls are here.
using System.Windows.Forms;

namespace WPFFolderBrowser
{
    /// <summary>
    /// Lets the user choose a folder.
    /// </summary>
    public class WPFFolderBrowserDialog
    {
        /// <summary>
        /// Gets or sets the folder that is selected when the dialog opens.
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// Gets or sets whether hidden folders are listed. The WinForms dialog follows the user's
        /// Explorer setting instead, so this value is only kept.
        /// </summary>
        public bool ShowHiddenItems { get; set; }

        /// <summary>
        /// Gets the full path of the chosen folder.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Shows the dialog, owned by the active window.
        /// </summary>
        /// <returns>true when a folder was chosen, false when the dialog was cancelled</returns>
        public bool? ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = InitialDirectory, ShowNewFolderButton = true })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}
