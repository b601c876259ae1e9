/*
 * Code-behind for a window that can serve as a modal or modeless dialog through the dialog-service
 * interfaces, whose explicit members forward to the Window's own ShowDialog, Show, Close, events
 * and properties. Construction, finalization and closing are logged.
 */
using System.ComponentModel;
using System.Windows;
using Shared.Core;
using Wpf.DialogService.Abstract;

namespace Ui.Views.ChildWindows.Macros
{
	/// <summary>
	/// Interaction logic for MacroSettingsWindow.xaml
	/// </summary>
	public partial class MacroSettingsWindow : Window, IDialog, IModelessDialog
	{
		#region Construct/Destruct

		public MacroSettingsWindow()
		{
			InitializeComponent();
			// Subscribed in the constructor so that owned windows are closed and the close is
			// logged whichever path closes this window.
			this.Closed += MacroSettingsWindow_Closed;
			Logger.LogWindowConstructed(this);
		}

		~MacroSettingsWindow()
		{
			Logger.LogWindowDestructed(this);
		}

		#endregion

		#region IDialog implementation
		
		#region Implementation of IDialog

		bool? IDialog.DialogResult
		{
			// Forwards to Window.DialogResult, which WPF only lets you set on a window shown with
			// ShowDialog.
			get { return base.DialogResult; }
			set { base.DialogResult = value; }
		}

		bool? IDialog.ShowDialog()
		{
			var result = base.ShowDialog();
			return result;
		}

		#endregion

		#region Implementation of IModelessDialog

		event CancelEventHandler IModelessDialog.Closing
		{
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
			get { return this.DataContext; }
			set { this.DataContext = value; }
		}

		Window IModelessDialog.Owner
		{
			get { return this.Owner; }
			set { this.Owner = value; }
		}

		void IModelessDialog.Close()
		{
			Close();
		}

		void IModelessDialog.Show()
		{
			Show();
		}
		
		#endregion

		#endregion

		private void MacroSettingsWindow_Closed(object sender, System.EventArgs e)
		{
			// Closes each window whose Owner is this one before the close is logged.
			foreach (Window window in OwnedWindows)
			{
				window.Close();
			}
			Logger.LogWindowClosed(this);
		}
	}
}
