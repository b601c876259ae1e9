/*
 * Code-behind for a modeless WPF dialog that changes its native window style once its handle
 * exists, closes its owned windows when it closes, and logs construction and closing. The explicit
 * IModelessDialog members forward events, DataContext and Owner to the Window base, so a dialog
 * service can drive it through the interface.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using Shared.Core;

namespace Ui.Modbus.Views
{
    public partial class ModbusWindow : Wpf.DialogService.Abstract.IDialog, Wpf.DialogService.Abstract.IModelessDialog
    {
        #region Interop

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        #endregion

        public ModbusWindow()
        {
            InitializeComponent();
            SourceInitialized += ModbusWindow_SourceInitialized;
            Closed += ModbusWindow_Closed;
            Logger.LogWindowConstructed(this);
        }

        private void ModbusWindow_SourceInitialized(object sender, EventArgs e)
        {
            // The native handle only exists from SourceInitialized on, which is why this runs here
            // and not in the constructor; it reads the window long at index -16, clears bit
            // 0x20000 and writes the result back.
            var hwnd = new WindowInteropHelper(this).Handle;
            var value = GetWindowLong(hwnd, -16);
            SetWindowLong(hwnd, -16, value & ~0x20000);
        }

        private void ModbusWindow_Closed(object sender, EventArgs e)
        {
            // Owned windows are closed explicitly so they go away together with this dialog.
            foreach (Window window in OwnedWindows)
            {
                window.Close();
            }

            Logger.LogWindowClosed(this);
        }

        #region Implementation of IModelessDialog

        /// <summary>
        /// These accessors attach handlers to the base Window events, so subscribers through the
        /// interface receive the window's own Closing and Closed.
        /// </summary>
        event CancelEventHandler Wpf.DialogService.Abstract.IModelessDialog.Closing
        {
            add { base.Closing += value; }
            remove { base.Closing -= value; }
        }

        event EventHandler Wpf.DialogService.Abstract.IModelessDialog.Closed
        {
            add { base.Closed += value; }
            remove { base.Closed -= value; }
        }

        object Wpf.DialogService.Abstract.IModelessDialog.DataContext
        {
            get { return base.DataContext; }
            set { base.DataContext = value; }
        }

        Window Wpf.DialogService.Abstract.IModelessDialog.Owner
        {
            get { return base.Owner; }
            set { base.Owner = value; }
        }

        #endregion
        }
}
