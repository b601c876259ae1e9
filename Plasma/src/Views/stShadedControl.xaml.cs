/*
 * Code-behind for a WPF user control that only builds its XAML-defined content on construction.
 */
using System.Windows.Controls;

namespace Plasma.Views
{
	public partial class stShadedControl : UserControl
	{
		public stShadedControl()
		{
			this.InitializeComponent();
		}
	}
}
