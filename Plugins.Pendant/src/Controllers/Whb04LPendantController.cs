/*
 * Drives a WHB04L pendant through an IShuttleInterface taken from SimpleIoc. Device input flows
 * RegisteredDeviceStateChanged → HandleDeviceState → ProcessSwitch, ProcessButtons and
 * ProcessEncoder, which compare each packet with the remembered last* fields and collect the
 * differences in the shared controlsChanged dictionary for a single ControllerEventFired
 * notification. Output goes the other way: UpdateControlState only sets a flag, and a periodic
 * timer then pushes rounded host coordinates, overrides, rates, jog step and units to the pendant
 * display. The expected order is GetAvailableDevices, RegisterDevice with one of the returned
 * Device objects, then ActivateDevice; StopDevice or Dispose ends the session and clears the
 * remembered state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Common;
using Common.Constants;
using Common.EventArgs;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Shared;
using Shared.Core;
using Shared.Models;

namespace Plugins.Pendant.Controllers
{
    public class Whb04LPendantController : IPendantController
    {
        /// <summary>
        /// Resolved once in Initialize from the default SimpleIoc container.
        /// </summary>
        private IShuttleInterface xhcController;
        private IEnumerable<ShuttleInfo> availableWHBs;
        /// <summary>
        /// Set by RegisterDevice with an as-cast, so an argument that is not a ShuttleInfo leaves
        /// it null and ActivateDevice then does nothing. It also filters incoming state events to
        /// this one device.
        /// </summary>
        private ShuttleInfo registeredDevice;
        private readonly object deviceUpdateLock = new object();

        /// <summary>
        /// Drives ConsiderUpdatingDeviceDisplay; it is created in ActivateDevice and released in
        /// DisposeTimer.
        /// </summary>
        private Timer deviceUpdateTimer;

        private WHB04LStatePacket previousState = new WHB04LStatePacket(WHBPendantControl.None, 
            WHBPendantControl.None, WHBPendantControl.None, 0);

        /// <summary>
        /// Cleared at the start of each packet and refilled, so at event time it holds only the
        /// changes from the latest packet.
        /// </summary>
        private readonly Dictionary<PendantControl, float> controlsChanged = new Dictionary<PendantControl, float>();

        #region Implementation of IControllerEventsPublisher
        
        public event EventHandler<Common.EventArgs.EventArgs<ControllerEventContext>> ControllerEventFired;

        protected void OnControllerEventFired(ControllerEventContext data)
        {
            var handler = ControllerEventFired;
            if (handler != null) handler(this, new Common.EventArgs.EventArgs<ControllerEventContext>(data));
        } 
        #endregion

        /// <summary>
        /// Resolved when the object is built, even at design time, because field initializers run
        /// regardless of the check in the constructor.
        /// </summary>
        private readonly PendantControls controls = SimpleIoc.Default.GetInstance<PendantControls>();

        /// <summary>
        /// Stores value for switcher control
        /// </summary>
        private PendantControl switcherControl = PendantControl.Switch0;
        
        /// <summary>
        /// Stores value for encoder control
        /// </summary>
        private PendantControl encoderControl = PendantControl.Encoder0;

        /// <summary>
        /// lastButtonPressed, lastAxisSwitchState and lastEncoderSpeed hold the previous packet's
        /// values for change detection, and StopDevice resets them.
        /// </summary>
        private WHBPendantControl lastButtonPressed;

        private WHBPendantControl lastAxisSwitchState;

        private sbyte lastEncoderSpeed;

        private float lastActualSpeed;

        /// <summary>
        /// Set by UpdateControlState and cleared after each display push, so display writes happen
        /// only after the host reports a change.
        /// </summary>
        private bool stateUpdated;

        /// <summary>
        /// Divisor that turns raw encoder counts into a -1..1 speed. It starts at 0, and
        /// ProcessEncoder treats 0 as unset and substitutes the plugin default.
        /// </summary>
        private double _maxEncoderSpeed;

        public Whb04LPendantController()
        {
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                Initialize();
            }
        }

        private void Initialize()
        {
            // XHCController is registered only when no implementation is registered yet, so an
            // existing registration is reused.
            if (!SimpleIoc.Default.IsRegistered<IShuttleInterface>())
            {
                SimpleIoc.Default.Register<IShuttleInterface, XHCController>();
            }
            xhcController = SimpleIoc.Default.GetInstance<IShuttleInterface>();
        }

        #region Implementation of IPendantController

        public IEnumerable<PendantControl> GetMappedButtons()
        {
            // ToList returns a snapshot of the mapping values rather than a live view.
            return PluginConstants.WhbPendantButtonMappings.Values.ToList();
        }

        public IEnumerable<PendantControl> GetMappedAxes()
        {
            return PluginConstants.WhbPendantAxisMappings.Values.ToList();
        }

        public IEnumerable<PendantDevice> GetAvailableDevices()
        {
            Logger.LogMessage("Searching for WHBDevices", Logger.Level.Debug, PluginConstants.PluginLabel);
            var availableDevices = new List<PendantDevice>();
            availableWHBs = xhcController.GetAvailableDevices(XhcDevice.Whb04L);
            // Devices are named by their 1-based position in the enumeration, so the second device
            // found gets suffix "#2" and names can change if the enumeration order changes.
            var ctr = 1;
            foreach (var shuttleInfo in availableWHBs)
            {
                var pendant = new PendantDevice();
                pendant.Type = PendantInputType.Whb04LPendant;
                pendant.DeviceID = new DeviceId(shuttleInfo.VendorId, shuttleInfo.ProductId);
                pendant.InterfacePath = shuttleInfo.InterfacePath;
                pendant.Name = string.Format("{0}, #{1}", PluginConstants.Whb04LDeviceName, ctr);
                // The ShuttleInfo is stored on Device so that the caller can pass it back to
                // RegisterDevice.
                pendant.Device = shuttleInfo;
                ctr++;
                availableDevices.Add(pendant);
            }
            Logger.LogMessage(string.Format("Found {0} WHBDevices:", availableDevices.Count), Logger.Level.Debug, 
                PluginConstants.PluginLabel);
            foreach (var device in availableDevices)
            {
                Logger.LogMessage(string.Format("WHBDevice: VID:{0} PID:{1} IF:{2}", 
                    device.DeviceID.Vid, device.DeviceID.Pid, device.InterfacePath),
                    Logger.Level.Debug, 
                    PluginConstants.PluginLabel);
            }
            return availableDevices;
        }

        public void RegisterDevice(object device)
        {
            registeredDevice = device as ShuttleInfo;
        }

        public object GetRegisteredDeviceSettings()
        {
            return null;
        }

        public void SetRegisteredDeviceSettings(object settings)
        {
            OnControllerEventFired(new ControllerEventContext(ControllerEventType.DeviceConnectionStateChanged,
                PendantConnectionState.Default));
        }

        public void ActivateDevice()
        {
            try
            {
                if (registeredDevice != null)
                {
                    // Detaching before attaching keeps repeated ActivateDevice calls from
                    // subscribing the handler twice and duplicating every event.
                    xhcController.DeviceStateChanged -= RegisteredDeviceStateChanged;
                    xhcController.DeviceStateChanged += RegisteredDeviceStateChanged;
                    xhcController.Activate(registeredDevice);
                    // Clearing the flag lets a later Dispose run StopDevice again after
                    // reactivation.
                    disposed = false;
                    // The first tick comes after one interval, and ticks then repeat at that
                    // interval on thread-pool threads.
                    deviceUpdateTimer = new Timer(ConsiderUpdatingDeviceDisplay, null, 
                        PluginConstants.WhbDisplayUpdateInterval, PluginConstants.WhbDisplayUpdateInterval);
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged and swallowed, so the caller gets no signal that
                // activation failed.
                Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
            }
        }

        public void UpdateControlState()
        {
            // Several calls between two timer ticks merge into one display update.
            stateUpdated = true;
        }

        private void ConsiderUpdatingDeviceDisplay(object timerStateObject)
        {
            if (xhcController != null && stateUpdated)
            {
                // The lock serializes timer callbacks, which can overlap if one push takes longer
                // than the interval.
                lock (deviceUpdateLock)
                {
                    var updateValue = new Whb04LValue();
                    // With the axis switch on A, the X fields of the display carry the A-axis work
                    // and machine coordinates instead of X.
                    if (lastAxisSwitchState == WHBPendantControl.SwitchA)
                    {
                        updateValue.WorkX = Math.Round(controls.GetHostControlValue(PMID.AxisACoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                        updateValue.MachineX = Math.Round(controls.GetHostControlValue(PMID.AxisMCoordAId), PluginConstants.WhbDisplayMeaningfulDigits);
                    }
                    else
                    {
                        updateValue.WorkX = Math.Round(controls.GetHostControlValue(PMID.AxisXCoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                        updateValue.MachineX = Math.Round(controls.GetHostControlValue(PMID.AxisMCoordXId), PluginConstants.WhbDisplayMeaningfulDigits);
                    }
                    updateValue.WorkY = Math.Round(controls.GetHostControlValue(PMID.AxisYCoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                    updateValue.MachineY = Math.Round(controls.GetHostControlValue(PMID.AxisMCoordYId), PluginConstants.WhbDisplayMeaningfulDigits);
                    updateValue.WorkZ = Math.Round(controls.GetHostControlValue(PMID.AxisZCoordId), PluginConstants.WhbDisplayMeaningfulDigits);
                    updateValue.MachineZ = Math.Round(controls.GetHostControlValue(PMID.AxisMCoordZId), PluginConstants.WhbDisplayMeaningfulDigits);
                    // Override percentages and feed and spindle rates are rounded to whole
                    // numbers; coordinates keep WhbDisplayMeaningfulDigits decimals.
                    updateValue.Fro =
                        Math.Round(controls.GetHostControlValue(PMID.FrCurPercent));
                    updateValue.Sro = Math.Round(controls.GetHostControlValue(PMID.SpCurPercent));
                    updateValue.CurrentFeed =
                        Math.Round(controls.GetHostControlValue(PMID.FrCurMinuteId));
                    updateValue.CurrentSpindle =
                        Math.Round(controls.GetHostControlValue(PMID.SpCurMinuteId));
                    updateValue.StepValue = GetJogStepDisplayMode(controls.GetHostControlValue(PMID.JogStepId));
                    updateValue.CurrentUnits = GetCurrentUnits(controls.GetHostControlValue(PMID.LedCurrentServerUnitsId));
                    xhcController.UpdateValues(registeredDevice, updateValue);
                    stateUpdated = false;
                }
            }
        }

        private byte GetCurrentUnits(double numValue)
        {
            // Any positive LED value gives 1; zero or a negative value gives 0.
            return (numValue > 0) ? (byte)1 : (byte)0;
        }

        private JogStepDisplayMode GetJogStepDisplayMode(double jogStep)
        {
            var jogStepResult = JogStepDisplayMode.Continuous;
            // Bit 0 of the jog-mode value selects step mode, and only then is the step mapped. For
            // example, a step of 999.6 rounds to 1000 and gives Thousand, while 0.5 rounds to 0
            // and stays Continuous. Without bit 0 the result is always Continuous.
            var continuousJogMode = (int) controls.GetHostControlValue(PMID.BtnJogModeStepId);
            if ((continuousJogMode & 1) > 0)
            {
                var intJogStep = Convert.ToInt32(jogStep);
                if (intJogStep == 1000)
                {
                    jogStepResult = JogStepDisplayMode.Thousand;
                }
                else if (intJogStep == 100)
                {
                    jogStepResult = JogStepDisplayMode.Hundred;
                }
                else if (intJogStep == 10)
                {
                    jogStepResult = JogStepDisplayMode.Ten;
                }
                else if (intJogStep == 1)
                {
                    jogStepResult = JogStepDisplayMode.One;
                }
            }
            return jogStepResult;
        }

        private void RegisteredDeviceStateChanged(object sender, Common.EventArgs.EventArgs<ShuttleState> e)
        {
            // Packets from any other device reported by the shared interface are ignored.
            if (e.Data.SourceDevice.Equals(registeredDevice))
            {
                HandleDeviceState(e.Data.DataPacket);
            }
        }

        private void HandleDeviceState(ShuttleStatePacket statePacket)
        {
            var whb04LPacket = statePacket as WHB04LStatePacket;
            // Packets of any other packet type are dropped silently.
            if(whb04LPacket == null)
                return;
            // Switch, buttons and encoder are processed in that order into one dictionary, and an
            // event fires only when at least one of them changed.
            controlsChanged.Clear();
            ProcessSwitch(whb04LPacket.SwitchPosition);
            ProcessButtons(whb04LPacket.FirstButton);
            ProcessEncoder(whb04LPacket.EncoderVelocity);
            if (controlsChanged.Count > 0)
            {
                OnControllerEventFired(new ControllerEventContext(ControllerEventType.ControlsChanged, controlsChanged));
            }
        }

        private void ProcessButtons(WHBPendantControl firstButton)
        {
            // Only the first button in each packet is tracked. A change reports the old button as
            // released (0) and the new one as pressed (1), so moving directly from button P to
            // button Q yields {P:0, Q:1} in one event.
            if (lastButtonPressed == firstButton)
                return;
            if (lastButtonPressed != WHBPendantControl.None)
            {
                controlsChanged.Add(PluginConstants.WhbPendantButtonMappings[lastButtonPressed], 0);
            }
            if (firstButton != WHBPendantControl.None)
            {
                controlsChanged.Add(PluginConstants.WhbPendantButtonMappings[firstButton], 1);
            }
            Logger.LogDebug(
                firstButton != WHBPendantControl.None ? string.Format("Button pressed: {0:G}", firstButton) : 
                string.Format("Button released: {0:G}", lastButtonPressed), 
                PluginConstants.PluginLabel);
            lastButtonPressed = firstButton;
        }

        private void ProcessSwitch(WHBPendantControl switchPosition)
        {
            if (lastAxisSwitchState == switchPosition)
                return;
            Logger.LogDebug(
                string.Format("Switch position changed: {0:G}", switchPosition),
                PluginConstants.PluginLabel);
            lastAxisSwitchState = switchPosition;
            // The switch is reported on one control whose value is the integer of the
            // PendantControl mapped to the new position.
            controlsChanged.Add(switcherControl, 
                (int) PluginConstants.WhbPendantAxisMappings[switchPosition]);
        }

        private void ProcessEncoder(sbyte encoderSpeed)
        {
            // A divisor within DoubleValueDifference of zero counts as unset and is replaced by
            // the default, so the division below never uses zero.
            if (Math.Abs(_maxEncoderSpeed) < CommonSharedConstants.DoubleValueDifference)
            {
                _maxEncoderSpeed = PluginConstants.WhbEncoderSpeedDividerDefault;
            }
            // An unchanged raw speed produces no entry, but a return to 0 after movement does,
            // which signals that rotation stopped.
            if (encoderSpeed == lastEncoderSpeed)
                return;
            // The speed is scaled and rounded to two decimals, then clamped. With a divisor of 20:
            // raw 5 gives 0.25, raw -7 gives -0.35, and raw 30 gives 1.5, which is clamped to 1.
            var encoderActualSpeed = (float) Math.Round(encoderSpeed/_maxEncoderSpeed, 2);
            if (encoderActualSpeed < -1)
            {
                encoderActualSpeed = -1;
            }
            else if (encoderActualSpeed > 1)
            {
                encoderActualSpeed = 1;
            }
            Logger.LogDebug(string.Format("Encoder speed = {0}", encoderActualSpeed), PluginConstants.PluginLabel);
            // The indexer sets the entry, so a key already in the dictionary is overwritten rather
            // than rejected.
            controlsChanged[encoderControl] = encoderActualSpeed;
            lastActualSpeed = encoderActualSpeed;
            lastEncoderSpeed = encoderSpeed;
        }

        /// <summary>
        /// Reset 
        /// </summary>
        public void StopDevice()
        {
            try
            {
                if (registeredDevice != null)
                {
                    // The timer is released first, so no further display ticks are scheduled for
                    // the device being released.
                    DisposeTimer();
                    xhcController.DeviceStateChanged -= RegisteredDeviceStateChanged;
                    xhcController.Deactivate(registeredDevice);
                    // A new session needs RegisterDevice again before ActivateDevice, because this
                    // reference is cleared.
                    registeredDevice = null;
                    // Clearing the remembered state means the next session's first packet reports
                    // its switch, button and encoder values as changes.
                    lastAxisSwitchState = WHBPendantControl.None;
                    lastButtonPressed = WHBPendantControl.None;
                    lastEncoderSpeed = 0;
                    lastActualSpeed = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
            }
        }

        private void DisposeTimer()
        {
            if (deviceUpdateTimer != null)
            {
                deviceUpdateTimer.Dispose();
                deviceUpdateTimer = null;
            }
        }

        public void UpdateDataFromProfile(PendantProfile profile)
        {
            // Profiles of any other type leave the encoder divisor unchanged.
            var whbProfile = profile as Whb04LPendantProfile;
            if(whbProfile == null)
                return;
            Logger.LogInfo(string.Format("MaxEncoderSpeed changed from {0} to {1}", _maxEncoderSpeed, whbProfile.EncoderFullSpeedValue), PluginConstants.PluginLabel);
            // A profile value of 0 falls back to the default divisor on the next encoder packet.
            _maxEncoderSpeed = whbProfile.EncoderFullSpeedValue;
        }

        #endregion  

        #region Implementation of IDisposable

        private bool disposed;

        /// <remarks>
        /// Implementation of the Dispose pattern.
        /// </remarks>
        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <remarks>
        /// Implementation of the Dispose pattern.
        /// </remarks>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>, 
        /// false when called during finalization.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls no-ops, and StopDevice runs only on explicit
            // disposal.
            if (!disposed)
            {
                if (disposing)
                {
                    StopDevice();
                }
                disposed = true;
            }
        }
        #endregion
    }
}
