using System.Windows.Controls;

namespace Plasma.Views.MainWindow
{
	/// <summary>
	/// Interaction logic for MainWindowMenuControl.xaml
	/// </summary>
	public partial class MainWindowMenuControl : UserControl
	{
		public MainWindowMenuControl()
		{
			// Loads the XAML layout; any code touching its elements belongs after this.
			this.InitializeComponent();
		}
	}
}
