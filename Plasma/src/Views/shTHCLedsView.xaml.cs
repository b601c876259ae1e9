/*
 * Code-behind for a WPF user control that loads its XAML, then exposes its resources
 * application-wide.
 */
using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
	public partial class shTHCLedsView : UserControl
	{
		public shTHCLedsView()
		{
			this.InitializeComponent();
			Application.Current.Resources.MergedDictionaries.Add(base.Resources);
			// Merging before this reassignment keeps the control's own resources reachable through
			// the application dictionary.
			base.Resources = Application.Current.Resources;
		}
	}
}
