using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
	/// <summary>
	/// Interaction logic for mwUserControl.xaml
	/// </summary>
	public partial class mwUserControl : UserControl
	{
		public mwUserControl()
		{
			this.InitializeComponent();
			// Assigned after InitializeComponent, so the application dictionary replaces any
			// resources declared in this control's XAML.
			this.Resources = Application.Current.Resources;
		}
	}
}
