namespace Oxyfuel.Views.MainWindow
{
	/// <summary>
	/// Interaction logic for mwUserControl.xaml
	/// </summary>
	public partial class mwUserControl
	{
		public mwUserControl()
		{
			// The header and tab elements exist only after InitializeComponent has run.
			InitializeComponent();
		}
	}
}
