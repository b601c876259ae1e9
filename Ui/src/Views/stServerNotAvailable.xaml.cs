namespace Ui.Views
{
	using System.Windows;
	using System.Windows.Controls;
	using GalaSoft.MvvmLight.Messaging;

	/// <summary>
	/// Interaction logic for stServerNotAvailable.xaml
	/// </summary>
	public partial class stServerNotAvailable : UserControl
	{
		/// <summary>
		/// Only the button from the markup is built here; this class wires no click handler.
		/// </summary>
		public stServerNotAvailable()
		{
			InitializeComponent();
		}
	}
}
