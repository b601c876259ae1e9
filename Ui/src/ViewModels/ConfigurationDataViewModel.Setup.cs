#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Common.Collections;
using Common.Constants;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Ionic.Zip;
using Ionic.Zlib;
using Ui.Abstract;
using Ui.Constants;
using Ui.Helpers;
using Ui.XmlConfiguration;
using Shared.Models;
using EvlaRix.Model;
using EvlaRix;
using Common.Helpers.Methods;
using Ui.Core;
using Ui.Models;
using Ui.XmlConfiguration.Models;
using GalaSoft.MvvmLight;

#endregion

namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Constructor

        /// <summary>
        /// Creates the three lock objects once per type, before any instance exists, so every view
        /// model instance shares the same locks.
        /// </summary>
        static ConfigurationDataViewModel()
        {
            _deviceLock = new object();
            _serverLock = new object();
            _settingsLock = new object();
            // Property name passed to change notifications for the selected device; a typo here
            // would silently stop bindings from updating.
            SelectedDeviceProperty = "SelectedDevice";
        }

        #endregion

        #region Private Methods

        // Another design's server-type wizard page and text-resource class: none here, and nothing calls this; CheckRollgangLicensing keeps the rollgang licence rule.
#if FOREIGN_DESIGN
        /// <summary>
        /// Transport pages are only set up when at least one of the service or rollgang features is
        /// licensed. Otherwise the user is warned and the motor's rollgang flag is cleared, so an
        /// unlicensed transport setting is not kept.
        /// </summary>
        private void ConfigureLicenseEvaluation()
        {
            var hasServicelicense = _pmControls.FeatureIsActive(LicenseCode.LicFeatureService);
            var hasRollgangLicense = _pmControls.FeatureIsActive(LicenseCode.LicFeatureRollgang);

            if (hasServicelicense || hasRollgangLicense)
            {
                ConfigureServerTypePage();
            }
            else
            {
                var message = (string)Application.Current.FindResource(CnAllTextResources.CnMsgTransportNotUsable);
                var title = (string)Application.Current.FindResource(CnAllTextResources.CnMsgUnauthorizedUsageTitle);

                // Both cancellation tokens are default, so the warning dialog cannot be cancelled
                // from code and waits for the user.
                HelperMethods.ShowMessageDialog(message, title, MessageButtons.Ok, MessageBoxImage.Warning,
                    default(CancellationToken), default(CancellationToken));

                AxisSelectedMotor.IsRollgang = false;
            }

        }
#endif

        #region ServerConfigurationTypePage Server FIND
        // Another design's server-search wizard steps: none here, and nothing calls this.
#if FOREIGN_DESIGN
        /// <summary>
        /// Takes the target address and port from the client network settings before resetting
        /// state, so the reply handlers format their messages with the address actually searched.
        /// </summary>
        private void ExecuteClickCommand_FindServer()
        {
            SrvIpToFind = _pmControls.ClientSettings.Network.SrvAddress;
            SrvPortToFind = _pmControls.ClientSettings.Network.SrvPort;

            ResetServerSearchState();
            UtilityMethods.RunInDispatcherThread(new Action(ShowServerSearchInProgress));
            // Handlers are detached before being attached again, so repeated clicks do not
            // subscribe the same handler twice and raise each reply more than once.
            DetachServerFindHandlers();
            AttachServerFindHandlers();
            ClearDetectedServer();
            UpdateServerFindCommands();
            StopServerCheck();
            ResetServerCheckResult();
            PrepareServerDetection();
            UpdateDetectionPageState();

            // The flag is set before the search task starts, so it is already true when the first
            // reply arrives.
            _isSearchingServer = true;
            // The search runs on a background task so the wizard stays responsive while it waits
            // for a reply or timeout.
            HelperMethods.StartNewTask(new Action(SimpleIoc.Default.GetInstance<MainWindowViewModel>().Find), null);
        }
#endif

        #endregion

        #region ConfigurationDataViewModel Load
        /// <summary>
        /// Filter and grouping by type are set before the final refresh, so the list is built
        /// once with both applied.
        /// </summary>
        private void LoadGestureList()
        {
            Gestures.AddRange(_keyboardManager.DefaultGestures.Values);
            GesturesView.Filter = LoadedModuleGestureFilter;
            GesturesView.GroupDescriptions.Add(new PropertyGroupDescription("Type"));
            // Another design's sort key: no such value key here.
#if FOREIGN_DESIGN
            GesturesView.SortDescriptions.Add(new SortDescription(CnPubValueKeys.Q_KeyPincode, ListSortDirection.Ascending));
#endif
            GesturesView.Refresh();
        }

        private void SetModule()
        {
            var module = SimpleIoc.Default.GetInstance<ModuleManager>().GetModule();

            _axisOrderArray = module.GetSupportedAxes();

            // Another design's initialisation from server settings: no such method here.
#if FOREIGN_DESIGN
            // Server settings can be null when none are loaded yet; the supported axes are still
            // taken from the module.
            if (_pmControls.ServerSettings != null)
            {
                InitializeFromServerSettings();
            }
#endif
        }

        // Another design's licence message ids: none here, and nothing calls this.
#if FOREIGN_DESIGN
        private void SetupObjectDataContexts()
        {
            _selectedDevice.LicenseState = _pmControls.GetStringValue(LicenseMessageIds.LicenseIntroMessage);
        }
#endif

        private void SetupCollectionsAndViews()
        {
            _allDevicesView.Refresh();
            _allDevicesView.MoveCurrentTo(_selectedDevice);
        }

        #endregion

        #region HardwarePinConfigurationTypePage

        /// <summary>
        /// Spindle views are created only on the first call, ten of them, and refreshed on later
        /// calls. A later call assumes the collection holds at least ten entries, otherwise
        /// indexing fails.
        /// </summary>
        private void CreateHardwarePinViewsAndPinout()
        {
            if (SpindleInputsPinCollection != null)
            {
                foreach (var kvp in SpindleInputsPinCollection)
                {
                    kvp.Value.View.Refresh();
                }
            }

            RaisePropertyChanged("SpindleInputsPinCollection");

            if (HardwarePinsSpindleViews.Count != 0)
            {
                for (var i = 0; i < 10; i++)
                {
                    HardwarePinsSpindleViews[i].View.Refresh();
                }
            }
            else
            {
                for (var i = 0; i < 10; i++)
                {
                    var inputHardwarePinsView = new CollectionViewSource();
                    inputHardwarePinsView.Source = HardwarePins;
                    // Spindle views use the output pin filter over the shared hardware pin list.
                    var hardwarePinsSpindleView = new CollectionViewEntity(inputHardwarePinsView, OutputHardwarePinsFilter);
                    hardwarePinsSpindleView.View.Refresh();

                    HardwarePinsSpindleViews.Add(hardwarePinsSpindleView);
                }
            }

            // Index 0 of the pinout views holds the input pins and index 1 the output pins; each
            // gets as many views as the device has pins of that kind.
            CreatePinCollectionViews(HardwarePinsPinoutViews[0], ServerSettingsLocalCopy.Device.InputPins.Count, InputHardwarePinsFilter);
            CreatePinCollectionViews(HardwarePinsPinoutViews[1], ServerSettingsLocalCopy.Device.OutputPins.Count, OutputHardwarePinsFilter);
        }

        #endregion

        #region DetecionServerPage Server Find

        private void FindServerButtonClickHandler()
        {
            _clientVisualState.IsDetectingServer = true;
        }
        #endregion
        #region DetecionServerPage Server Find

        private void FindServerReplyCorrectArrivedHandler()
        {
            _clientVisualState.IsDetectingServer = false;
        }
        #endregion
        #region DetecionServerPage Server Find
        private void FindServerReplyTimeoutHandler()
        {
            // On timeout both result texts are cleared instead of showing an error message.
            ServerCheckResult = string.Empty;
            ServerDetectionResult = string.Empty;
        }
        #endregion
        // Another design's resource-key constant for the problem texts: none here, and nothing calls these.
#if FOREIGN_DESIGN
        #region DetecionServerPage Server Find

        private void FindServerReplyIncorrectHandler()
        {
            var pleaseCheckProblemOcurred = (string)Application.Current.Resources[CnMsgOcPleaseCheckProblemOcurred];
            // The message resource is formatted with the address as {0} and the port as {1}.
            ServerCheckResult = string.Format(pleaseCheckProblemOcurred, SrvIpToFind, SrvPortToFind);
        }
        #endregion

        #region CheckServerPanel Server Check

        private void OutcomeServerCheckButtonClickHandler()
        {
            var pleaseCheckProblemOcurred = (string)Application.Current.Resources[CnMsgOcPleaseCheckProblemOcurred];
            ServerCheckResult = string.Format(pleaseCheckProblemOcurred, SrvIpToFind, SrvPortToFind);
        }

        #endregion

        #region CheckServerPanel Server Check
        private void CheckSuccessfullHandler()
        {
            // A successful check shows the same known-controller text as the live server check.
            var format = (string)Application.Current.FindResource("ServerCheckResultFormat");
            ServerCheckResult = string.Format(format, SrvIpToFind, SrvPortToFind);
        }
        #endregion
#endif

        #endregion

    }
}
