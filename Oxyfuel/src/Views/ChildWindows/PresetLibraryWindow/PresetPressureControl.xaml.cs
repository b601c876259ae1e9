/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Oxyfuel.Views.ChildWindows.PresetLibraryWindow
{
	/// <summary>
	/// Interaction logic for PresetPressureControl.xaml
	/// </summary>
	public partial class PresetPressureControl : UserControl
	{
		public PresetPressureControl()
		{
			// Builds the markup-defined content; named elements from the XAML stay null until this
			// runs.
			InitializeComponent();
		}
	}
}
