/*
 * Calibration wizard dialog view model: running CloseCommand raises CloseRequested with a true
 * result so the hosting dialog can close, and Cleanup tears down the two step view models held in
 * the default SimpleIoc container before the base cleanup runs.
 */
namespace Ui.Calibration.ViewModels
{
    using System;
    using System.Windows.Input;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Ioc;
    using GalaSoft.MvvmLight.Messaging;
    using Shared;
    using Wpf.DialogService.Abstract;
    using Wpf.DialogService.EventArgs;

    public class CalibrationWizardViewModel : ViewModelBase, IDialogRequestClose
    {
        private readonly IDialogService dialogService;

        public CalibrationWizardViewModel(IDialogService dialogService)
        {
            this.dialogService = dialogService;
        }

        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        private void OnCloseRequested(bool? dialogResult)
        {
            // Copying the event to a local before the null check stops a handler removed between
            // check and call from causing a null invocation.
            var handler = this.CloseRequested;
            handler?.Invoke(this, new DialogCloseRequestedEventArgs(dialogResult));
        }

        private ICommand closeCommand;

        public ICommand CloseCommand
        {
            // The RelayCommand is built on first read and reused afterwards.
            get { return this.closeCommand ?? (this.closeCommand = new RelayCommand(this.CloseRelayCommand));}
        }

        public override void Cleanup()
        {
            // Each step view model is fetched and cleaned up first, then its registration is
            // removed.
            SimpleIoc.Default.GetInstance<StepsPerCalibrationViewModel>().Cleanup();
            SimpleIoc.Default.Unregister<StepsPerCalibrationViewModel>();

            SimpleIoc.Default.GetInstance<GantryAlignmentViewModel>().Cleanup();
            SimpleIoc.Default.Unregister<GantryAlignmentViewModel>();

            base.Cleanup();
        }

        private void CloseRelayCommand()
        {
            this.OnCloseRequested(true);
        }
    }
}
