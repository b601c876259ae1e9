/*
 * Runs the main window's lifetime inside the view model. On load it wires resize handling,
 * remembers the default focused element, brings the window to the front, may start an update check
 * and loads pin states. Activation and deactivation pass keyboard handling between the window and
 * the shared visual state: focus is saved on deactivate and replayed on reactivate. The class
 * registers factories with SimpleIoc and view-model-to-window pairs with the dialog service, and
 * Cleanup removes some registrations before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.EventArgs;
using Common.Helpers;
using Common.Resources.Languages;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using EvlaRix.DataService;
using EvlaRix.ViewModel;
using Shared.Core;
using static Shared.Core.Logger;
using Shared.Models;
using Ui.Abstract;
using Ui.Calibration.ViewModels;
using Ui.Calibration.Views;
using Ui.Core;
using Ui.Enumerations;
using Ui.Modbus.ViewModels;
using Ui.Views;
using Ui.Views.ChildWindows;
using Ui.Views.ChildWindows.Macros;
using Wpf.DialogService.Abstract;

namespace Ui.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
    {
        #region Private Properties
        /// <summary>
        /// True only while connected to a local server that reports itself busy; it has no backing
        /// field, so bindings re-read it only when a change is raised for it.
        /// </summary>
        private bool IsShowCollisionMessageEnabled
        {
            get { return _visualState.ConnectedToLocalServer && _visualState.ServerIsBusy; }
        }
        #endregion

        #region Public Properties       
        public String PrereleseLogoPath
        {
            get
            {
                // Matches the exact culture name, so only "ru-RU" gets the Russian image and every
                // other culture, including region-less "ru", gets the English one.
                if (_visualState.CurrentCulture.Name == "ru-RU")
                    return "pack://application:,,,/Resources/Images/ru_warning.png";
                else
                    return "pack://application:,,,/Resources/Images/en_warning.png";
            }
        }

        public bool ServerLogsAnchorState
        {
            get { return _serverLogsAnchorState; }
            // Set raises PropertyChanged only when the new value differs from the stored one.
            set { Set("ServerLogsAnchorState", ref _serverLogsAnchorState, value); }
        } 
        #endregion


        #region Private Methods
        private void ResultOfMachineRecoveryCompleteCallback(object sender, EventArgs e)
        {
            // Recovery can change the busy state behind the computed property, so this
            // notification makes bound views evaluate it again.
            base.RaisePropertyChanged("IsShowCollisionMessageEnabled");
        }

        private void OnSessionLanguageChanged(object sender, EventArgs<CultureInfo> e)
        {
            // Both properties depend on the session culture, so they are raised together to
            // refresh language text and the logo path.
            RaisePropertyChanged("CurrentLanguage");
            RaisePropertyChanged("PrereleseLogoPath");
        }

        private void MainWindow_Deactivated(object sender, EventArgs e)
        {
            // Saved so that MainWindow_Activated can replay focus on this element instead of
            // falling back to the default text box.
            _lastFocusedElement = FocusManager.GetFocusedElement(Application.Current.MainWindow);

            if (_lastFocusedElement != null)
            {
                // Only the routed LostFocus event is raised, so lost-focus handlers run while
                // keyboard focus itself is not moved.
                _lastFocusedElement.RaiseEvent(new RoutedEventArgs(UIElement.LostFocusEvent));
            }

            // Set here and cleared in MainWindow_Activated, so it is true exactly while the window
            // is inactive; the key collections are likewise emptied now and refilled on
            // activation.
            _visualState.ControlInput = true;

            _keyboardManager.ClearKeyCollections();
        }

        private void MainWindow_Activated(object sender, EventArgs e)
        {
            _visualState.ControlInput = false;
            _keyboardManager.FillKeyCollections();

            // With no element saved at deactivation, focus goes to the default element read in
            // OnWindowLoaded, if one was set.
            if (_lastFocusedElement == null)
            {
                if (this._lastSelectedTextBox != null)
                {
                    Keyboard.Focus(this._lastSelectedTextBox);
                }
            }
            else
            {
                _lastFocusedElement.RaiseEvent(new RoutedEventArgs(UIElement.GotFocusEvent));
                // Cleared after use so the saved element is replayed once per deactivation.
                _lastFocusedElement = null;
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            Logger.LogMessage("MainWindowViewModel/OnWindowLoaded started", Level.Error, "");

            // The cast throws InvalidCastException if the event's source is not a Window.
            var window = (Window)e.Source;

            window.SizeChanged += StartResizeTimer;
            // Resize work is split: SizeChanged calls StartResizeTimer, and each timer tick calls
            // ResizeTimerHandler.
            this.ResizeTimer.Tick += new EventHandler(this.ResizeTimerHandler);
            // The as cast yields null when the attached property is unset or not a
            // FrameworkElement, and MainWindow_Activated checks for that null.
            this._lastSelectedTextBox = window.GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;

            _visualState.UpdateWindowVisualState(window);
            _keyboardManager.FillKeyCollections();

            window.Activate();
            // Turning Topmost on and straight off lifts the window above others without leaving it
            // pinned on top.
            window.Topmost = true;
            window.Topmost = false;
            window.Focus();

            // The update check runs unless the client settings switch auto update off.
            if (!_pmControls.ClientSettings.System.AutoUpdateOff)
            {
                OnUpdateRequested(false);
            }

            // Loads all pin states once the window is ready.
            loadPinStates(PinStateUpdated.All);

            Logger.LogMessage("MainWindowViewModel/OnWindowLoaded finished", Level.Error, "");
        }

        private void DependencyContainerRegistration()
        {
            // Each type gets a factory, so SimpleIoc builds the instance only when it is first
            // requested.
            SimpleIoc.Default.Register<PasswordViewModel>(createPasswordViewModel);
            SimpleIoc.Default.Register<ToolTableViewModel>(createToolTableViewModel);
            SimpleIoc.Default.Register<MacroDialogViewModel>(createMacroDialogViewModel);

            // The lambda captures this one service object, so resolving XmlLicenceInfoService
            // returns the same instance that the license view model receives.
            var licService = new XmlLicenceInfoService();
            SimpleIoc.Default.Register(() => licService);
            var wndService = new Wpf.DialogService.Services.ModelessDialogService(this._dialogService);
            // The license view model is created at once because of the true flag; it shares the
            // single license service registered above and the program's one licence manager.
            SimpleIoc.Default.Register<EvlaRix.ViewModel.LicManagerViewModel>(() => new EvlaRix.ViewModel.LicManagerViewModel(licService, wndService, Models.Licensing.LicenceManager.Current), true);

            SimpleIoc.Default.Register<CncStatisticViewModel>(createCncStatisticsViewModel);
            SimpleIoc.Default.Register<ModbusViewModel>(createModbusViewModel);
            SimpleIoc.Default.Register<CalibrationWizardViewModel>(createCalibrationWizardViewModel);
            SimpleIoc.Default.Register<RecoveryConfigViewModel>(createRecoveryConfigViewModel);
        }

        private void DeclareWindowsRegistration()
        {
            // Each pair tells the dialog service which window to open for a view model type;
            // MainWindowViewModel maps to ServerLogsWindow, so dialog calls made for this view
            // model act on the logs window.
            _dialogService.Register<MacrosSettingsViewModel, MacroSettingsWindow>();
            _dialogService.Register<RecoveryConfigViewModel, RecoveryConfigWindow>();
            _dialogService.Register<LicManagerViewModel, EvlaRix.View.LicManagerWnd>();
            _dialogService.Register<CalibrationWizardViewModel, CalibrationWizardWindow>();
            _dialogService.Register<MainWindowViewModel, ServerLogsWindow>();
            _dialogService.Register<CncStatisticViewModel, CncStatisticWindow>();
            _dialogService.Register<MacroDialogViewModel, MacroDialogWindow>();
            _dialogService.Register<UpdatePromtViewModel, UpdatePromtWindow>();
        }
        #endregion

        #region Public Methods
        public override void Cleanup()
        {
            // Removes registrations made in DependencyContainerRegistration before the base
            // cleanup runs.
            SimpleIoc.Default.Unregister<LicManagerViewModel>();
            SimpleIoc.Default.Unregister<ToolTableViewModel>();
            SimpleIoc.Default.Unregister<XmlLicenceInfoService>();
            SimpleIoc.Default.Unregister<Modbus.ViewModels.ModbusViewModel>();
            SimpleIoc.Default.Unregister<CalibrationWizardViewModel>();

            base.Cleanup();
        }
        #endregion 

        #region UI Test methods

        /// <summary>
        /// Maps each control id to the names of the visual controls that show it. Add throws on a
        /// duplicate key, so each id can appear only once, while a control name such as
        /// lblDeviceTitle may appear under more than one id.
        /// </summary>
        private static Dictionary<CompositeID, string[]> GetAutomedControlFieldsDictionary()
        {
            var automationControlFieldsToVisualControlData = new Dictionary<CompositeID, string[]>();

            automationControlFieldsToVisualControlData.Add(PMID.SrvNameId, new[] { "lblWaitForResponse" });
            automationControlFieldsToVisualControlData.Add(PMID.CurDeviceId, new[] { "lblDeviceTitle", "text_blockTitle" });
            automationControlFieldsToVisualControlData.Add(PMID.TimeToCompleteId, new[] { "row6" });
            automationControlFieldsToVisualControlData.Add(PMID.TimeElapsedId, new[] { "row7" });
            automationControlFieldsToVisualControlData.Add(PMID.BtnCalculateTimeId, new[] { "btnCalculateTime", "minLabel" });
            automationControlFieldsToVisualControlData.Add(PMID.CurModalStateId, new[] { "labelState" });
            automationControlFieldsToVisualControlData.Add(PMID.FilePathId, new[] { "edFileAddress", "zippedText" });
            automationControlFieldsToVisualControlData.Add(PMID.CurrentModuleTypeId, new[] { "lblDeviceTitle" });
            return automationControlFieldsToVisualControlData;
        }

        #endregion

        private void OpenCncStatisticsWindow()
        {
            // Resolved through the factory registered in DependencyContainerRegistration, then
            // shown without blocking, owned by the main window.
            var cncStatisticViewModel = SimpleIoc.Default.GetInstance<CncStatisticViewModel>();
            this._dialogService.Show(cncStatisticViewModel, Application.Current.MainWindow);
        }
        
        private void CloseLogsWindow()
        {
            // Un-anchors the logs view first, so its state starts unanchored the next time the
            // window is opened.
            if (ServerLogsAnchorState)
            {
                ServerLogsAnchorState = false;
            }
            IsLogsWindowOpen = false;
            // The dialog service closes the logs window, the one window of this view model.
            OnCloseRequested(null);
        }
    }
}
