/*
 * A window implementing the dialog service's dialog interfaces that reports its construction to
 * the shared logger.
 */
using System.Windows;
using Shared.Core;
using Wpf.DialogService.Abstract;

namespace Ui.Views
{
    public partial class MacroDialogWindow : Window, IDialog, IModelessDialog
    {
        public MacroDialogWindow() {
            InitializeComponent();
            // Runs after InitializeComponent, so the window's XAML content already exists when it
            // is logged.
            Logger.LogWindowConstructed(this);
        }
    }
}
