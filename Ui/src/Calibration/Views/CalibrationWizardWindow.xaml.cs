/*
 * A WPF window that exposes itself through IDialog and IModelessDialog, with each explicit
 * interface member forwarding to the matching Window member. This lets dialog-service code show
 * it, close it and wire its events without using Window directly. Construction, closing and
 * finalization are each logged, and closing also closes the windows this one owns.
 */
namespace Ui.Calibration.Views
{
    using System;
    using System.Windows;
    using Shared.Core;
    using Wpf.DialogService.Abstract;
    using System.Runtime.InteropServices;

    public partial class CalibrationWizardWindow : Window, IDialog, IModelessDialog
    {
        public CalibrationWizardWindow()
        {
            InitializeComponent();
            // Subscribing here means OnClosed runs however the window closes, whether through
            // IModelessDialog.Close or by the user.
            Closed += OnClosed;
            Logger.LogWindowConstructed(this);
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the instance, so its log entry pairs with the
        /// construction entry.
        /// </summary>
        ~CalibrationWizardWindow()
        {
            Logger.LogWindowDestructed(this);
        }

        /// <summary>
        /// Forwards to Window.DialogResult, which WPF only allows to be set while the window is
        /// shown through ShowDialog.
        /// </summary>
        Boolean? IDialog.DialogResult
        {
            get
            {
                return DialogResult;
            }
            set
            {
                DialogResult = value;
            }
        }

        Boolean? IDialog.ShowDialog()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Handlers are attached directly to the window's own events rather than kept in a separate
        /// list.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IModelessDialog.Closing
        {
            add
            {
                Closing += value;
            }
            remove
            {
                Closing -= value;
            }
        }

        event EventHandler IModelessDialog.Closed
        {
            add
            {
                Closed += value;
            }
            remove
            {
                Closed -= value;
            }
        }

        Object IModelessDialog.DataContext
        {
            get
            {
                return DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        Window IModelessDialog.Owner
        {
            get
            {
                return Owner;
            }
            set
            {
                Owner = value;
            }
        }

        void IModelessDialog.Close()
        {
            Close();
        }

        void IModelessDialog.Show()
        {
            Show();
        }

        /// <summary>
        /// Owned windows are closed first so they do not stay open after the wizard closes.
        /// </summary>
        private void OnClosed(Object sender, EventArgs e)
        {
            foreach (Window childWindow in OwnedWindows)
            {
                childWindow.Close();
            }

            Logger.LogWindowClosed(this);
        }

        #region "DLL"

        /// <summary>
        /// Win32 entry points that read and write a window's long value by index.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern Int32 GetWindowLong(IntPtr targetWindowHandle, Int32 targetWindowLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern Int32 SetWindowLong(IntPtr targetWindowHandle, Int32 targetWindowLong, Int32 newLongValue);

        #endregion
    }
}
