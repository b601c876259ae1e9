/*
 * Settings dialog window that removes its minimize button once the native handle exists, and
 * closes by copying the settings view model's DialogResult onto its own DialogResult. It watches
 * the view model set as the bottom buttons' DataContext, and subscribes again whenever that
 * DataContext changes. Three small user controls follow that only load their XAML.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using WPFFolderBrowser;
using GalaSoft.MvvmLight.Messaging;
using Ui.ViewModels;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : Window
    {
        private const int GWL_STYLE = -16;
        private const int WS_MINIMIZEBOX = 0x20000;

        /// <summary>
        /// Whether the "more" link of the settings is unfolded; a new window starts folded.
        /// </summary>
        public bool IsMoreLinkOpen { get; set; }

        public SettingsView()
        {
            // SourceInitialized is the first point where the native window handle exists, so the
            // style change has to wait until then.
            SourceInitialized += (sender, args) =>
            {
                var helper = new WindowInteropHelper(this);
                var style = GetWindowLong(helper.Handle, GWL_STYLE);
                // Masking with the complement clears only the WS_MINIMIZEBOX bit and keeps every
                // other style bit as read.
                SetWindowLong(helper.Handle, GWL_STYLE, style & ~WS_MINIMIZEBOX);
            };
            InitializeComponent();
            // OK and Cancel set the settings view model's DialogResult (the buttons' DataContext);
            // the window closes with it.
            WatchDialogResult(GridBottomButtons.DataContext);
            // A view model assigned after construction is watched too.
            GridBottomButtons.DataContextChanged += (sender, args) => WatchDialogResult(args.NewValue);
        }

        private void WatchDialogResult(object settings)
        {
            // Null or any other DataContext type is ignored.
            if (settings is SettingsViewModel settingsViewModel)
            {
                settingsViewModel.PropertyChanged += (sender, args) =>
                {
                    // Changes made before the window has loaded are not forwarded.
                    if (args.PropertyName == nameof(SettingsViewModel.DialogResult) && IsLoaded)
                    {
                        DialogResult = settingsViewModel.DialogResult;
                    }
                };
            }
        }

        /// <summary>
        /// These user32 calls read and write the window's style value by index.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }


    public partial class stClientIsReadonly : UserControl
    {
        public stClientIsReadonly()
        {
            InitializeComponent();
        }
    }

    public partial class stDeviceChangeForbidden : UserControl
    {
        public stDeviceChangeForbidden()
        {
            InitializeComponent();
        }
    }

    public partial class stDeviceLicenseInfo : UserControl
    {
        public stDeviceLicenseInfo()
        {
            InitializeComponent();
        }
    }


}
