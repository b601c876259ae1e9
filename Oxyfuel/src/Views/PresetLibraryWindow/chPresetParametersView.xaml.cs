/*
 * Declares two WPF user controls whose constructors only build their XAML-defined content.
 */
using System.Windows.Controls;

namespace Oxyfuel.Views.PresetLibraryWindow
{
	public partial class chPresetParametersView : UserControl
	{
		public chPresetParametersView()
		{
			// Without this call the control's XAML content is never loaded.
			InitializeComponent();
		}
	}
	public partial class chPresetControlPanelView : UserControl
	{
		public chPresetControlPanelView()
		{
			InitializeComponent();
		}
	}
}
