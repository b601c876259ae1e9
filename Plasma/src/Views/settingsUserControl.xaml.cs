using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
	/// <summary>
	/// Interaction logic  settings window
	/// </summary>
	public partial class settingsUserControl : UserControl
	{
		public settingsUserControl()
		{
			// Keeps its own XAML resources; unlike the other views, the application dictionary is
			// not assigned here.
			this.InitializeComponent();
		}
	}
}
