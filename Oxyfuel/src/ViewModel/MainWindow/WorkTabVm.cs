using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Oxyfuel.ViewModels;
using Oxyfuel.Views.MainWindow;

namespace Oxyfuel.ViewModel.MainWindow
{
    /// <summary>
    /// Fills the work tab's group boxes with the module's panels: cutting, preheat and the manual
    /// torch control.
    /// </summary>
    public class WorkTabVm : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkTabVm"/> class.
        /// </summary>
        /// <param name="cutControl">The box of the cutting panel.</param>
        /// <param name="mainWorkflow">The grid that lays the boxes out.</param>
        /// <param name="gCode">The box of the G-code panel.</param>
        /// <param name="axis">The box of the axis panel.</param>
        /// <param name="preview">The box of the preview.</param>
        /// <param name="preheat">The box of the preheat panel.</param>
        /// <param name="manualControl">The box of the manual torch control.</param>
        public WorkTabVm(GroupBox cutControl, Grid mainWorkflow, GroupBox gCode, GroupBox axis, GroupBox preview, GroupBox preheat, GroupBox manualControl)
        {
            cutControl.Content = new mCutControlView { DataContext = SimpleIoc.Default.GetInstance<CuttingViewModel>() };
            preheat.Content = new mPreheatView { DataContext = SimpleIoc.Default.GetInstance<PreheatViewModel>() };
            manualControl.Content = new mSharedLEDsView { DataContext = SimpleIoc.Default.GetInstance<mSharedLEDsViewModel>() };

            // The G-code, axis and preview panels are the host's; its main window shows them, and
            // the grid gives their room to the module's panels.
            gCode.Visibility = Visibility.Collapsed;
            axis.Visibility = Visibility.Collapsed;
            preview.Visibility = Visibility.Collapsed;
            Grid.SetColumnSpan(cutControl, mainWorkflow.ColumnDefinitions.Count);
            Grid.SetColumnSpan(preheat, mainWorkflow.ColumnDefinitions.Count);
        }
    }
}
