using System.Windows;
using Wpf.DialogService.Abstract;

namespace Ui.Views.ChildWindows
{
	public partial class RecoveryСonfigWindow : Window, IDialog, IModelessDialog
	{
		/// <summary>
		/// Code-behind only builds the XAML-defined table; setup lives in markup.
		/// </summary>
		public RecoveryСonfigWindow()
		{
			InitializeComponent();
		}
	}
}
