using System.Windows;
using System.Windows.Controls;

namespace Ui.Views
{
	/// <summary>
	/// Interaction logic for DiagMultiplexerInputsControl.xaml
	/// </summary>
	public partial class DiagMultiplexerInputsControl : UserControl
	{
		#region Constructor

		public DiagMultiplexerInputsControl() : base()
		{
			// Loads the XAML content, so the element name DiagMuxInputs can be used in bindings
			// only after this call.
			InitializeComponent();
		}

		#endregion



		#region Dependency Property: GroupsOrientationProperty

		/// <summary>
		/// Gets or sets the orientation of the groups panel.
		/// </summary>
		public Orientation GroupsOrientation
		{
			// The value is read from the dependency property store rather than a field, so
			// bindings and styles apply; with none set it is Horizontal.
			get { return (Orientation)GetValue(GroupsOrientationProperty); }
			set { SetValue(GroupsOrientationProperty, value); }
		}


		/// <summary>
		/// Defines the <see cref="GroupsOrientationProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupsOrientationProperty =
			 DependencyProperty.Register("GroupsOrientation", typeof(Orientation), typeof(DiagMultiplexerInputsControl), new PropertyMetadata(Orientation.Horizontal));

		#endregion
	}
}
