using System;
using System.Xml.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using Ui.Abstract;
using Ui.Core;
using Shared.Models;
using Ui.IO;
using Ui.IO.Models;
using Ui;
using Ui.Models;
using Ui.Properties;
using Ui.XmlConfiguration.Models;
using Shared.Core;
using Ui.Enumerations;
using Common.EventArgs;
using System.Collections.Generic;
using System.Windows.Media;

using Common.Constants;
using Common.Helpers;
using Common.Helpers.Methods;
using Common;
using Ui.Constants;
using TextBox = System.Windows.Controls.TextBox;
using System.Globalization;

using EvlaRix.Model;
using Shared.Constants;

namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Editable ('Local') Copies of Configuration

        /// <summary>
        /// Reads the mist output from the editable server settings. With no settings loaded, or no
        /// pin stored under this name, a fresh descriptor is returned on every read. That default
        /// is never stored, so edits made to it are lost until the setter assigns it.
        /// </summary>
        public SignalDescriptor MistSignal
        {
            get
            {
                if (this.ServerSettingsLocalCopy == null) return new SignalDescriptor(new Periph(SignalConstants.OutMistSignalKey));

                SignalDescriptor result;
                if (!this.ServerSettingsLocalCopy.Device.OutputPins.TryGetValue(SignalConstants.OutMistSignalKey, out result)) return new SignalDescriptor(new Periph(SignalConstants.OutMistSignalKey));

                return result;
            }
            
            set 
            {
                // The write is dropped while no server settings copy exists. Otherwise the indexer
                // adds or replaces the pin under this name.
                if (this.ServerSettingsLocalCopy != null) ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.OutMistSignalKey] = value;
            }
        }

        /// <summary>
        /// This follows the same rules as MistSignal, but for the flood output. A missing copy or a
        /// missing pin yields a new, unstored descriptor.
        /// </summary>
        public SignalDescriptor FloodSignal
        {
            get
            {
                if (this.ServerSettingsLocalCopy == null) return new SignalDescriptor(new Periph(SignalConstants.OutFloodSignalKey));
                
                SignalDescriptor result;
                if(!this.ServerSettingsLocalCopy.Device.OutputPins.TryGetValue(SignalConstants.OutFloodSignalKey, out result)) return new SignalDescriptor(new Periph(SignalConstants.OutFloodSignalKey));

                return result;
            }
            
            set 
            {
                if (this.ServerSettingsLocalCopy != null) ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.OutFloodSignalKey] = value;
            }
        }
        /// <summary>
        /// Unlike the coolant signals, this one lives in the input pins. A missing copy or a
        /// missing entry yields a new descriptor that is not stored.
        /// </summary>
        public SignalDescriptor SpindleActiveSignal
        {
            get 
            {
                if (this.ServerSettingsLocalCopy == null) return new SignalDescriptor(new Periph(SignalConstants.InpSpinActiveSignalKey));

                SignalDescriptor result;
                if (!this.ServerSettingsLocalCopy.Device.InputPins.TryGetValue(SignalConstants.InpSpinActiveSignalKey, out result)) return new SignalDescriptor(new Periph(SignalConstants.InpSpinActiveSignalKey));

                return result;
            }
            set
            {
                if (this.ServerSettingsLocalCopy == null) return;
                this.ServerSettingsLocalCopy.Device.InputPins[SignalConstants.InpSpinActiveSignalKey] = value;
            }
        }

        public ClientConfig ClientSettingsLocalCopy
        {
            get { return this._clientConfig; }
            set
            {
                this._clientConfig = value;
                RaisePropertyChanged("ClientSettingsLocalCopy");
            }
        }

        #endregion

        #region Control Properties

        public double CVTolerance
        {
            get { return this._pmControls.GetValue(PMID.CVToleranceId); }
            set
            {
                this._pmControls.SetValue(PMID.CVToleranceId, value);
                this.HandleGCodeCheckboxes(null);
            }
        }
        
        // Another design's per-file-extension init strings and number culture; nothing here binds this text.
#if FOREIGN_DESIGN
        /// <summary>
        /// The text form of the initial feed rate. A value within DoubleValueDifference of zero is
        /// shown as an empty box rather than "0". Other values are rounded to whole units in the
        /// configured number culture, so 1250.6 is shown as "1251".
        /// </summary>
        public string FeedrateInitString
        {
            get
            {
                var result = _pmControls.GetValue(new CompositeID(ContainerID.Feedrate, ControlID.FeedrateInit));
                if (Math.Abs(result) < CommonSharedConstants.DoubleValueDifference)
                {
                    return string.Empty;
                }

                return Math.Round(result, 0).ToString(CultureInfo.GetCultureInfo(ConfigurationAndLocalization.NumberStringCultureTag));
            }
            set
            {
                // When a non-empty feed rate is typed, any "F" parameter in the nc init string is
                // removed, so the two sources of the initial feed cannot both apply. First throws
                // if no nc entry exists.
                if (!string.IsNullOrEmpty(value) && this.GCodeInitStringParams.First(x => x.AppliesTo == InitStringParamFileExtension.nc).Parameters.ContainsKey("F"))
                {
                    this.GCodeInitStringParams.First(x => x.AppliesTo == InitStringParamFileExtension.nc).Parameters.Remove("F");
                }
                
                // Text that cannot be parsed, or an empty value, is stored as 0. The getter then
                // shows 0 as an empty box.
                _pmControls.SetValue(new CompositeID(ContainerID.Feedrate, ControlID.FeedrateInit), HelperMethods.GetDouble(value, 0d));

                this.OnControlValueUpdated(null);
            }
        }
#endif

        public double FeedrateInit
        {
            get { return this._pmControls.GetValue(PMID.FeedrateInitId); }
            set
            {
                this._pmControls.SetValue(PMID.FeedrateInitId, value);
                this.HandleGCodeCheckboxes(null);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter returns early on an unchanged state, so nothing is logged and no events are
        /// raised for repeated assignments.
        /// </summary>
        public DeviceConnectionState DeviceConnState
        {
            get { return this._deviceConnectionState; }
            private set
            {
                if (this._deviceConnectionState == value)
                {
                    return;
                }

                Logger.Log(string.Format("Device connection state: {0} -> {1}", this._deviceConnectionState.ToString(), value.ToString()), Logger.Level.Info, "");

                this._deviceConnectionState = value;

                // Detection counts as in progress for every state except Connected, Absent and
                // CloseSettings. Any new enum member therefore counts as detecting unless it is
                // added to this list.
                this._clientVisualState.IsDetectingDevice = (this._deviceConnectionState != DeviceConnectionState.Connected &&
                                                                              this._deviceConnectionState != DeviceConnectionState.Absent &&
                                                                              this._deviceConnectionState != DeviceConnectionState.CloseSettings);

                 this.RaisePropertyChanged("DeviceConnState");

                 // The event is raised after the field and the property change notification are
                 // updated. Subscribers therefore read the new state.
                 this.DeviceConnectionStateChanged.Raise(this, new EventArgs<DeviceConnectionState>(this._deviceConnectionState));
            }
        }

        /// <summary>
        /// The setter discards what it is given, so a binding can write to it without changing the
        /// stored group.
        /// </summary>
        public ShortcutGroup ExpandedShortcutGroups
        {
            get { return this._currentShortcutGroup; }
            set
            {
            }
        }

        public bool BtnClearGCodeCacheEnabled
        {
            get
            {
                return this._pmControls.IsEnabled(PMID.BtnClearGCodeCacheId);
            }
        }

        public bool BtnClearGCodeCacheState
        {
            get
            {
                return this._pmControls.IsActive(PMID.BtnClearGCodeCacheId);
            }
            // The assigned value is ignored. The setter only makes the view read IsActive again.
            set
            {
                this.RaisePropertyChanged("BtnClearGCodeCacheState");
            }
        }

        public bool BtnDeviceFactoryResetEnabled
        {
            get
            {
                return this._pmControls.IsEnabled(PMID.BtnSetDefaultDeviceConfigId);
            }
        }

        public bool BtnDeviceFactoryResetState
        {
            get
            {
                return this._pmControls.IsActive(PMID.BtnSetDefaultDeviceConfigId);
            }
            set
            {
            }
        }

        /// <summary>
        /// Maps axis ids 0 to 8 onto the per-axis flags X, Y, Z, A, B, C, U, V, W. With no axis
        /// selected, or an id outside that range, the getter reports true and the setter does
        /// nothing. Both paths assume ClientSettingsLocalCopy is not null.
        /// </summary>
        public bool AllowForcedHoming
        {
            get
            {
                int? axisId = null;
                if (this.SelectedAxis != null) axisId = this.SelectedAxis.Axis.Id;
                if (axisId != null)
                {
                    switch (axisId)
                    {
                        case 0:
                            return this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisX;
                        case 1:
                            return this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisY;
                        case 2:
                            return this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisZ;
                        case 3:
                            return this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisA;
                        case 4:
                            return this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisB;
                        case 5:
                            return this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisC;
                        case 6:
                            return this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisU;
                        case 7:
                            return this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisV;
                        case 8:
                            return this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisW;
                        default:
                            break;
                    }
                }
                
                return true;
            }

            set
            {
				Int32 axisId;
				if (this.SelectedAxis == null)
				{
					return;
				}

				axisId = this.SelectedAxis.Axis.Id;
                switch (axisId)
                {
                    case 0:
                        this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisX = value;
						break;
                    case 1:
                        this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisY = value;
						break;
                    case 2:
                        this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisZ = value;
						break;
                    case 3:
                        this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisA = value;
						break;
                    case 4:
                        this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisB = value;
						break;
                    case 5:
                        this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisC = value;
						break;
                    case 6:
                        this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisU = value;
						break;
                    case 7:
                        this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisV = value;
						break;
                    case 8:
						this.ClientSettingsLocalCopy.Visual.AllowForcedHomingAxisW = value;
						break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The service license unlocks this feature as well as its own license.
        /// </summary>
        public bool IsActiveSnidleStepDir
        {
            get { return this._pmControls.FeatureIsActive(LicenseCode.LicFeatureSpindleStepDir) || this._pmControls.FeatureIsActive(LicenseCode.LicFeatureService); }
        }

        /// <summary>
        /// This is unlocked either by its own license or by the service license.
        /// </summary>
        public bool IsActiveHandleRolgang
        {
            get { return this._pmControls.FeatureIsActive(LicenseCode.LicFeatureRollgang) || this._pmControls.FeatureIsActive(LicenseCode.LicFeatureService); }
        }
  
        #endregion

        #region Action and State Event Handling

        /// <summary>
        /// Client settings can change the layout, so the visual arrangement is applied again after
        /// the value update is published.
        /// </summary>
        private void OnClientConfigurationPropertyChanged(Control ctlSender)
        {
            this.HandleGCodeCheckboxes(ctlSender);
            // Another design's layout step: no such method here.
#if FOREIGN_DESIGN
            this.ApplyVisualArrangements();
#endif
        }

        private void OnDevicePropertyChanged(Control ctlSender)
        {
            this.HandleGCodeCheckboxes(ctlSender);
        }

        /// <summary>
        /// Only edits coming from a TextBox are taken. Text that cannot be parsed stores
        /// PMConstants.Int32DefaultValue rather than leaving the old maximum in place.
        /// </summary>
        private void OnSpindleRpmMaxChanged(RoutedEventArgs e)
        {
            var textBox = e.Source as TextBox;
            if (textBox == null)
            {
                return;
            }

            this.ServerSettingsLocalCopy.Spindle.PwmSettings.RpmMax = HelperMethods.GetInt32(textBox.Text, PMConstants.Int32DefaultValue);
        }

        private void OnSpindleRpmMinChanged(RoutedEventArgs e)
        {
            var textBox = e.Source as TextBox;
            if (textBox == null)
            {
                return;
            }

            // Unparsable text falls back to Int32DefaultValue, the same as the maximum. No check
            // against RpmMax is made here.
            this.ServerSettingsLocalCopy.Spindle.PwmSettings.RpmMin = HelperMethods.GetInt32(textBox.Text, PMConstants.Int32DefaultValue);
        }

        private void MoveSelectedJogStepUp()
        {
            if (this._jogStep == null)
            {
                return;
            }

            int index = this._jogSteps.IndexOf(this._jogStep);
            // The first item keeps its index, so Swap is called with equal indices. Its return
            // value decides whether the selection and list are refreshed.
            int newIndex = index > 0 ? index - 1 : index;

            if (!HelperMethods.Swap<JogStep>(this._jogSteps, index, newIndex))
            {
                return;
            }

            // The selection is moved to the item's new position, so the moved step stays selected
            // before the list is passed on.
            this.SelectedJogIncrementValue = this._jogSteps[newIndex];
            this.ApplyJogSteps(this._jogSteps, true);
        }

        #endregion
    }
}
