/*
 * A modeless WPF window that closes itself when Escape is pressed and logs its construction and
 * closing through the shared logger.
 */
namespace Ui.Modbus.Views
{
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Wpf.DialogService.Abstract;
    using Shared.Core;

    /// <summary>
    /// Interaction logic for EditNameWindow.xaml
    /// </summary>
    public partial class EditNameWindow : Window, IModelessDialog
    {
        public EditNameWindow()
        {
            this.InitializeComponent();
            // PreviewKeyDown is a tunnelling event, so Escape reaches this window before any
            // focused child control sees it.
            this.PreviewKeyDown += this.KeyPressedEvent;
            this.Closed += this.WindowClosedEvent;
            Logger.LogWindowConstructed(this);
        }

        private void KeyPressedEvent(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Detaching first means later key presses during closing are not handled here.
                this.PreviewKeyDown -= this.KeyPressedEvent;
                e.Handled = true;
                this.Close();
            }
        }

        private void WindowClosedEvent(object sender, EventArgs e)
        {
            Logger.LogWindowClosed(this);
        }
    }
}
