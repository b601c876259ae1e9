/*
 * Code-behind for a user control that loads its XAML and passes six named grids to a new
 * PresetParamsSecondVm, which becomes the control's data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Diagnostics.Contracts;


using Ui;
using Shared;
using Common;
using Oxyfuel.ViewModel.PresetLibraryWindow;


namespace Oxyfuel.Views.PresetLibraryWindow
{
	public partial class PresetParamsSecondView : UserControl
	{



		public PresetParamsSecondView()
		{
			this.InitializeComponent();

            // This has to follow InitializeComponent, since the grid fields are set only once the
            // XAML has loaded.
            this.DataContext = new PresetParamsSecondVm(this.GdArcSlowdownRadius,
                this.GdArcSlowdownPercent,
                this.GdPreheatDelay,
                this.GdPreheatOffDelay,
                this.GdBurningDelay,
                this.GdCutOffDelay);
		}





    }
}
