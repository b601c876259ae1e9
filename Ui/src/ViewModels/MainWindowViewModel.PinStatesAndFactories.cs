namespace Ui.ViewModels
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Data;

    using Calibration.ViewModels;

    using Common.Collections;
    using Common.Helpers.Methods;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Ioc;


    using Modbus.ViewModels;

    using Shared.Core;
    using static Shared.Core.Logger;
    using Shared.Models;

    using Ui.Abstract;
    using Ui.Core;
    using Ui.Enumerations;
    using Ui.IO.Models;
    using Ui.Models;
    using Ui.Views;

    using Wpf.DialogService.Abstract;
    using Wpf.DialogService.EventArgs;
    using Wpf.DialogService.Services;

    /// <inheritdoc cref="GalaSoft.MvvmLight.ViewModelBase" />
    /// <inheritdoc cref="IControlsUpdatedEventSubscriber" />
    /// <inheritdoc cref="Ui.Abstract.IControlActionEventPublisher" />
    /// <inheritdoc cref="Wpf.DialogService.Abstract.IDialogRequestClose" />
    public partial class MainWindowViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
    {
        /// <summary>
        /// Occurs when [close requested].
        /// </summary>
        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        /// <summary>
        /// Applies the state of the plugins.
        /// </summary>
        public void ApplyPluginsState()
        {
            // The states are changed on a separate task, so this call returns before the plug-ins
            // are started or stopped.
            HelperMethods.StartNewTask(this.changePluginStates);
        }

        /// <summary>
        /// Plugins the install requested.
        /// </summary>
        /// <param name="path">The path.</param>
        public void PluginInstallRequested(string path)
        {
            this._pluginManager.InstallPlugin(path);
        }

        /// <summary>
        /// Shows the recovery window.
        /// </summary>
        public void ShowRecoveryWindow()
        {
            RecoveryConfigViewModel recoveryConfigViewModel;
            // The factory is registered only once; SimpleIoc then returns the same cached instance
            // on every later call. A restore unregisters it, so the next one is wired to the core
            // again.
            if (!SimpleIoc.Default.IsRegistered<RecoveryConfigViewModel>())
            {
                SimpleIoc.Default.Register<RecoveryConfigViewModel>(createRecoveryConfigViewModel);
            }

            recoveryConfigViewModel = SimpleIoc.Default.GetInstance<RecoveryConfigViewModel>();
            // The list the controller reported is shown as the window opens.
            recoveryConfigViewModel.SeparateServerString();
            this._dialogService.ShowDialog(recoveryConfigViewModel, this.MainWindow);
        }

        /// <summary>
        /// Raises the request close event.
        /// </summary>
        /// <param name="dialogResult">The dialog result.</param>
        private void OnCloseRequested(bool? dialogResult)
        {
            // With no subscribers the event is null, and the call does nothing.
            this.CloseRequested?.Invoke(this, new DialogCloseRequestedEventArgs(dialogResult));
        }

        /// <summary>
        /// Loads the pin states.
        /// </summary>
        /// <param name="updates">The updates.</param>
        private void loadPinStates(PinStateUpdated updates)
        {
            // The flags can be combined; each set flag rebuilds only its own views from the
            // current pin lists.
            if (updates.HasFlag(PinStateUpdated.InputPins))
            {
                GroupedInputSignals = new ListCollectionView(this._pmControls.PinState.InputPins);
                GroupedInputSignals.Refresh();
                GroupedInputSignals.Filter = InputFilter;

                GroupedInputSignals.GroupDescriptions.Clear();
                // Each item is grouped by its own Channel property, not by a PeriphInfo path.
                GroupedInputSignals.GroupDescriptions.Add(new PropertyGroupDescription("Channel"));

                // A new view instance replaces the old one, so bindings only pick it up through
                // this notification.
                RaisePropertyChanged(() => GroupedInputSignals);

                DiagnosticsMultiplexerInputSignals = new ListCollectionView(this._pmControls.PinState.InputPins);
                DiagnosticsMultiplexerInputSignals.Filter = BfxDemuxInputFilter;
                DiagnosticsMultiplexerInputSignals.Refresh();

                RaisePropertyChanged(() => DiagnosticsMultiplexerInputSignals);
            }

            if (updates.HasFlag(PinStateUpdated.OutputPins))
            {
                GroupedOutputSignals = new ListCollectionView(this._pmControls.PinState.OutputPins);
                GroupedOutputSignals.Filter = OutputPinFilter;
                GroupedOutputSignals.Refresh();

                RaisePropertyChanged(() => GroupedOutputSignals);

                DiagnosticsMultiplexerOutputSignals = new ListCollectionView(this._pmControls.PinState.OutputPins);
                DiagnosticsMultiplexerOutputSignals.Filter = BFX_DemuxOutputFilter;
                DiagnosticsMultiplexerOutputSignals.Refresh();

                RaisePropertyChanged(() => DiagnosticsMultiplexerOutputSignals);
            }

            if (updates.HasFlag(PinStateUpdated.MotorPins))
            {
                GroupedAndSortedMotors = new ListCollectionView(this._pmControls.PinState.MotorPins);

                GroupedAndSortedMotors.GroupDescriptions.Clear();
                GroupedAndSortedMotors.GroupDescriptions.Add(new PropertyGroupDescription("Channel"));
                GroupedAndSortedMotors.Refresh();

                RaisePropertyChanged(() => GroupedAndSortedMotors);
            }
        }

        private bool OutputPinFilter(object o)
        {
            // Demux outputs have their own list, so they are left out here and each output appears
            // in only one view.
            if (BFX_DemuxOutputFilter(o))
            {
                return false;
            }

            // Items must be OutputSignalState; with any other type "as" gives null and the next
            // line throws.
            var outputSignalState = (o as OutputSignalState);
            var io = (Periph)outputSignalState.Descriptor.PeriphInfo;

            // HasFlag is true only when every bit of LoadedModuleGeneric is set in the mask; if
            // LoadedModuleGeneric is zero, every pin that is not hidden passes.
            return !outputSignalState.Descriptor.HideInDiagnosticsTab && io.ModuleUsedMask.HasFlag(_visualState.LoadedModuleGeneric);
        }

        /// <summary>
        /// Called when [input filter].
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns>A boolean.</returns>
        private bool InputFilter(object arg)
        {
            // Demux inputs have their own list, so they are left out here and each input appears
            // in only one view.
            if (BfxDemuxInputFilter(arg))
            {
                return false;
            }

            var inputSignal = (arg as InputSignalState);
            // Analog inputs are always shown, without checking the hide flag or the module mask.
            if (inputSignal.IsAnalog)
            {
                return true;
            }

            var periph = (Periph)inputSignal.Descriptor.PeriphInfo;
            if (inputSignal.Descriptor.HideInDiagnosticsTab)
            {
                return false;
            }

            return periph.ModuleUsedMask.HasFlag(_visualState.LoadedModuleGeneric);
        }

        /// <summary>
        /// Returns true if [BFX demux input filter] [the specified arg].
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns>A boolean.</returns>
        private static bool BfxDemuxInputFilter(object arg)
        {
            var inputSignal = (arg as InputSignalState);

            // Analog and hidden inputs never count as demux, so the grouped filter decides them.
            if (inputSignal.IsAnalog)
            {
                return false;
            }

            if (inputSignal.Descriptor.HideInDiagnosticsTab)
            {
                return false;
            }

            return Ui.IO.SignalConstants.DemuxInputs.Contains(inputSignal.Descriptor.PeriphInfo.ConfigName);
        }

        /// <summary>
        /// Returns true if [BFX demux output filter] [the specified arg].
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns>A boolean.</returns>
        private static bool BFX_DemuxOutputFilter(object arg)
        {
            var outputPin = (arg as OutputSignalState);

            return !outputPin.Descriptor.HideInDiagnosticsTab && Ui.IO.SignalConstants.DemuxOutputs.Contains(outputPin.Descriptor.PeriphInfo.ConfigName);
        }

        /// <summary>
        /// Checks for updates.
        /// </summary>
        private void checkForUpdates()
        {
            // The container registration serves as the "prompt open" marker, so a second check
            // while the dialog is showing returns at once.
            if (SimpleIoc.Default.IsRegistered<UpdateAvailableViewModel>())
            {
                return;
            }

            SimpleIoc.Default.Register<UpdateAvailableViewModel>();
            var viewModel = SimpleIoc.Default.GetInstance<UpdateAvailableViewModel>();

            var updateView = new UpdateAvailableView();
            updateView.Title = AppResources.UpdateAvailableTitle;
            updateView.DataContext = viewModel;
            updateView.ShowDialog();
            // Unregistering before the result is read lets later checks prompt again, whether or
            // not this update was accepted.
            SimpleIoc.Default.Unregister<UpdateAvailableViewModel>();

            // DialogResult is nullable; closing the window without accepting gives false or null,
            // and both stop the update.
            if (updateView.DialogResult != true)
            {
                return;
            }

            bool updateConfirmed = true;
            // Confirmation is asked only when the machine is busy; answering no stops the update.
            if (_visualState.ServerIsBusy)
            {
                updateConfirmed = HelperMethods.ShowMessageDialog(AppResources.UpdateWhileMachineBusyMessage, AppResources.UpdateWhileMachineBusyCaption, MessageButtons.YesNo, MessageBoxImage.Error);
            }

            if (!updateConfirmed)
            {
                return;
            }

            string omitUpdatesArg = Ui.Constants.PMConstants.StartArgValueClient;

            // With a local server, the server gets a shutdown action and the restart argument
            // becomes "both"; otherwise only the client is restarted.
            if (_visualState.ConnectedToLocalServer)
            {
                OnControlActionDone(new ControlAction(PMID.BtnShutdownServerId, 1d));
                omitUpdatesArg = Ui.Constants.PMConstants.StartArgValueBoth;
            }

            OnUpdateConfirmed(omitUpdatesArg);
        }

        /// <summary>
        /// Creates the modbus view model.
        /// </summary>
        /// <returns>
        /// A ModbusViewModel.
        /// </returns>
        private ModbusViewModel createModbusViewModel()
        {
            // Each dialog gets its own DialogService that wraps the shared service.
            return new ModbusViewModel(new DialogService(this._dialogService));
        }

        /// <summary>
        /// Creates the calibration wizard view model.
        /// </summary>
        /// <returns>
        /// A CalibrationWizardViewModel.
        /// </returns>
        private CalibrationWizardViewModel createCalibrationWizardViewModel()
        {
            return new CalibrationWizardViewModel(new DialogService(this._dialogService));
        }

        /// <summary>
        /// Creates the password view model.
        /// </summary>
        /// <returns>
        /// A PasswordViewModel.
        /// </returns>
        private PasswordViewModel createPasswordViewModel()
        {
            var viewModel = new PasswordViewModel(new DialogService(this._dialogService));
            MainCore.Instance.RegisterControlActionEventPublisher(viewModel);
            return viewModel;
        }

        /// <summary>
        /// Creates the recovery config view model.
        /// </summary>
        /// <returns>
        /// A RecoveryConfigViewModel.
        /// </returns>
        private RecoveryConfigViewModel createRecoveryConfigViewModel()
        {
            var viewModel = new RecoveryConfigViewModel(new DialogService(this._dialogService));
            MainCore.Instance.RegisterControlsUpdatedEventSubscriber(viewModel);
            MainCore.Instance.RegisterControlActionEventPublisher(viewModel);
            return viewModel;
        }

        /// <summary>
        /// Creates the cnc statistics view model.
        /// </summary>
        /// <returns>
        /// A CncStatisticViewModel.
        /// </returns>
        private CncStatisticViewModel createCncStatisticsViewModel()
        {
            var viewModel = new CncStatisticViewModel(new DialogService(this._dialogService));
            MainCore.Instance.RegisterControlsUpdatedEventSubscriber(viewModel);
            return viewModel;
        }

        /// <summary>
        /// Creates the macro dialog view model.
        /// </summary>
        /// <returns>
        /// A MacroDialogViewModel.
        /// </returns>
        private MacroDialogViewModel createMacroDialogViewModel()
        {
            return new MacroDialogViewModel(new DialogService(this._dialogService));
        }

        /// <summary>
        /// Creates the tool table view model.
        /// </summary>
        /// <returns>
        /// A ToolTableViewModel.
        /// </returns>
        private ToolTableViewModel createToolTableViewModel()
        {
            return new ToolTableViewModel(this._pmControls);
        }

        /// <summary>
        /// Marks the loading of the start files as finished.
        /// </summary>
        private void finishedLoadingStartFiles()
        {
            this.loadingStartFiles = false;
        }

        /// <summary>
        /// Shows the about control.
        /// </summary>
        private void showAboutControl()
        {
            try
            {
                // The view model and its view mapping are registered for each showing; the finally
                // block removes both so the next call can register them again.
                SimpleIoc.Default.Register<AboutViewModel>();
                this._dialogService.Register<AboutViewModel, AboutView>();
                var viewModel = SimpleIoc.Default.GetInstance<AboutViewModel>();
                this._dialogService.Show(viewModel, this.MainWindow);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Level.Error, "");
            }
            finally
            {
                _dialogService.Unregister<AboutViewModel>();
                SimpleIoc.Default.Unregister<AboutViewModel>();
            }
        }

        /// <summary>
        /// Waits for the local copy of the client settings and resets the omit update counter.
        /// </summary>
        private void resetOmitUpdate()
        {
            try
            {
                var configurationData = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();

                // This loop polls every 10 ms with no timeout and blocks the calling thread until
                // ClientSettingsLocalCopy is set, so it must not run on a thread that is needed to
                // produce that copy.
                while (configurationData.ClientSettingsLocalCopy == null)
                {
                    Thread.Sleep(10);
                }

                // The prompt value is written to the local copy before the reset call, so the
                // reset works on settings that already hold it.
                configurationData.ClientSettingsLocalCopy.System.NextUpdatePromt = Ui.Constants.PMConstants.NextUpdatePromt;

                configurationData.SaveSettings();
            }
            catch (ThreadAbortException)
            {
                this._pmControls.ClientSettings.System.NextUpdatePromt = Ui.Constants.PMConstants.NextUpdatePromt;
                Logger.LogMessage(string.Format("Abortion on ResetOmitUpdate while awaiting configuration check. New value: {0}.", 10d), Level.Info);
            }
        }
    }
}
