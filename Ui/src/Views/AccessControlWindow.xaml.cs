/*
 * A WPF window that dialog-service code can drive through its interfaces: the explicit IDialog
 * members pass the result and modal display through to the base Window, and on close it shuts
 * every window it owns and then logs the close.
 */
namespace Ui.Views
{
    using GalaSoft.MvvmLight.Messaging;
    using System.Windows;
    using System.Windows.Controls;
    using Wpf.DialogService.Abstract;
    using System;
    using Shared.Core;

    /// <summary>
    /// Interaction logic for AccessControlWindow.xaml
    /// </summary>
    public partial class AccessControlWindow : Window
        , IDialog
        , IModelessDialog
    {
        #region C'Tor -----------------------------------------------------------------
        public AccessControlWindow()
        {
            InitializeComponent();

            // The handler is attached once per instance and runs after this window has closed,
            // closing each owned sub-window before logging.
            this.Closed += (a, c) =>
            {
                //Gracefully close all sub windows
                foreach (var window in this.OwnedWindows)
                {
                    ((Window)window).Close(); // close all the sub-windows  
                }

                //Log the close
                Logger.LogWindowClosed(this);
            };
        }
        #endregion
        #region Properties -----------------------------------------------------------------
        /// <summary>
        /// Explicit implementation, so callers holding only IDialog read and set the Window's own
        /// DialogResult; WPF allows setting it only while the window is shown modally.
        /// </summary>
        Nullable<bool> IDialog.DialogResult
        {
            get { return this.DialogResult; }

            set { this.DialogResult = value; }
        }
        #endregion
        #region Interface Methods -----------------------------------------------------------------
        /// <summary>
        /// Opens the window modally
        /// </summary>
        Nullable<bool> IDialog.ShowDialog()
        {
            // Blocks until the window closes, then returns its DialogResult.
            return base.ShowDialog();
        }
        #endregion
    }
}
