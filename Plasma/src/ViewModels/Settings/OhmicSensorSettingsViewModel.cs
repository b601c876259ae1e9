/*
 * Backs the ohmic sensor settings screen. It binds four signal pickers to pin entries in the
 * configuration view model's local copy of server settings, and each picker lists the shared
 * hardware pins through an input or output filter. The sensor delta and the use-sensor button are
 * read live from PmControls, and changes to them leave as control actions through
 * ControlActionDone. Controls-updated notifications from MainCore are mapped back to property
 * names to refresh bindings. When the local settings copy is replaced, the pin lists are rebuilt
 * and the signal properties re-raised on the dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Input;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Helpers;
using Ui.IO.Models;
using Ui.Models;
using Ui.ViewModels;
using Ui.XmlConfiguration.Models;
using SignalDescriptor = Ui.XmlConfiguration.Models.SignalDescriptor;

namespace Plasma.ViewModels.Settings
{
    /// <summary>
    /// Registered with MainCore as both publisher and subscriber in the constructor and
    /// unregistered in Cleanup, so these two calls must stay paired.
    /// </summary>
    public class OhmicSensorSettingsViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Events

        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// The handler is copied to a local first so an unsubscribe between the null check and the
        /// call cannot lead to invoking null.
        /// </summary>
        protected virtual void OnControlActionDone(ControlAction action)
        {
            var handler = ControlActionDone;
            if (handler != null) handler(this, new EventArgs<ControlAction>(action));
        }

        #endregion


        /// <summary>
        /// Returns a delegate stored once in a readonly field, so every read yields the same
        /// instance and a caller can remove exactly the delegate it added.
        /// </summary>
        public EventHandler<SettingsUpdatedEventArgs> SettingsUpdatedEventHandler { get { return _settingsUpdatedEventHandler; } }

        /// <summary>
        /// Same stable-instance pattern as the settings handler, pointing at ControlsUpdated.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get { return _controlsUpdatedEventHandler; } }

        #region Fields

        private readonly EventHandler<SettingsUpdatedEventArgs> _settingsUpdatedEventHandler;

        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> _controlsUpdatedEventHandler;

        /// <summary>
        /// Lazily created by UseOhmicSensorCommand and reused after that.
        /// </summary>
        private ICommand _useOhmicSensorCommand;

        private readonly PmControls _pmControls;

        /// <summary>
        /// Maps a control ID to the property names that must be re-raised when that control
        /// changes. The use-sensor button maps to two names because both OhmicSensorState and
        /// OhmicSensorEnabled read that one control.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _updateViewOnChangedPropertyNames;

        private readonly ConfigurationDataViewModel _configurationDataVm;

        /// <summary>
        /// Keys match the signal property names. The whole dictionary is replaced each time
        /// CreateCollectionViewSourcesForList runs.
        /// </summary>
        private Dictionary<string, CollectionViewEntity> _plasmaSignalsCollectionViewDictionary;

        /// <summary>
        /// Backing flags for the highlight properties, set only through the highlight commands.
        /// </summary>
        private bool _mainSensorIsHighlighted;

        private ICommand _probeMainSignalHighlightCommand;
        private bool _additionalSensorIsHighlighted;
        private ICommand _probeAdditionalSignalHighlightCommand;
        private bool _deltaIsHighlighted;
        private ICommand _sensorDeltaHighlightCommand;
        private ICommand _sensorDetachmentHighlightCommand;
        private bool _detachmentIsHighlighted;

        #endregion

        #region Constructor

        /// <summary>
        /// The services are resolved first because CreateCollectionViewSourcesForList reads
        /// _configurationDataVm. The handler fields are assigned before this instance is
        /// registered, so anything reading them during registration gets non-null delegates.
        /// </summary>
        public OhmicSensorSettingsViewModel()
        {
            _pmControls = SimpleIoc.Default.GetInstance<PmControls>();

            _configurationDataVm = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();

            _updateViewOnChangedPropertyNames = new Dictionary<CompositeID, string[]>
                                                {
                                                    { PMID.PlasmaOhmicSensorDelta, new[]{ "OhmicSensorDelta" } },
                                                    { PMID.PlasmaBtnUseOhmicSensor, new[]{ "OhmicSensorState", "OhmicSensorEnabled" } }
                                                };

            CreateCollectionViewSourcesForList();

            _controlsUpdatedEventHandler = ControlsUpdated;

            _settingsUpdatedEventHandler = HandleConfigurationUpdated;

            #region Event handling

            MainCore.Instance.RegisterControlActionEventPublisher(this);

            MainCore.Instance.RegisterControlsUpdatedEventSubscriber(this);

            #endregion

            _configurationDataVm.ServerSettingsLocalCopyUpdated += HandleServerSettingsLocalCopyUpdatedPlasma;
        }

        /// <summary>
        /// Runs on the dispatcher because it creates CollectionViewSource objects and raises
        /// binding changes. The order matters: the lists are rebuilt, the dictionary is announced
        /// so the view rebinds to the new sources, and then the views are refreshed and the signal
        /// properties re-raised so the pickers read the new settings copy.
        /// </summary>
        public void HandleServerSettingsLocalCopyUpdatedPlasma(object sender, EventArgs e)
        {
            HelperMethods.RunInDispatcherThread(() =>
                                                {
                                                    CreateCollectionViewSourcesForList();

                                                    RaisePropertyChanged("PlasmaSignalsCollectionViewDictionary");

                                                    UpdateHighlightedPlasmaSignalsAndTorch();
                                                }, null);
        }

        /// <summary>
        /// Undoes both MainCore registrations made in the constructor before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            #region Event handling

            MainCore.Instance.UnregisterControlActionEventPublisher(this);

            MainCore.Instance.UnregisterControlsUpdatedEventSubscriber(this);
            
            #endregion

            base.Cleanup();
        }
        
        #endregion

        #region Methods

        
        /// <summary>
        /// Builds a separate CollectionViewSource over the same HardwarePins collection for each
        /// picker, so each picker gets its own view. The three input signals use the input-pin
        /// filter and the enable signal uses the output-pin filter, matching the InputPins or
        /// OutputPins dictionary each property reads.
        /// </summary>
        private void CreateCollectionViewSourcesForList()
        {
            _plasmaSignalsCollectionViewDictionary = new Dictionary<string, CollectionViewEntity>
                                                         {
                                                             {
                                                                 "ProbingMainSignal", new CollectionViewEntity(
                                                                     new CollectionViewSource
                                                                         {
                                                                             Source
                                                                                 = _configurationDataVm.
                                                                                       HardwarePins
                                                                         },
                                                                     _configurationDataVm.
                                                                         InputHardwarePinsFilter)
                                                                 },
                                                             {
                                                                 "ProbingAdditionalSignal", new CollectionViewEntity(
                                                                     new CollectionViewSource
                                                                         {
                                                                             Source
                                                                                 = _configurationDataVm.
                                                                                       HardwarePins
                                                                         },
                                                                     _configurationDataVm.
                                                                         InputHardwarePinsFilter)
                                                                 },
                                                             {
                                                                 "TorchDetachmentSignal", new CollectionViewEntity(
                                                                     new CollectionViewSource
                                                                         {
                                                                             Source
                                                                                 = _configurationDataVm.
                                                                                       HardwarePins
                                                                         },
                                                                     _configurationDataVm.
                                                                         InputHardwarePinsFilter)
                                                                 },
                                                             {
                                                                 "OhmicSensorEnableSignal", new CollectionViewEntity(
                                                                     new CollectionViewSource
                                                                         {
                                                                             Source
                                                                                 = _configurationDataVm.
                                                                                       HardwarePins
                                                                         },
                                                                     _configurationDataVm.
                                                                         OutputHardwarePinsFilter)
                                                                 }
                                                         };
        }

        /// <summary>
        /// Control IDs that are not in the map are ignored, and an empty set raises nothing. For
        /// example, a set containing PlasmaBtnUseOhmicSensor raises OhmicSensorState and then
        /// OhmicSensorEnabled.
        /// </summary>
        private void ControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (var item in e.Data)
                if (_updateViewOnChangedPropertyNames.ContainsKey(item))
                    foreach (var propertyName in _updateViewOnChangedPropertyNames[item])
                        RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Does nothing when the args are null or DataUpdated is false. Otherwise the refresh is
        /// started as a new task, which then hands the work to the dispatcher.
        /// </summary>
        private void HandleConfigurationUpdated(object d, SettingsUpdatedEventArgs e)
        {
            if (e != null && e.DataUpdated)
                HelperMethods.StartNewTask(UpdateHighlightedPlasmaSignalsAndTorch, null);
        }

        /// <summary>
        /// Only marshals the refresh to the dispatcher thread, so it can be called from the
        /// background task started in HandleConfigurationUpdated.
        /// </summary>
        private void UpdateHighlightedPlasmaSignalsAndTorch()
        {
            UtilityMethods.RunInDispatcherThread(RefreshPlasmaSignals);
        }

        /// <summary>
        /// Refreshing each view re-applies its pin filter. The four signal names are then raised so
        /// bindings call the getters again, which also creates any pin entries that are missing.
        /// </summary>
        private void RefreshPlasmaSignals()
        {
            if (_plasmaSignalsCollectionViewDictionary != null)
                foreach (var entry in _plasmaSignalsCollectionViewDictionary)
                    entry.Value.View.Refresh();

            RaisePropertyChanged("ProbingMainSignal");
            RaisePropertyChanged("ProbingAdditionalSignal");
            RaisePropertyChanged("OhmicSensorEnableSignal");
            RaisePropertyChanged("TorchDetachmentSignal");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool SensorDetachmentIsHighlighted
        {
            get { return _detachmentIsHighlighted; }
            set { Set("SensorDetachmentIsHighlighted", ref _detachmentIsHighlighted, value); }
        }

        public bool SensorDeltaIsHighlighted
        {
            get { return _deltaIsHighlighted; }
            set { Set("SensorDeltaIsHighlighted", ref _deltaIsHighlighted, value); }
        }

        public bool ProbeAdditionalSensorIsHighlighted
        {
            get { return _additionalSensorIsHighlighted; }
            set { Set("ProbeAdditionalSensorIsHighlighted", ref _additionalSensorIsHighlighted, value); }
        }

        public bool ProbeMainSensorIsHighlighted
        {
            get { return _mainSensorIsHighlighted; }
            set { Set("ProbeMainSensorIsHighlighted", ref _mainSensorIsHighlighted, value); }
        }

        #region Signals

        public SignalDescriptor ProbingMainSignal
        {
            // Same behaviour applies to the other three signal getters: they return a fresh
            // descriptor when no settings copy exists, and otherwise add an entry when the key is
            // absent or null.
            get
            {
                SignalDescriptor signal;

                var outputs = _configurationDataVm
                                    .ServerSettingsLocalCopy?.
                                    Device?.
                                    InputPins;

                // When settings or device are missing, a fresh descriptor named after the signal is
                // returned so bindings never see null. A missing pin entry is added, so a pin picked
                // on it is in the settings that are applied.
                if (outputs == null)
                    return new SignalDescriptor(new Periph("ProbingMainSignal"));
                if (!outputs.TryGetValue("ProbingMainSignal", out signal) || signal == null)
                    outputs["ProbingMainSignal"] = signal = new SignalDescriptor(new Periph("ProbingMainSignal"));

                return signal;
            }
           
            set
            {
                // Does nothing when there is no local settings copy. Device must be non-null once
                // a copy exists.
                if (_configurationDataVm.ServerSettingsLocalCopy == null) return;

                // Writing by key adds the entry when it was absent.
                _configurationDataVm.ServerSettingsLocalCopy.Device.InputPins["ProbingMainSignal"] = value;
            }
        }

        public SignalDescriptor ProbingAdditionalSignal
        {
            get
            {
                SignalDescriptor signal;

                // Reads the same InputPins dictionary as ProbingMainSignal, under its own key.
                var outputs = _configurationDataVm.ServerSettingsLocalCopy?.Device?.InputPins;

                if (outputs == null)
                    return new SignalDescriptor(new Periph("ProbingAdditionalSignal"));
                if (!outputs.TryGetValue("ProbingAdditionalSignal", out signal) || signal == null)
                    outputs["ProbingAdditionalSignal"] = signal = new SignalDescriptor(new Periph("ProbingAdditionalSignal"));

                return signal;
            }

            set
            {
                // Requires ServerSettingsLocalCopy and its Device to be non-null, because this
                // setter has no null check.
                _configurationDataVm.ServerSettingsLocalCopy.Device.InputPins["ProbingAdditionalSignal"] = value;
            }
        }

        public SignalDescriptor OhmicSensorEnableSignal
        {
            get
            {
                SignalDescriptor signal;

                // Reads OutputPins, which matches the output-pin filter this picker uses in
                // CreateCollectionViewSourcesForList.
                var outputs = _configurationDataVm.ServerSettingsLocalCopy?.Device?.OutputPins;

                if (outputs == null)
                    return new SignalDescriptor(new Periph("OhmicSensorEnableSignal"));
                if (!outputs.TryGetValue("OhmicSensorEnableSignal", out signal) || signal == null)
                    outputs["OhmicSensorEnableSignal"] = signal = new SignalDescriptor(new Periph("OhmicSensorEnableSignal"));

                return signal;
            }

            set
            {
                // Requires a non-null settings copy and Device, as the other unchecked setters do.
                _configurationDataVm.ServerSettingsLocalCopy.Device.OutputPins["OhmicSensorEnableSignal"] = value;
            }
        }

        public SignalDescriptor TorchDetachmentSignal
        {
            get
            {
                SignalDescriptor signal;

                // Reads InputPins under the TorchDetachmentSignal key.
                var outputs = _configurationDataVm.ServerSettingsLocalCopy?.Device?.InputPins;

                if (outputs == null)
                    return new SignalDescriptor(new Periph("TorchDetachmentSignal"));
                if (!outputs.TryGetValue("TorchDetachmentSignal", out signal) || signal == null)
                    outputs["TorchDetachmentSignal"] = signal = new SignalDescriptor(new Periph("TorchDetachmentSignal"));

                return signal;
            }

            set
            {
                // Requires a non-null settings copy and Device.
                _configurationDataVm.ServerSettingsLocalCopy.Device.InputPins["TorchDetachmentSignal"] = value;
            }
        }

        #endregion

        /// <summary>
        /// No value is stored here: the getter always reads PmControls, and the setter only
        /// publishes a control action. The displayed value changes once the control itself is
        /// updated. ControlsUpdated re-raises the property for PlasmaOhmicSensorDelta.
        /// </summary>
        public double OhmicSensorDelta
        {
            get { return _pmControls.GetValue(PMID.PlasmaOhmicSensorDelta); }

            set
            {
                // Skips values approximately equal to the current one. For example, writing 2.0
                // while the control holds 2.0 publishes nothing.
                if (OhmicSensorDelta.IsApproximatelyEqual(value)) return;

                OnControlActionDone(new ControlAction(PMID.PlasmaOhmicSensorDelta, value));

                // Raised right away so the binding re-reads the getter, which still returns the
                // control's current value.
                RaisePropertyChanged("OhmicSensorDelta");
            }
        }

        /// <summary>
        /// Gets the plasma signals collection view dictionary.
        /// </summary>
        /// <value>
        /// The plasma signals collection view dictionary.
        /// </value>
        public Dictionary<string, CollectionViewEntity> PlasmaSignalsCollectionViewDictionary { get { return _plasmaSignalsCollectionViewDictionary; } }

        /// <summary>
        /// Both values are read live from the use-sensor button control and are re-raised through
        /// the ControlsUpdated map.
        /// </summary>
        public bool OhmicSensorState { get { return _pmControls.IsActive(PMID.PlasmaBtnUseOhmicSensor); } }

        public bool OhmicSensorEnabled { get { return _pmControls.IsEnabled(PMID.PlasmaBtnUseOhmicSensor); } }

        public ICommand UseOhmicSensorCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return _useOhmicSensorCommand ??
                       (_useOhmicSensorCommand = new RelayCommand(ToggleOhmicSensorState));
            }
        }

        public ICommand ProbeMainSensorHighlightCommand
        {
            get
            {
                // The bool command parameter is copied straight into the highlight flag, so the
                // view drives both turning it on and turning it off. The other three highlight
                // commands follow the same pattern for their own flags.
                return _probeMainSignalHighlightCommand ?? (_probeMainSignalHighlightCommand = new RelayCommand<bool>(d =>ProbeMainSensorIsHighlighted =d));
            }
        }

        public ICommand ProbeAdditionalSensorHighlightCommand
        {
            get
            {
                return _probeAdditionalSignalHighlightCommand ?? (_probeAdditionalSignalHighlightCommand = new RelayCommand<bool>(d => ProbeAdditionalSensorIsHighlighted = d));
            }
        }

        public ICommand SensorDeltaHighlightCommand
        {
            get
            {
                return _sensorDeltaHighlightCommand ?? (_sensorDeltaHighlightCommand = new RelayCommand<bool>(d => SensorDeltaIsHighlighted = d));
            }
        }

        public ICommand SensorDetachmentHighlightCommand
        {
            get
            {
                return _sensorDetachmentHighlightCommand ?? (_sensorDetachmentHighlightCommand = new RelayCommand<bool>(d => SensorDetachmentIsHighlighted = d));
            }
        }

        #endregion
        
        #region Commands

        /// <summary>
        /// Ignored while the button control is disabled. Otherwise it publishes a control action
        /// for the button ID with the value 1, re-raises the state, and marks the configuration as
        /// changed.
        /// </summary>
        private void ToggleOhmicSensorState()
        {
            if (!OhmicSensorEnabled) return;

            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.PlasmaBtnUseOhmicSensor, 1d)));

            // OhmicSensorState reads PmControls, so this shows whatever the control holds now. A
            // later controls update for the button raises it again.
            RaisePropertyChanged("OhmicSensorState");
                
            // Flags the configuration view model as modified after the toggle is sent.
            _configurationDataVm.IsChanged = true;
        }

        #endregion
    }
}
