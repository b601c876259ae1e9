using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
	/// <summary>
	/// Interaction logic for DiagControlFixtures.xaml
	/// </summary>
	public partial class DiagControlFixtures : UserControl
	{
		#region Constructor

		public DiagControlFixtures() : base()
		{
			// Builds the WrapPanel and its G54 to G59 toggle buttons from the XAML, so they exist
			// only after this call.
			InitializeComponent();
		}
		#endregion



		#region Dependency Property: FixturesOrientationProperty

		/// <summary>
		/// Gets or sets the orientation of the fixtures panel.
		/// </summary>
		public Orientation FixturesOrientation
		{
			// The value is read from the dependency property store, so a binding, style or local
			// value can supply it; with none set it is Horizontal.
			get { return (Orientation)GetValue(FixturesOrientationProperty); }
			set { SetValue(FixturesOrientationProperty, value); }
		}


		/// <summary>
		/// Defines the <see cref="FixturesOrientationProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FixturesOrientationProperty =
			 DependencyProperty.Register("FixturesOrientation", typeof(Orientation), typeof(DiagControlFixtures), new PropertyMetadata(Orientation.Horizontal));

		#endregion

	}
}
