/*
 * Wraps a WPF window in the IDialog and IModelessDialog interfaces, so code holding only those
 * interfaces can show it modally or modelessly, set its owner and data context, and follow its
 * closing events. Each interface member is implemented explicitly and forwards to the matching
 * Window member. When the window closes, it closes every window it owns and then logs the closing.
 */
using System.ComponentModel;
using System.Windows;
using Shared.Core;
using Wpf.DialogService.Abstract;

namespace Ui.Views.VerticalDesign.VerticalChildWindows
{
    /// <summary>
    /// AccessControlVerticalWindow
    /// </summary>
    public partial class AccessControlVerticalWindow : IDialog, IModelessDialog
    {
        /// <summary>
        /// AccessControlVerticalWindow
        /// </summary>
        public AccessControlVerticalWindow()
        {
            InitializeComponent();
            // Subscribed in the constructor so the cleanup in Window_Closed runs for every
            // instance, whichever interface showed it.
            Closed += Window_Closed;
        }

        bool? IDialog.DialogResult
        {
            // Explicit implementation lets the interface reach the inherited Window property
            // without hiding it.
            get { return base.DialogResult; }
            set { base.DialogResult = value; }
        }

        bool? IDialog.ShowDialog()
        {
            // Blocks until the window closes and returns its DialogResult.
            return base.ShowDialog();
        }

        event CancelEventHandler IModelessDialog.Closing
        {
            // Handlers added through the interface go to the Window event, so they can cancel the
            // close through CancelEventArgs.Cancel.
            add { Closing += value; }
            remove { Closing -= value; }
        }

        event System.EventHandler IModelessDialog.Closed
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

        /// <summary>
        /// <see cref="Window_Closed"/>
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="System.EventArgs"/></param>
        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Closes each owned window so none stays open after this one.
            foreach (Window dialog in OwnedWindows)
            {
                dialog.Close();
            }

            Logger.LogWindowClosed(this);
        }
    }
}
