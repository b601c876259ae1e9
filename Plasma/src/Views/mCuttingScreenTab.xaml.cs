/*
 * WPF code-behind that builds a user control from its XAML, then gives it the application's
 * resource dictionary.
 */
using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views
{
	/// <summary>
	/// Interaction logic for mCuttingScreenTab.xaml
	/// </summary>
	public partial class mCuttingScreenTab : UserControl
	{
		#region constructors
		public mCuttingScreenTab()
		{
			this.InitializeComponent();

			// This runs after InitializeComponent, so it replaces, rather than merges, any
			// resources the markup declared.
			this.Resources = Application.Current.Resources;
		}
		#endregion
	}
}
