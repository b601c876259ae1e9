/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Ui.Views
{
	public partial class mGCode4ExpanderControlView : UserControl
	{
		public mGCode4ExpanderControlView()
		{
			InitializeComponent();
		}
	}
}
