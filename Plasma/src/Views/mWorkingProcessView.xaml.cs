using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
	/// <summary>
	/// Interaction logic for mWorkingProcessView.xaml
	/// </summary>
	public partial class mWorkingProcessView : UserControl
	{
		public mWorkingProcessView()
		{
			// Builds the grid and voltage control group box from the markup before anything can
			// use them.
			InitializeComponent();
		}
	}
}
