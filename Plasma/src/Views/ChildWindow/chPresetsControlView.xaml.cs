using System.Windows;
using System.Windows.Controls;

namespace Plasma.Views.ChildWindow
{
	/// <summary>
	/// Interaction logic for chPresetsControlView.xaml
	/// </summary>
	public partial class chPresetsControlView : UserControl
	{
		public chPresetsControlView()
		{
			// Assigns TbSelectedPreset, TbPresetNewName and BtnApplyForEach; they are null before
			// this call returns.
			this.InitializeComponent();
		}
	}
}
