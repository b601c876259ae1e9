namespace Oxyfuel.Views.MainWindow
{
	/// <summary>
	/// Interaction logic for MainWindowMenuControl.xaml
	/// </summary>
	public partial class MainWindowMenuControl
	{
		public MainWindowMenuControl()
		{
			// InitializeComponent must run first, or the XAML-defined Grid never loads.
			InitializeComponent();
		}
	}
}
