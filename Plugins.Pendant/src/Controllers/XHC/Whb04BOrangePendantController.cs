/*
 * Bridges a WHB04B orange pendant to the plugin's pendant control model through the
 * IShuttleInterface service taken from the IoC container. GetAvailableDevices lists attached
 * units, RegisterDevice stores the chosen ShuttleInfo, and ActivateDevice subscribes to
 * DeviceStateChanged and starts a display timer, so RegisterDevice must come first. Each incoming
 * state packet is compared with the last seen axis switch, jog switch, button and encoder values,
 * and only the differences are collected and raised as one ControlsChanged event. In the other
 * direction, UpdateControlState sets a flag that the timer checks before pushing rounded host
 * coordinates to the pendant display. StopDevice undoes activation and resets the remembered
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.XHCModule;
using Plugins.Pendant.Models;
using Shared.Core;
using Shared.Models;

namespace Plugins.Pendant.Controllers.XHC
{
    /// <summary>
    /// Pendant to USB bridge controller. 
    /// </summary>
    [SuppressMessage("ReSharper", "LocalizableElement")]
    [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
    internal class Whb04BOrangePendantController : IPendantController, IControllerEventsPublisher, IDisposable
    {
        /// <summary>
        /// Static, so display updates from every instance of this controller are serialized on one
        /// lock; packet handling does not take it.
        /// </summary>
        private static readonly object DeviceUpdateLock = new object();

        #region IPendantController implementation
        /// <inheritdoc />
        public event EventHandler<EventArgs<ControllerEventContext>> ControllerEventFired;
        #endregion


        /// <summary>
        ///     Indicates whether the controller has been disposed.
        /// </summary>
        private bool _disposed;
        /// <summary>
        ///     The timer periodically refreshing the device display.
        /// </summary>
        private Timer _deviceUpdateTimer;

        /// <summary>
        ///     Reference to the pendant controls instance.
        /// </summary>
        private readonly PendantControls _controls;

        /// <summary>
        /// Resolved in the constructor; used for enumeration, activation, deactivation, incoming
        /// state events and outgoing display values.
        /// </summary>
        private readonly IShuttleInterface _xhcController;
        /// <summary>
        ///     Object with device settings.
        /// </summary>
        private ShuttleInfo _registeredDevice;

        /// <summary>
        /// Holds the result of the most recent enumeration and is replaced on every
        /// GetAvailableDevices call.
        /// </summary>
        private IEnumerable<ShuttleInfo> _availableWhBs;

        // ----------------------------------------------------

        #region IPendantController implementation

        /// <summary>
        ///     Finds WHB04B devices of this type and returns a list of PendantDevice found.
        /// </summary>
        /// <returns>List of found WHB04B devices.</returns>
        public IEnumerable<PendantDevice> GetAvailableDevices()
        {
            Logger.LogMessage("Searching for WHB04B (rev.2) series devices", Logger.Level.Debug, PluginConstants.PluginLabel);

            var devices = new List<PendantDevice>();

            // fetching USB devices
            _availableWhBs = _xhcController.GetAvailableDevices(XhcDevice.Whb04B);
            
            // Ordinal used only in the display name, so devices are named "#1", "#2", ... in
            // enumeration order; the number is positional and can change between calls.
            var i = 1;
            foreach (var whb in _availableWhBs)
            {
                // Device carries the ShuttleInfo itself; RegisterDevice accepts only a ShuttleInfo
                // and treats anything else as no device.
                devices.Add(new PendantDevice
                {
                    Type = PendantInputType.Whb04BOrange,
                    DeviceID = new DeviceId(whb.VendorId, whb.ProductId),
                    InterfacePath = whb.InterfacePath,
                    Name = string.Format("{0}, #{1}", PluginConstants.Whb04BOrangeDeviceName, i),
                    Device = whb
                });
                i++;
            }

            Logger.LogMessage(string.Format("Found {0} WHB04B (rev.2) series devices:", devices.Count), Logger.Level.Debug, PluginConstants.PluginLabel);
            foreach (var whb in devices)
                Logger.LogMessage(string.Format("WHB04B (rev.2) device: VID:{0} PID:{1} IF:{2}", whb.DeviceID.Vid, whb.DeviceID.Pid, whb.InterfacePath), Logger.Level.Debug, PluginConstants.PluginLabel);

            // A new list on each call; empty when no device is found.
            return devices;
        }

        /// <summary>
        ///     Returns settings of the device; it's ALWAYS null for the WHB04B device type.
        /// </summary>
        /// <returns>Null</returns>
        [SuppressMessage("ReSharper", "UnusedParameter.Global")]
        public object GetRegisteredDeviceSettings()
        {
            return null;
        }


        /// <summary>
        ///     Ignores the settings as no hardware settings are needed and reports the default connection state.
        /// </summary>
        /// <param name="settings">Device settings.</param>
        public void SetRegisteredDeviceSettings(object settings)
        {
            // The settings argument is not read; the event always reports the Default connection
            // state.
            ControllerEventFired.Raise(this, new EventArgs<ControllerEventContext>(new ControllerEventContext(ControllerEventType.DeviceConnectionStateChanged, PendantConnectionState.Default)));
        }

        /// <summary>
        ///     Returns static data with button mappings for WHB04B pendant type. None parameters
        ///     of the device are taking into account in this method as they are not supported and/or
        ///     not used in this plugin.
        /// </summary>
        /// <remarks>
        ///     WHB04B is proprietory device, we can't guess it's parameters
        /// </remarks>
        /// <returns>List of mapped PendantControls</returns>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public IEnumerable<PendantControl> GetMappedButtons()
        {
            // Returns the values of the static button table, one entry per mapped button.
            return PluginConstants.Whb04BOrangePendantButtonMappings.Values.ToList();
        }

        /// <summary>
        ///     Returns static data with axis mappings for WHB04B pendant type.
        /// </summary>
        /// <returns>List of axis control mappings</returns>
        public IEnumerable<PendantControl> GetMappedAxes()
        {
            // The axis table maps switch positions to controls; Distinct collapses repeats so a
            // control shared by several positions is listed once.
            return PluginConstants.Whb04BRev2PendantAxisMappings.Values.Distinct().ToList();
        }

        /// <summary>
        ///     Provides the plugin fresh configuration data.
        /// </summary>
        /// <param name="profile">Updated PendantProfile</param>
        public void UpdateDataFromProfile(PendantProfile profile)
        {
            // Profiles of any other type are ignored and the current divider is kept.
            if (profile is Whb04BPendantProfile prof)
            {
                Logger.LogMessage($"maxEncoderSpeed changed from {_maxEncoderSpeed} to {prof.EncoderFullSpeedValue}", Logger.Level.Info);
                // A value of zero is accepted here and replaced by the default divider the next
                // time ProcessEncoder runs.
                _maxEncoderSpeed = prof.EncoderFullSpeedValue;
            }
        }

        /// <summary>
        /// Allows plugin to update device data
        /// </summary>
        public void UpdateControlState()
        {
            // Several calls between two timer ticks collapse into a single display update.
            _stateUpdated = true;
        }

        /// <inheritdoc />
        public void RegisterDevice(object device)
        {
            // A non-ShuttleInfo argument yields null, which turns ActivateDevice and StopDevice
            // into no-ops.
            _registeredDevice = device as ShuttleInfo;
            
            // Tags the shared device info with the Orange modification before it is activated.
            if (_registeredDevice != null)
                _registeredDevice.Modification = Whb04BModification.Orange;
        }

        /// <summary>
        ///     Start data cycle with a specified device.
        /// </summary>
        public void ActivateDevice()
        {
            // Failures are logged and swallowed, so the caller gets no exception.
            try
            {
                if (_registeredDevice == null)
                    return;

                // Removing before adding keeps the handler attached once even if ActivateDevice is
                // called repeatedly.
                _xhcController.DeviceStateChanged -= RegisteredDeviceStateChanged;
                _xhcController.DeviceStateChanged += RegisteredDeviceStateChanged;

                _xhcController.Activate(_registeredDevice);

                // Cleared so that a Dispose after reactivation runs StopDevice again.
                _disposed = false;
                // The first tick comes after one interval and ticks repeat at that interval on
                // thread-pool threads.
                _deviceUpdateTimer = new Timer(ConsiderUpdatingDeviceDisplay, null, PluginConstants.WhbDisplayUpdateInterval, PluginConstants.WhbDisplayUpdateInterval);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
            }
        }

        /// <summary>
        ///     Stop data cycle with the registered device.
        /// </summary>
        public void StopDevice()
        {
            try
            {
                if (_registeredDevice == null)
                    return;

                // Stops further display ticks before the device is deactivated.
                DisposeTimer();

                _xhcController.DeviceStateChanged -= RegisteredDeviceStateChanged;
                _xhcController.Deactivate(_registeredDevice);

                // Resetting to Unknown and None means the first packet after the next activation
                // is reported as a change for both switches.
                _registeredDevice = null;
                _lastAxisSwitchState = Whb04BOrangeAxisSwitch.Unknown;
                _lastJogSwitchState = Whb04BOrangeJogModeSwitch.Unknown;
                _lastMeaningfulButtonPressed = Whb04BOrangePendantButton.None;
                _lastEncoderSpeed = 0;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
            }
        }
        #endregion

        /// <summary>
        /// Safe to call when no timer exists; nulling the field makes repeated calls harmless.
        /// </summary>
        private void DisposeTimer()
        {
            if (_deviceUpdateTimer == null)
                return;

            _deviceUpdateTimer.Dispose();
            _deviceUpdateTimer = null;
        }

        /// <summary>
        /// Timer callback: sends nothing unless UpdateControlState set the flag since the last
        /// send.
        /// </summary>
        private void ConsiderUpdatingDeviceDisplay(object timerStateObject)
        {
            if (_xhcController == null || !_stateUpdated)
            {
                return;
            }

            // this is done to update the axis values from the state machine
            lock (DeviceUpdateLock)
            {
                // Host control values are treated as on when positive, see GetIsMachineCoords.
                var machineCoords = GetIsMachineCoords(_controls.GetHostControlValue(PMID.BtnMCoordId));
                var value = new Whb04BOrangeValue
                {
                    IsMachineCoords = machineCoords,
                    IsIncrementalJog = GetIsIncJogModeSelected(_controls.GetHostControlValue(PMID.BtnJogModeStepId)),
                    
                };

                // X, Y and Z positions show the X/Y/Z triple and A, B and C show the A/B/C triple;
                // any other position (such as Unknown) leaves the three coordinates at their
                // defaults.
                switch (_lastAxisSwitchState)
                {
                    case Whb04BOrangeAxisSwitch.X:
                    case Whb04BOrangeAxisSwitch.Y:
                    case Whb04BOrangeAxisSwitch.Z:
                        if (machineCoords)
                        {
                            // Rounded to WhbDisplayMeaningfulDigits decimal places before being
                            // sent to the device.
                            value.CoordFirst = Math.Round(_controls.GetHostControlValue(PMID.AxisMCoordXId), PluginConstants.WhbDisplayMeaningfulDigits);
                            value.CoordSecond = Math.Round(_controls.GetHostControlValue(PMID.AxisMCoordYId), PluginConstants.WhbDisplayMeaningfulDigits);
                            value.CoordThird = Math.Round(_controls.GetHostControlValue(PMID.AxisMCoordZId), PluginConstants.WhbDisplayMeaningfulDigits);
                        }
                        else
                        {
                            value.CoordFirst = Math.Round(_controls.GetHostControlValue(PMID.AxisXCoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                            value.CoordSecond = Math.Round(_controls.GetHostControlValue(PMID.AxisYCoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                            value.CoordThird = Math.Round(_controls.GetHostControlValue(PMID.AxisZCoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                        }
                        break;
                    case Whb04BOrangeAxisSwitch.A:
                    case Whb04BOrangeAxisSwitch.B:
                    case Whb04BOrangeAxisSwitch.C:
                        if (machineCoords)
                        {
                            value.CoordFirst = Math.Round(_controls.GetHostControlValue(PMID.AxisMCoordAId), PluginConstants.WhbDisplayMeaningfulDigits);
                            value.CoordSecond = Math.Round(_controls.GetHostControlValue(PMID.AxisMCoordBId), PluginConstants.WhbDisplayMeaningfulDigits);
                            value.CoordThird = Math.Round(_controls.GetHostControlValue(PMID.AxisMCoordCId), PluginConstants.WhbDisplayMeaningfulDigits);
                        }
                        else
                        {
                            value.CoordFirst = Math.Round(_controls.GetHostControlValue(PMID.AxisACoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                            value.CoordSecond = Math.Round(_controls.GetHostControlValue(PMID.AxisBCoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                            value.CoordThird = Math.Round(_controls.GetHostControlValue(PMID.AxisCCoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                        }
                        break;
                }

                _xhcController.UpdateValues(_registeredDevice, value);
                // Cleared after sending, so the next tick skips until the host reports another
                // update.
                _stateUpdated = false;
            }
        }

        /// <summary>
        /// Any positive value means machine coordinates; zero or negative means work coordinates.
        /// </summary>
        private static bool GetIsMachineCoords(double numValue)
        {
            return numValue > 0;
        }

        /// <summary>
        /// Any positive value selects incremental (step) jog; zero or negative does not.
        /// </summary>
        private static bool GetIsIncJogModeSelected(double value)
        {
            return value > 0d;
        }

        /// <summary>
        /// The interface raises events for every active device, so packets whose source is not the
        /// registered device are dropped.
        /// </summary>
        private void RegisteredDeviceStateChanged(object sender, EventArgs<ShuttleState> e)
        {
            if (!e.Data.SourceDevice.Equals(_registeredDevice))
                return;
            HandleDeviceState(e.Data.DataPacket);
        }

        /// <summary>
        /// Packets of any other type are ignored without raising an event.
        /// </summary>
        private void HandleDeviceState(ShuttleStatePacket statePacket)
        {
            if (!(statePacket is Whb04BOrangeStatePacket packet))
                return;

            // One dictionary is reused for every packet, so it is cleared first and each event
            // carries only this packet's changes.
            _controlsChanged.Clear();

            // Axis and jog switches and buttons add entries with Add, while the Function release
            // and encoder values use the indexer so they overwrite existing keys.
            ProcessAxisSwitch(packet.AxisSwitchPosition);
            ProcessJogSwitch(packet.JogModeSwitchPosition);
            ProcessButtons(packet.FirstButton, packet.SecondButton);
            ProcessEncoder(packet.EncoderVelocity);

            // No event is raised when the packet matches the remembered state.
            if (_controlsChanged.Count <= 0) return;
            ControllerEventFired.Raise(this, new EventArgs<ControllerEventContext>(new ControllerEventContext(ControllerEventType.ControlsChanged, _controlsChanged)));
        }

        /// <summary>
        /// Reports the axis switch only when its position differs from the last packet.
        /// </summary>
        private void ProcessAxisSwitch(Whb04BOrangeAxisSwitch switchPosition)
        {
            if (_lastAxisSwitchState == switchPosition)
                return;

            Logger.LogDebug($"Axis Switch position changed: {switchPosition:G}", PluginConstants.PluginLabel);
            _lastAxisSwitchState = switchPosition;

            // The switch control's value is the numeric value of the mapped PendantControl; an
            // unmapped position reports -1.
            if (PluginConstants.Whb04BRev2PendantAxisMappings.TryGetValue(switchPosition, out var mapped))
                _controlsChanged.Add(_axisSwitcherControl, (float)mapped);
            else
            {
                _controlsChanged.Add(_axisSwitcherControl, -1f);
                Logger.LogMessage(string.Format($"Jog switch position <{switchPosition}> is missing in the WHB04BPendantAxisMappings table! No PendantControl attached"), Logger.Level.Warn);
            }
        }

        /// <summary>
        /// Same change detection as the axis switch, using the jog mode table and the second switch
        /// control.
        /// </summary>
        private void ProcessJogSwitch(Whb04BOrangeJogModeSwitch switchPosition)
        {
            if (_lastJogSwitchState == switchPosition)
                return;

            Logger.LogDebug($"Jog Mode Switch position changed: {switchPosition:G}", PluginConstants.PluginLabel);
            _lastJogSwitchState = switchPosition;

            // A mapped position reports the control's numeric value; an unmapped one reports -1.
            if (PluginConstants.Whb04BRev2PendantJogModeMappings.TryGetValue(switchPosition, out var mapped))
                _controlsChanged.Add(_jogSwitcherControl, (float)mapped);
            else
            {
                _controlsChanged.Add(_jogSwitcherControl, -1f);
                Logger.LogMessage(string.Format($"Jog switch position <{switchPosition}> is missing in the WHB04BPendantAxisMappings table! No PendantControl attached"), Logger.Level.Warn);
            }
        }

        private void ProcessButtons(Whb04BOrangePendantButton firstButton, Whb04BOrangePendantButton secondButton)
        {
            // Function in the first slot starts a chord handler: Function alone ends an active
            // chord, while Function plus another button presses both.
            if (firstButton == Whb04BOrangePendantButton.Function)
            {
                if (secondButton == Whb04BOrangePendantButton.None)
                {
                    // Function held alone with no chord active reports nothing.
                    if (!_shortcutIsActive) return;

                    Logger.LogDebug($"Button released: Fn+{_lastMeaningfulButtonPressed:G}", PluginConstants.PluginLabel);
                    _shortcutIsActive = false;

                    // Chord release: Function and the chord partner both report 0.
                    if (PluginConstants.Whb04BOrangePendantButtonMappings.TryGetValue(firstButton, out var pendantControl))
                        _controlsChanged.Add(pendantControl, 0f);
                    else
                    {
                        _controlsChanged.Add(PendantControl.None, 0f);
                        Logger.LogMessage(string.Format($"First button <{firstButton}> is missing in the {nameof(PluginConstants.Whb04BOrangePendantButtonMappings)} table! No PendantControl attached"), Logger.Level.Warn);
                    }

                    if (PluginConstants.Whb04BOrangePendantButtonMappings.TryGetValue(_lastMeaningfulButtonPressed, out pendantControl))
                        _controlsChanged.Add(pendantControl, 0f);
                    else
                    {
                        _controlsChanged.Add(PendantControl.None, 0f);
                        Logger.LogMessage(string.Format($"Last meaningful button pressed <{_lastMeaningfulButtonPressed}> is missing in the {nameof(PluginConstants.Whb04BOrangePendantButtonMappings)} table! No PendantControl attached"), Logger.Level.Warn);
                    }

                    // secondButton is None on this path, so this clears the remembered partner.
                    _lastMeaningfulButtonPressed = secondButton;
                }
                else
                {
                    // This branch has no change check, so Function and the partner report 1 on
                    // every packet while the chord is held.
                    Logger.LogDebug($"Button pressed: Fn+{secondButton:G}", PluginConstants.PluginLabel);
                    _lastMeaningfulButtonPressed = secondButton;
                    _shortcutIsActive = true;

                    if (PluginConstants.Whb04BOrangePendantButtonMappings.TryGetValue(firstButton, out var pendantControl))
                        _controlsChanged.Add(pendantControl, 1f);
                    else
                    {
                        _controlsChanged.Add(PendantControl.None, 0f);
                        Logger.LogMessage(string.Format($"First button <{firstButton}> is missing in the {nameof(PluginConstants.Whb04BOrangePendantButtonMappings)} table! No PendantControl attached"), Logger.Level.Warn);
                    }

                    if (PluginConstants.Whb04BOrangePendantButtonMappings.TryGetValue(secondButton, out pendantControl))
                        _controlsChanged.Add(pendantControl, 1f);
                    else
                    {
                        _controlsChanged.Add(PendantControl.None, 0f);
                        Logger.LogMessage(string.Format($"Second button <{secondButton}> is missing in the {nameof(PluginConstants.Whb04BOrangePendantButtonMappings)} table! No PendantControl attached"), Logger.Level.Warn);
                    }
                }
            }
            else
            {
                // Function is no longer held, so an active chord releases Function with 0.
                if (_shortcutIsActive)
                {
                    _shortcutIsActive = false;
                    // The indexer is used so this release cannot clash with an entry already added
                    // for Function earlier in the packet.
                    if (PluginConstants.Whb04BOrangePendantButtonMappings.TryGetValue(Whb04BOrangePendantButton.Function, out var fnControl))
                        _controlsChanged[fnControl] = 0f;
                }

                // Placed after the Function release so that release is still reported. Example:
                // after Fn+X, a packet with X alone releases Function, then returns here because X
                // is already remembered, so X stays pressed.
                if (_lastMeaningfulButtonPressed == firstButton)
                    return;

                Logger.LogDebug(firstButton == Whb04BOrangePendantButton.None ? $"Button released: {_lastMeaningfulButtonPressed:G}" : $"Button pressed: {firstButton:G}", PluginConstants.PluginLabel);

                // Releases the previously held button with 0 before pressing the new one.
                if (_lastMeaningfulButtonPressed != Whb04BOrangePendantButton.None)
                {
                    if (PluginConstants.Whb04BOrangePendantButtonMappings.TryGetValue(_lastMeaningfulButtonPressed, out var pendantControl))
                        _controlsChanged.Add(pendantControl, 0f);
                    else
                    {
                        _controlsChanged.Add(PendantControl.None, 0f);
                        Logger.LogMessage(string.Format($"Last meaningful button pressed <{_lastMeaningfulButtonPressed}> is missing in the {nameof(PluginConstants.Whb04BOrangePendantButtonMappings)} table! No PendantControl attached"), Logger.Level.Warn);
                    }
                }

                // A None first button is a pure release: the old button goes to 0 and nothing new
                // is pressed.
                if (firstButton != Whb04BOrangePendantButton.None)
                {
                    if (PluginConstants.Whb04BOrangePendantButtonMappings.TryGetValue(firstButton, out var pendantControl))
                        _controlsChanged.Add(pendantControl, 1f);
                    else
                    {
                        _controlsChanged.Add(PendantControl.None, 0f);
                        Logger.LogMessage(string.Format($"Fisrt button <{firstButton}> is missing in the {nameof(PluginConstants.Whb04BOrangePendantButtonMappings)} table! No PendantControl attached"), Logger.Level.Warn);
                    }
                }

                // Example: after Fn+X, a packet with no buttons reports Function 0 and X 0 and
                // leaves None remembered.
                _lastMeaningfulButtonPressed = firstButton;
            }
        }

        private void ProcessEncoder(sbyte encoderSpeed)
        {
            // A divider that is zero within DoubleValueDifference is replaced by the default, so
            // the division below always has a non-zero divisor.
            if (Math.Abs(_maxEncoderSpeed) < CommonSharedConstants.DoubleValueDifference)
                _maxEncoderSpeed = PluginConstants.WhbEncoderSpeedDividerDefault;

            // Compares raw readings, so a steady non-zero speed is reported once and not on every
            // packet.
            if (encoderSpeed == _lastEncoderSpeed)
                return;

            // Normalizes to two decimals and clamps to -1..1. For example, with a divider of 10 a
            // reading of 5 gives 0.5 and a reading of -25 gives -2.5, clamped to -1.
            var tmpSpeed = (float)Math.Round(encoderSpeed / _maxEncoderSpeed, 2);
            if (tmpSpeed < -1d)
                tmpSpeed = -1f;
            else if (tmpSpeed > 1d)
                tmpSpeed = 1f;

            Logger.LogDebug($"Encoder speed = {tmpSpeed}", PluginConstants.PluginLabel);
            // Indexer assignment overwrites any earlier value for the encoder control within the
            // same packet.
            _controlsChanged[_encoderFirstControl] = tmpSpeed;

            _lastEncoderSpeed = encoderSpeed;
        }

        /// <summary>
        ///     Set when the host control state was updated; allows the timer to refresh the device display.
        /// </summary>
        private bool _stateUpdated;

        /// <summary>
        /// True from a Function chord press until Function is held alone again or released.
        /// </summary>
        private bool _shortcutIsActive;

        /// <summary>
        /// The last non-Function button reported as pressed, or None. It drives plain press/release
        /// diffs and identifies the chord partner to release.
        /// </summary>
        private Whb04BOrangePendantButton _lastMeaningfulButtonPressed;

        /// <summary>
        /// Last reported axis switch position; reset to Unknown by StopDevice.
        /// </summary>
        private Whb04BOrangeAxisSwitch _lastAxisSwitchState;

        /// <summary>
        /// Last reported jog mode switch position; reset to Unknown by StopDevice.
        /// </summary>
        private Whb04BOrangeJogModeSwitch _lastJogSwitchState;

        /// <summary>
        /// Collects the changes from one packet and is passed as the ControlsChanged event payload.
        /// </summary>
        private readonly Dictionary<PendantControl, float> _controlsChanged = new Dictionary<PendantControl, float>();

        /// <summary>
        /// Fixed control slot that carries the axis switch position.
        /// </summary>
        private readonly PendantControl _axisSwitcherControl = PendantControl.Switch0;

        /// <summary>
        /// Fixed control slot that carries the jog mode switch position.
        /// </summary>
        private readonly PendantControl _jogSwitcherControl = PendantControl.Switch1;

        /// <summary>
        /// Fixed control slot that carries the normalized encoder speed.
        /// </summary>
        private readonly PendantControl _encoderFirstControl = PendantControl.Encoder0;

        /// <summary>
        /// Raw last encoder reading; StopDevice sets it to 0.
        /// </summary>
        private sbyte _lastEncoderSpeed;

        /// <summary>
        /// Divider for encoder readings, taken from the profile; zero until set, then replaced by
        /// the default at the first packet.
        /// </summary>
        private double _maxEncoderSpeed;

        // ----------------------------------------------------

        /// <summary>
        ///     Main constructor. Initializes all the controls and registers this device controller
        ///     in the thread handler.
        /// </summary>
        public Whb04BOrangePendantController()
        {
            // Do not load your data at design time.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            // XHCController is registered only when nothing else has registered IShuttleInterface,
            // so an existing registration takes precedence.
            if (!SimpleIoc.Default.IsRegistered<IShuttleInterface>())
                SimpleIoc.Default.Register<IShuttleInterface, XHCController>();

            // Both services come from the default container, which may return the same instances
            // to other users of the container.
            _controls = SimpleIoc.Default.GetInstance<PendantControls>();
            _xhcController = SimpleIoc.Default.GetInstance<IShuttleInterface>();
        }
        

        /// <summary>
        /// Guarded by _disposed so repeated calls do nothing; the disposing path stops the device,
        /// timer and event subscription.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            if (disposing)
            {
                StopDevice();
            }

            _disposed = true;
        }

        /// <summary>
        /// Standard dispose pattern entry point; suppressing finalization keeps the runtime from
        /// finalizing this object after it has been disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
