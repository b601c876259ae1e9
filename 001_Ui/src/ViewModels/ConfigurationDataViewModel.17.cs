using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Common.Collections;
using Common.EventArgs;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Common.ViewModels;
using EvlaRix.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Shared.Core;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.IO;
using Ui.IO.Models;
using Ui.Models;
using Ui.XmlConfiguration;
using Ui.XmlConfiguration.Models;
using TextBox = System.Windows.Controls.TextBox;

namespace Ui.ViewModels
{
    /// <summary>
    /// Members of ConfigurationDataViewModel.5, .6, .10, .11, .12, .14 and .xaml, copied here unchanged
    /// apart from names pointed at this program's ids, signal keys and methods. Those pieces also
    /// use names of another design and are left out of the build (see Ui.csproj); the lines that
    /// use such names are not copied.
    /// </summary>
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Constructor

        /// <summary>
        /// Creates the three lock objects once per type, before any instance exists, so every view
        /// model instance shares the same locks.
        /// </summary>
        static ConfigurationDataViewModel()
        {
            _deviceLock = new object();
            _serverLock = new object();
            _settingsLock = new object();
            // Property name passed to change notifications for the selected device; a typo here
            // would silently stop bindings from updating.
            SelectedDeviceProperty = "SelectedDevice";
        }

        #endregion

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
                int? _Axis = null;
                if (this.SelectedAxis != null) _Axis = this.SelectedAxis.Axis.Id;
                if (_Axis != null)
                {
                    switch (_Axis)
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

        #region Jogging Settings

        /// <summary>
        /// Moves the selected jog step one place down in the list.
        /// </summary>
        private void MoveJogIncrementStepDown()
        {
            if (this._jogStep != null)
            {
                int index = this._jogSteps.IndexOf(this._jogStep);
                // On the last item the new index equals the old one, so the swap targets the same
                // slot and the selection stays on the last step.
                int newIndex = index < this._jogSteps.Count - 1 ? index + 1 : index;

                if (HelperMethods.Swap<JogStep>(this._jogSteps, index, newIndex))
                {
                    this.SelectedJogIncrementValue = this._jogSteps[newIndex];

                    //Ensures the calculations are done again
                    this.ApplyJogSteps(this._jogSteps, true);
                }
            }
        }

        /// <summary>
        /// Adds a jog step after the selected one, or at the end of the list.
        /// </summary>
        private void AddIncrementJogStep()
        {
            int index = -1;
            int displayOrder = 0;

            if (this._jogSteps.Count > 0)
            {
                // The new display order is one above the current maximum, so it stays unique even
                // after steps have been reordered or deleted.
                displayOrder = this._jogSteps.Max(x => x.Id) + 1;

                if (this._jogStep != null)
                {
                    // Inserting right after the selection; when nothing is selected, index stays
                    // -1 and the step goes to the end of the list.
                    index = this._jogSteps.IndexOf(this._jogStep) + 1;
                }
            }

            if (index < 0)
            {
                index = this._jogSteps.Count;
            }

            double tempValue;
            if (index == 0 && this._jogSteps.IsEmpty())
            {
                tempValue = PMConstants.DoubleDefaultValue;
            }
            else
            {
                // Each new step defaults to ten times the step before the insert point, e.g. after
                // a 0.1 step the new one is 1. When the list is empty or the product is not
                // positive, the first step picker value is used instead.
                tempValue = this._jogSteps[index - 1].Value * 10;
            }

            this._jogSteps.Insert(
                index,
                index > 0
                    ? new JogStep(displayOrder, tempValue > 0 ? tempValue : PMConstants.PredefinedJogRates.First().Value)
                    : new JogStep(displayOrder, PMConstants.PredefinedJogRates.First().Value));

            this.SelectedJogIncrementValue = this._jogSteps[index];

            //Ensures the calculations are done again
            this.ApplyJogSteps(this._jogSteps, true);
        }

        /// <summary>
        /// Deletes the currently selected jog step from the list.
        /// </summary>
        private void DeleteJogIncrementStep()
        {
            if (this._jogStep == null)
            {
                return;
            }

            int index = this._jogSteps.IndexOf(this._jogStep);
            // A selected step that is no longer in the list gives -1 here, and then nothing is
            // removed or marked dirty.
            if (index > -1)
            {
                this._jogSteps.Remove(this._jogStep);

                if (this._jogSteps.Count > 0)
                {
                    // After a delete the selection moves to the step that was above the removed
                    // one, or to the new first step when the first was removed.
                    this.SelectedJogIncrementValue = index > 0 ?
                        this._jogSteps[index - 1] :
                        this._jogSteps[index];
                }
                else
                {
                    //Clear the selected jogstep
                    this.SelectedJogIncrementValue = null;
                }

                this.ApplyJogSteps(this._jogSteps, true);
            }
        }

        #endregion;

        /// <summary>
        /// Reads the axes supported by the current module.
        /// </summary>
        private void LoadSupportedAxes()
        {
            var module = SimpleIoc.Default.GetInstance<ModuleManager>().GetModule();
            this._axisOrderArray = module.GetSupportedAxes();
        }

        /// <summary>
        /// Filter and grouping by type are set before the final refresh, so the list is built
        /// once with both applied.
        /// </summary>
        private void LoadGestureList()
        {
            Gestures.AddRange(_keyboardManager.DefaultGestures.Values);
            GesturesView.Filter = CheckSteppingOnlyFilter;
            GesturesView.GroupDescriptions.Add(new PropertyGroupDescription("Type"));
            GesturesView.Refresh();
        }

        #region Reset Configuration

        /// <summary>
        /// Discards the pending changes and restores the client and server configuration.
        /// </summary>
        public void CancelSettings()
        {
            // The language is restored before the reset tasks run, and only when the edited copy
            // differs from the active setting.
            if (!object.Equals(this._pmControls.ClientSettings.System.DefaultLanguage, this.ClientSettingsLocalCopy.System.DefaultLanguage))
            {
                this.Language = this._pmControls.ClientSettings.System.DefaultLanguage;
            }

            Action[] actionList = new Action[]
            {
                this.ResetClientConfiguration,
                this.ResetServerConfiguration
            };

            // Client settings are reset first and server settings second, in the order of this
            // array.
            UtilityMethods.StartTasksInQueue(actionList, null);
        }

        /// <summary>
        /// Applies the language reported by the server.
        /// </summary>
        private void LoadServerLanguage()
        {
            string languageName = this._pmControls.GetStringValue(PMID.ServerLocaleId);
            if (string.IsNullOrEmpty(languageName))
            {
                return;
            }

            CultureInfo culture = HelperMethods.GetGenericCulture(languageName);
            // When the reported culture already matches the default language, nothing is changed
            // and no language change is signalled.
            if (culture.Equals(this._pmControls.ClientSettings.System.DefaultLanguage))
            {
                return;
            }

            this._pmControls.ClientSettings.System.DefaultLanguage = culture;
            this.Language = culture;

            // These texts are read again after the culture switch so they show in the new
            // language.
            this._srvFileErrorMessage = AppResources.SrvFileErrorMessage;
            this._customReportTemplateFolder = AppResources.CustomReportTemplateFolder;

            this._localizationManager.SetApplicationCulture(this._pmControls.ClientSettings.System.DefaultLanguage);

            this.OnLanguageChanged();
        }

        #region Client Configuration

        private void ResetClientConfiguration()
        {
            this.UpdateMacroData();
            this.UpdateMacro();
            this.OnMacrosUpdated();
        }

        #endregion;

        #region Server Configuration

        private void ResetServerConfiguration()
        {
            // When the server is not available, the server side is left as it is and no settings
            // updated event is raised.
            if (!this._pmControls.Available)
            {
                return;
            }

            // The flag stays set while the reset runs and is cleared in the finally block even if
            // a step throws. ResetServerSettings clears it on its own exit, so it is already false
            // for the event raised afterwards.
            this._clientVisualState.IsUpdatingConfig = true;

            try
            {
                // The server list is filled only when it exists and is empty, so entries already
                // loaded are not added twice.
                if (this._servers != null && this._servers.Count == 0)
                {
                    this.PopulateFromCache();
                }

                this.LoadServerLanguage();
                this.UpdateServerSettings();
                this.ResetServerSettings();

                this.SettingsUpdated.Raise(this, new SettingsUpdatedEventArgs(true, false, false));
            }
            finally
            {
                this._clientVisualState.IsUpdatingConfig = false;
            }
        }

        private void ResetServerSettings()
        {
            this._clientVisualState.IsUpdatingConfig = true;

            try
            {
                this.UpdateServerData();
                this.ResetServerHardware();
                this.ResetSpindleInputs(null);
                this.PrepMcCtrlSettings();
                this.LoadJogSteps();
                this.ResetServerLimits();
            }
            finally
            {
                this._clientVisualState.IsUpdatingConfig = false;
            }
        }

        private void ResetServerHardware()
        {
            // Without a local copy of the server settings there is no G-code init string to parse,
            // so nothing is applied.
            if (this.ServerSettingsLocalCopy == null) return;

            this._clientVisualState.IsUpdatingConfig = true;
            // The G-code init string is parsed and its values are applied while the updating flag
            // is set.
            this.GCodeInitStringParams = this._xmlConfig.ParseGCodeInitString(this.ServerSettingsLocalCopy.Server.GCodeInitString, this._pmControls);
            this._clientVisualState.IsUpdatingConfig = false;
        }

        #endregion;

        #endregion;

        /// <summary>
        /// Without settingsTabEnabled, a current ShowSettings state is kept and the new state is
        /// ignored; only a call with settingsTabEnabled can leave or overwrite it.
        /// </summary>
        internal void UpdateDeviceConnState(DeviceConnectionState deviceConnState, bool settingsTabEnabled = false)
        {
            if (!settingsTabEnabled)
            {
                if (_deviceConnectionState != DeviceConnectionState.ShowSettings)
                {
                    DeviceConnState = deviceConnState;

                    return;
                }

                return;
            }

            DeviceConnState = deviceConnState;

            return;
        }


        /// <summary>
        /// True for the Ctrl, Alt, Shift and Windows keys on both sides, so a shortcut cannot
        /// consist of a modifier key alone.
        /// </summary>
        private static bool IsForbidden(Key key)
        {
            if (key.Equals(Key.LeftCtrl))
            {
                return true;
            }

            if (key.Equals(Key.RightCtrl))
            {
                return true;
            }

            if (key.Equals(Key.LeftAlt))
            {
                return true;
            }

            if (key.Equals(Key.RightAlt))
            {
                return true;
            }

            if (key.Equals(Key.LeftShift))
            {
                return true;
            }

            if (key.Equals(Key.RightShift))
            {
                return true;
            }

            if (key.Equals(Key.LWin))
            {
                return true;
            }

            if (key.Equals(Key.RWin))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes modifiers in a fixed Ctrl, Alt, Shift order, each followed by "+", e.g. Ctrl and
        /// Shift give the Ctrl text + "+" + Shift text + "+". The Windows modifier is never
        /// written.
        /// </summary>
        private static void AddOnlyModifiers(StringBuilder strBuilder, ModifierKeys modifiers)
        {
            if (modifiers.HasFlag(ModifierKeys.Control))
            {
                strBuilder.Append(GestureHelpers.TranslateKey(Key.LeftCtrl));

                strBuilder.Append(@"+");
            }

            if (modifiers.HasFlag(ModifierKeys.Alt))
            {
                strBuilder.Append(GestureHelpers.TranslateKey(Key.LeftAlt));

                strBuilder.Append(@"+");
            }

            if (modifiers.HasFlag(ModifierKeys.Shift))
            {
                strBuilder.Append(GestureHelpers.TranslateKey(Key.LeftShift));

                strBuilder.Append(@"+");
            }
        }

        #region Commands's handlers
        /// <summary>
        ///     Verifies the necessary stuff before updating Client Settings System part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ApplyClientSettings()
        {
            if (ClientSettingsLocalCopy == null)
                return;

            // Snapshot old and new units before anything is applied; later steps compare them
            // after the local copy is cloned into the live settings.
            _previousDistanceUnit = _pmControls.ClientSettings.System.DistanceUnits;
            _distanceUnit = ClientSettingsLocalCopy.System.DistanceUnits;

            // System settings are only applied when marked dirty; unit conversion and the init
            // string check sit inside, so they are skipped for clean settings.
            if (ClientSettingsLocalCopy.System.Dirty)
            {
                if (Equals(_pmControls.ClientSettings.System.DefaultLanguage, ClientSettingsLocalCopy.System.DefaultLanguage) == false)
                {
                    _srvFileErrorMessage = Application.Current.TryFindResource("") as string;
                    _customReportTemplateFolder = Application.Current.TryFindResource("") as string;
                    // Resource strings are read before the culture switch, so they hold text in
                    // the previous language.
                    _localizationManager.SetApplicationCulture(ClientSettingsLocalCopy.System.DefaultLanguage);
                    OnLanguageChanged();
                }

                if (_distanceUnit.Equals(_previousDistanceUnit) == false)
                {
                    SimpleIoc.Default.GetInstance<CommonVisualState>().CurrentUnits = _distanceUnit;

                    foreach (var axisInfo in AxesInfo)
                    {
                        // The minimum is recomputed from the fixed millimetre constant, not from
                        // the current value, so repeated unit switches do not accumulate rounding.
                        axisInfo.Axis.ParametersMinValue = _pmControls.ConvertControlValue(_previousDistanceUnit, _distanceUnit, PMConstants.AxisParametersMinMm, false);
                    }

                    // Called after the new units are set, so a dialog answer here can still change
                    // ClientSettingsLocalCopy before it is cloned below.
                    VerifyDistanceUnitsInInitString();
                }
            }

            if (ClientSettingsLocalCopy.Visual.Dirty)
            {
                var previewViewModel = SimpleIoc.Default.GetInstance<PreviewControlViewModel>();
                // Restriction follows whether a password is stored: an empty string turns it off.
                SimpleIoc.Default.GetInstance<PasswordViewModel>().RestrictAccess =
                    _pmControls.GetStringValue(PMID.ConfigurationPasswordHash) != string.Empty;
                previewViewModel.ApplyVisualSettings(ClientSettingsLocalCopy.Visual);
                var theme = ClientSettingsLocalCopy.Visual.CurrentTheme;
                _themeManager.ApplyTheme(theme);
                ClientSettingsLocalCopy.Visual.Dirty = false;
            }

            var usermacroviewModel = SimpleIoc.Default.GetInstance<UserMacroControlViewModel>();
            // Macros are always copied from the macro view, dirty or not; Clear first so entries
            // are not duplicated.
            ClientSettingsLocalCopy.Macros.UserMacros.Clear();
            ClientSettingsLocalCopy.Macros.UserMacros.AddRange(usermacroviewModel.UserMacroList);

            ApplyJogSteps(_jogSteps, false);

            // Deep clone so later edits to the local copy do not leak into the live settings.
            _pmControls.ClientSettings = ClientSettingsLocalCopy.DeepClone();
            // Compares against the snapshot taken at entry, not the value possibly changed by the
            // init string check.
            _distanceUnitChanged = !_previousDistanceUnit.Equals(_distanceUnit);

            if (_distanceUnitChanged)
            {
                //Update opened pages with new UOM
                MainCore.Instance.UpdateDistanceUnitsDependentControlEventHandler(this,
                    new DistanceUnitsUpdatedEventArgs(_previousDistanceUnit, _distanceUnit,
                        _pmControls.ControlsInMillimeters));
                MainCore.Instance.UpdateControlInsideClientEventHandler(this,
                    new EventArgs<HashSet<CompositeID>>(new HashSet<CompositeID> { PMID.LedCurrentServerUnitsId }));

                SettingsUpdated.Raise(this, new SettingsUpdatedEventArgs(false, false, true));
            }

            _clientVisualState.TabStripPositionSet = ClientSettingsLocalCopy.Visual.TabPosition;

            // Saved after all changes, including units and macros, then the change flag is reset
            // so the saved state counts as unchanged.
            _xmlConfig.SaveClientSettings(_pmControls.ClientSettings);
            _pmControls.ClientSettings.AreChanged = false;
        }

        /// <summary>
        ///     Checks the distance units against the units parameters of the G-code init string
        ///     and, after the user confirms, brings them into line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void VerifyDistanceUnitsInInitString()
        {
            // Either units param already set for the chosen units means the init string agrees;
            // nothing to ask.
            if (_distanceUnit == DistanceUnits.Metric && GCodeInitStringParams[6].IsDefined)
                return;

            if (_distanceUnit == DistanceUnits.Inches && GCodeInitStringParams[5].IsDefined)
                return;

            // Units unchanged but the init string lacks the matching param: offer to take the
            // units from the init string instead of rewriting it.
            if (_distanceUnit.Equals(_previousDistanceUnit))
            {
                if (HelperMethods.ShowMessageDialog((string)Application.Current.TryFindResource(""),
                        (string)Application.Current.TryFindResource(""), MessageButtons.YesNo, MessageBoxImage.Question,
                        default(CancellationToken), default(CancellationToken)) == false)
                    return;

                // Metric wins if both params are defined; if neither is, the units stay as they
                // are.
                if (GCodeInitStringParams[6].IsDefined)
                    ClientSettingsLocalCopy.System.DistanceUnits = DistanceUnits.Metric;
                else if (GCodeInitStringParams[5].IsDefined)
                    ClientSettingsLocalCopy.System.DistanceUnits = DistanceUnits.Inches;
                return;
            }

            if (HelperMethods.ShowMessageDialog((string)Application.Current.TryFindResource(""),
                    (string)Application.Current.TryFindResource(""), MessageButtons.YesNo, MessageBoxImage.Question,
                    default(CancellationToken), default(CancellationToken)) == false)
                return;

            // Units changed: set the matching param and clear the other so the init string never
            // carries both.
            var distanceUnits = _distanceUnit;
            if (distanceUnits == DistanceUnits.Metric)
            {
                GCodeInitStringParams[6].IsDefined = true;
                GCodeInitStringParams[5].IsDefined = false;
            }
            else if (distanceUnits == DistanceUnits.Inches)
            {
                GCodeInitStringParams[5].IsDefined = true;
                GCodeInitStringParams[6].IsDefined = false;
            }

            UpdateGCodeData();
        }
        #endregion

        private void ApplyHandler()
        {
            if (ServerSettingsLocalCopy == null)
                return;

            // The language action is raised before any conversion, so it goes out even if a later
            // step throws.
            string twoLetterISOLanguageName = HelperMethods.CultureToTwoLetterString(_pmControls.ClientSettings.System.DefaultLanguage);
            this.ControlActionDone.Raise<EventArgs<ControlAction>>((object)this, new EventArgs<ControlAction>(new ControlAction(PMID.ServerLocaleId, twoLetterISOLanguageName)));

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
                            // this flag is set. It reads configMotor before lines 47-49 overwrite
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

            // The local copy must be stored before the config string is built, because line 79
            // reads from ServerSettings, not from the local copy.
            _pmControls.ServerSettings = ServerSettingsLocalCopy;
            string serverCommand = this._xmlConfig.CreateServerConfigString(this._pmControls.ServerSettings);
            // The config write is sent last, after every motor, axis and probing value has been
            // rewritten.
            this.ControlActionDone.Raise<EventArgs<ControlAction>>((object)this, new EventArgs<ControlAction>(new ControlAction(PMID.SrvConfigId, serverCommand)));
        }

        internal void OnDeviceChanged(object sender, System.EventArgs e)
        {
            // Device changes are ignored unless the settings screen is open.
            if (!this._clientVisualState.SettingsAreOpen)
                return;

            SelectedDevice = ((ICollectionView)sender).CurrentItem as DeviceInfo;
            if (SelectedDevice == null)
                return;
            // If the current Config string already contains this device's serial number
            // (case-insensitive), nothing is sent, so the active device is not switched to again.
            if (_pmControls.GetStringValue(PMID.CurDeviceId).IndexOf(SelectedDevice.SerialNumber, StringComparison.OrdinalIgnoreCase) != -1)
                return;
            this.ControlActionDone.Raise<EventArgs<ControlAction>>((object)this, new EventArgs<ControlAction>(new ControlAction(PMID.CurDeviceId, SelectedDevice.OriginalDescriptor)));
        }

        /// <summary>
        /// Returns true when either the address or the port differs from the stored values.

        internal void SelectionChangedHandler(SelectionChangedEventArgs e)
        {
            // The event is marked handled so it does not bubble further up the visual tree.
            e.Handled = true;
            if (e.AddedItems.Count == 0)
                return;
            // Only the first added item is used. If it is not a ServerInfo, null is passed on to
            // HandleAddedServer.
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
                                if (button.Group == selectedParam.Group && !button.Equals(selectedParam))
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

        #region  Public Methods

        /// <summary>
        /// Called when the users input causes the Velocity property of the selected axis to change. 
        /// (I.e. the Velocity textBox has lost focus and the value was different).
        /// </summary>
        /// <param name="args">The Routed EventArgs</param>
        public void AxisVelocityChanged(RoutedEventArgs args)
        {
            var source = args.OriginalSource as TextBox;
            if (source == null)
            {
                throw new ArgumentException("Could not get event sender.", nameof(args));
            }

            var binding = source.GetBindingExpression(TextBox.TextProperty);
            if (binding == null)
            {
                throw new ArgumentException("Could not get binding expression.", nameof(args));
            }

            // The source is pushed first, so HasError reflects this input before it is read.
            binding.UpdateSource();
            double value = HelperMethods.GetDouble(source.Text, double.NaN);

            // Unparsable text leaves the axis, the temp value and the frequency untouched. Text
            // that parses but fails validation still updates the frequency below.
            if (double.IsNaN(value)) return;
            // Velocity is per minute and frequency per second; dividing by 60000 gives the same as
            // dividing by 60 and then by 1000. For example, 600 at 4000 steps per unit gives 600 /
            // 60000 * 4000 = 40.
            StepsFrequency = value / 60000 * SelectedAxis.Axis.StepsPerUnit;

            // Only input that passed binding validation reaches the axis model and the temp copy.
            if (binding.HasError) return;
            SelectedAxis.Axis.Velocity = value;
            TempVelocity = value;
        }

        /// <summary>
        /// Called when the users input causes the steps per unit property to changed. 
        /// (I.e. the StepsPerUnit textBox has lost focus and the value was different).
        /// </summary>
        /// <param name="args">The Routed EventArgs</param>
        public void AxisStepsPerUnitChanged(RoutedEventArgs args)
        {
            var source = args.OriginalSource as TextBox;
            if (source == null)
            {
                throw new ArgumentException("Could not get event sender.", nameof(args));
            }

            var binding = source.GetBindingExpression(TextBox.TextProperty);
            if (binding == null)
            {
                throw new ArgumentException("Could not get binding expression.", nameof(args));
            }

            binding.UpdateSource();
            double value = HelperMethods.GetDouble(source.Text, double.NaN);

            // Unparsable text leaves everything unchanged.
            if (double.IsNaN(value)) return;
            // The velocity comes from the axis and the new value is the one typed in. The
            // frequency is shown even when validation later stops the value from being stored.
            StepsFrequency = SelectedAxis.Axis.Velocity / 60000 * value;

            // Text that parses but fails validation updates only the displayed frequency.
            if (binding.HasError) return;
            SelectedAxis.Axis.StepsPerUnit = value;
            TempStepsPer = value;
        }

        #endregion Public Methods

        #region Private methods
        private void UpdateCalculatedStepsPerSecond()
        {
            // With no axis selected the previous frequency stays as it was.
            if (SelectedAxis != null)
            {
                StepsFrequency = SelectedAxis.Axis.Velocity / 60000 * SelectedAxis.Axis.StepsPerUnit;
            }
        }

        /// <summary>
        /// Updates the server parameters
        /// </summary>
        private void UpdateServerData()
        {
            // With an empty list there is nothing to choose from, so the current selection is kept
            // as it is.
            if (_servers.Count <= 0) return;

            var tempInfo = new ServerInfo();
            if (ClientSettingsLocalCopy != null)
            {
                tempInfo.IpAddress = ClientSettingsLocalCopy.Network.SrvAddress;
                tempInfo.Port = ClientSettingsLocalCopy.Network.SrvPort;
                tempInfo.DnsName = ClientSettingsLocalCopy.Network.SrvName;
            }

            bool useFirst = false;
            // With no selection, the server matching the client's saved network settings is
            // preferred. IndexOf depends on how ServerInfo defines equality.
            if (_selectedServer == null)
            {
                var found = _servers.IndexOf(tempInfo);
                if (found > -1)
                {
                    _selectedServer = _servers[found];
                }
                else
                {
                    useFirst = true;
                }
            }
            else if (_servers.IndexOf(_selectedServer) <= -1)
            {
                useFirst = true;
            }

            if (useFirst)
            {
                _selectedServer = _servers.First();
            }

            // Change notifications are raised only while the settings are open.
            if (!_clientVisualState.SettingsAreOpen) return;

            RaisePropertyChanged(nameof(SelectedServer));
            RaisePropertyChanged(nameof(AllServers));
        }


        /// <summary>
        /// Updates the local server configurations.
        /// </summary>
        private void UpdateServerSettings()
        {
            // The flag stays set while the copies are rebuilt and is cleared again at the end.
            _clientVisualState.IsUpdatingConfig = true;

            if (_pmControls.ServerSettings != null)
            {
                ServerSettingsLocalCopy =
                    _pmControls.ServerSettings.DeepClone();
            }

            // A server entry is built from the client settings only when there is neither a
            // selection nor a list. This reads ClientSettingsLocalCopy without a null check.
            if (SelectedServer == null && AllServers == null)
            {
                _selectedServer = new ServerInfo
                {
                    IpAddress = ClientSettingsLocalCopy.Network.SrvAddress,
                    Port = ClientSettingsLocalCopy.Network.SrvPort,
                    DnsName = ClientSettingsLocalCopy.Network.SrvName
                };

                if (ServerSettingsLocalCopy != null)
                {
                    // The name is left unset when no server settings have arrived yet.
                    _selectedServer.Name = ServerSettingsLocalCopy.Server.SrvName;
                }

                _selectedServer.Version = _pmControls.GetStringValue(PMID.SrvVersionId);
                // The cast to int assumes GetValue returns a boxed int for this control.
                _selectedServer.ClientsConnected = (int)_pmControls.GetValue(PMID.CurSrvClientsConnectedId);
                AddServerToList(_selectedServer);
            }

            _clientVisualState.IsUpdatingConfig = false;
        }

        /// <summary>
        /// Updates the local client settings copy and notifies that the macros changed.
        /// </summary>
        private void UpdateMacroData()
        {
            // The flag is held only around the clone. OnMacrosUpdated runs after it has been
            // cleared.
            _clientVisualState.IsUpdatingConfig = true;
            ClientSettingsLocalCopy = _pmControls.ClientSettings.DeepClone();
            _clientVisualState.IsUpdatingConfig = false;
            OnMacrosUpdated();
        }

        /// <summary>
        /// Updates the list of servers that are available to connect to.
        /// </summary>
        public void UpdateServerList()
        {
            // The first notification goes through the dispatcher, so it is raised even when the
            // settings are closed.
            UtilityMethods.RunInDispatcherThread(() =>
            {
                RaisePropertyChanged(nameof(AllServers));
            });

            if (!_clientVisualState.SettingsAreOpen) return;

            RaisePropertyChanged(nameof(SelectedServer));
            RaisePropertyChanged(nameof(AllServers));
        }

        /// <summary>
        /// Resets the device list to its single default entry.
        /// </summary>
        private void ResetDevices()
        {
            // The list and its view are replaced together under the lock, so no reader sees one
            // without the other.
            lock (_deviceLock)
            {
                // Entry 0 is always the "NoDevice" placeholder. UpdateDevices relies on this and
                // never removes index 0.
                _devices = new List<DeviceInfo>
                {
                    new DeviceInfo
                    {
                        ModelName = Properties.Resources.ResourceManager.GetString("NoDevice")
                    }
                };
                _allDevicesView = CollectionViewSource.GetDefaultView(_devices);
            }
        }

        /// <summary>
        /// Applies the local server settings copy in the dispatcher thread.
        /// </summary>
        private void RefreshServerSettings()
        {
            if (ServerSettingsLocalCopy == null) return;
            // Applying the copy touches bound properties, so it is marshalled to the UI thread.
            HelperMethods.RunInDispatcherThread(new Action(LoadSettings), null);
        }

        /// <summary>
        /// Fills the given collection with filtered views of the hardware pins.
        /// </summary>
        /// <param name="views">The collection to fill.</param>
        /// <param name="count">The number of views to create.</param>
        /// <param name="filter">The filter for each view.</param>
        private void CreatePinCollectionViews(ICollection<CollectionViewEntity> views, int count, Predicate<object> filter)
        {
            views.Clear();
            for (var i = 0; i < count; i++)
            {
                // Each entry gets its own CollectionViewSource, so every view filters and tracks
                // its current item separately over the same pins.
                var view = new CollectionViewEntity(new CollectionViewSource { Source = HardwarePins }, filter);
                view.View.Refresh();
                views.Add(view);
            }
        }

        /// <summary>
        /// Synchronizes the device list with the devices reported by the server.
        /// </summary>
        private void UpdateDevices()
        {
            bool isUpdating = false;
            // Empty segments are dropped, so an empty string or ";;" gives no descriptors and
            // therefore an empty device list.
            string[] descriptors = _pmControls.GetStringValue(PMID.AllDevicesId)
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            IEnumerable<DeviceInfo> devices;
            if (descriptors.Any())
            {
                // One parser, chosen from the first descriptor, parses every descriptor, so all of
                // them are expected to share its format.
                devices = _xmlConfig.DeviceFactory.CreateParser(descriptors.First()).ParseAllDevices(descriptors);
            }
            else
            {
                devices = new List<DeviceInfo>();
            }

            // The config is marked as updating only when there is no selection, or when a real
            // device (one with a descriptor) has vanished. A placeholder with no descriptor never
            // triggers it.
            if (SelectedDevice == null ||
                (!devices.Contains(SelectedDevice) && !string.IsNullOrEmpty(SelectedDevice.OriginalDescriptor)))
            {
                isUpdating = true;
            }

            if (isUpdating)
            {
                _clientVisualState.IsUpdatingConfig = true;
            }

            if (_devices != null && _devices.Count > 0)
            {
                var removedDevices = new List<DeviceInfo>();
                // The loop starts at 1 to keep the placeholder at index 0. Removals are collected
                // first because the list cannot be changed while it is being iterated.
                for (var i = 1; i < _devices.Count; i++)
                {
                    if (!devices.Contains(_devices[i]))
                    {
                        removedDevices.Add(_devices[i]);
                    }
                }

                foreach (var device in removedDevices)
                {
                    _devices.Remove(device);
                }

                // Devices are added only if missing, so existing instances keep their position and
                // identity.
                foreach (var device in devices)
                {
                    if (!_devices.Contains(device))
                    {
                        _devices.Add(device);
                    }
                }

                GetDevices();
            }

            if (_allDevicesView != null)
            {
                // The handler is detached so refreshing the view does not raise selection changes
                // back into the settings. RunInDispatcherThread is expected to complete before the
                // handler is reattached.
                _allDevicesView.CurrentChanged -= OnDeviceChanged;
                UtilityMethods.RunInDispatcherThread(new Action(SetupCollectionsAndViews));
                _allDevicesView.CurrentChanged += OnDeviceChanged;
            }

            if (isUpdating)
            {
                _clientVisualState.IsUpdatingConfig = false;
            }
        }
        #endregion Private methods

        /// <summary>
        /// Applies saved shortcuts to the default gesture table and to the matching Gestures
        /// entries, under _settingsLock. Shortcuts whose key has no default gesture are ignored;
        /// with no client settings or no shortcuts nothing changes.
        /// </summary>
        private void UpdateMacro()
        {
            lock (_settingsLock)
            {
                if (ClientSettingsLocalCopy != null && ClientSettingsLocalCopy.Input.Shortcuts.Count > 0)
                {
                    // Update from settings.

                    foreach (var shortcut in ClientSettingsLocalCopy.Input.Shortcuts)
                    {
                        if (_keyboardManager.DefaultGestures.TryGetValue(shortcut.Key, out var gestureInfo))
                        {
                            // Name, description and group stay from the default entry; only the
                            // gesture, required module and edit text come from the saved shortcut.
                            var gestureInfoUpdated = new GestureInfo(shortcut.Key, shortcut.Value.Gesture, shortcut.Value.ModuleRequired, gestureInfo.Name, gestureInfo.Description, gestureInfo.Group)
                            {
                                GestureToEdit = (GestureHelpers.TranslateModifiers(shortcut.Value.Gesture.Modifiers) + shortcut.Value.Gesture.Key)
                            };

                            // Replaces the dictionary value for an existing key only, so the set
                            // of known gestures never grows here.
                            _keyboardManager.DefaultGestures[shortcut.Key] = gestureInfoUpdated;

                            foreach (var gesInfo in Gestures)
                            {
                                if (gesInfo.ID != shortcut.Key)
                                {
                                    continue;
                                }

                                gesInfo.Gesture = shortcut.Value.Gesture;

                                gesInfo.GestureToEdit = (GestureHelpers.TranslateModifiers(gesInfo.Gesture.Modifiers) + gesInfo.Gesture.Key);
                            }
                        }
                    }
                }
            }

            // Raised outside the lock and even when nothing was updated.
            RaisePropertyChanged(nameof(Gestures));
        }

        private void SetupCollectionsAndViews()
        {
            _allDevicesView.Refresh();
            _allDevicesView.MoveCurrentTo(_selectedDevice);
        }


        #region HardwarePinConfigurationTypePage

        /// <summary>
        /// Spindle views are created only on the first call, ten of them, and refreshed on later
        /// calls. A later call assumes the collection holds at least ten entries, otherwise
        /// indexing fails.
        /// </summary>
        private void CreateHardwarePinViewsAndPinout()
        {
            if (SpindleInputsPinCollection != null)
            {
                foreach (var kvp in SpindleInputsPinCollection)
                {
                    kvp.Value.View.Refresh();
                }
            }

            RaisePropertyChanged("SpindleInputsPinCollection");

            if (HardwarePinsSpindleViews.Count != 0)
            {
                for (var i = 0; i < 10; i++)
                {
                    HardwarePinsSpindleViews[i].View.Refresh();
                }
            }
            else
            {
                for (var i = 0; i < 10; i++)
                {
                    var inputHardwarePinsView = new CollectionViewSource();
                    inputHardwarePinsView.Source = HardwarePins;
                    // Spindle views use the output pin filter over the shared hardware pin list.
                    var hardwarePinsSpindleView = new CollectionViewEntity(inputHardwarePinsView, OutputHardwarePinsFilter);
                    hardwarePinsSpindleView.View.Refresh();

                    HardwarePinsSpindleViews.Add(hardwarePinsSpindleView);
                }
            }

            var inputPinCount = ServerSettingsLocalCopy.Device.InputPins.Count;
            // Index 0 of the pinout views holds the input pins and index 1 the output pins; each
            // gets as many views as the device has pins of that kind.
            CreatePinCollectionViews(HardwarePinsPinoutViews[0], inputPinCount, InputHardwarePinsFilter);
            var outputPinCount = ServerSettingsLocalCopy.Device.OutputPins.Count;
            CreatePinCollectionViews(HardwarePinsPinoutViews[1], outputPinCount, OutputHardwarePinsFilter);
        }

        #endregion
    }
}
