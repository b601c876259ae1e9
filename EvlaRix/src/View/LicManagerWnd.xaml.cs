/*
 * Hosts the license manager window and hides its minimize button once the native handle exists. It
 * exposes itself to a dialog service through explicit IDialog and IModelessDialog members, each
 * forwarding to the matching Window member. Callers holding only the interfaces can show, close,
 * own and bind the window and follow its closing events.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Wpf.DialogService.Abstract;
using Common.Resources;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace EvlaRix.View
{
    /// <summary>
    /// Interaction logic for LicManagerWnd.xaml
    /// </summary>
    public partial class LicManagerWnd : Window, IDialog, IModelessDialog
    {
        /// <summary>
        /// Win32 values: the window-style index for GetWindowLong/SetWindowLong and the style bit
        /// that shows the minimize box.
        /// </summary>
        const int GWL_STYLE = -16;
        const int WS_MINIMIZEBOX = 0x00020000;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        public LicManagerWnd()
        {
            InitializeComponent();

            // The handle is only available from SourceInitialized on, so the style change waits
            // for this event instead of running in the constructor.
            this.SourceInitialized += (s, e) =>
            {
                IntPtr hwnd = new WindowInteropHelper(this).Handle;
                var currentStyle = GetWindowLong(hwnd, GWL_STYLE);
                // Masking out WS_MINIMIZEBOX alone keeps every other style bit from currentStyle
                // as it was.
                SetWindowLong(hwnd, GWL_STYLE, currentStyle & ~WS_MINIMIZEBOX);
            };
        }

        #region IDialog & IModelessDialog

        /// <summary>
        /// WPF throws if DialogResult is set on a window that was not opened through ShowDialog, so
        /// modeless callers should not set it.
        /// </summary>
        bool? IDialog.DialogResult
        {
            get
            {
                return base.DialogResult;
            }
            set
            {
                base.DialogResult = value;
            }
        }

        /// <summary>
        /// Blocks until the window closes and returns its DialogResult.
        /// </summary>
        bool? IDialog.ShowDialog()
        {
            return base.ShowDialog();
        }

        /// <summary>
        /// Handlers added here attach straight to the Window's own event, so removing one needs the
        /// same delegate that was added.
        /// </summary>
        event CancelEventHandler IModelessDialog.Closing
        {
            add
            {
                base.Closing += value;
            }

            remove
            {
                base.Closing -= value;
            }
        }
        event EventHandler IModelessDialog.Closed
        {
            add
            {
                base.Closed += value;
            }

            remove
            {
                base.Closed -= value;
            }
        }

        /// <summary>
        /// Forwards to the Window's DataContext, which its bindings use.
        /// </summary>
        object IModelessDialog.DataContext
        {
            get
            {
                return this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }

        Window IModelessDialog.Owner
        {
            get
            {
                return base.Owner;
            }

            set
            {
                base.Owner = value;
            }
        }

        void IModelessDialog.Close()
        {
            base.Close();
        }

        void IModelessDialog.Show()
        {
            base.Show();
        }

        #endregion
    }
}
