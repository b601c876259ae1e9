using System.Windows.Controls;

namespace Plasma.Aspiration.Views
{
	/// <summary>
	/// Interaction logic for TableSettingsView.xaml
	/// </summary>
	public partial class TableSettingsView : UserControl
	{
		/// <summary>
		/// Loads the XAML, so the zone count text boxes exist afterwards.
		/// </summary>
		public TableSettingsView()
		{
			InitializeComponent();
		}
	}
}
