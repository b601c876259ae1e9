using System.Windows.Controls;

namespace Plasma.Views.ChildWindow
{
	/// <summary>
	/// Interaction logic for chPresetsListView.xaml
	/// </summary>
	public partial class chPresetsListView : UserControl
	{
		public chPresetsListView()
		{
			// Creates LbPresetsList and the four move buttons from the XAML markup.
			this.InitializeComponent();
		}
	}
}
