/*
 * Code-behind for a WPF user control that only builds its XAML-defined content on construction.
 */
using System.Windows.Controls;

namespace Plasma.Views
{
	public partial class shSelectedProcessView : UserControl
	{
		public shSelectedProcessView()
		{
			this.InitializeComponent();
		}
	}
}
