/*
 * Code-behind for a window whose constructor only loads its XAML markup.
 */
using System.Windows;
using Wpf.DialogService.Abstract;

namespace Ui.Views.ChildWindows
{
	public partial class RecoveryConfigWindow : Window, IDialog, IModelessDialog
	{
		public RecoveryConfigWindow()
		{
			InitializeComponent();
		}
	}
}
