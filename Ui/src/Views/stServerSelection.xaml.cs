namespace Ui.Views
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;
	using System.Media;

	/// <summary>
	/// Interaction logic for stServerSelection.xaml
	/// </summary>
	public partial class stServerSelection : UserControl
	{
		/// <summary>
		/// Server Selection
		/// </summary>
		public stServerSelection()
		{
			// Builds the server list and read-only detail boxes from stServerSelection.xaml; the
			// boxes only display values and never accept typed input.
			InitializeComponent();
		}
	}
}
