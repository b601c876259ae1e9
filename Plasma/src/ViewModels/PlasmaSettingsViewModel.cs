/*
 * Runs the THC device part of the plasma settings dialog, keeping a collection view of devices
 * parsed from controller values in step with the controller's selected device and connection
 * state. Control updates enter through OnControlsUpdated, which rebuilds the device list,
 * reselects the device, picks the THC mode and raises notifications for observed ids. User actions
 * go the other way: changing the current item, or applying edited IP settings, raises
 * ControlActionDone with the new value. SetThcDeviceIp starts an edit by saving the connection
 * state that CancelDeviceSettings later restores. List rebuilds and reselection hold one static
 * lock, and view changes are marshalled to the dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;

using Common.EventArgs;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Shared.Core;
using Shared.Models;

using Ui.Abstract;
using Ui.Core;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using Ui.ViewModels;
using Ui.XmlConfiguration;
using Plasma.Enumerations;

namespace Plasma.ViewModels
{
    /// <summary>
    /// ViewModel of the settings dialog, which is responsible for Plasma specific settings.
    /// </summary>
    public class PlasmaSettingsViewModel : ViewModelBase, 
        IControlActionEventPublisher, 
        IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Static, so all instances share it; FillThcDevicesView and ApplySelectedNetSettings hold
        /// it, so a list rebuild and a reselection never interleave, and it is also handed to the
        /// language-change task.
        /// </summary>
        private static readonly object ThcDeviceUpdateLockObject = new object();
        /// <summary>
        /// Maps a control id to the property names to raise when that id is reported as updated;
        /// only the THC connection state id is registered.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> observedControlIds;
        private readonly PmControls pmControls;
        private readonly ClientVisualState clientVisualState;
        private readonly PlasmaClientVisualState plasmaClientVisualState;
        private readonly XmlConfig xmlConfig;
        /// <summary>
        /// Backing list for thcDevicesView, changed in place so the default view stays attached to
        /// the same instance; List&lt;T&gt; raises no collection notifications, so the view shows
        /// changes only after Refresh.
        /// </summary>
        private readonly List<DeviceInfo> thcDevices;
        private readonly ICollectionView thcDevicesView;
        private DeviceConnectionState deviceConnState;
        /// <summary>
        /// State held before SetThcDeviceIp switched to ShowSettings, used by CancelDeviceSettings
        /// to go back.
        /// </summary>
        private DeviceConnectionState lastDeviceConnState;
        private string ipAddress;
        private string ipMask;
        private string ipGate;
        private ICommand setThcDeviceIpCommand;
        private ICommand applyDeviceSettingsCommand;
        private ICommand cancelDeviceSettingsCommand;

        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Copying the delegate to a local keeps it from becoming null between the check and the
        /// call if the last subscriber detaches in between.
        /// </summary>
        protected virtual void OnControlActionDone(ControlAction action)
        {
            var handler = ControlActionDone;
            if (handler != null)
            {
                handler(this, new EventArgs<ControlAction>(action));
            }
        }

        #region " IControlsUpdatedEventSubscriber"

        /// <summary>
        /// Kept as one delegate instance so the publisher can attach and later detach the same
        /// handler.
        /// </summary>
        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> controlsUpdatedEventHandler;

        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        {
            get { return this.controlsUpdatedEventHandler; }
        }

        /// <summary>
        /// Handles each updated id in turn; the same pass can both run special handling and raise
        /// notifications for one id.
        /// </summary>
        private void OnControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (var cid in e.Data)
            {
                if (cid.Equals(PMID.DevTHCConnStateId))
                {
                    // The control value is converted to int before the enum cast, so the stored
                    // numeric value maps directly onto a DeviceConnectionState member.
                    var connState = (DeviceConnectionState)(int)this.pmControls.GetValue(PMID.DevTHCConnStateId);
                    this.DeviceConnState = connState;
                }
                else if (cid.Equals(PMID.PlasmaThcAllDevices))
                {
                    // The list is refilled before reselection, so the selected descriptor is
                    // applied against the current device set.
                    FillThcDevicesView();
                    ApplySelectedNetSettings();
                }
                else if (cid.Equals(PMID.PlasmaThcSelectedDevice))
                {
                    ApplySelectedNetSettings();
                }

                // The connection state id is also listed here, so a changed DeviceConnState is
                // raised twice: once by its setter and once by this loop.
                if (!this.observedControlIds.ContainsKey(cid))
                {
                    continue;
                }

                for (int i = 0; i < this.observedControlIds[cid].Length; i++)
                {
                    RaisePropertyChanged(this.observedControlIds[cid][i]);
                }
            }
        }

        #endregion // IControlsUpdatedEventSubscriber

        #region " ISettingsUpdatedEventSubscriber "

        /// <summary>
        /// Represents the method that will handle the SettingsUpdatedEventHandler event.
        /// </summary>
        public EventHandler<SettingsUpdatedEventArgs> SettingsUpdatedEventHandler
        {
            get { return this.settingsUpdatedEventHandler; }
        }

        /// <summary>
        /// Only language changes are acted on; see HandleOnLanguageChanged.
        /// </summary>
        readonly EventHandler<SettingsUpdatedEventArgs> settingsUpdatedEventHandler;

        #endregion // ISettingsUpdatedEventSubscriber

        #region " Properties "

        /// <summary>
        /// Gets a flag of whether the currently selected device is an actual hardware THC device.
        /// </summary>
        public bool IsRealThcDeviceSelected
        {
            get
            {
                var selectedDevice = SelectedDevice;

                // No current item, or one that is not a DeviceInfo, counts as no real device.
                if (selectedDevice == null)
                {
                    return false;
                }

                return selectedDevice.IsPhysicalDevice;
            }
        }

        /// <summary>
        /// Edit buffer for the dialog; the device and controller only receive it when
        /// ApplyDeviceSettings runs.
        /// </summary>
        public string IpAddress
        {
            get
            {
                return this.ipAddress;
            }
            set
            {
                this.ipAddress = value;
                RaisePropertyChanged(() => IpAddress);
            }
        }

        public string IpMask
        {
            get
            {
                return this.ipMask;
            }
            set
            {
                this.ipMask = value;
                RaisePropertyChanged(() => IpMask);
            }
        }

        public string IpGate
        {
            get
            {
                return this.ipGate;
            }
            set
            {
                this.ipGate = value;
                RaisePropertyChanged(() => IpGate);
            }
        }

        public DeviceInfo SelectedDevice
        {
            // Selection lives in the view's current item, not in a field, so it always matches
            // what the bound list shows.
            get { return this.thcDevicesView.CurrentItem as DeviceInfo; }

            private set
            {
                // The current-item handler is detached around the move so a selection coming from
                // the controller is not sent back as a new PlasmaThcSelectedDevice action; the
                // notifications that follow refresh bindings that depend on the selection.
                UtilityMethods.RunInDispatcherThread(() =>
                {
                    this.thcDevicesView.CurrentChanged -= ThcDevicesView_CurrentChanged;
                    this.thcDevicesView.MoveCurrentTo(value);
                    this.thcDevicesView.Refresh();
                    this.thcDevicesView.CurrentChanged += ThcDevicesView_CurrentChanged;

                    RaisePropertyChanged(() => IsRealThcDeviceSelected);
                    RaisePropertyChanged(() => ApplyDeviceSettingsCommand);
                });
            }
        }

        /// <summary>
        /// Gets the collecion view of THC devices to use with data bindings.
        /// </summary>
        public ICollectionView ThcDevicesView
        {
            get { return this.thcDevicesView; }
        }

        public DeviceConnectionState DeviceConnState
        {
            get
            {
                return this.deviceConnState;
            }

            private set
            {
                // An equal value returns early, so nothing is logged, the configuring flag is not
                // touched and no notification is raised.
                if (value == this.deviceConnState)
                {
                    return;
                }

                Logger.LogDebug(string.Format("Attempt to set same thc dev state => {0} to {1}", this.deviceConnState, value));

                this.deviceConnState = value;
                // The configuring flag is true only while the state is ShowSettings, so it clears as
                // soon as any other state arrives.
                this.clientVisualState.IsConfiguringThc = this.deviceConnState == DeviceConnectionState.ShowSettings;

                RaisePropertyChanged("DeviceConnState");
            }
        }

        #endregion // Properties
        #region " Commands "

        /// <summary>
        /// Gets the command executed to fill in the IP settings of the selected device.
        /// </summary>
        public ICommand SetThcDeviceIpCommand
        {
            get
            {
                // Created on first access and reused; the bool command parameter arrives as
                // isXmlDescriptorParsed.
                return this.setThcDeviceIpCommand ?? (this.setThcDeviceIpCommand = new RelayCommand<bool>(SetThcDeviceIp));
            }
        }

        /// <summary>
        /// Gets the command executed to apply the network settings of the selected device.
        /// </summary>
        public ICommand ApplyDeviceSettingsCommand
        {
            get
            {
                return this.applyDeviceSettingsCommand ?? (this.applyDeviceSettingsCommand = new RelayCommand<bool>(ApplyDeviceSettings));
            }
        }

        public ICommand CancelDeviceSettingsCommand
        {
            get
            {
                return this.cancelDeviceSettingsCommand ?? (this.cancelDeviceSettingsCommand = new RelayCommand(CancelDeviceSettings));
            }
        }

        #endregion // Commands

        #region " Constructors "

        /// <summary>
        /// Initializes a new instance of the <see cref="PlasmaSettingsViewModel"/> class.
        /// </summary>
        public PlasmaSettingsViewModel()
        {
            // Only the THC connection state id maps to a property here; the device list ids are
            // handled directly in OnControlsUpdated.
            this.observedControlIds = new Dictionary<CompositeID, string[]>()
            {
                { PMID.DevTHCConnStateId, new string[] { "DeviceConnState" } },
            };
            this.thcDevices = new List<DeviceInfo>();
            this.pmControls = SimpleIoc.Default.GetInstance<PmControls>();
            // IpAddress is set through its property and raises a notification, while mask and gate
            // are written to their fields, which raises none.
            this.IpAddress = Constants.DefaultIpAddress;
            this.ipMask = Constants.DefaultIpAddress;
            this.ipGate = Constants.DefaultIpAddress;
            this.xmlConfig = SimpleIoc.Default.GetInstance<XmlConfig>();
            this.clientVisualState = SimpleIoc.Default.GetInstance<ClientVisualState>();
            this.plasmaClientVisualState = SimpleIoc.Default.GetInstance<PlasmaClientVisualState>();
            this.controlsUpdatedEventHandler = OnControlsUpdated;
            // The default view over thcDevices is what the dialog binds to and what SelectedDevice
            // reads its current item from.
            this.thcDevicesView = CollectionViewSource.GetDefaultView(this.thcDevices);
            this.settingsUpdatedEventHandler = HandleOnLanguageChanged;
            
            // Later subscription and unsubscription pair with this handler because removal by
            // method group matches an equal delegate.
            thcDevicesView.CurrentChanged += new EventHandler(this.ThcDevicesView_CurrentChanged);            
        }

        #endregion // Constructors

        #region " METHODS "

        #region " Private Methods "

        /// <summary>
        /// Fills the edit fields from the selected device and puts the connection state into
        /// ShowSettings until the settings are applied or cancelled.
        /// </summary>
        private void SetThcDeviceIp(bool isXmlDescriptorParsed)
        {
            // With a parsed descriptor, the device's own address is used; otherwise an address is
            // derived from the server address next to it.
            if (isXmlDescriptorParsed)
            {
                this.IpAddress = this.SelectedDevice.IpAddress;
            }
            else
            {
                // Needs at least four dot-separated parts and a numeric last part up to 255;
                // otherwise indexing or Convert.ToByte throws. A null SelectedDevice throws as
                // well.
                var ipSegments = this.SelectedDevice.ServerIpAddress.Split(new char[] { '.' }); 
                var ipSegment4 = Convert.ToByte(ipSegments[3]);

                if (ipSegment4 < 254)
                {
                    ipSegment4++;
                }
                else
                {
                    ipSegment4--;
                }

                this.IpAddress = string.Format("{0}.{1}.{2}.{3}", ipSegments[0], ipSegments[1], ipSegments[2], ipSegment4);
            }

            // An empty device mask falls back to the server's mask; the gateway is taken from the
            // device as it is.
            this.IpMask = this.SelectedDevice.IpMask.Equals(string.Empty) ?
                this.SelectedDevice.ServerIpMask : this.SelectedDevice.IpMask;
            this.IpGate = this.SelectedDevice.IpGate;

            // Keep the state from before editing so that Cancel can restore it. Setting ShowSettings
            // also marks the client as configuring the THC.
            this.lastDeviceConnState = this.DeviceConnState;
            this.DeviceConnState = DeviceConnectionState.ShowSettings;
        }

        ///<summary>
        /// Invoked when apply command is executed
        /// </summary>
        /// <param name="isXmlDescriptorParsed">flag for whether the XMLDescriptor file is parsed or not</param>
        private void ApplyDeviceSettings(bool isXmlDescriptorParsed)
        {
            // The edited values are written into the selected DeviceInfo whichever way the flag is
            // set, so the list entry shows them at once.
            if (this.SelectedDevice != null)
            {
                this.SelectedDevice.IpAddress = this.IpAddress;
                this.SelectedDevice.IpMask = this.IpMask;
                this.SelectedDevice.IpGate = this.IpGate;
            }

            // Moves keyboard focus away from the edit fields onto the settings dialog's default
            // control.
            SimpleIoc.Default.GetInstance<SettingsViewModel>().DefaultFocusedControl.Focus();

            // Unless the descriptor was parsed, the controller receives the default address for
            // all three fields, whatever was typed.
            string deviceIpAddress = PMConstants.DefaultIpAddress;
            string deviceIpMask = PMConstants.DefaultIpAddress;
            string deviceIpGate = PMConstants.DefaultIpAddress;

            if (isXmlDescriptorParsed)
            {
                deviceIpAddress = this.IpAddress;
                deviceIpMask = this.IpMask;
                deviceIpGate = this.IpGate;
            }

            string networkSettings = BuildNetworkSettings(deviceIpAddress, deviceIpMask, deviceIpGate);

            // The connection state is left at ShowSettings here; it changes only when the
            // controller reports a new state through OnControlsUpdated.
            OnControlActionDone(new ControlAction(PMID.PlasmaDevThcNetworkSettings, networkSettings));
        }

        private static string BuildNetworkSettings(string deviceIpAddress, string deviceIpMask, string deviceIpGate)
        {
            return string.Concat(new string[] { deviceIpAddress, ";", deviceIpMask, ";", deviceIpGate });
        }

        private void CancelDeviceSettings()
        {
            // Restores the connection state saved when editing started. This also clears the
            // configuring flag unless that saved state was itself ShowSettings.
            this.DeviceConnState = this.lastDeviceConnState;
            // Returns focus to the dialog's default control, as Apply does.
            SimpleIoc.Default.GetInstance<SettingsViewModel>().DefaultFocusedControl.Focus();
        }

        /// <summary>
        /// Selects the device chosen on the controller and sets the THC mode matching its model.
        /// </summary>
        private void ApplySelectedNetSettings()
        {
            lock (ThcDeviceUpdateLockObject)
            {
                // The factory chooses a parser from the descriptor string itself, and that parser
                // then reads the same string.
                string deviceDescriptor = this.pmControls.GetStringValue(PMID.PlasmaThcSelectedDevice);
                DeviceInfo device = this.xmlConfig.DeviceFactory.CreateParser(deviceDescriptor).ParseDeviceInfo(deviceDescriptor);

                // Assigned before the null check, so a descriptor that parses to null clears the
                // view's selection.
                this.SelectedDevice = device;

                if (device == null)
                {
                    // No parsed device falls back to Simulator mode.
                    this.plasmaClientVisualState.CurrentThcMode = ThcMode.Simulator;
                    return;
                }

                string modelName = device.ModelName;
                // Four known model names map to their own modes; any other physical device is
                // Ethernet, and anything else falls back to Simulator with a warning.
                if (modelName == Constants.ThcSimulateDevice)
                {
                    this.plasmaClientVisualState.CurrentThcMode = ThcMode.Simulator;
                }
                else if (modelName == Constants.ThcUpDownOnStoppDevice)
                {
                    this.plasmaClientVisualState.CurrentThcMode = ThcMode.UpDown;
                }
                else if (modelName == Constants.ThcManualDevice)
                {
                    this.plasmaClientVisualState.CurrentThcMode = ThcMode.Manual;
                }
                else if (modelName == Constants.ThcExternalDevice)
                {
                    this.plasmaClientVisualState.CurrentThcMode = ThcMode.External;
                }
                else if (device.IsPhysicalDevice)
                {
                    this.plasmaClientVisualState.CurrentThcMode = ThcMode.Ethernet;
                }
                else
                {
                    this.plasmaClientVisualState.CurrentThcMode = ThcMode.Simulator;
                    Logger.LogWarn(string.Format("Unknown THC device model: {0}", device.ModelName));
                }
            }
        }

        private void FillThcDevicesView()
        {
            lock (ThcDeviceUpdateLockObject)
            {
                // Device descriptors are separated by semicolons and empty entries are dropped, so
                // an empty or all-separator value clears the list.
                string[] devices = this.pmControls.GetStringValue(PMID.PlasmaThcAllDevices).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                if (devices.IsEmpty())
                {
                    this.thcDevices.Clear();
                }
                else
                {
                    // The parser is chosen from the first descriptor and then parses the whole
                    // array.
                    List<DeviceInfo> realDevices = this.xmlConfig.DeviceFactory.CreateParser(devices.First()).ParseAllDevices(devices).ToList();
                    // Entries equal to a parsed device keep their existing instance, entries no
                    // longer reported are removed and new ones are appended at the end, so list
                    // order follows arrival rather than the controller string.
                    IEnumerable<DeviceInfo> added = realDevices.Except(this.thcDevices);
                    IEnumerable<DeviceInfo> removed = this.thcDevices.Except(realDevices);

                    this.thcDevices.RemoveAll(item => removed.Contains(item));
                    this.thcDevices.AddRange(added);
                }

                // The view refresh and name update run through the dispatcher because the view
                // belongs to the UI.
                UtilityMethods.RunInDispatcherThread(new Action(RepopulateThcDevicesList));
            }
        }

        private void ThcDevicesView_CurrentChanged(object sender, EventArgs e)
        {
            string DeviceDescriptor;

            // Clearing the selection sends nothing; only a current device is reported.
            if (this.SelectedDevice != null)
            {
                // The device's original descriptor is sent back, so the controller receives the
                // string it supplied rather than a rebuilt one.
                DeviceDescriptor = this.SelectedDevice.OriginalDescriptor;

                OnControlActionDone(new ControlAction(PMID.PlasmaThcSelectedDevice, DeviceDescriptor));
            }
        }

        /// <summary>
        /// Responsible for handling of language changes
        /// </summary>
        /// <param name="sender">The sender of language change event</param>
        /// <param name="e">New language set</param>
        private void HandleOnLanguageChanged(object sender, SettingsUpdatedEventArgs e)
        {
            // Other settings updates are ignored; only a language change affects device names.
            if (!e.LanguageUpdated)
            {
                return;
            }

#pragma warning disable 4014
            HelperMethods.StartNewTask(RepopulateLanguageDependentNames, ThcDeviceUpdateLockObject);
#pragma warning restore 4014
        }

        /// <summary>
        /// Refreshes the THC devices view and the localized names of its devices.
        /// </summary>
        private void RepopulateThcDevicesList()
        {
            // The handler is detached during Refresh so any current-item change it causes is not
            // sent to the controller as a user selection.
            this.thcDevicesView.CurrentChanged -= ThcDevicesView_CurrentChanged;
            this.thcDevicesView.Refresh();
            this.thcDevicesView.CurrentChanged += ThcDevicesView_CurrentChanged;

            // Names are reset after each refresh so newly added devices also get localized names.
            RepopulateLanguageDependentNames();
        }

        /// <summary>
        /// Repopulate device list of UI, in case when language is changed
        /// </summary>
        private void RepopulateLanguageDependentNames()
        {
            // Only the four special models get localized names from application resources;
            // TryFindResource yields null for a missing key, and the as cast yields null for a
            // non-string resource.
            foreach (var item in this.thcDevices)
            {
                string modelName = item.ModelName;
                if (modelName == Constants.ThcSimulateDevice)
                {
                    item.LocalizedDeviceName = Application.Current.TryFindResource("AvailableDevicesListSimul") as string;
                }
                else if (modelName == Constants.ThcUpDownOnStoppDevice)
                {
                    item.LocalizedDeviceName = Application.Current.TryFindResource("AvailableDevicesListUpDownOnStop") as string;
                }
                else if (modelName == Constants.ThcManualDevice)
                {
                    item.LocalizedDeviceName = Application.Current.TryFindResource("AvailableDevicesListManual") as string;
                }
                else if (modelName == Constants.ThcExternalDevice)
                {
                    // The external model uses the resource key named for physical devices.
                    item.LocalizedDeviceName = Application.Current.TryFindResource("AvailableDevicesListPhysical") as string;
                }
                else
                {
                    // Devices with any other model keep the name they already have.
                    continue;
                }
            }
        }
        #endregion // Private Methods

        #endregion // Methods
    }
}
