using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Ui.Abstract;
using Ui.Models;
using Ui.XmlConfiguration;
using Ui.XmlConfiguration.Models;
using MotorInfo = Ui.Models.MotorInfo;
using Shared.Models;

namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        private void ApplyHandler()
        {
            if (ServerSettingsLocalCopy == null)
                return;

            // The language action is raised before any conversion, so it goes out even if a later
            // step throws.
            string twoLetterISOLanguageName = HelperMethods.CultureToTwoLetterString(_pmControls.ClientSettings.System.DefaultLanguage);
            this.ControlActionDone.Raise<EventArgs<ControlAction>>(this, new EventArgs<ControlAction>(new ControlAction(PMID.ServerLocaleId, twoLetterISOLanguageName)));

            foreach (AxisInfo axisInfo in this.AxesInfo)
            {
                foreach (ConfigMotor configMotor in ServerSettingsLocalCopy.Device.Motors)
                {
                    foreach (MotorInfo motorInfo in axisInfo.MotorsArray)
                    {
                        // Motors are matched only by ID. If several MotorInfo entries share one
                        // ID, each is converted and written in turn, and the last one visited
                        // decides what configMotor keeps.
                        if (motorInfo.ID == configMotor.MotorId)
                        {
                            // Converts the motor's stored values into the target unit only when
                            // this flag is set. It reads configMotor before the writes below overwrite
                            // it, so these conversions must stay ahead of those writes.
                            if (_distanceUnitChanged)
                            {
                                // The last argument is true for step-per-unit values and false for
                                // the diameter, the same split as in the axis loop below.
                                motorInfo.StepPerUnits = this._pmControls.ConvertControlValue(this._previousDistanceUnit, this._distanceUnit, configMotor.Spu, true);
                                motorInfo.RollgangDiameter = this._pmControls.ConvertControlValue(this._previousDistanceUnit, this._distanceUnit, configMotor.RollgangDiamBase, false);
                                motorInfo.BaseStepValue = this._pmControls.ConvertControlValue(this._previousDistanceUnit, this._distanceUnit, configMotor.RollgangSpuBase, true);
                            }
                            // A zero step value is written when the motor is not overridden.
                            // Diameter and base step are zeroed when the motor is not a rollgang.
                            configMotor.Spu = motorInfo.StepOverridden ? motorInfo.StepPerUnits : 0;
                            configMotor.RollgangDiamBase = motorInfo.IsRollgang ? motorInfo.RollgangDiameter : 0;
                            configMotor.RollgangSpuBase = motorInfo.IsRollgang ? motorInfo.BaseStepValue : 0;
                        }
                    }
                }
            }

            // The same flag that gates motor conversion also gates axis and probing conversion, so
            // all length values in the copy move to one unit together.
            if (_distanceUnitChanged)
            {
                foreach (ConfigAxis configAxis in ServerSettingsLocalCopy.Device.Axes)
                {
                    configAxis.SoftLimitLow = this._pmControls.ConvertAxisValue(this._previousDistanceUnit, this._distanceUnit, configAxis.SoftLimitLow, configAxis.IsRotaryAxis, false);
                    configAxis.HomeVelocityForward = this._pmControls.ConvertAxisValue(this._previousDistanceUnit, this._distanceUnit, configAxis.HomeVelocityForward, configAxis.IsRotaryAxis, false);
                    configAxis.SoftLimitHigh = this._pmControls.ConvertAxisValue(this._previousDistanceUnit, this._distanceUnit, configAxis.SoftLimitHigh, configAxis.IsRotaryAxis, false);
                    configAxis.HomePosition = this._pmControls.ConvertAxisValue(this._previousDistanceUnit, this._distanceUnit, configAxis.HomePosition, configAxis.IsRotaryAxis, false);
                    configAxis.Velocity = this._pmControls.ConvertAxisValue(this._previousDistanceUnit, this._distanceUnit, configAxis.Velocity, configAxis.IsRotaryAxis, false);
                    configAxis.Acceleration = this._pmControls.ConvertAxisValue(this._previousDistanceUnit, this._distanceUnit, configAxis.Acceleration, configAxis.IsRotaryAxis, false);
                    // StepsPerUnit is the only axis value converted with the last argument true.
                    // Every other axis field passes false.
                    configAxis.StepsPerUnit = this._pmControls.ConvertAxisValue(this._previousDistanceUnit, this._distanceUnit, configAxis.StepsPerUnit, configAxis.IsRotaryAxis, true);
                    configAxis.HomingMoveAwayDist = this._pmControls.ConvertAxisValue(this._previousDistanceUnit, this._distanceUnit, configAxis.HomingMoveAwayDist, configAxis.IsRotaryAxis, false);
                    configAxis.HomeVelocityBackward = this._pmControls.ConvertAxisValue(this._previousDistanceUnit, this._distanceUnit, configAxis.HomeVelocityBackward, configAxis.IsRotaryAxis, false);
                }
                ServerSettingsLocalCopy.Server.GeneralProbingHeight = _pmControls.ConvertControlValue(_previousDistanceUnit, _distanceUnit, ServerSettingsLocalCopy.Server.GeneralProbingHeight, false);
                ServerSettingsLocalCopy.Server.ProbingSpeed = _pmControls.ConvertControlValue(_previousDistanceUnit, _distanceUnit, ServerSettingsLocalCopy.Server.ProbingSpeed, false);
                ServerSettingsLocalCopy.Server.PrepMoveFeedrate = this._pmControls.ConvertControlValue(this._previousDistanceUnit, this._distanceUnit, ServerSettingsLocalCopy.Server.PrepMoveFeedrate, false);
                ServerSettingsLocalCopy.Server.ProbingSearchingStep = this._pmControls.ConvertControlValue(this._previousDistanceUnit, this._distanceUnit, ServerSettingsLocalCopy.Server.ProbingSearchingStep, false);
                ServerSettingsLocalCopy.Server.ProbingTipDiameter = this._pmControls.ConvertControlValue(this._previousDistanceUnit, this._distanceUnit, ServerSettingsLocalCopy.Server.ProbingTipDiameter, false);
                ServerSettingsLocalCopy.Server.ProbingPlateHeight = this._pmControls.ConvertControlValue(this._previousDistanceUnit, this._distanceUnit, ServerSettingsLocalCopy.Server.ProbingPlateHeight, false);
                ServerSettingsLocalCopy.Server.SafeZHeight = this._pmControls.ConvertControlValue(this._previousDistanceUnit, this._distanceUnit, ServerSettingsLocalCopy.Server.SafeZHeight, false);
            }

            // A copy of the local copy is stored, so later edits and a cancel don't reach the applied
            // settings; it is stored before the config string is built, which reads ServerSettings.
            _pmControls.ServerSettings = ServerSettingsLocalCopy.DeepClone();
            string serverCommand = this._xmlConfig.CreateServerConfigString(this._pmControls.ServerSettings);
            // The config write is sent last, after every motor, axis and probing value has been
            // rewritten.
            this.ControlActionDone.Raise<EventArgs<ControlAction>>(this, new EventArgs<ControlAction>(new ControlAction(PMID.SrvConfigId, serverCommand)));
        }

        internal void OnDeviceChanged(object sender, System.EventArgs e)
        {
            // Device changes are ignored unless the settings screen is open.
            if (!this._clientVisualState.SettingsAreOpen)
                return;

            SelectedDevice = ((ICollectionView)sender).CurrentItem as DeviceInfo;
            if (SelectedDevice == null)
                return;
            // Another design's docking configurations: no such configuration handler or docking config here.
#if FOREIGN_DESIGN
            string str = XmlConfigurationHandler.ConfigurationNameFor((DeviceInfo)((ICollectionView)sender).CurrentItem, this._clientVisualState.DockingConfig);
            // When the device's short name equals the configuration name for the docking config,
            // an empty Config action is sent.
            if (SelectedDevice.DisplayNameShort == str)
            {
                this.ControlActionDone.Raise<EventArgs<ControlAction>>((object)this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Config, string.Empty)));
                return;
            }
#endif

            // If the current Config string already contains this device's serial number
            // (case-insensitive), nothing is sent, so the active device is not switched to again.
            if (_pmControls.GetStringValue(PMID.CurDeviceId).IndexOf(SelectedDevice.SerialNumber, StringComparison.OrdinalIgnoreCase) != -1)
                return;
            this.ControlActionDone.Raise<EventArgs<ControlAction>>(this, new EventArgs<ControlAction>(new ControlAction(PMID.CurDeviceId, SelectedDevice.OriginalDescriptor)));
        }

        /// <summary>
        /// Returns true when either the address or the port differs from the stored values.
        /// </summary>
        private bool IpInputInvalid(ServerInfo selectedItem)
        {
            return selectedItem.IpAddress != _newServerIpAddress || selectedItem.Port != this._newServerPort;
        }

        internal void SelectionChangedHandler(SelectionChangedEventArgs e)
        {
            // The event is marked handled so it does not bubble further up the visual tree.
            e.Handled = true;
            if (e.AddedItems.Count == 0)
                return;
            // Only the first added item is used. If it is not a ServerInfo, null is passed on to
            // AddServerToList.
            ServerInfo addedServer = e.AddedItems[0] as ServerInfo;
            // Server handling runs as a new task, off the calling thread.
            HelperMethods.StartNewTask(() => AddServerToList(addedServer), null);
        }

        internal void UpdateControlsChangedHandler()
        {
            IsChanged = true;
        }

        private void HandleGCodeCheckboxes(Control ctrl)
        {
            if (ctrl != null)
            {
                CheckBox checkBox = ctrl as CheckBox;
                if (checkBox != null)
                {
                    foreach (var button in GCodeInitStringParams)
                    {
                        // A checkbox is tied to a G-code option by its control Name equal to the
                        // option's Code. Only the first match is updated.
                        if (button.Code.Equals(checkBox.Name))
                        {
                            // An indeterminate (null) check state leaves IsDefined unchanged.
                            if (checkBox.IsChecked.HasValue)
                                button.IsDefined = checkBox.IsChecked.Value;
                            break;
                        }
                    }
                }
                else
                {
                    RadioButton radioButton = ctrl as RadioButton;
                    if (radioButton != null)
                    {
                        InitStringParam selectedParam = null;

                        foreach (var button in GCodeInitStringParams)
                        {
                            if (button.Code.Equals(radioButton.Name))
                            {
                                if (radioButton.IsChecked.HasValue)
                                    button.IsDefined = radioButton.IsChecked.Value;
                                selectedParam = button;
                                break;
                            }
                        }

                        // If no option's Code matches the radio button's name, the rest of the
                        // group is left untouched.
                        if (selectedParam != null)
                        {
                            foreach (var button in GCodeInitStringParams)
                            {
                                // Radio options in the same Group are kept mutually exclusive.
                                // Every other member gets the opposite of the selected one's
                                // IsDefined value.
                                if (button.Group == selectedParam.Group && !ReferenceEquals(button, selectedParam))
                                {
                                    button.IsDefined = !selectedParam.IsDefined;
                                }
                            }
                        }
                    }
                }
            }

            // These two steps run even when ctrl is null or is neither a checkbox nor a radio
            // button. The list is re-announced only while settings are open.
            if (this._clientVisualState.SettingsAreOpen)
                RaisePropertyChanged("GCodeInitStringParams");

            // UpdateGCodeData runs only when the option list exists.
            if (GCodeInitStringParams != null)
            {
                UpdateGCodeData();
            }
        }
    }
}
