/*
 * Code-behind for a WPF user control that only builds its XAML-defined content on construction.
 */
using System.Windows.Controls;

namespace Plasma.Views
{
	public partial class stTHCDeviceSettings : UserControl
	{
		public stTHCDeviceSettings()
		{
			this.InitializeComponent();
		}
	}
}
