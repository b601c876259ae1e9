using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
	/// <summary>
	/// Interaction logic for mManualControlView.xaml
	/// </summary>
	public partial class mManualControlView : UserControl
	{
		public mManualControlView()
				{
			// Loads the markup that creates the jog buttons and text boxes for each axis.
			InitializeComponent();
		}
	}
}
