using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
	/// <summary>
	/// Interaction logic for DialogViewManualControlMode.xaml
	/// </summary>
	public partial class mManualControlModeView : UserControl
	{
		public mManualControlModeView()
		{
			// InitializeComponent loads the XAML and creates the named radio buttons; they stay
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
