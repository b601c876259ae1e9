/*
 * Code-behind for a diagnostics tab that uses the application-wide resources and binds to the main
 * window view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
	public partial class mwDiagnosticsTab : UserControl
	{
		public mwDiagnosticsTab()
		{
			this.InitializeComponent();
			// Assigned after InitializeComponent, so this replaces any resources the control's
			// XAML declared locally.
			this.Resources = Application.Current.Resources;
			// SimpleIoc returns its cached default instance, so this tab shares the main window's
			// view model.
			this.DataContext = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<Ui.ViewModels.MainWindowViewModel>();
		}
	}
}
