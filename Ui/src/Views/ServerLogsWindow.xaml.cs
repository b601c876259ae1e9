/*
 * Closes this logs window on Escape pressed in it or in the main window, keeps the newest log
 * entry in view when the logs change while visible, and resizes it from drag thumbs. The
 * constructor attaches the key handler to both windows and OnClosed detaches it from both, so the
 * main window stops calling Close afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wpf.DialogService.Models;

namespace Ui.Views
{
    /// <summary>
    /// Interaction logic for ServerLogsWindow.xaml
    /// </summary>
    public partial class ServerLogsWindow : FollowedWindow
    {
        /// <summary>
        /// Lower bound for both width and height in the thumb handlers; a drag applies only if the
        /// new size stays above it.
        /// </summary>
        private double WidthMaximum;

        public ServerLogsWindow()
        {
            InitializeComponent();
            // Escape closes the logs from either window; OnClosed removes both handlers.
            PreviewKeyDown += WindowKeyDown;
            Application.Current.MainWindow.PreviewKeyDown += WindowKeyDown;
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            PreviewKeyDown -= WindowKeyDown;
            Application.Current.MainWindow.PreviewKeyDown -= WindowKeyDown;
            base.OnClosed(e);
        }

        private void LogsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Changes arriving while hidden are ignored.
            if (IsVisible)
            {
                if (LogList.Items.Count > 0)
                {
                    // The last item is the newest entry, so with 5 items the list scrolls to index
                    // 4.
                    var _lastItem = LogList.Items[LogList.Items.Count - 1];
                    LogList.ScrollIntoView(_lastItem);
                }
            }
        }

        private void ThumbTopLeft_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if ((Width + e.HorizontalChange) > WidthMaximum)
            {
                Width = Width + e.HorizontalChange;
            }

            if ((Height + e.VerticalChange) > WidthMaximum)
            {
                Height = Height + e.VerticalChange;
            }
        }

        /// <summary>
        /// Only height changes here; horizontal movement is ignored.
        /// </summary>
        private void ThumbTopRight_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if ((Height + e.VerticalChange) > WidthMaximum)
            {
                Height = Height + e.VerticalChange;
            }
        }

        /// <summary>
        /// Only width changes here.
        /// </summary>
        private void ThumbTop_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if ((Width + e.HorizontalChange) > WidthMaximum)
            {
                Width = Width + e.HorizontalChange;
            }
        }
    }
}
