/*
 * Code-behind for a user control that loads its XAML layout and then passes seven named group
 * boxes and grids to a new WorkTabVm, which becomes the control's data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Diagnostics.Contracts;


using Ui;
using Shared;
using Common;

using Oxyfuel.ViewModel.MainWindow;


namespace Oxyfuel.Views.MainWindow
{
	public partial class WorkTabView : UserControl
	{


		public WorkTabView()
		{
			this.InitializeComponent();

            // InitializeComponent has to run first, because WPF assigns the named element fields
            // only while the XAML loads, and calling this earlier would pass null references.
            this.DataContext = new WorkTabVm(this.GbCutControl, 
                                            this.GdMainWorkflow,
                                            this.GbGСode, 
                                            this.GbAxis, 
                                            this.GbPreview,
                                            this.GbPreheat,
                                            this.GdManualControl);
		}



	}
}
