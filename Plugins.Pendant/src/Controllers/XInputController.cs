using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using Common;
using Common.EventArgs;
using Common.Helpers.Methods;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.XInputModule;
using Shared.Constants;
using Shared.Core;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using Common.ExtensionMethods;
using Common.Constants;

namespace Plugins.Pendant.Controllers
{
  /// <summary>
  /// Provides controller support for XInput devices 
  /// </summary>
  public class XInputController : IPendantController
  {
    #region Fields

    // XInput device (Xbox 360 controller) buttons serve as modifiers and each button is mapped to
    // an appropriate Pendant control
    // In addition, axes 0 and 1 correspond to the left thumb and axes 2 and 3 correspond to the right thumb on the device
    private readonly List<PendantControl> _currentModifiers;
    private bool _disposed;
    private bool _stopped;
    private XInputVibration _vibration;
    private readonly bool _isVibrating;
    private readonly PendantControls _controls = SimpleIoc.Default.GetInstance<PendantControls>();
    private XboxController _registeredDevice;
    private XInputCapabilities _ctrlCapabilities;
    private Timer _pollingTimer;
    private GeneralTimerState _timerState;
    private XInputGamepad _lastState;
    private XInputGamepad _currentState;
    private static readonly object TimerLock = new object();
    private static readonly object DeviceStateLock = new object();
    private readonly Dictionary<PendantControl, AxisState> _axesState = new Dictionary<PendantControl, AxisState>();
    private GamepadButtonFlags _lastButtonsState;
    private short _xInputLeftThumbDeadZone = PluginConstants.XInputLeftThumbDeadZone;
    private short _xInputRightThumbDeadZone = PluginConstants.XInputRightThumbDeadZone;

    #endregion

    #region Events

    public event EventHandler<EventArgs<ControllerEventContext>> ControllerEventFired;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the XInputController class
    /// </summary>
    public XInputController()
    {
      // In the designer the constructor stops here, so the modifier list stays null and no axes
      // are mapped.
      if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

      _currentModifiers = new List<PendantControl>();
      FillMappings();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Fills the XInput-to-Pendant button and axes state dictionaries
    /// </summary>
    private void FillMappings()
    {
      // Dictionary.Add throws on repeated keys, so this may run only once per instance.
      _axesState.Add(PendantControl.Axis0, new AxisState(0, false));
      _axesState.Add(PendantControl.Axis1, new AxisState(0, false));
      _axesState.Add(PendantControl.Axis2, new AxisState(0, false));
      _axesState.Add(PendantControl.Axis3, new AxisState(0, false));
    }

    /// <summary>
    /// Sets the currently used controller to null;
    /// </summary>
    private void UnregisterController()
    {
      _registeredDevice = null;
    }

    /// <summary>
    /// Disposes the current polling timer
    /// </summary>
    private void DisposeTimer()
    {
      lock (TimerLock)
      {
        if (_pollingTimer == null)
          return;

        _pollingTimer.Dispose();
        _pollingTimer = null;
      }
    }

    /// <summary>
    /// Polling loop function for handling the given controller's state
    /// </summary>
    /// <param name="timerObject">Timer object holding information on whether the timer state was cancelled or not</param>
    private void UpdateControllerState(object timerObject)
    {
      // The lock is static, so polling is serialized across all instances of this class.
      lock (DeviceStateLock)
      {
        try
        {
          var timerState = (GeneralTimerState)timerObject;

          // Execute only if the timer was not canceled
          if (timerState.Canceled)
            return;

          // Increase the number of ticks
          timerState.Ticks++;

          // While disconnected the tick count still grows, but the state snapshots stay as they
          // were.
          if (!_registeredDevice.IsConnected)
            return;

          // Get last and current state
          _lastState = _currentState;
          // Each tick compares with the previous snapshot, so no event is raised while the pad
          // state is unchanged.
          _currentState = _registeredDevice.GetState().Gamepad;

          // If they don't differ, do nothing
          if (_lastState.Equals(_currentState))
            return;

          // Handle the new control state
          HandleDeviceState(_currentState);
        }
        catch (Exception ex)
        {
          // Exceptions are logged and not rethrown. An unhandled exception on the timer's
          // thread-pool thread would end the process.
          Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
        }
      }
    }

    /// <summary>
    /// Maps XInput device buttons to Pendant controls
    /// </summary>
    /// <param name="state">The current state of the currently used controller</param>
    private void HandleDeviceState(XInputGamepad state)
    {
      var logBuilder = new StringBuilder();

      // Don't spam logger when nothing is pressed
      if (state.Buttons != _lastButtonsState)
      {
        logBuilder.Append("XInputGamepad buttons state: ");
        // The "F" format writes the set flag names separated by commas.
        logBuilder.Append(string.Format("{0:F}", state.Buttons));
        Logger.LogDebug(logBuilder.ToString());
      }

      var newControlState = new Dictionary<PendantControl, float>();

      // Collect modifier states
      foreach (var buttonMapping in PluginConstants.XInputButtonMappings)
      {
        if ((state.Buttons & buttonMapping.Key) != 0)
        {
          // Held modifiers are reported as 1 on every state change, not only on their press edge,
          // so each event carries the modifiers that are still down.
          if (_currentModifiers.Contains(buttonMapping.Value))
            newControlState[buttonMapping.Value] = 1;
        }
      }

      // Handle buttons
      // Newly pressed buttons
      int buttonsChanged = ((int)state.Buttons ^ (int)_lastButtonsState);
      // Edge detection: the XOR marks changed bits, masking with the current state gives presses
      // and masking with its complement gives releases. Last 0011 and current 0110 give changed
      // 0101, pressed 0100 and released 0001.
      GamepadButtonFlags newlyPressed = (GamepadButtonFlags)((buttonsChanged & (int)state.Buttons));
      // Newly released buttons
      GamepadButtonFlags newlyReleased = (GamepadButtonFlags)((buttonsChanged & ~(int)state.Buttons));
      _lastButtonsState = state.Buttons;

      // Handle button state
      foreach (var buttonMapping in PluginConstants.XInputButtonMappings)
      {
        if ((newlyPressed & buttonMapping.Key) != 0)
        {
          newControlState[buttonMapping.Value] = 1;
        }
        else if ((newlyReleased & buttonMapping.Key) != 0)
        {
          newControlState[buttonMapping.Value] = 0;
        }
      }

      // Handle triggers
      if (state.LeftTrigger - PluginConstants.XInputTriggerDeadZone > 0)
        newControlState.Add(PendantControl.Button14, 1);

      if (state.RightTrigger - PluginConstants.XInputTriggerDeadZone > 0)
        newControlState.Add(PendantControl.Button15, 1);

      // Handle analog axes: normalize the values of the right and left thumbs, since they are expressed in different ranges for x and y axes
      Vector left = Normalize(state.LeftThumbX, state.LeftThumbY, _xInputLeftThumbDeadZone);
      Vector right = Normalize(state.RightThumbX, state.RightThumbY, _xInputRightThumbDeadZone);

      float leftThumbX = (float)left.X;
      float leftThumbY = (float)left.Y;
      float rightThumbX = (float)right.X;
      float rightThumbY = (float)right.Y;

      #region Axis0
      // Axis0
      AxisState axisState = _axesState[PendantControl.Axis0];

      // After normalizing, a second cutoff of 0.12 applies per axis. Inside it a single 0 is sent,
      // and only if the last stored value was not already near zero.
      if (System.Math.Abs(leftThumbX) > 0.12f)
      {
        // Send only previously unsent values
        if (System.Math.Abs(leftThumbX - axisState.Value) > CommonSharedConstants.FloatValueDifference)
        {
          leftThumbX = axisState.Inverse ? -leftThumbX : leftThumbX;
          // Dictionary.Add throws if the key is already present, so each axis key must be added at
          // most once per call.
          newControlState.Add(PendantControl.Axis0, leftThumbX);
          axisState.Value = leftThumbX;
        }
      }
      else
      {
        if (System.Math.Abs(axisState.Value) > CommonSharedConstants.FloatValueDifference)
        {
          newControlState.Add(PendantControl.Axis0, 0);
          axisState.Value = 0;
        }
      }
      #endregion

      #region Axis1
      // Axis1
      axisState = _axesState[PendantControl.Axis1];

      if (System.Math.Abs(leftThumbY) > 0.12f)
      {
        // Send only previously unsent values
        if (System.Math.Abs(leftThumbY - axisState.Value) > CommonSharedConstants.FloatValueDifference)
        {
          leftThumbY = axisState.Inverse ? -leftThumbY : leftThumbY;
          newControlState.Add(PendantControl.Axis1, leftThumbY);
          axisState.Value = leftThumbY;
        }
      }
      else
      {
        if (System.Math.Abs(axisState.Value) > CommonSharedConstants.FloatValueDifference)
        {
          newControlState.Add(PendantControl.Axis1, 0);
          axisState.Value = 0;
        }
      }
      #endregion

      #region Axis2
      // Axis2
      axisState = _axesState[PendantControl.Axis2];

      if (System.Math.Abs(rightThumbX) > 0.12f)
      {
        // Send only previously unsent values
        if (System.Math.Abs(rightThumbX - axisState.Value) > CommonSharedConstants.FloatValueDifference)
        {
          rightThumbX = axisState.Inverse ? -rightThumbX : rightThumbX;
          newControlState.Add(PendantControl.Axis2, rightThumbX);
          axisState.Value = rightThumbX;
        }
      }
      else
      {
        if (System.Math.Abs(axisState.Value) > CommonSharedConstants.FloatValueDifference)
        {
          newControlState.Add(PendantControl.Axis2, 0);
          axisState.Value = 0;
        }
      }
      #endregion

      #region Axis3
      // Axis3
      axisState = _axesState[PendantControl.Axis3];

      if (System.Math.Abs(rightThumbY) > 0.12f)
      {
        // Send only previously unsent values
        if (System.Math.Abs(rightThumbY - axisState.Value) > CommonSharedConstants.FloatValueDifference)
        {
          rightThumbY = axisState.Inverse ? -rightThumbY : rightThumbY;
          newControlState.Add(PendantControl.Axis3, rightThumbY);
          axisState.Value = rightThumbY;
        }
      }
      else
      {
        if (System.Math.Abs(axisState.Value) > CommonSharedConstants.FloatValueDifference)
        {
          newControlState.Add(PendantControl.Axis3, 0);
          axisState.Value = 0;
        }
      }
      #endregion

      // No event is raised when nothing changed.
      if (newControlState.IsEmpty())
        return;

      var context = new ControllerEventContext(ControllerEventType.ControlsChanged, newControlState);
      ControllerEventFired.Raise(this, new EventArgs<ControllerEventContext>(context));
    }

    /// <summary>
    /// Vibrates a given XInput device
    /// </summary>
    /// <param name="leftMotorDivider">Relative speed of the left motor (0.0~1.0)</param>
    /// <param name="rightMotorDivider">Relative speed of the right motor (0.0~1.0)</param>
    private void VibrateController(float leftMotorDivider, float rightMotorDivider)
    {
      _vibration.LeftMotorSpeed = GetActualSpeed(leftMotorDivider);
      _vibration.RightMotorSpeed = GetActualSpeed(rightMotorDivider);
      _registeredDevice.Vibrate(_vibration);
    }

    /// <summary>
    /// Cancels the current device vibration
    /// </summary>
    private void CancelControllerVibration()
    {
      _vibration.LeftMotorSpeed = 0;
      _vibration.RightMotorSpeed = 0;
      _registeredDevice.Vibrate(_vibration);
    }

    /// <summary>
    /// Gets the actual motor speed from a given float value
    /// </summary>
    /// <param name="divider">Float value representing the relative speed of a given motor</param>
    /// <returns>Actual motor speed</returns>
    private static ushort GetActualSpeed(float divider)
    {
      // The value is truncated: 0.5 gives 32767 and 1.0 gives 65535.
      return (ushort)(65535 * divider);
    }

    /// <summary>
    /// Normalizes axes state that are later expressed by either a positive, zero or negative float value
    /// </summary>
    /// <param name="rawX">The actual X state of an axis</param>
    /// <param name="rawY">The actual Y state of an axis</param>
    /// <param name="threshold">The axis deadzone threshold</param>
    /// <returns>Normalized axis state expressed by a vector</returns>
    static Vector Normalize(short rawX, short rawY, short threshold)
    {
      // Radial dead zone on the stick's vector length, rescaled so the output starts at 0 at the
      // dead-zone edge and reaches 1 at full deflection. With threshold 1000 and raw (16383, 0)
      // the result is (16383 - 1000) / (32767 - 1000), about 0.484 along X.
      var v = new Vector(rawX, rawY);

      double magnitude = v.Length;

      double normalizedMagnitude = 0;
      // Diagonal deflection can give a length up to about 46340, above short.MaxValue, so the
      // result is clamped to 1.
      if (magnitude - threshold > 0)
        normalizedMagnitude = System.Math.Min((magnitude - threshold) / (short.MaxValue - threshold), 1);

      v.Normalize();
      return v * normalizedMagnitude;
    }

    #region IPendantController Members

    public IEnumerable<PendantDevice> GetAvailableDevices()
    {
      Logger.LogMessage("Searching for XInputDevices", Logger.Level.Debug, PluginConstants.PluginLabel);

      // One XboxController is created per UserIndex value and only the connected ones are kept.
      // The index name becomes the interface path.
      var devices = HelperMethods.GetAllValuesOfEnum<UserIndex>().Select(index => new { index, controller = new XboxController(index) }).Where(e => e.controller.IsConnected).Select(e => new PendantDevice { Device = e.controller, InterfacePath = e.index.ToString() }).ToList();

      Logger.LogMessage(string.Format("Found {0} XInputDevices", devices.Count), Logger.Level.Debug, PluginConstants.PluginLabel);

      return devices;
    }

    public object GetRegisteredDeviceSettings()
    {
      return null;
    }

    public void SetRegisteredDeviceSettings(object settings)
    {
      // The settings argument is ignored. This only raises a connection-state change with the
      // Default state.
      var ctx = new ControllerEventContext(ControllerEventType.DeviceConnectionStateChanged, PendantConnectionState.Default);
      ControllerEventFired.Raise(this, new EventArgs<ControllerEventContext>(ctx));
    }

    public IEnumerable<PendantControl> GetMappedButtons()
    {
      return PluginConstants.XInputButtonMappings.Values.ToList();
    }

    public IEnumerable<PendantControl> GetMappedAxes()
    {
      return _axesState.Keys.ToList();
    }

    public void UpdateDataFromProfile(PendantProfile profile)
    {
      // Modifiers are rebuilt from scratch. A profile without IButtonHolder leaves none.
      _currentModifiers.Clear();

      IButtonHolder buttonHolder = profile as IButtonHolder;

      if (buttonHolder != null)
      {
        foreach (var modifierMapping in buttonHolder.Modifiers)
        {
          // Duplicate modifier mappings are stored once.
          if (!_currentModifiers.Contains(modifierMapping.Button))
          {
            _currentModifiers.Add(modifierMapping.Button);
          }
        }
      }

      IAnalogAxisHolder axisHolder = profile as IAnalogAxisHolder;

      if (axisHolder != null)
      {
        foreach (var analogAxisMapping in axisHolder.AnalogAxisMappings)
        {
          // The control must be one of the keys added in FillMappings; any other control throws
          // KeyNotFoundException.
          _axesState[analogAxisMapping.Control].Inverse = analogAxisMapping.Inverse;
        }

        // Dead zones change only for profiles that implement IAnalogAxisHolder; otherwise the
        // previous values stay.
        _xInputLeftThumbDeadZone = axisHolder.LeftThumbDeadZone;
        _xInputRightThumbDeadZone = axisHolder.RightThumbDeadZone;
      }
    }

    public void UpdateControlState()
    {
    }

    public void RegisterDevice(object device)
    {
      // Anything other than an XboxController leaves no registered device, and the capabilities
      // are not read.
      _registeredDevice = device as XboxController;

      if (_registeredDevice == null)
        return;

      _ctrlCapabilities = _registeredDevice.GetCapabilities();
    }

    public void ActivateDevice()
    {
      // Start device polling loop
      try
      {
        _timerState = new GeneralTimerState();
        // Any previous timer is disposed before the new one is stored, so only one polling loop
        // runs per instance.
        DisposeTimer();
        // Polling starts at once and repeats every 100 ms.
        _pollingTimer = new Timer(UpdateControllerState, _timerState, 0, PluginConstants.XInputStatePollingInterval);
        _disposed = false;
        _stopped = false;
      }
      catch (Exception ex)
      {
        Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
      }
    }

    public void StopDevice()
    {
      // Repeated calls do nothing until ActivateDevice clears the flag.
      if (_stopped)
        return;

      try
      {
        if (_isVibrating)
        {
          CancelControllerVibration();
        }

        DisposeTimer();
        UnregisterController();
        _stopped = true;
      }
      catch (Exception ex)
      {
        Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
      }
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      // Calling this a second time does nothing.
      if (_disposed)
        return;

      if (disposing)
      {
        StopDevice();
      }
      _disposed = true;
    }

    #endregion

    #endregion

    #region Nested classes

    /// <summary>
    /// Class for storing info on a given XInput device axis state
    /// </summary>
    public class AxisState
    {
      public float Value
      {
        get;
        set;
      }
      public bool Inverse
      {
        get;
        set;
      }

      public AxisState(float value, bool inverse)
      {
        Inverse = inverse;
        Value = value;
      }
    }

    #endregion
  }
}
