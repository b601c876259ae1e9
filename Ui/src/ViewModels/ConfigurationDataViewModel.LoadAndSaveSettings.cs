/*
 * Loads the local copy of the server and client settings into the configuration window's state,
 * and saves them back. LoadSettings fills in missing motor names and parses the stored device pin
 * string into HardwarePins. It then links every device, motor and spindle signal to the pin whose
 * Id equals the signal's Index. After that it restores the axis and motor selection around
 * PrepMcCtrlSettings and copies the G-code and file settings. LoadJogSteps rebuilds the jog step
 * list from client settings, and SaveSettings notifies subscribers before applying client settings
 * and the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Shared.Core;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Models;
using Ui.XmlConfiguration;
using Ui.XmlConfiguration.Models;

namespace Ui.ViewModels
{
    /// <summary>
    /// View model for configuration window
    /// </summary>
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber 
    {
        #region Methods

        /// <summary>
        /// Loads the settings.
        /// </summary>
        private void LoadSettings()
        {
            #region Motor names
            // Each motor with no name gets the default name followed by its id. This runs before
            // the pin block, so the names copied into the motor pin states further down are
            // already filled in.
            foreach (var motor in ServerSettingsLocalCopy.Device.Motors)
            {
                if (string.IsNullOrEmpty(motor.MotorName))
                    motor.MotorName = PMConstants.DefaultMotorName + motor.MotorId;
            }
            #endregion

            var hardwarePinsString = ServerSettingsLocalCopy.Server.DevicePins;
            // The pin list is rebuilt, and signals remapped, only when the stored pin string is
            // non-empty. With an empty string, HardwarePins and every MappedPin keep their earlier
            // values.
            if (hardwarePinsString.Length > 0)
            {
                #region Hardware pins
                var hardwarePins = (hardwarePinsString.Equals(string.Empty))? new string[PMConstants.MaxPinCount]:
                    hardwarePinsString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                // The list is cleared before refilling so pins are not duplicated across loads.
                // The first entry is a placeholder of type None with the default id, so a signal
                // whose Index equals that default maps to the placeholder.
                HardwarePins.Clear();
                HardwarePins.Add(new HardwarePin(PMConstants.Int32DefaultValue, HardwarePin.PinType.None,
                    PMConstants.DefaultInputPinFriendlyName));
                // The split entries are read as consecutive triplets of id, friendly name and
                // association. For example, "5;Probe;X" yields one pin with id 5, name Probe and a
                // type chosen from X. The default value is the fallback passed to GetInt32 for the
                // id.
                for (int i = 0; i < hardwarePins.Length; i += 3)
                {
                    var pinId = HelperMethods.GetInt32(hardwarePins[i], PMConstants.Int32DefaultValue);
                    var pinFriendlyName = hardwarePins[i + 1];
                    var pinType = HardwarePin.PinType.None;
                    var pinAssociationString = hardwarePins[i + 2];
                    // The association is matched with exact, case-sensitive Equals. An
                    // unrecognised value logs a warning, and the pin is still added with type
                    // None.
                    if (pinAssociationString.Equals(PMConstants.PinAssociationInput))
                        pinType = HardwarePin.PinType.Input;
                    else if (pinAssociationString.Equals(PMConstants.PinAssociationOutput))
                        pinType = HardwarePin.PinType.Output;
                    else if (pinAssociationString.Equals(PMConstants.PinAssociationFixed))
                        pinType = HardwarePin.PinType.Fixed;
                    else if (pinAssociationString.Equals(PMConstants.PinAssociationBidirectional))
                        pinType = HardwarePin.PinType.Bidirectional;
                    else
                        Logger.Log(string.Format("Unknown pin association: {0}", pinAssociationString), Logger.Level.Warn, string.Empty);

                    HardwarePins.Add(new HardwarePin(pinId, pinType, pinFriendlyName));
                }
                #endregion

                #region Serversettings

                // Each signal is pointed at the pin object whose id is its stored Index (the reader
                // sets no pin object); with no match, FirstOrDefault yields null and the signal
                // has no pin object, its Index staying as read.
                foreach (var sig in ServerSettingsLocalCopy.Device.OutputPins)
                    sig.Value.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(sig.Value.Index));

                // Input signals use the same lookup as the output signals above. If several pins
                // share an id, the first one in list order wins.
                foreach (var sig in ServerSettingsLocalCopy.Device.InputPins)
                    sig.Value.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(sig.Value.Index));

                #region Motors

                // Each motor's seven signals are resolved by the same Index-to-Id lookup. The
                // motor's name is then copied into every pin-state entry of _pmControls that has
                // the same motor id.
                foreach (var motor in ServerSettingsLocalCopy.Device.Motors)
                {
                    motor.StepSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(motor.StepSignal.Index));
                    motor.DirSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(motor.DirSignal.Index));
                    motor.EnableSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(motor.EnableSignal.Index));
                    motor.HomeSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(motor.HomeSignal.Index));
                    motor.LimitLowSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(motor.LimitLowSignal.Index));
                    motor.LimitMiddleSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(motor.LimitMiddleSignal.Index));
                    motor.LimitHighSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(motor.LimitHighSignal.Index));

                    foreach (var motorState in _pmControls.PinState.MotorPins)
                    {
                        if (!motorState.MotorId.Equals(motor.MotorId)) continue;
                        motorState.MotorName = motor.MotorName;
                    }
                }

                #endregion

                // The discrete and PWM spindle signals are both resolved, whichever spindle mode
                // is in use.
                ServerSettingsLocalCopy.Spindle.DiscreteSettings.CcwSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(ServerSettingsLocalCopy.Spindle.DiscreteSettings.CcwSignal.Index));
                ServerSettingsLocalCopy.Spindle.DiscreteSettings.CwSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(ServerSettingsLocalCopy.Spindle.DiscreteSettings.CwSignal.Index));
                ServerSettingsLocalCopy.Spindle.PwmSettings.CcwSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(ServerSettingsLocalCopy.Spindle.PwmSettings.CcwSignal.Index));
                ServerSettingsLocalCopy.Spindle.PwmSettings.CwSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(ServerSettingsLocalCopy.Spindle.PwmSettings.CwSignal.Index));
                ServerSettingsLocalCopy.Spindle.PwmSettings.DirSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(ServerSettingsLocalCopy.Spindle.PwmSettings.DirSignal.Index));
                ServerSettingsLocalCopy.Spindle.PwmSettings.PwmSignal.MappedPin = HardwarePins.FirstOrDefault(a => a.Id.Equals(ServerSettingsLocalCopy.Spindle.PwmSettings.PwmSignal.Index));

                #endregion
            }

            // The id of the selected motor is remembered before PrepMcCtrlSettings runs, so the
            // selection can be restored afterwards. A value of -1 means no motor was selected.
            var motorId = -1;
            if (AxisSelectedMotor != null)
                motorId = AxisSelectedMotor.ID;

            PrepMcCtrlSettings();

            // With no previous axis, or when its id is no longer among AxesInfo, the first axis is
            // selected. Otherwise SelectedIndex is set to that axis id and the motor is reselected
            // by the remembered id, or the first motor if none was remembered. If the remembered
            // id matches no motor, AxisSelectedMotor is left unchanged.
            if (AxesInfo.Any())
            {
                if (_selectedAxis == null)
                {
                    SelectedAxis = AxesInfo.First();
                }
                else
                {
                    var axisInfo = AxesInfo.FirstOrDefault(a => a.Axis.Id == _selectedAxis.Axis.Id);
                    if (axisInfo == null)
                    {
                        SelectedAxis = AxesInfo.First();
                    }
                    else
                    {
                        SelectedIndex = axisInfo.Axis.Id;
                        if (_selectedAxis.MotorsArray.Any())
                        {
                            if (motorId != -1)
                            {
                                foreach (var motor in SelectedAxis.MotorsArray)
                                {
                                    if (motor.ID == motorId)
                                        AxisSelectedMotor = motor;
                                }
                            }
                            else
                            {
                                AxisSelectedMotor = _selectedAxis.MotorsArray.First();
                            }
                        }
                    }
                }
            }

            PlcmntAxisOrder();

            // The stored init string is parsed against _pmControls into the parameter collection
            // shown in the window.
            GCodeInitStringParams = _xmlConfig.ParseGCodeInitString(ServerSettingsLocalCopy.Server.GCodeInitString, _pmControls);

            #region Clientsettings
            _gCodeExtensions = ClientSettingsLocalCopy.File.GCodeExtensions;

            _editorPath = ClientSettingsLocalCopy.File.EditorPath;
            #endregion
        }

        /// <summary>
        /// Loads the jog steps.
        /// </summary>
        private void LoadJogSteps()
        {
            // Before the list is cleared, each continuous entry gets the infinity sign as its
            // formatted value.
            foreach (var item in _jogSteps)
            {
                if (item.IsContinuous) item.FormattedValue = PMConstants.InfinitySignString;
            }

            // The selection is cleared before the list so it never refers to an item that has been
            // removed.
            SelectedJogIncrementValue = null;
            _jogSteps.Clear();

            // When client settings hold no jog steps, the list stays empty and nothing is
            // selected. Otherwise the first step becomes the selection.
            if (!ClientSettingsLocalCopy.System.JogSteps.IsEmpty())
            {
                _jogSteps.AddRange(ClientSettingsLocalCopy.System.JogSteps);
                SelectedJogIncrementValue = _jogSteps.First();
            }
        }

        /// <summary>
        /// Raises the control action event.
        /// </summary>
        internal void SaveSettings()
        {
            // Subscribers are notified first, then client settings are applied, then ApplyHandler
            // runs.
            _settingsApplyingHandler.Raise(this);
            ApplyClientSettings();
            ApplyHandler();
        }
        #endregion
    }
}
