using System.Windows;
using System.Windows.Controls;

namespace Oxyfuel.Views.MainWindow
{
	/// <summary>
	/// Interaction logic for mSharedLEDsView.xaml
	/// </summary>
	public partial class mSharedLEDsView
	{
		/// <summary>
		/// The namespace must match x:Class in the XAML, not this folder.
		/// </summary>
		public mSharedLEDsView()
		{
			InitializeComponent();
		}
	}
}
