using System.Windows.Controls;

namespace Ui.Views
{
	/// <summary>
	/// Interaction logic for ControlLogoRenbetec.xaml
	/// </summary>
	public partial class ControlLogoRenbetec : UserControl
	{
		/// <summary>
		/// Draws the logo from named shapes, scaled by the enclosing Viewbox.
		/// </summary>
		public ControlLogoRenbetec()
		{
			InitializeComponent();
		}
	}
}
