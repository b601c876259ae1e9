using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
	/// <summary>
	/// Interaction logic for stDataUpdating.xaml
	/// </summary>
	public partial class stDataUpdating : UserControl
	{
		public stDataUpdating()
		{
			// Builds the progress circle and buttons from the XAML; named elements are null before
			// this call.
			InitializeComponent();
		}
	}
}
