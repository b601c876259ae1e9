/*
 * Connects a WHB04B gray pendant, reached through an IShuttleInterface taken from the IoC
 * container, to the application's controller events. GetAvailableDevices wraps each found
 * ShuttleInfo in a PendantDevice; RegisterDevice keeps one, and ActivateDevice subscribes to its
 * state changes and starts a display timer. Each incoming gray state packet is turned into one
 * dictionary of PendantControl values by processing the axis switch, jog switch, buttons and
 * encoder in that order, and the dictionary is published as a ControlsChanged event when it is not
 * empty. UpdateControlState only raises a flag; the timer callback checks it under a lock and
 * pushes a display string built from the remembered switch positions back to the device.
 * StopDevice and Dispose unsubscribe, deactivate the device and reset the remembered input state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Common.Constants;
using Common.EventArgs;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Shared.Core;
using Shared.Enumerations;

namespace Plugins.Pendant.Controllers
{
    public class Whb04BGrayPendantController : IPendantController, IControllerEventsPublisher, IDisposable
    {
        /// <summary>
        /// Resolved in Initialize, so it stays null for an instance built at design time;
        /// ConsiderUpdatingDeviceDisplay checks for that.
        /// </summary>
        private IShuttleInterface xhcController;
        /// <summary>
        /// Replaced by every call to GetAvailableDevices.
        /// </summary>
        private IEnumerable<ShuttleInfo> availableWHBs;
        /// <summary>
        /// Set by RegisterDevice and cleared by StopDevice; while it is null, ActivateDevice and
        /// StopDevice return without doing anything.
        /// </summary>
        private ShuttleInfo registeredDevice;
        private Timer deviceUpdateTimer;
        /// <summary>
        /// Raised by UpdateControlState on any thread and cleared by the timer callback after a
        /// display packet is sent.
        /// </summary>
        private bool stateUpdated;
        private object deviceUpdateLock = new object();
        private Whb04BGrayStatePacket _previousGrayState = new Whb04BGrayStatePacket(WHB04BPendantControl.None, WHB04BPendantControl.None, WHB04BSwitchControl.Unknown, WHB04BSwitchControl.Unknown, 0);
        /// <summary>
        /// Cleared at the start of each packet; the same instance is passed in every
        /// ControlsChanged event, so its contents change when the next packet arrives.
        /// </summary>
        private Dictionary<PendantControl, float> controlsChanged = new Dictionary<PendantControl, float>();
        private PendantControls controls = SimpleIoc.Default.GetInstance<PendantControls>();
        private Whb04BGrayDisplayInfoBuilder _grayDisplayBuilder = new Whb04BGrayDisplayInfoBuilder();
        /// <summary>
        /// Last button reported as held, or the second button of an Fn shortcut; its zero value
        /// means no button is held.
        /// </summary>
        private WHB04BPendantControl lastMeaningfulButtonPressed;
        private WHB04BSwitchControl lastAxisSwitchState;
        private WHB04BSwitchControl lastJogSwitchState;
        private sbyte lastEncoderSpeed;
        private float lastActualSpeed;
        /// <summary>
        /// Divisor that scales raw encoder ticks to the range -1..1; it is zero until a profile
        /// sets it, and a near-zero value is replaced by the default in ProcessEncoder.
        /// </summary>
        private double _maxEncoderSpeed;
        /// <summary>
        /// True from the packet that reports an Fn+button press until that shortcut has been
        /// reported as released.
        /// </summary>
        private bool shortcutIsActive;
        private bool disposed;
        /// <summary>
        /// Fixed output slots: the axis switch, the jog switch and the encoder always report under
        /// these controls.
        /// </summary>
        private PendantControl axisSwitcherControl = PendantControl.Switch0;
        private PendantControl jogSwitcherControl = PendantControl.Switch1;
        private PendantControl encoderFirstControl = PendantControl.Encoder0;
        
        public event EventHandler<Common.EventArgs.EventArgs<ControllerEventContext>> ControllerEventFired;
        
        protected void OnControllerEventFired(ControllerEventContext data)
        {
            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot leave a null delegate.
            EventHandler<Common.EventArgs.EventArgs<ControllerEventContext>> controllerEventFired = ControllerEventFired;
            if (controllerEventFired == null)
                return;
            controllerEventFired(this, new Common.EventArgs.EventArgs<ControllerEventContext>(data));
        }

        public Whb04BGrayPendantController()
        {
            // In the designer, no container lookup or device access takes place, so xhcController
            // stays null.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;
            Initialize();
        }
        
        private void Initialize()
        {
            // XHCController is registered only as a fallback; an implementation registered earlier
            // is used instead.
            if (!SimpleIoc.Default.IsRegistered<IShuttleInterface>())
                SimpleIoc.Default.Register<IShuttleInterface, XHCController>();
            xhcController = SimpleIoc.Default.GetInstance<IShuttleInterface>();
        }
        
        public IEnumerable<PendantControl> GetMappedButtons()
        {
            // Values of the button table, with repeats kept.
            return PluginConstants.Whb04BPendantButtonMappings.Values.ToList();
        }
        
        public IEnumerable<PendantControl> GetMappedAxes()
        {
            // The same table serves both switches, and several positions can map to one control,
            // so repeats are removed.
            return PluginConstants.Whb04BPendantAxisMappings.Values.Distinct().ToList();
        }
        
        public IEnumerable<PendantDevice> GetAvailableDevices()
        {
            Logger.LogMessage("Searching for WHB04BDevices", Logger.Level.Debug, PluginConstants.PluginLabel);
            List<PendantDevice> pendantDeviceList = new List<PendantDevice>();
            availableWHBs = xhcController.GetAvailableDevices(XhcDevice.Whb04B);
            // Names are numbered from 1 in the order the devices are returned, for example the
            // second device found gets "#2".
            int number = 1;
            foreach (ShuttleInfo shuttle in availableWHBs)
            {
                PendantDevice pendantDevice = new PendantDevice();
                pendantDevice.Type = PendantInputType.Whb04BGray;
                pendantDevice.DeviceID = new DeviceId(shuttle.VendorId, shuttle.ProductId);
                pendantDevice.InterfacePath = shuttle.InterfacePath;
                pendantDevice.Name = string.Format("{0}, #{1}", PluginConstants.Whb04BGrayDeviceName, number);
                pendantDevice.Device = shuttle;
                ++number;
                pendantDeviceList.Add(pendantDevice);
            }
            Logger.LogMessage(string.Format("Found {0} WHBDevices:", pendantDeviceList.Count), Logger.Level.Debug, PluginConstants.PluginLabel);
            foreach (PendantDevice pendantDevice in pendantDeviceList)
                Logger.LogMessage(string.Format("WHBDevice: VID:{0} PID:{1} IF:{2}", pendantDevice.DeviceID.Vid, pendantDevice.DeviceID.Pid, pendantDevice.InterfacePath), Logger.Level.Debug, PluginConstants.PluginLabel);
            return pendantDeviceList;
        }
        
        public void RegisterDevice(object device)
        {
            // Anything that is not a ShuttleInfo leaves registeredDevice null, which makes
            // ActivateDevice do nothing.
            registeredDevice = device as ShuttleInfo;
            if (registeredDevice == null)
                return;
            // Marks the passed device object itself as the gray modification.
            registeredDevice.Modification = Whb04BModification.Gray;
        }
        
        public object GetRegisteredDeviceSettings()
        {
            return null;
        }
        
        public void SetRegisteredDeviceSettings(object settings)
        {
            // The settings argument is ignored; the call only reports the Default connection
            // state.
            OnControllerEventFired(new ControllerEventContext(ControllerEventType.DeviceConnectionStateChanged, PendantConnectionState.Default));
        }
        
        public void ActivateDevice()
        {
            try
            {
                if (registeredDevice == null)
                    return;
                // Removing the handler before adding it keeps repeated activations from attaching
                // it twice.
                xhcController.DeviceStateChanged -= new EventHandler<Common.EventArgs.EventArgs<ShuttleState>>(RegisteredDeviceStateChanged);
                xhcController.DeviceStateChanged += new EventHandler<Common.EventArgs.EventArgs<ShuttleState>>(RegisteredDeviceStateChanged);
                xhcController.Activate(registeredDevice);
                // Clearing the flag lets a later Dispose stop the device again after reactivation.
                disposed = false;
                deviceUpdateTimer = new Timer(new TimerCallback(ConsiderUpdatingDeviceDisplay), null, PluginConstants.WhbDisplayUpdateInterval, PluginConstants.WhbDisplayUpdateInterval);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
            }
        }
        
        public void UpdateControlState()
        {
            // Many calls between two timer ticks lead to a single display update on the next tick.
            stateUpdated = true;
        }
        
        private void ConsiderUpdatingDeviceDisplay(object timerStateObject)
        {
            lock (deviceUpdateLock)
            {
                // If xhcController is null the flag stays raised, and nothing is sent.
                if (xhcController == null || !stateUpdated)
                    return;
                // The display is built from the loaded module and the last remembered switch
                // positions, not from the current packet.
                ModuleType generalModuleType = PendantHelpers.GetGeneralModuleType(SimpleIoc.Default.GetInstance<PendantVisualState>().LoadedModule);
                Whb04BGrayValue shuttleValuePacket = new Whb04BGrayValue(_grayDisplayBuilder.BuildDisplayString(generalModuleType, lastAxisSwitchState, lastJogSwitchState));
                xhcController.UpdateValues(registeredDevice, shuttleValuePacket);
                stateUpdated = false;
            }
        }
        
        private void RegisteredDeviceStateChanged(object sender, Common.EventArgs.EventArgs<ShuttleState> e)
        {
            // The interface raises events for every active device, so packets from other devices
            // are dropped here.
            if (!e.Data.SourceDevice.Equals(registeredDevice))
                return;
            HandleDeviceState(e.Data.DataPacket);
        }
        
        private void HandleDeviceState(ShuttleStatePacket statePacket)
        {
            Whb04BGrayStatePacket grayStatePacket = statePacket as Whb04BGrayStatePacket;
            if (grayStatePacket == null)
                return;
            // Switch entries are added before button and encoder entries, and all of them go into
            // one event per packet.
            controlsChanged.Clear();
            ProcessAxisSwitch(grayStatePacket.AxisSwitchPosition);
            ProcessJogSwitch(grayStatePacket.JogModeSwitchPosition);
            ProcessButtons(grayStatePacket.FirstButton, grayStatePacket.SecondButton);
            ProcessEncoder(grayStatePacket.EncoderVelocity);
            // A packet that changes nothing produces no event.
            if (controlsChanged.Count <= 0)
                return;
            OnControllerEventFired(new ControllerEventContext(ControllerEventType.ControlsChanged, controlsChanged));
        }
        
        private void ProcessButtons(WHB04BPendantControl firstButton, WHB04BPendantControl secondButton)
        {
            // With Fn as the first button, the second button decides whether a shortcut is pressed
            // or released.
            if (firstButton == WHB04BPendantControl.Function)
            {
                // Fn alone after a shortcut reports the release of both keys; for example Fn+X
                // gives {Fn:1, X:1}, and the following Fn-alone packet gives {Fn:0, X:0}.
                if ((int)secondButton == 0)
                {
                    // Fn held alone without an earlier shortcut reports nothing, so Fn by itself
                    // is never sent as a press.
                    if (!shortcutIsActive)
                        return;
                    Logger.LogDebug(string.Format("Button released: Fn+{0:G}", lastMeaningfulButtonPressed), PluginConstants.PluginLabel);
                    WHB04BPendantControl releasedButton = lastMeaningfulButtonPressed;
                    // Stores the zero second button, so afterwards no button counts as held.
                    lastMeaningfulButtonPressed = secondButton;
                    shortcutIsActive = false;
                    PendantControl pendantControl;
                    if (PluginConstants.Whb04BPendantButtonMappings.TryGetValue(firstButton, out pendantControl))
                    {
                        controlsChanged.Add(pendantControl, 0.0f);
                    }
                    else
                    {
                        controlsChanged.Add(PendantControl.None, 0.0f);
                        Logger.LogMessage(string.Format("First button <{0}> is missing in the WHB04BPendantButtonMappings table! No PendantControl attached", firstButton.ToString()), Logger.Level.Warn, "");
                    }
                    if (PluginConstants.Whb04BPendantButtonMappings.TryGetValue(releasedButton, out pendantControl))
                    {
                        controlsChanged.Add(pendantControl, 0.0f);
                    }
                    else
                    {
                        controlsChanged.Add(PendantControl.None, 0.0f);
                        Logger.LogMessage(string.Format("Last meaningful button pressed <{0}> is missing in the WHB04BPendantButtonMappings table! No PendantControl attached", releasedButton.ToString()), Logger.Level.Warn, "");
                    }
                }
                else
                {
                    // Each packet with Fn plus a nonzero second button reports both at 1 again; it
                    // is not compared with the previous packet.
                    Logger.LogDebug(string.Format("Button pressed: Fn+{0:G}", secondButton), PluginConstants.PluginLabel);
                    lastMeaningfulButtonPressed = secondButton;
                    shortcutIsActive = true;
                    PendantControl pendantControl;
                    if (PluginConstants.Whb04BPendantButtonMappings.TryGetValue(firstButton, out pendantControl))
                    {
                        controlsChanged.Add(pendantControl, 1f);
                    }
                    else
                    {
                        // An unmapped button is reported under PendantControl.None with value 0,
                        // even on a press.
                        controlsChanged.Add(PendantControl.None, 0.0f);
                        Logger.LogMessage(string.Format("First button <{0}> is missing in the WHB04BPendantButtonMappings table! No PendantControl attached", firstButton.ToString()), Logger.Level.Warn, "");
                    }
                    if (PluginConstants.Whb04BPendantButtonMappings.TryGetValue(secondButton, out pendantControl))
                    {
                        controlsChanged.Add(pendantControl, 1f);
                    }
                    else
                    {
                        controlsChanged.Add(PendantControl.None, 0.0f);
                        Logger.LogMessage(string.Format("Second button <{0}> is missing in the WHB04BPendantButtonMappings table! No PendantControl attached", secondButton.ToString()), Logger.Level.Warn, "");
                    }
                }
            }
            else
            {
                // Fn is no longer held, so an active shortcut releases Fn with 0.
                if (shortcutIsActive)
                {
                    shortcutIsActive = false;
                    PendantControl fnControl;
                    if (PluginConstants.Whb04BPendantButtonMappings.TryGetValue(WHB04BPendantControl.Function, out fnControl))
                        controlsChanged[fnControl] = 0.0f;
                }
                // Both an unchanged held button and a repeated all-released state stop here; the
                // shortcut release above may already have added Fn.
                if (lastMeaningfulButtonPressed == firstButton)
                    return;
                Logger.LogDebug((int)firstButton != 0 ? string.Format("Button pressed: {0:G}", firstButton) : string.Format("Button released: {0:G}", lastMeaningfulButtonPressed), PluginConstants.PluginLabel);
                // The old button's release is added before the new button's press, so changing
                // from A to B in one packet gives {A:0, B:1}; after Fn is let go first, the
                // shortcut's second button is released here.
                if ((int)lastMeaningfulButtonPressed != 0)
                {
                    PendantControl pendantControl;
                    if (PluginConstants.Whb04BPendantButtonMappings.TryGetValue(lastMeaningfulButtonPressed, out pendantControl))
                    {
                        controlsChanged.Add(pendantControl, 0.0f);
                    }
                    else
                    {
                        controlsChanged.Add(PendantControl.None, 0.0f);
                        Logger.LogMessage(string.Format("Last meaningful button pressed <{0}> is missing in the WHB04BPendantButtonMappings table! No PendantControl attached", lastMeaningfulButtonPressed.ToString()), Logger.Level.Warn, "");
                    }
                }
                if ((int)firstButton != 0)
                {
                    PendantControl pendantControl;
                    if (PluginConstants.Whb04BPendantButtonMappings.TryGetValue(firstButton, out pendantControl))
                    {
                        controlsChanged.Add(pendantControl, 1f);
                    }
                    else
                    {
                        controlsChanged.Add(PendantControl.None, 0.0f);
                        Logger.LogMessage(string.Format("Fisrt button <{0}> is missing in the WHB04BPendantButtonMappings table! No PendantControl attached", firstButton.ToString()), Logger.Level.Warn, "");
                    }
                }
                // Stored even when zero, so the next nonzero button is treated as a new press.
                lastMeaningfulButtonPressed = firstButton;
            }
        }
        
        private void ProcessAxisSwitch(WHB04BSwitchControl switchPosition)
        {
            // Only position changes are reported; StopDevice resets this to Unknown, so a real
            // position is reported again after reactivation.
            if (lastAxisSwitchState == switchPosition)
                return;
            Logger.LogDebug(string.Format("Axis Switch position changed: {0:G}", switchPosition), PluginConstants.PluginLabel);
            lastAxisSwitchState = switchPosition;
            PendantControl pendantControl;
            if (PluginConstants.Whb04BPendantAxisMappings.TryGetValue(switchPosition, out pendantControl))
            {
                // The value is the numeric value of the mapped PendantControl, sent as a float; an
                // unmapped position sends -1.
                controlsChanged.Add(axisSwitcherControl, (float) pendantControl);
            }
            else
            {
                controlsChanged.Add(axisSwitcherControl, -1f);
                Logger.LogMessage(string.Format("Jog switch position <{0}> is missing in the WHB04BPendantAxisMappings table! No PendantControl attached", switchPosition.ToString()), Logger.Level.Warn, "");
            }
        }
        
        private void ProcessJogSwitch(WHB04BSwitchControl switchPosition)
        {
            if (lastJogSwitchState == switchPosition)
                return;
            Logger.LogDebug(string.Format("Jog Mode Switch position changed: {0:G}", switchPosition), PluginConstants.PluginLabel);
            lastJogSwitchState = switchPosition;
            PendantControl pendantControl;
            // The jog switch is also looked up in the axis mapping table.
            if (PluginConstants.Whb04BPendantAxisMappings.TryGetValue(switchPosition, out pendantControl))
            {
                controlsChanged.Add(jogSwitcherControl, (float) pendantControl);
            }
            else
            {
                controlsChanged.Add(jogSwitcherControl, -1f);
                Logger.LogMessage(string.Format("Jog switch position <{0}> is missing in the WHB04BPendantAxisMappings table! No PendantControl attached", switchPosition.ToString()), Logger.Level.Warn, "");
            }
        }
        
        private void ProcessEncoder(sbyte encoderSpeed)
        {
            // A divisor that is effectively zero counts as unset, which also covers a profile
            // value of zero.
            if (System.Math.Abs(_maxEncoderSpeed) < CommonSharedConstants.DoubleValueDifference)
                _maxEncoderSpeed = PluginConstants.WhbEncoderSpeedDividerDefault;
            // Only changes in the raw value are reported, so a stop is sent once, when a raw 0
            // follows motion.
            if (encoderSpeed == lastEncoderSpeed)
                return;
            // Rounded to two decimals and clamped; with a divisor of 10, raw 5 gives 0.5 and raw
            // -30 gives -3, which is clamped to -1.
            float actualSpeed = (float) System.Math.Round(encoderSpeed / _maxEncoderSpeed, 2);
            if (actualSpeed < -1.0)
                actualSpeed = -1f;
            else if (actualSpeed > 1.0)
                actualSpeed = 1f;
            Logger.LogDebug(string.Format("Encoder speed = {0}", actualSpeed), PluginConstants.PluginLabel);
            // The indexer is used, so the encoder slot is set without the duplicate-key check that
            // Add makes.
            controlsChanged[encoderFirstControl] = actualSpeed;
            lastActualSpeed = actualSpeed;
            lastEncoderSpeed = encoderSpeed;
        }
        
        public void StopDevice()
        {
            try
            {
                if (registeredDevice == null)
                    return;
                // The timer is disposed before deactivation so no further display ticks are
                // scheduled for this device.
                DisposeTimer();
                xhcController.DeviceStateChanged -= new EventHandler<Common.EventArgs.EventArgs<ShuttleState>>(RegisteredDeviceStateChanged);
                xhcController.Deactivate(registeredDevice);
                registeredDevice = null;
                // The remembered state is reset so the first packet after the next activation
                // reports the switches, buttons and encoder afresh.
                lastAxisSwitchState = WHB04BSwitchControl.Unknown;
                lastJogSwitchState = WHB04BSwitchControl.Unknown;
                lastMeaningfulButtonPressed = WHB04BPendantControl.None;
                lastEncoderSpeed = 0;
                lastActualSpeed = 0.0f;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
            }
        }
        
        private void DisposeTimer()
        {
            // Safe to call repeatedly; the field is nulled after the first dispose.
            if (deviceUpdateTimer == null)
                return;
            deviceUpdateTimer.Dispose();
            deviceUpdateTimer = null;
        }
        
        public void UpdateDataFromProfile(PendantProfile profile)
        {
            // Only WHB04B profiles are taken; other profile types leave the divisor unchanged.
            Whb04BPendantProfile pendantProfile = profile as Whb04BPendantProfile;
            if (pendantProfile == null)
                return;
            Logger.LogMessage(string.Format("maxEncoderSpeed changed from {0} to {1}", _maxEncoderSpeed, pendantProfile.EncoderFullSpeedValue), Logger.Level.Info, "Whb04BGrayPendantController");
            // Takes effect on the next encoder change, because ProcessEncoder reads the field on
            // every packet.
            _maxEncoderSpeed = pendantProfile.EncoderFullSpeedValue;
        }
        
        public void Dispose()
        {
            // Standard dispose pattern: the managed teardown runs here, and finalization is then
            // suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        protected virtual void Dispose(bool disposing)
        {
            // A repeated Dispose does nothing until ActivateDevice clears the flag.
            if (disposed)
                return;
            // Device teardown runs only on an explicit Dispose; with disposing false the object is
            // only marked as disposed.
            if (disposing)
                StopDevice();
            disposed = true;
        }
    }
}
