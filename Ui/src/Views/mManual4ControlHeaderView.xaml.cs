/*
 * Code-behind for a WPF user control whose construction only loads its markup-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Ui.Views
{
	public partial class mManual4ControlHeaderView : UserControl
	{
		public mManual4ControlHeaderView()
		{
			InitializeComponent();
		}
	}
}
