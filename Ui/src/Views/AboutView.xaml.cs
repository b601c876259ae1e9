using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Common.ExtensionMethods;
using Wpf.DialogService.Abstract;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView : Window, IDialog, IModelessDialog
    {
        #region Fields

        private BitmapImage randomImage;

        #endregion Fields

        #region Constructors
        /// <summary>
        /// Standard constructor
        /// </summary>
        public AboutView()
        {
            // Initialize
            InitializeComponent();

            // Attach event handler to window for keystroke evaluations
            PreviewKeyDown += HandleKeyDown;
            // Closed is logged so every constructed window has a matching close entry.
            Closed += HandleClosed;

            // Choose between random image and the standard image if the folder does not exist
            if (!UpdateImageList())
                AboutImage.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/AboutCutout.jpg", 
                    UriKind.Absolute));
            else
            {
                // Don't show develop website when a custom image is shown
                LinkToDeveloperSite.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Logged last, after the image and link visibility are settled.
            Shared.Core.Logger.LogWindowConstructed(this);
        }
        #endregion Constructors

        #region Internal Methods

        /// <summary>
        /// Shows the first image found in the "Dialog" folder, if there is any
        /// </summary>
        private Boolean UpdateImageList()
        {
            bool result;
            // Any failure while reading the folder or loading the file ends here and makes the
            // constructor fall back to the built-in picture.
            try
            {
                // Calculate path to the image folder.
                string assemblyPath =
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Dialog");

                // List all images in image folder
                if (Directory.Exists(assemblyPath))
                {
                    // Only files matching *.jpg are considered; other image types in the folder
                    // are ignored.
                    string[] images = Directory.GetFiles(assemblyPath, "*.jpg");
                    if (images.IsEmpty())
                        result = false;
                    else
                    {
                        // Which file counts as first depends on the order Directory.GetFiles
                        // returns, so with several pictures the one shown is not chosen by name.
                        randomImage = new BitmapImage(new Uri(images[0], UriKind.Absolute));
                        AboutImage.Source = randomImage;
                        result = true;
                    }
                }
                else
                    result = false;
            }
            catch (Exception exp)
            {
                Console.WriteLine(string.Format("List of images: Message: {0} {1}",
                    exp.Message, exp.InnerException == null ? null : exp.InnerException.Message));
                // Returning false makes the caller show the default picture and keep the developer
                // link visible.
                result = false;
            }
            return result;
        }
        #endregion Internal Methods

        #region EventHandlers

        /// <summary>
        /// Handles a key being pressed down. 
        /// </summary>
        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // The handler is detached before closing so further Escape presses during shutdown
                // don't call Close again.
                PreviewKeyDown -= HandleKeyDown;
                // Marking the key handled keeps Escape from reaching controls inside the window.
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Handles the window being closed.
        /// </summary>
        private void HandleClosed(object sender, EventArgs e)
        {
            Shared.Core.Logger.LogWindowClosed(this);
        }
        #endregion EventHandlers

        #region Dialog

        /// <summary>
        /// The explicit interface members below forward to the Window's own members, so the dialog
        /// service can drive this window through IDialog and IModelessDialog.
        /// </summary>
        bool? IDialog.DialogResult
        {
            get { return base.DialogResult; }
            set { base.DialogResult = value; }
        }

        bool? IDialog.ShowDialog()
        {
            return base.ShowDialog();
        }

        event CancelEventHandler IModelessDialog.Closing
        {
            add { Closing += value; }
            remove { Closing -= value; }
        }

        event EventHandler IModelessDialog.Closed
        {
            add { Closed += value; }
            remove { Closed -= value; }
        }

        object IModelessDialog.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        Window IModelessDialog.Owner
        {
            get { return Owner; }
            set { Owner = value; }
        }

        void IModelessDialog.Close()
        {
            Close();
        }

        void IModelessDialog.Show()
        {
            Show();
        }
        #endregion Dialog

    }
}
