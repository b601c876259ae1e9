/*
 * Code-behind for a window that, once closed, closes each window it owns and then logs its own
 * closing.
 */
using System.Windows;
using Wpf.DialogService.Abstract;
using Shared.Core;

namespace Ui.Views.ChildWindows
{
	public partial class PasswordWindow : Window, IDialog, IModelessDialog
	{
		public PasswordWindow()
		{
			InitializeComponent();
            Closed += (a, c) =>
            {
                // Owned windows are closed first so none stay open after this one.
                foreach (var window in OwnedWindows)
                {
                    ((Window)window).Close();
                }

                Logger.LogWindowClosed(this);
            };
		}
	}
}
