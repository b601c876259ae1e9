using System.Windows.Controls;

namespace Ui.Views
{
	/// <summary>
	/// Interaction logic for mSpindleControlView.xaml
	/// </summary>
	public partial class mSpindleControlView : UserControl
	{
		public mSpindleControlView()
		{
			// Builds the controls declared in the XAML; named elements such as SldSpindle are null
			// until this runs.
			InitializeComponent();
		}
	}
}
