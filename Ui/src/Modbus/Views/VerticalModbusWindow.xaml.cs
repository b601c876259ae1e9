/*
 * A WPF window that hides its maximize button by clearing a Win32 style bit once its native handle
 * exists. When it closes, it closes every window it owns, and it logs its construction, closing
 * and finalization. The IDialog and IModelessDialog members are implemented explicitly and pass
 * straight through to the matching Window members.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

using Shared.Core;
using Wpf.DialogService.Abstract;


namespace Ui.Modbus.Views
{
    public partial class VerticalModbusWindow : Window, IDialog, IModelessDialog
    {
        /// <summary>
        /// Index of the window's style value for GetWindowLong and SetWindowLong.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x10000;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        public VerticalModbusWindow()
        {
            InitializeComponent();

            // SourceInitialized is the first point at which the native handle exists, so the style
            // change cannot happen earlier.
            SourceInitialized += (s, e) =>
            {
                IntPtr hwnd = new WindowInteropHelper(this).Handle;
                var value = GetWindowLong(hwnd, GWL_STYLE);

                // Clears only the maximize bit and keeps all other style bits; the returned
                // previous style is discarded.
                _ = SetWindowLong(hwnd, GWL_STYLE, (value & ~WS_MAXIMIZEBOX));
            };

            Closed += (s, e) =>
            {
                // Owned windows would otherwise stay open after this window closes.
                foreach(var ownedWindow in OwnedWindows)
                {
                    ((Window)ownedWindow).Close();
                }

                Logger.LogWindowClosed(this);
            };

            Logger.LogWindowConstructed(this);
        }

        /// <summary>
        /// Runs on the finalizer thread when the window is garbage collected, not when it closes.
        /// </summary>
        ~VerticalModbusWindow()
        {
            Logger.LogWindowDestructed(this);
        }

        bool? IDialog.DialogResult
        {
            get { return base.DialogResult; }
            set { base.DialogResult = value; }
        }

        bool? IDialog.ShowDialog()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Handlers added through the interface go onto the window's own event, so they fire on
        /// normal window closing.
        /// </summary>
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
        
    }
}
