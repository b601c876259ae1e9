/*
 * A child window whose culture is set before its markup loads, and whose construction and closing
 * are logged. Once its native handle exists, it clears one bit of the window's long value at index
 * -16 through user32 calls. The IDialog members forward to the WPF Window's own DialogResult and
 * ShowDialog.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Shared.Core;
using Wpf.DialogService.Abstract;

namespace Ui.Views.ChildWindows
{
    /// <summary>
    /// Interaction logic for BgndOperationsControlWindow.xaml
    /// </summary>
    public partial class BgndOperationsControlWindow : IDialog, IModelessDialog
    {
        [SuppressMessage("ReSharper", "UnusedMethodReturnValue.Local")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "ArrangeTypeMemberModifiers")]
        [DllImport("user32.dll")]
        static extern Int32 GetWindowLong(IntPtr hWnd, Int32 nIndex);

        [SuppressMessage("ReSharper", "UnusedMethodReturnValue.Local")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "ArrangeTypeMemberModifiers")]
        [DllImport("user32.dll")]
        static extern Int32 SetWindowLong(IntPtr hWnd, Int32 nIndex, Int32 nData);

        public BgndOperationsControlWindow()
        {
            InitLocalization();
            InitializeComponent();
            Closed += (_, __) => { Logger.LogWindowClosed(this); };
            // The native handle exists only after SourceInitialized, so this change can't run
            // directly in the constructor.
            SourceInitialized += (sender, args) =>
            {
                var hndl = (new WindowInteropHelper(this)).Handle;
                var extented = GetWindowLong(hndl, -16);
                // Reading the current value first means only the 0x00020000 bit is cleared and
                // every other bit is written back unchanged.
                SetWindowLong(hndl, -16, extented & ~0x00020000);
            };
            Logger.LogWindowConstructed(this);
        }

        /// <summary>
        /// Gives the window the UI culture before its markup loads.
        /// </summary>
        private void InitLocalization()
        {
            ViewLocalization.PrepareView(this);
        }

        #region IDialog Members

        /// <summary>
        /// This explicit implementation passes reads and writes straight to Window.DialogResult.
        /// </summary>
        bool? IDialog.DialogResult
        {
            get { return DialogResult; }
            set { DialogResult = value; }
        }

        bool? IDialog.ShowDialog()
        {
            return ShowDialog();
        }

        #endregion
    }
}
