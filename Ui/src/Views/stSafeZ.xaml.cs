namespace Ui.Views
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;


	public partial class stSafeZ : UserControl
	{
		/// <summary>
		/// Settings Safe Z
		/// </summary>
		public stSafeZ()
		{
			// Builds the checkbox, coordinate radio buttons and height box declared in
			// stSafeZ.xaml; named elements are null until this runs.
			InitializeComponent();
		}
	}
}
