using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Ui.Abstract;
using Shared.Abstract;
using Shared.Models;
using System.Linq;
using Ui.Models;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Common;
using Common.Helpers.Methods;
using Common.ViewModels;
using Shared.Helpers;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Views;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Media;
using System.Drawing;
using Ui.XmlConfiguration.Models;
using SystemColor = System.Windows.Media.Color;
using SystemBrush = System.Windows.Media.Brush;
using SystemBrushes = System.Windows.Media.Brushes;
using System.Text.RegularExpressions;

namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : GalaSoft.MvvmLight.ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Builds or stores the G-code start string depending on whether settings are being loaded.
        /// </summary>
        private void ValidateGCodeInitString()
        {
            var str = new StringBuilder();

            // Another design's init-string codes, placeholders, culture and loading flag: none here; UpdateGCodeData builds the string.
#if FOREIGN_DESIGN
            // While loading, the init string is rebuilt from the parameter list instead of being
            // written back, so loading never sets IsChanged. Parameters are appended in list
            // order, each followed by a space, and undefined ones are skipped.
            if (_isLoading)
            {
                foreach (var param in GCodeInitStringParams)
                {
                    if (param.Code == GCodeInitStrParamID.F && param.IsDefined)
                    {
                        // Culture formatting may produce a comma decimal separator; it is replaced
                        // with a point for the G-code text, e.g. "12,5" becomes "12.5".
                        str.Append(string.Format(Global.F_CODE_INIT_STR_PLACEHOLDER, FeedrateInit.ToString(_culture).Replace(',', '.')));

                        continue;
                    }

                    if (param.Code == GCodeInitStrParamID.Tol && param.IsDefined)
                    {
                        str.Append(string.Format(Global.TOL_CODE_INIT_STR_PLACEHOLDER, CVTolerance.ToString(_culture).Replace(',', '.')));

                        continue;
                    }

                    if (param.Code == GCodeInitStrParamID.G && param.IsDefined)
                    {
                        // G is written only when the initial feedrate is positive; with zero or a
                        // negative value it is dropped even if defined.
                        if (FeedrateInit > 0)
                        {
                            str.Append($"{param.Code} ");
                        }

                        continue;
                    }

                    if (param.Code == GCodeInitStrParamID.L && param.IsDefined)
                    {
                        str.Append($"{param.Code} ");

                        continue;
                    }

                    if (param.Code == GCodeInitStrParamID.M && param.IsDefined)
                    {
                        str.Append($"{param.Code} ");

                        continue;
                    }

                    if (param.Code == GCodeInitStrParamID.S && param.IsDefined)
                    {
                        str.Append($"{param.Code} ");

                        continue;
                    }

                    if (param.Code == GCodeInitStrParamID.T && param.IsDefined)
                    {
                        // Always true here: the outer check already requires param.IsDefined, and
                        // First finds a param with the same Code, so T is written whenever it is
                        // defined (assuming codes in GCodeInitStringParams are unique; First
                        // throws if none matches).
                        if (GCodeInitStringParams.First(item => item.Code == GCodeInitStrParamID.T).IsDefined)
                        {
                            str.Append($"{param.Code} ");
                        }

                        continue;
                    }

                    if (param.Code == GCodeInitStrParamID.Text && param.IsDefined)
                    {
                        str.Append($"{param.Code} ");
                    }
                }

                GCodeInitString = str.ToString();

                return;
            }
#endif

            // Outside loading, the edited string is copied to the server settings, and IsChanged
            // is raised only on a real difference, so setting the same value twice does not mark
            // the settings dirty.
            if (ServerSettingsLocalCopy.Server.GCodeInitString == GCodeInitString)
            {
                return;
            }

            ServerSettingsLocalCopy.Server.GCodeInitString = GCodeInitString;

            IsChanged = true;
        }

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
        /// Applies saved shortcuts to the default gesture table and to the matching Gestures
        /// entries, under _settingsLock. Shortcuts whose key has no default gesture are ignored;
        /// with no client settings or no shortcuts nothing changes.
        /// </summary>
        private void UpdateShortcuts()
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

        // Another design's settings manager, view models and string resources: none here, and nothing calls these.
#if FOREIGN_DESIGN
        /// <summary>
        /// IsUpdatingConfig brackets the whole refresh, so it stays true until SettingsUpdated has
        /// been raised; an exception in any step leaves it set.
        /// </summary>
        private void UpdateConfig()
        {
            SettingsManager.IsUpdatingConfig = true;

            ControlsViewModel.FillControlsAvailable();

            MachineViewModel.UpdateNames();

            UpdateModuleSpecificSettings();

            UpdateUndoRedoState();

            RefreshSettingsState();

            UpdateNames();

            SettingsUpdated.Raise(this, new SettingsUpdatedEventArgs(false, true, false));

            SettingsManager.IsUpdatingConfig = false;
        }

        /// <summary>
        /// Refreshes display texts that depend on the current language.
        /// </summary>
        private void UpdateNames()
        {
            if (!ProbeSensorTypes.IsNull())
            {
                foreach (var probeConf in ProbeSensorTypes)
                {
                    probeConf.FriendlyName = LsrpClientViewerUi.Strings.ProbeSensorTypeHelper[probeConf.SensorType];
                }
            }

            if (!ServerSettingsLocalCopy.Device.Motors.IsNull())
            {
                foreach (var motorConf in ServerSettingsLocalCopy.Device.Motors)
                {
                    // Names that are only the prefix, or shorter, are left untouched, so Substring
                    // below always gets a valid start index.
                    if (motorConf.MotorName.Length <= _motorNamePrefix.Length)
                    {
                        continue;
                    }

                    var suffix = motorConf.MotorName.Substring(_motorNamePrefix.Length);

                    // Skips names that do not begin with the prefix, so only generated names like
                    // prefix + "2" are renamed; user-chosen names keep their text.
                    if (motorConf.MotorName != _motorNamePrefix + suffix)
                    {
                        continue;
                    }

                    // Rewrites the prefix with the localized motor name while keeping the suffix.
                    motorConf.MotorName = (LsrpClientViewerUi.Strings.Resources.ResourceManager.GetString(Ui.Constants.Global.MotorNameResourceString) as string) + suffix;
                }

                foreach (var axisInfo in AxesInfo)
                {
                    axisInfo.Axis.ChangedName(axisInfo.Axis.Id);
                }

                // Macro parameters are refreshed only when the motor list exists, after renaming.
                SimpleIoc.Default.GetInstance<UserMacroControlViewModel>().UpdateMacroParams(ServerSettingsLocalCopy.Device.Motors);
            }

            if (HardwarePins != null && HardwarePins.Count > 0)
            {
                // The first hardware entry is the manually selected hardware and always gets
                // localized texts.
                HardwarePins[0].ModelName = (string)LsrpClientViewerUi.Strings.Resources.ManuallySelectedHardware;

                HardwarePins[0].Description = (string)LsrpClientViewerUi.Strings.Resources.ManuallySelectedHardwareTooltip;
            }

            if (!SpindleModeNames.IsNull())
            {
                foreach (var conf in SpindleModeNames)
                {
                    var name = LsrpClientViewerUi.Strings.Resources.ResourceManager.GetString(Ui.Constants.Global.PumotixMachinigTechnologyResourceString + conf.Mode) as string;

                    // A missing resource is logged and the previous name or tooltip is kept.
                    if (name.IsNull())
                    {
                        Debugger.LogError(Ui.Constants.Global.PumotixMachinigTechnologyResourceString + conf.Mode + Ui.Constants.Global.NotFound);
                    }
                    else
                    {
                        conf.Name = name;
                    }

                    var desc = LsrpClientViewerUi.Strings.Resources.ResourceManager.GetString(Ui.Constants.Global.PumotixMachinigTechnologyTooltipResourceString + conf.Mode) as string;

                    if (desc.IsNull())
                    {
                        Debugger.LogError(Ui.Constants.Global.PumotixMachinigTechnologyTooltipResourceString + conf.Mode + Ui.Constants.Global.NotFound);
                    }
                    else
                    {
                        conf.Desc = desc;
                    }
                }

                RaisePropertyChanged(nameof(SpindleModeNames));
            }

            // Only a non-empty detection result is re-localized; the detected server is appended
            // unchanged.
            if (ServerDetectionResult != string.Empty)
            {
                ServerDetectionResult = (LsrpClientViewerUi.Strings.Resources.ResourceManager.GetString(Ui.Constants.Global.ServerDetectionResultResourceString) as string) + _detectedServer;
            }

            if (ServerCheckResult != string.Empty)
            {
                ServerCheckResult = string.Empty;
            }
        }
#endif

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
    }
}
