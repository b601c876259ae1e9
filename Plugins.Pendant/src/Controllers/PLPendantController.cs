/*
 * Links a PL pendant device, reached through PendCtl, to the host's pendant controller interfaces,
 * turning raw device packets into ControlsChanged events. After RegisterDevice and ActivateDevice,
 * a polling timer repeatedly peeks the latest packet, turns buttons, axis selector, FRO
 * potentiometer and encoder into mapped control values, and sends back LED and button-acknowledge
 * bits. Changing the device address pauses polling, starts a search timer that looks for the same
 * serial number, and resumes polling when the search ends. StopDevice or Dispose tears down both
 * timers and the device link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows;
using Common.EventArgs;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.PLPendantModule;
using Plugins.Pendant.PLPendantModule.Devices;
using Shared.Core;
using Shared.Models;
using LogLevel = Shared.Core.Logger.Level;

namespace Plugins.Pendant.Controllers
{
    public class PLPendantController : IPendantController, IControllerEventsPublisher, IDisposable
    {
        #region Events

        /// <summary>
        /// Raised for control changes and for connection-state changes during an address change;
        /// handlers can run on timer threads.
        /// </summary>
        public event EventHandler<Common.EventArgs.EventArgs<ControllerEventContext>> ControllerEventFired;

        protected void OnControllerEventFired(ControllerEventContext data)
        {
            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from causing a NullReferenceException.
            EventHandler<Common.EventArgs.EventArgs<ControllerEventContext>> handler = ControllerEventFired;
            if (handler != null) handler(this, new Common.EventArgs.EventArgs<ControllerEventContext>(data));
        }
        #endregion

        #region Fields
        private readonly PendantControls controls =
            SimpleIoc.Default.GetInstance<PendantControls>();
        /// <summary>
        /// FRO mapping of the current profile; while null, ProcessFRO reports nothing.
        /// </summary>
        private AnalogMinMaxPendantFunction _currentFro;
        private readonly object pollingTimerLock = new object();
        private readonly object searchTimerLock = new object();
        private readonly object deviceStateLock = new object();
        /// <summary>
        /// Control values gathered while one packet is processed; cleared at the start of each
        /// packet and sent as one ControlsChanged event.
        /// </summary>
        private readonly Dictionary<PendantControl, float> controlsChanged =
            new Dictionary<PendantControl, float>();
        private DateTime lastTime = DateTime.Now;
        private PLPendantAxis currentAxis = PLPendantAxis.Off;
        private bool stopped;
        private readonly PendantControl switcherControl = PendantControl.Switch0;
        private readonly PendantControl encoderFirstControl = PendantControl.Encoder0;
        private DevDescr registeredDevice;
        private Timer pollingTimer;
        private Timer searchTimer;
        private GeneralTimerState timerState;
        private PendCtl deviceController;
        private bool initialized;
        /// <summary>
        /// Buttons already reported as pressed and acknowledged to the device; RequestNewState
        /// sends this mask back with every request.
        /// </summary>
        private PLPendantButton buttonsProcessed;
        /// <summary>
        /// ButActive mask of the previous packet, used to find which active bits just appeared or
        /// disappeared.
        /// </summary>
        private PLPendantButton buttonsPrevActive;
        /// <summary>
        /// Rebuilt from scratch for each packet from the current axis and held button, then sent to
        /// the device.
        /// </summary>
        private PLPendantLED activeLEDs;
        /// <summary>
        /// Buttons reported as held; ProcessButtons adds at most one per packet and removes one per
        /// release.
        /// </summary>
        private PLPendantButton lastPressedButtons;
        /// <summary>
        /// Every button value except None, in the order the helper returns; that order decides
        /// which button wins when several change in one packet.
        /// </summary>
        private readonly List<PLPendantButton> buttonsEnum =
            Common.Helpers.Methods.HelperMethods.GetAllValuesOfEnum<PLPendantButton>().Where(x => !x.Equals(PLPendantButton.None)).ToList();
        private double lastFroValue;
        private int encoderPrev;
        private double lastActualSpeed;

        #endregion

        public PLPendantController()
        {
            // In the designer no device access is wanted, so construction stops here.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
                
            Initialize();
        }

        #region Public methods
        private void Initialize()
        {
        }

        #region External <=> Plugin methods
        /// <summary>
        ///     Used when pendant profile is changed from editor. New mapping should be applied
        ///     without pendant state reset. So pendant controller code need to handle profile change without redetecting pendant
        /// </summary>
        /// <param name="profile">Currently selected profile</param>
        public void UpdateDataFromProfile(PendantProfile profile)
        {
            // Other profile types leave the current FRO mapping unchanged.
            var plcmR1PendantProfile = profile as PlcmR1PendantProfile;
            if (plcmR1PendantProfile == null) return;

            // If the profile has no analog mapping for the FRO control, or it is not a min/max
            // function, _currentFro becomes null and FRO changes stop being reported.
            PendantControl froControl = PluginConstants.PlPendantAxisMappings[PLPendantAxis.FRO];
            _currentFro =
                plcmR1PendantProfile.AnalogAxisMappings.FirstOrDefault(x => x.Control.Equals(froControl)) as
                    AnalogMinMaxPendantFunction;
        }

        public IEnumerable<PendantControl> GetMappedButtons()
        {
            // Returns a new list of the mapped controls, so callers cannot change the constant
            // mapping through it.
            return PluginConstants.PlPendantButtonMappings.Values.ToList();
        }

        public IEnumerable<PendantControl> GetMappedAxes()
        {
            return PluginConstants.PlPendantAxisMappings.Values.ToList();
        }
        #endregion

        public IEnumerable<PendantDevice> GetAvailableDevices()
        {
            Logger.LogMessage("Searching for PLPendantDevices", LogLevel.Debug, PluginConstants.PluginLabel);

            var devices = new List<PendantDevice>();
            // The controller is created lazily and kept; RegisterDevice may reuse it.
            if (deviceController == null)
            {
                deviceController = new PendCtl();
            }

            foreach (DevDescr device in deviceController.GetDevices().ToList())
            {
                var dev = new PendantDevice();
                dev.Type = PendantInputType.PlPendant;
                var extendedDesc = new StringBuilder();
                // A description with exactly five comma fields yields the name from fields 1, 4
                // and 3 and the path text from fields 1, 2 and 4; any other count falls back to
                // the descriptor's own properties.
                var parameters = device.FullDescription.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                var nameFormat = Application.Current.TryFindResource("StrPlcmR1NameTemplate") as string;

                if (parameters.Length == 5)
                {
                    dev.Name = string.Format(nameFormat, parameters[1], parameters[4], parameters[3]);
                    extendedDesc.Append(parameters[1] + ", ");
                    extendedDesc.Append(parameters[2] + ", ");
                    extendedDesc.Append(parameters[4]);
                }
                else
                {
                    dev.Name = string.Format(nameFormat, device.Family.ToString(), device.SerialStr, device.VerStr);
                    extendedDesc.Append(device.Family + ", ");
                    extendedDesc.Append(device.MediaType + ", ");
                    extendedDesc.Append(device.SerialStr);
                }

                // No USB vendor or product id applies, so both parts are set to ushort.MaxValue.
                dev.DeviceID = new DeviceId(ushort.MaxValue, ushort.MaxValue);
                dev.Device = device;

                dev.InterfacePath = extendedDesc.ToString();

                // Duplicates are judged by PendantDevice equality, so devices that compare equal
                // appear once.
                if (!devices.Contains(dev))
                {
                    devices.Add(dev);
                }
            }

            Logger.LogMessage(string.Format("Found {0} PLPendantDevices", devices.Count), LogLevel.Debug, PluginConstants.PluginLabel);

            return devices;
        }

        public void RegisterDevice(object device)
        {
            // Anything other than a DevDescr leaves no registered device, and ActivateDevice then
            // does nothing.
            registeredDevice = device as DevDescr;

            if (deviceController == null)
            {
                deviceController = new PendCtl();
            }
        }

        public void ActivateDevice()
        {
            try
            {
                if (registeredDevice == null) return;
                if (!deviceController.Connect(registeredDevice)) return;

                // The same start packet that ResumeDevicePolling sends after reconnecting: no
                // LEDs, every bit of the second field set.
                deviceController.SendPacket(0, ushort.MaxValue);
                timerState = new GeneralTimerState();

                DisposeTimer();

                // A new GeneralTimerState is made before the old timer goes, so the new timer
                // never shares a state object with the old one.
                pollingTimer = new Timer(UpdateControllerState, timerState, PluginConstants.PlPendantPollingInterval, PluginConstants.PlPendantPollingInterval);
                // Clearing both flags lets a stopped or disposed controller be activated again,
                // and lets StopDevice and Dispose act again later.
                disposed = false;
                stopped = false;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, LogLevel.Error, PluginConstants.PluginLabel);
            }
        }

        public object GetRegisteredDeviceSettings()
        {
            // Only network devices have settings; a USB descriptor gives null.
            return registeredDevice as IPDevDescr;
        }

        public void SetRegisteredDeviceSettings(object settingsObj)
        {
            // ApplySettings is signalled before the input is checked, so listeners see it even
            // when the call returns early.
            OnControllerEventFired(
                new ControllerEventContext(ControllerEventType.DeviceConnectionStateChanged,
                    PendantConnectionState.ApplySettings));
            var ipData = settingsObj as IPData;

            if (ipData == null) return;
            if (deviceController == null) return;
            if (registeredDevice == null) return;

            // Only a static address is checked for conflicts; a non-static request goes straight
            // to the device.
            if (ipData.Static && !IpIsAvailable(ipData.Address))
            {
                OnControllerEventFired(
                    new ControllerEventContext(ControllerEventType.DeviceConnectionStateChanged,
                        PendantConnectionState.AddressIsInUse));
                return;
            }

            Logger.LogMessage(string.Format("New IP={0}, MASK={1} is available", ipData.Address, ipData.Mask),
                LogLevel.Debug, PluginConstants.PluginLabel);

            // Polling stops before the address changes, and the search timer then waits for the
            // device to reappear under its serial number before polling resumes.
            PauseDevicePolling();
            StartCurrentDeviceSearch();
            deviceController.SetIP(ipData);
        }

        private void PauseDevicePolling()
        {
            lock (pollingTimerLock)
            {
                // Timeout.Infinite on both values stops further ticks but keeps the timer so
                // ResumeDevicePolling can restart it.
                if (pollingTimer != null) pollingTimer.Change(Timeout.Infinite, Timeout.Infinite);
                Logger.LogMessage("PLCM-R1 polling timer paused", LogLevel.Debug, PluginConstants.PluginLabel);
                if (deviceController != null) deviceController.Dispose();
            }
        }

        private void ResumeDevicePolling()
        {
            lock (pollingTimerLock)
            {
                if (deviceController == null) return;
                // If reconnecting fails, the polling timer stays paused.
                if (!deviceController.Connect(registeredDevice)) return;

                deviceController.SendPacket(0, ushort.MaxValue);
                if (pollingTimer != null) pollingTimer.Change(PluginConstants.PlPendantPollingInterval, PluginConstants.PlPendantPollingInterval);
                Logger.LogMessage("PLCM-R1 polling timer resumed", LogLevel.Debug, PluginConstants.PluginLabel);
            }
        }

        private bool IpIsAvailable(IPAddress address)
        {
            // Broadcast and loopback are never valid device addresses.
            if (address.Equals(IPAddress.Broadcast)) return false;
            if (address.Equals(IPAddress.Loopback)) return false;
            // The device's current address counts as available; a USB pendant has none.
            if (registeredDevice is IPDevDescr ipDevice && ipDevice.Address.Equals(address)) return true;

            var ping = new Ping();
            var reply = ping.Send(address);
            // A successful ping means another host holds the address; any other status counts as
            // free.
            return reply != null && reply.Status != IPStatus.Success;
        }

        private void StartCurrentDeviceSearch()
        {
            lock (searchTimerLock)
            {
                if (searchTimer != null)
                {
                    searchTimer.Dispose();
                    searchTimer = null;
                }

                // First try after 1 s, then every second.
                searchTimer = new Timer(SearchForDevice, new GeneralTimerState(), PluginConstants.PlPendantSearchInterval, PluginConstants.PlPendantSearchInterval);
            }
        }

        /// <summary>
        /// Runs on each search tick under searchTimerLock, so ticks never overlap and StopDevice
        /// cannot release the controller mid-search. It ends the search when the device is found or
        /// the search is canceled or timed out, then resumes polling and reports Default or
        /// SettingsFailed.
        /// </summary>
        private void SearchForDevice(object stateObject)
        {
            lock (searchTimerLock)
            {
                bool devFound = false;
                bool searchInterrupted = false;
                var state = (GeneralTimerState)stateObject;

                // A tick that was already queued when StopDevice ended the search finds no
                // controller and does nothing.
                if (deviceController == null) return;

                if (state.Canceled) searchInterrupted = true;

                // Ticks counts the searches made so far, so with a timeout of five intervals the
                // sixth search is still made and the next tick gives up.
                if (!searchInterrupted && state.Ticks * PluginConstants.PlPendantSearchInterval > PluginConstants.PlPendantSearchTimeOut) searchInterrupted = true;

                if (!searchInterrupted)
                {
                    var devList = deviceController.GetDevices().ToList();
                    state.Ticks++;
                    foreach (DevDescr device in devList)
                    {
                        // Matching by serial number lets the device be found again after its
                        // address changed; the fresh descriptor replaces the old one so
                        // reconnecting uses the new address.
                        if (device.Serial.Equals(registeredDevice.Serial))
                        {
                            devFound = true;
                            registeredDevice = device;
                            break;
                        }
                    }
                }

                if (!(devFound || searchInterrupted)) return;

                // Monitor locks are re-entrant, so stopping the search from inside its own tick
                // does not deadlock.
                StopCurrentDeviceSearch();

                ControllerEventType evType = ControllerEventType.DeviceConnectionStateChanged;

                OnControllerEventFired(devFound
                    ? new ControllerEventContext(evType,
                        PendantConnectionState.Default)
                    : new ControllerEventContext(evType,
                        PendantConnectionState.SettingsFailed));
            }
        }

        private void StopCurrentDeviceSearch()
        {
            lock (searchTimerLock)
            {
                if (searchTimer == null) return;

                searchTimer.Change(Timeout.Infinite, Timeout.Infinite);
                searchTimer.Dispose();
                searchTimer = null;

                // Polling resumes only when a search timer was running; the early return above
                // skips it otherwise.
                ResumeDevicePolling();
            }
        }

        public void StopDevice()
        {
            // Repeat calls do nothing until ActivateDevice clears the flag.
            if (stopped) return;

            try
            {
                DisposeTimer();
                // The address-change search ends with the device. Its tick holds searchTimerLock,
                // so it never sees the controller half released; with the controller gone, polling
                // is not resumed.
                lock (searchTimerLock)
                {
                    // The controller goes first, so the search stop below finds no controller and
                    // ResumeDevicePolling returns without reconnecting.
                    UnregisterController();
                    StopCurrentDeviceSearch();
                }

                stopped = true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, LogLevel.Error, PluginConstants.PluginLabel);
            }
        }

        public void UpdateControlState()
        {
        }
        #endregion

        #region PLPendant

        /// <summary>
        /// Disposing, rather than pausing, means the next ActivateDevice must create a new timer.
        /// </summary>
        private void DisposeTimer()
        {
            lock (pollingTimerLock)
            {
                if (pollingTimer != null)
                {
                    pollingTimer.Dispose();
                    pollingTimer = null;
                }
            }
        }

        /// <summary>
        /// Releasing the registration too means a later ActivateDevice needs RegisterDevice first.
        /// </summary>
        private void UnregisterController()
        {
            if (deviceController != null)
            {
                deviceController.Dispose();
                deviceController = null;
            }
            registeredDevice = null;
        }



        #region Device state processing

        /// <summary>
        /// Polling tick: counts the tick, skips work while disconnected, and under deviceStateLock
        /// handles the newest packet and sends the next request, so overlapping thread-pool ticks
        /// never process packets at once.
        /// </summary>
        private void UpdateControllerState(object timerObject)
        {
            try
            {
                var timerState = (GeneralTimerState)timerObject;
                // A canceled state stops work even if the timer fires once more.
                if (timerState.Canceled) return;

                timerState.Ticks++;

                if (!deviceController.Connected) return;

                lock (deviceStateLock)
                {
                    HandleControllerState(deviceController.PeekPacket());
                    RequestNewState();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, LogLevel.Error, PluginConstants.PluginLabel);
            }
        }

        /// <summary>
        /// Splits one packet into button edges, axis, FRO and encoder changes and raises a single
        /// ControlsChanged event when any value changed.
        /// </summary>
        private void HandleControllerState(PendState state)
        {
            controlsChanged.Clear();

            // With no packet, nothing is reported and the state of the previous packet stays in
            // place.
            if (state == null) return;

            // The first packet only seeds the encoder position and time, so its encoder step has
            // zero delta and zero time and reports nothing.
            if (!initialized)
            {
                encoderPrev = state.EncPos;
                lastTime = state.RecvTime;

                initialized = true;
            }

            // Buttons the device no longer reports pressed leave the acknowledged set, so they can
            // be reported again on their next press.
            buttonsProcessed = buttonsProcessed & (PLPendantButton)state.ButPressed;

            // Pressed-but-not-active bits count as new presses; minus the acknowledged set, only
            // the first packet of a press reports it. A button on bit 1 pressed in two packets in
            // a row is in justPressed only the first time.
            var newlyPressed = (PLPendantButton)(state.ButPressed & ~state.ButActive);
            var justPressed = newlyPressed & ~buttonsProcessed;

            buttonsProcessed |= newlyPressed;

            var curButtonsActive = (PLPendantButton)state.ButActive;

            // Edges of the ButActive mask: bits that just turned on and bits that just turned off.
            var justActivated = curButtonsActive & ~buttonsPrevActive;
            var justReleased = ~curButtonsActive & buttonsPrevActive;
            buttonsPrevActive = curButtonsActive; //Update state

            PLPendantAxis activeAxisEnum = PLPendantAxis.Off; //Here Off value is a fallback for problems with equipment
            uint activeAxis = state.ActiveAxis;

            // An axis value outside the enum falls back to Off.
            if (Enum.IsDefined(typeof(PLPendantAxis), activeAxis)) activeAxisEnum = (PLPendantAxis)activeAxis;

            // Cleared here so the axis and button handlers below rebuild the LED set for this
            // packet only.
            activeLEDs = PLPendantLED.None;

            // Axis runs before the encoder, so the zero it writes on an axis change is not
            // replaced by an encoder value in the same packet.
            ProcessAxis(activeAxisEnum);
            ProcessButtons(justActivated, justPressed, justReleased);
            ProcessFRO(state.FRO);
            ProcessEncoderState(state.EncPos, state.RecvTime);

            if (controlsChanged.Count > 0)
            {
                OnControllerEventFired(
                    new ControllerEventContext(ControllerEventType.ControlsChanged, controlsChanged));
            }
        }

        /// <summary>
        /// On an axis change, stops motion by setting the encoder control to zero and resetting the
        /// last speed, and reports the new axis as the switch control's mapped integer value.
        /// </summary>
        private void ProcessAxis(PLPendantAxis axis)
        {
            if (currentAxis != axis)
            {
                // The indexer is used so this write never conflicts with an existing key.
                controlsChanged[encoderFirstControl] = 0;
                lastActualSpeed = 0;
                currentAxis = axis;
                controlsChanged.Add(switcherControl, (float)(int)PluginConstants.PlPendantAxisMappings[axis]);
            }

            FireAxisLEDs(currentAxis);
        }


        /// <summary>
        /// Adds the LED of the selected axis; Off adds none.
        /// </summary>
        private void FireAxisLEDs(PLPendantAxis curAxis)
        {
            switch (curAxis)
            {
                case PLPendantAxis.Off:
                    break; //OFF axis state doesn't lead to any LED state.

                case PLPendantAxis.X:
                    activeLEDs |= PLPendantLED.X;
                    break;

                case PLPendantAxis.Y:
                    activeLEDs |= PLPendantLED.Y;
                    break;

                case PLPendantAxis.Z:
                    activeLEDs |= PLPendantLED.Z;
                    break;

                case PLPendantAxis.A:
                    activeLEDs |= PLPendantLED.A;
                    break;
            }
        }

        /// <summary>
        /// The switch matches whole values, so an LED lights only when exactly one listed button is
        /// held; combinations light none.
        /// </summary>
        private void FireButtonLEDs(PLPendantButton activeButtons)
        {
            switch (activeButtons)
            {
                case PLPendantButton.F1:
                    activeLEDs |= PLPendantLED.F1;
                    break;

                case PLPendantButton.F2:
                    activeLEDs |= PLPendantLED.F2;
                    break;

                case PLPendantButton.F3:
                    activeLEDs |= PLPendantLED.F3;
                    break;

                case PLPendantButton.F4:
                    activeLEDs |= PLPendantLED.F4;
                    break;

                case PLPendantButton.F5:
                    activeLEDs |= PLPendantLED.F5;
                    break;

                case PLPendantButton.Minus:
                    activeLEDs |= PLPendantLED.Minus;
                    break;

                case PLPendantButton.Plus:
                    activeLEDs |= PLPendantLED.Plus;
                    break;
            }
        }

        /// <summary>
        /// Reports one new press only while no button is held, and one release per packet, each the
        /// first matching button in buttonsEnum order. The clicked mask is received but not read.
        /// </summary>
        private void ProcessButtons(PLPendantButton clicked, PLPendantButton justPressed, PLPendantButton justReleased)
        {
            if ((justPressed != PLPendantButton.None) && (lastPressedButtons == PLPendantButton.None))
            {
                foreach (var button in buttonsEnum)
                {
                    if (justPressed.HasFlag(button))
                    {
                        controlsChanged.Add(PluginConstants.PlPendantButtonMappings[button], 1);
                        lastPressedButtons |= button;
                        break;
                    }
                }
            }

            // A release is reported even for a button whose press was not reported.
            if (!(justReleased == PLPendantButton.None))
            {
                foreach (var button in buttonsEnum)
                {
                    if (justReleased.HasFlag(button))
                    {
                        controlsChanged.Add(PluginConstants.PlPendantButtonMappings[button], 0);
                        lastPressedButtons = lastPressedButtons & ~button;
                        break;
                    }
                }
            }

            // The held-button LED follows the buttons reported as held, not the raw device mask.
            FireButtonLEDs(lastPressedButtons);
        }


        /// <summary>
        /// Scales the raw potentiometer reading to the profile's range and reports it only when it
        /// moves by more than the step.
        /// </summary>
        private void ProcessFRO(uint froVal)
        {
            if (_currentFro == null)
                return;

            double modifiedVal = froVal;
            // Raw values span 0 to 4096 and are rounded up; with Min 0 and Max 100, raw 2048 gives
            // 50 and raw 4095 gives 100.
            modifiedVal =
                Math.Ceiling((modifiedVal / 4096) * (_currentFro.MaxValue - _currentFro.MinValue) +
                             _currentFro.MinValue);
            // Absolute values are compared, so a jump between equal magnitudes of opposite sign is
            // not reported.
            if (Math.Abs(Math.Abs(modifiedVal) - Math.Abs(lastFroValue)) > PluginConstants.PotentiometerValueStep)
            {
                controlsChanged.Add(PluginConstants.PlPendantAxisMappings[PLPendantAxis.FRO], (float)modifiedVal);
                lastFroValue = modifiedVal;
            }
        }

        /// <summary>
        /// Turns the encoder change since the last packet into a speed in the range -1 to 1 for the
        /// first encoder control.
        /// </summary>
        private void ProcessEncoderState(Int32 encoderPos, DateTime timeStamp)
        {
            double delta = encoderPos - encoderPrev;
            double timeDelta = (timeStamp - lastTime).TotalSeconds;

            // Counts per second divided by 100 and rounded to three places: 5 counts in 0.1 s
            // gives 0.5, 30 counts in 0.1 s gives 3 and is clamped to 1 below. Equal timestamps
            // give an infinite speed, clamped to ±1, or NaN when the delta is zero too, which
            // fails the step test and is not reported.
            double speed = Math.Round(delta / timeDelta / 100, 3);

            if (speed > 1) speed = 1;
            if (speed < -1) speed = -1;

            encoderPrev = encoderPos;
            lastTime = timeStamp;

            // Skipped when the axis handler already set the encoder control in this packet;
            // comparing magnitudes means a pure reversal at the same speed is not reported.
            if (Math.Abs(Math.Abs(speed) - Math.Abs(lastActualSpeed)) >= PluginConstants.EncoderValueStep &&
                !controlsChanged.ContainsKey(encoderFirstControl))
            {
                controlsChanged.Add(encoderFirstControl, (float)speed);
                lastActualSpeed = speed;
            }

            return;
        }

        /// <summary>
        /// The LED mask and acknowledged buttons go back with each request, so the device learns
        /// which presses were handled.
        /// </summary>
        private void RequestNewState()
        {
            deviceController.SendPacket((uint)activeLEDs, (uint)buttonsProcessed);
        }

        #endregion

        #endregion

        #region IDisposable Support
        private bool disposed;

        /// <summary>
        /// No finalizer is shown, so suppressing finalization only matters for a derived class that
        /// adds one.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed path stops the device; the flag makes repeat calls do nothing until
        /// ActivateDevice clears it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                StopDevice();
            }

            disposed = true;
        }
        #endregion
    }
}
