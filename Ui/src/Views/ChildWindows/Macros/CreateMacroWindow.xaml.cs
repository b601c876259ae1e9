/*
 * Code-behind for a window whose button click sets DialogResult to true and closes it, so a
 * ShowDialog caller receives true.
 */
using System.Windows;
using System.Windows.Controls;
using Wpf.DialogService.Abstract;

namespace Ui.Views.ChildWindows.Macros
{
	/// <summary>
	/// Логика взаимодействия для CreateMacroWindow.xaml
	/// </summary>
	public partial class CreateMacroWindow : Window
	{
		public CreateMacroWindow()
		{
			InitializeComponent();
		}
		
		private void btn_crtMcr_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}
	}
}
