/*
 * Opens the main window's dialogs and child windows. Most of them register a window type for the
 * view model that fits the current orientation, take the view model from the SimpleIoc container,
 * and show it as modal or modeless with the main window as owner. Several then unregister the
 * mapping so the next call can pick the orientation again. The settings dialog wires events
 * between the configuration data view model, the settings view model, the core and the current
 * module, then unwinds all of that in finally blocks. The password dialog can gate the settings
 * dialog.
 */
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using EvlaRix.ViewModel;
using System;
using System.Windows;
using Ui.Abstract;
using Ui.Calibration.ViewModels;
using Ui.Calibration.Views;
using Ui.Core;
using Ui.Enumerations;
using Ui.Modbus.ViewModels;
using Ui.Modbus.Views;
using Ui.Views;
using Ui.Views.ChildWindows;
using Ui.Views.VerticalDesign.VerticalChildWindows;
using Wpf.DialogService.Abstract;

namespace Ui.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
    {
        private void ShowAspirationConfig()
        {
            // No window is shown here; the request is passed on as an event with the aspiration
            // configuration as the window kind.
            OnChildModuleWindowRequested(ChildModuleWindow.AspirationConfig);
        }

        private void ShowCalibrationWizard()
        {
            // The flag keeps a second modeless wizard from opening while one is shown. It is set
            // only after Show returns, and this method never clears it.
            if (_isCalibrationWizardOpen)
                return;

            // The wizard unregisters its pages when it is cleaned up, so they are registered again
            // before each opening.
            if (!SimpleIoc.Default.IsRegistered<StepsPerCalibrationViewModel>())
                SimpleIoc.Default.Register<StepsPerCalibrationViewModel>();
            if (!SimpleIoc.Default.IsRegistered<GantryAlignmentViewModel>())
                SimpleIoc.Default.Register<GantryAlignmentViewModel>();

            // The window follows the current orientation, as the tool table's does.
            _dialogService.Unregister<CalibrationWizardViewModel>();
            if (_visualState.IsVerticalWindow)
                _dialogService.Register<CalibrationWizardViewModel, CalibrationWizardVerticalWindow>();
            else
                _dialogService.Register<CalibrationWizardViewModel, CalibrationWizardWindow>();

            var calibrationWizard = SimpleIoc.Default.GetInstance<CalibrationWizardViewModel>();
            ((IModelessDialogService)_dialogService).Show<CalibrationWizardViewModel>(calibrationWizard, MainWindow, OnCalibrationWizardClosed);
            _isCalibrationWizardOpen = true;
        }

        private void ShowModbusWindow()
        {
            // Cleared first, as for the password dialog, so a showing that threw does not leave a
            // mapping behind that the registration below would clash with.
            _dialogService.Unregister<ModbusViewModel>();
            if (_visualState.IsVerticalWindow)
                _dialogService.Register<ModbusViewModel, VerticalModbusWindow>();
            else
                _dialogService.Register<ModbusViewModel, ModbusWindow>();

            var modbus = SimpleIoc.Default.GetInstance<ModbusViewModel>();
            // This blocks until the window closes, so the unregister below runs only after the
            // user is done.
            _dialogService.ShowDialog<ModbusViewModel>(modbus, MainWindow);
            _dialogService.Unregister<ModbusViewModel>();
        }

        private void ShowMacrosSettings()
        {
            var macrosSettings = SimpleIoc.Default.GetInstance<MacrosSettingsViewModel>();
            ((IModelessDialogService)_dialogService).Show<MacrosSettingsViewModel>(macrosSettings, MainWindow);
        }

        private void ShowLicenseManager()
        {
            var licenseManager = SimpleIoc.Default.GetInstance<LicManagerViewModel>();
            // This is modal and picks no window type per orientation, unlike the other dialogs
            // here.
            _dialogService.ShowDialog<LicManagerViewModel>(licenseManager, MainWindow);
        }

        private void ClearServerLogs()
        {
            // The lock is held across both steps, so the refresh sees the emptied collection
            // without another holder of _syncRoot slipping an entry in between.
            lock (_syncRoot)
            {
                ServerLogs.Clear();
                ServerLogsView.Refresh();
            }
        }

        public void ShowSettings()
        {
            System.Windows.Window window = null;

            if (!GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.IsRegistered<Ui.ViewModels.SettingsViewModel>())
                GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<Ui.ViewModels.SettingsViewModel>(); //register view model in case if it is not registered
            // The motors page is unregistered with the settings view model, so it is registered
            // again in the same way.
            if (!GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.IsRegistered<Ui.ViewModels.Settings.MotorsSettingsViewModel>())
                GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<Ui.ViewModels.Settings.MotorsSettingsViewModel>();

            window = MainWindow;

            // The outer finally disposes this instance even if resolving the configuration view
            // model or the module throws.
            var sv = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<Ui.ViewModels.SettingsViewModel>();

            try
            {
                var cwvm = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<Ui.ViewModels.ConfigurationDataViewModel>();
                // The module can be null, so each subscription to it below is guarded.
                var module = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ModuleManager>().GetModule();
                try
                {
                    //publish control action event
                    Core.MainCore.Instance.RegisterControlActionEventPublisher(sv);

                    cwvm.ServerAddressEntered += Core.MainCore.Instance.ServerAddressEnteredEventHandler;
                    Core.MainCore.Instance.ServerConnected += cwvm.OnFindDevice;
                    cwvm.SettingsUpdated += sv.SettingsUpdatedEventHandler;
                    cwvm.ServerSettingsLocalCopyUpdated += sv.ServerSettingsLocalCopyUdaptedHandler;
                    cwvm.DeviceConnectionStateChanged += sv.DeviceConnectionStateChangedEventHandler;
                    if (null != module)
                        module.ModuleSettingsUpdated += sv.SettingsUpdatedEventHandler; //if a module does not have configuration this could be null

                    Core.MainCore.Instance.RegisterControlsUpdatedEventSubscriber(sv);

                    // The main view model also listens for module settings changes while the
                    // dialog is open; the finally block removes this handler.
                    if (module != null) module.ModuleSettingsUpdated += HandleSettingsUpdated;

                    var wp = Common.Helpers.Methods.ExtensionMethods.GetWindowInfo(window);
                    double resX = _visualState.DpiScaleX;
                    double resY = _visualState.DpiScaleY;
                    // The size is the main window's size times the DPI scale times a multiplier.
                    // In the vertical layout the width multiplier is dropped. For example, with
                    // resX 1.25 and a main window 800 wide, the vertical width is 1000.
                    double WindowWidth = resX * wp.rcWindow.Width * Constants.PMConstants.SettingsWindowWidthMult;
                    double WindowHeight = resY * wp.rcWindow.Height * Constants.PMConstants.SettingsWindowHeightMult;

                    if (_visualState.IsVerticalWindow)
                    {
                        WindowWidth = resX * wp.rcWindow.Width;
                    }

                    // MinWidth and MinHeight equal the starting size, so the window can be
                    // enlarged but not made smaller than that.
                    Ui.Views.SettingsView sw = new Ui.Views.SettingsView() { Owner = window, DataContext = cwvm, IsMoreLinkOpen = false, MinWidth = WindowWidth, Width = WindowWidth, MinHeight = WindowHeight, Height = WindowHeight, ResizeMode = System.Windows.ResizeMode.CanResize };
                    _visualState.SettingsAreOpen = true;
                    sw.ShowDialog();
                    _visualState.SettingsAreOpen = false;
                }

                finally
                {
                    // Each subscription made above is removed here in the same order, so the core
                    // and the module keep no reference to these view models after the dialog
                    // closes.
                    cwvm.ServerAddressEntered -= Core.MainCore.Instance.ServerAddressEnteredEventHandler;
                    Core.MainCore.Instance.ServerConnected -= cwvm.OnFindDevice;
                    cwvm.SettingsUpdated -= sv.SettingsUpdatedEventHandler;
                    cwvm.ServerSettingsLocalCopyUpdated -= sv.ServerSettingsLocalCopyUdaptedHandler;
                    cwvm.DeviceConnectionStateChanged -= sv.DeviceConnectionStateChangedEventHandler;

                    if (null != module)
                    {
                        module.ModuleSettingsUpdated -= sv.SettingsUpdatedEventHandler;
                        module.ModuleSettingsUpdated -= HandleSettingsUpdated;
                    }

                    Core.MainCore.Instance.UnregisterControlActionEventPublisher(sv);
                    Core.MainCore.Instance.UnregisterControlsUpdatedEventSubscriber(sv);
                    // Removing the registration makes the next call register and create a new
                    // settings view model, since this one is disposed below.
                    GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Unregister<Ui.ViewModels.SettingsViewModel>();
                }
            }
            finally
            {
                if (null != sv) sv.Dispose();
            }
        }

        private void ShowSettingsWithPassword()
        {
            var password = SimpleIoc.Default.GetInstance<PasswordViewModel>();

            // The restriction follows the password hash the controller holds.
            password.RestrictAccess = !password.PasswordNotSet;

            // When no password is stored, settings open without a prompt.
            if (!password.RestrictAccess)
            {
                ShowSettings();
                return;
            }

            // Old values are cleared before prompting, and settings open only when the dialog
            // reports true.
            password.ClearValues();
            if (ShowPasswordDialog(password))
                ShowSettings();
        }

        private bool ShowPasswordDialog(PasswordViewModel password)
        {
            _dialogService.Unregister<PasswordViewModel>();

            if (_visualState.IsVerticalWindow)
                _dialogService.Register<PasswordViewModel, PasswordVerticalWindow>();
            else
                _dialogService.Register<PasswordViewModel, PasswordWindow>();

            // The field is emptied so an earlier entry is not shown in the new prompt.
            password.EnteredPassword = string.Empty;

            bool? result = _dialogService.ShowDialog<PasswordViewModel>(password, MainWindow);
            // A null result, from a window closed without a dialog result, counts as a refusal.
            if (!result.HasValue)
                return false;

            return result.Value;
        }

        private void ShowToolTable()
        {
            // The old mapping is removed first so that registering for the current orientation
            // does not clash with it.
            _dialogService.Unregister<ToolTableViewModel>();
            if (_visualState.IsVerticalWindow)
                _dialogService.Register<ToolTableViewModel, ToolTableVerticalWindow>();
            else
                _dialogService.Register<ToolTableViewModel, ToolTableView>();

            var toolTable = SimpleIoc.Default.GetInstance<ToolTableViewModel>();
            ((IModelessDialogService)_dialogService).Show<ToolTableViewModel>(toolTable, MainWindow);
            // Show is modeless, so the mapping is removed as soon as Show returns.
            _dialogService.Unregister<ToolTableViewModel>();
        }
    }
}
