/*
 * Code-behind for the calibration wizard window, which can be used as either a modal or a modeless
 * dialog through explicit interface members that forward to the standard Window members.
 * Construction and closing are reported to Logger, and closing also closes each window this one
 * owns.
 */
namespace Ui.Calibration.Views {
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows;
    using Shared.Core;
    using Wpf.DialogService.Abstract;

    /// <summary>
    /// CalibrationWizardVerticalWindow
    /// </summary>
    public partial class CalibrationWizardVerticalWindow : Window, IDialog, IModelessDialog {

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int index, int newLong);

        public CalibrationWizardVerticalWindow() {
            InitializeComponent();
            // Subscribed in the constructor so that every close, however it is triggered, runs the
            // owned-window cleanup and the close logging.
            Closed += OnClosed;
            Logger.LogWindowConstructed(this);
        }

        /// <summary>
        /// Forwards to base Window, so callers holding only IDialog can set the result and show the
        /// window modally.
        /// </summary>
        bool? IDialog.DialogResult {
            get { return base.DialogResult; }
            set { base.DialogResult = value; }
        }

        bool? IDialog.ShowDialog() {
            return base.ShowDialog();
        }

        /// <summary>
        /// Forwarding lets a modeless caller watch for the close or cancel it through
        /// CancelEventArgs.
        /// </summary>
        event CancelEventHandler IModelessDialog.Closing {
            add { Closing += value; }
            remove { Closing -= value; }
        }

        event EventHandler IModelessDialog.Closed {
            add { Closed += value; }
            remove { Closed -= value; }
        }

        object IModelessDialog.DataContext {
            get { return DataContext; }
            set { DataContext = value; }
        }

        Window IModelessDialog.Owner {
            get { return Owner; }
            set { Owner = value; }
        }

        void IModelessDialog.Close() {
            Close();
        }

        void IModelessDialog.Show() {
            Show();
        }

        private void OnClosed(object sender, EventArgs e) {
            foreach (Window window in OwnedWindows) {
                window.Close();
            }
            Logger.LogWindowClosed(this);
        }
    }
}
