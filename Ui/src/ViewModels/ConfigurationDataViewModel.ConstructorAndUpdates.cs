using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers.Methods;
using Common.Resources.Languages;
using Common.Themes;
using GalaSoft.MvvmLight;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Enumerations;
using Ui.Models;
using Ui.XmlConfiguration;
using Ui.XmlConfiguration.Models;

namespace Ui.ViewModels
{
    /// <summary>
    /// The constructor, the handlers of control and server updates, and the settings-page helpers.
    /// </summary>
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        private string _serverDetectionResult;

        /// <summary>
        /// Creates the view model over the shared controls, configuration store and managers.
        /// </summary>
        public ConfigurationDataViewModel(PmControls pmControls, XmlConfig xmlConfig, ThemeManager themeManager, LocalizationManager localizationManager, KeyboardManager keyboardManager, ClientVisualState clientVisualState)
        {
            _pmControls = pmControls;
            _xmlConfig = xmlConfig;
            _themeManager = themeManager;
            _localizationManager = localizationManager;
            _keyboardManager = keyboardManager;
            _clientVisualState = clientVisualState;

            _servers = new List<ServerInfo>();
            _shortcutBuilder = new StringBuilder();
            _jogSteps = new RangeEnabledObservableCollection<JogStep>();
            _gestures = new RangeEnabledObservableCollection<GestureInfo>();
            _gesturesView = CollectionViewSource.GetDefaultView(_gestures);
            _selectedGesture = new GestureInfo();
            _probeSensorTypes = new ObservableCollection<ProbeSensorTypeInfo>();
            _shortcutGroupNames = new Dictionary<ShortcutGroup, string>();
            // The languages the client is translated to, and the distance units under their enum
            // names (the form the settings show when no other name is configured).
            _availableCultures = PMConstants.SupportedCultures()
                .Select(System.Globalization.CultureInfo.GetCultureInfo)
                .ToDictionary(culture => culture, culture => culture.NativeName);
            _distanceUnits = HelperMethods.GetAllValuesOfEnum<DistanceUnits>()
                .Select(unit => new DistanceUnitsModel(unit, string.Format("({0})", unit.ToString("G"))))
                .ToList();
            _pins = new RangeEnabledObservableCollection<HardwarePin>();
            _singleControllerVariants = new List<CollectionViewEntity>();
            _singleControllerVariantsMap = new Dictionary<string, CollectionViewEntity>();
            _controllerVariants = new List<List<CollectionViewEntity>> { new List<CollectionViewEntity>(), new List<CollectionViewEntity>() };
            _axes = new ObservableCollection<AxisInfo>();
            _spindleModeNames = new ObservableCollection<SpindleModeName>();
            _addServerTimerState = new AddServerTimerState(false);
            _selectedCulture = _pmControls.ClientSettings?.System.DefaultLanguage ?? System.Globalization.CultureInfo.CurrentUICulture;
            _axisOrderArray = new Axis[0];
            PopulateHardwarePins();

            // Controller values shown on the settings pages, by the properties that read them.
            _controlPropertyNames = new Dictionary<CompositeID, string[]>
            {
                { PMID.CVToleranceId, new[] { nameof(CVTolerance) } },
                { PMID.FeedrateInitId, new[] { nameof(FeedrateInit) } },
                { PMID.BtnClearGCodeCacheId, new[] { nameof(BtnClearGCodeCacheEnabled), nameof(BtnClearGCodeCacheState) } },
                { PMID.BtnSetDefaultDeviceConfigId, new[] { nameof(BtnDeviceFactoryResetEnabled), nameof(BtnDeviceFactoryResetState) } },
                { PMID.CurSrvClientsConnectedId, new[] { nameof(ClientsConnected) } }
            };

            ControlsUpdatedEventHandler = OnControlsUpdated;
            ServerConnectedEventHandler = OnServerConnected;
            ServerDisconnectedEventHandler = OnServerDisconnected;

            LoadGestureList();
            ResetDevices();
            if (_pmControls.ClientSettings != null)
            {
                UpdateMacroData();
                LoadJogSteps();
            }
        }

        /// <summary>
        /// Raises the properties that read the updated controls and takes over new server
        /// settings and device lists.
        /// </summary>
        private void OnControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (var id in e.Data)
            {
                if (_controlPropertyNames.TryGetValue(id, out var propertyNames))
                {
                    foreach (var propertyName in propertyNames)
                    {
                        RaisePropertyChanged(propertyName);
                    }
                }
            }

            if (e.Data.Contains(PMID.SrvConfigId))
            {
                UpdateServerSettings();
            }

            if (e.Data.Contains(PMID.AllDevicesId))
            {
                UpdateDevices();
            }
        }

        /// <summary>
        /// Takes over the settings of the controller that was connected.
        /// </summary>
        private void OnServerConnected(object sender, EventArgs<bool> e)
        {
            UpdateServerSettings();
            UpdateDevices();
        }

        /// <summary>
        /// Fills the settings pages from the applied settings when the settings window opens.
        /// </summary>
        internal void SettingsWindowLoaded()
        {
            LoadSupportedAxes();
            UpdateMacroData();
            LoadJogSteps();
            UpdateServerSettings();
            PrepSrvComboSettings();
            if (ServerSettingsLocalCopy != null)
            {
                CreateHardwarePinViewsAndPinout();
                // The pin selectors bind to the views made just now.
                RaisePropertyChanged(string.Empty);
            }

            IsChanged = false;
        }

        /// <summary>
        /// Rebuilds the G-code init string of the local server settings from the defined
        /// parameters and marks the settings as changed.
        /// </summary>
        private void UpdateGCodeData()
        {
            if (ServerSettingsLocalCopy == null)
                return;

            var initString = new StringBuilder();
            foreach (var param in GCodeInitStringParams.Where(p => p.IsDefined))
            {
                initString.Append(param.Code);
                foreach (var pair in param.Parameters)
                {
                    initString.Append(' ').Append(pair.Key).Append(pair.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }

                initString.Append(' ');
            }

            GCodeInitString = initString.ToString().TrimEnd();
            ValidateGCodeInitString();
        }

        /// <summary>
        /// Makes the bindings read their texts again in the new language.
        /// </summary>
        private void OnLanguageChanged()
        {
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// Refreshes the properties that read controller values.
        /// </summary>
        private void RefreshPmControls()
        {
            foreach (var propertyNames in _controlPropertyNames.Values)
            {
                foreach (var propertyName in propertyNames)
                {
                    RaisePropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Asks the controller to restore its default device configuration.
        /// </summary>
        private void ResetDeviceToFactorySettings()
        {
            if (!BtnDeviceFactoryResetEnabled)
                return;

            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnSetDefaultDeviceConfigId, 1d)));
        }

        /// <summary>
        /// A motor can drive a rollgang only with the rollgang or the service licence that the
        /// controller reports; otherwise the selected motor's rollgang mark is cleared.
        /// </summary>
        private void CheckRollgangLicensing()
        {
            if (IsActiveHandleRolgang || AxisSelectedMotor == null)
                return;

            AxisSelectedMotor.IsRollgang = false;
        }

        /// <summary>
        /// Refreshes the spindle and pinout views over the hardware pins.
        /// </summary>
        private void ResetSpindleInputs(object sender)
        {
            if (ServerSettingsLocalCopy != null)
            {
                CreateHardwarePinViewsAndPinout();
            }
        }

        /// <summary>
        /// Shows the soft limits of the axis selected again, read from the restored copy.
        /// </summary>
        private void ResetServerLimits()
        {
            RaisePropertyChanged(nameof(SelectedAxis));
            RaisePropertyChanged(nameof(AxesInfo));
        }

        /// <summary>
        /// Takes the server of the network settings into the server list.
        /// </summary>
        private void LoadCachedServers()
        {
            var network = _pmControls.ClientSettings.Network;
            if (string.IsNullOrEmpty(network.SrvAddress))
                return;

            AddServerToList(new ServerInfo { IpAddress = network.SrvAddress, Port = network.SrvPort, DnsName = network.SrvName });
        }

        /// <summary>
        /// Marks the server search as running.
        /// </summary>
        private void ResetServerSearch()
        {
            _isSearchingServer = true;
        }

        /// <summary>
        /// Marks the server search as finished and shows the servers found.
        /// </summary>
        private void RefreshServerSearch()
        {
            _isSearchingServer = false;
            AllServers?.Refresh();
            RaisePropertyChanged(nameof(AllServers));
        }

        /// <summary>
        /// Clears the result of the previous check while the entered address is looked up.
        /// </summary>
        private void OnServerDetectionStarted()
        {
            ServerCheckResult = string.Empty;
        }

        /// <summary>
        /// Tells the user that no controller answered at the entered address.
        /// </summary>
        private void OnServerNotAvailable()
        {
            HelperMethods.ShowMessageDialog(
                string.Format(Application.Current.TryFindResource("ServerNotAvailableFormat") as string ?? "{0}:{1}", SrvIpToFind, SrvPortToFind),
                Application.Current.TryFindResource("ServerNotAvailableCaption") as string, MessageButtons.Ok, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Tells the user that the entered host name could not be resolved.
        /// </summary>
        private void ErrorResolvingBox()
        {
            HelperMethods.ShowMessageDialog(
                string.Format(Application.Current.TryFindResource("ErrorResolvingHostFormat") as string ?? "{0}", SrvIpToFind),
                Application.Current.TryFindResource("ErrorResolvingHostCaption") as string, MessageButtons.Ok, MessageBoxImage.Error);
        }
    }
}
