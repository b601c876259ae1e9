/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Oxyfuel.Views.ChildWindows.PresetLibraryWindow
{
	/// <summary>
	/// Interaction logic for PresetRegulationControl.xaml
	/// </summary>
	public partial class PresetRegulationControl : UserControl
	{
		public PresetRegulationControl()
		{
			// Builds the markup-defined content; named elements from the XAML stay null until this
			// runs.
			InitializeComponent();
		}
	}
}
