/*
 * Drives a steps-per-unit calibration of one axis. The user picks an axis, distance and feed.
 * Start publishes a move command whose target depends on the machine's modal state. The distance
 * the user then measures yields a corrected steps-per-unit value. SendNewConfig publishes an
 * edited deep copy of the server configuration. Incoming control updates are turned into
 * property-change notifications through a lookup map, and an OperationResult update is handled on
 * a background task. The constructor registers with MainCore, so Cleanup must be called to
 * unregister.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Ui.Helpers;
using Ui.XmlConfiguration.Models;
using Common.Collections;
using Common.Configurations;
using Common.EventArgs;
using Common.Helpers.Methods;
using Shared.Core;
using Shared.Models;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Ui.Abstract;
using Ui.Calibration.Enums;
using Ui.Core;
using Ui.Enumerations;
using Ui.Models;
using Ui.ViewModels;
using Ui.XmlConfiguration;

namespace Ui.Calibration.ViewModels
{
    /// <summary>
    /// Plays two roles: it publishes control actions through ControlActionDone and subscribes to
    /// control updates by exposing ControlsUpdatedEventHandler, both defined at the end of the
    /// class.
    /// </summary>
    public class StepsPerCalibrationViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Data

        /// <summary>
        /// Shared source of led states, numeric and string control values, and the live server
        /// settings that this view model reads but never edits in place.
        /// </summary>
        private readonly PmControls _pmControls;
        /// <summary>
        /// Maps a changed control id to the names of the properties to re-notify; every
        /// axis-configured led maps to AxisValues, so toggling any of them refreshes the axis list.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _dependsPmToProperty;
        private Axis _axis;
        private double _distanceToGo;
        private double _feed;
        private ICommand _startCommand;
        private ICommand _stopCommand;
        private ICommand _sendNewConfigCommand;
        /// <summary>
        /// Stays null until a measured distance exists, and goes back to null when that distance is
        /// cleared.
        /// </summary>
        private double? _calculatedSpuValue;
        private bool _isOperationInProgress;
        private bool _newConfigApplied;
        private double? _measuredDistance;
        private bool _isMoving;
        /// <summary>
        /// Start sets CalibrationMoving; Stop and a config dump result set SetupParameters.
        /// </summary>
        private CalibrationStage _calibrationStage;
        /// <summary>
        /// Bound as a focus request; Start sets it false and later true, so the change notification
        /// fires again on each run.
        /// </summary>
        private bool _measuredDistanceIsFocused;
        private bool _isStopped;
        #endregion

        #region Constructors

        public StepsPerCalibrationViewModel(PmControls controls)
        {
            _pmControls = controls;
            // The moving flag follows the MDI led; the offered axes follow the configured leds.
            _dependsPmToProperty = new Dictionary<CompositeID, string[]>
            {
                { PMID.LedMdiRunningId, new[] { "IsMoving" } },
                { PMID.LedAxisXConfigured, new[] { "AxisValues" } },
                { PMID.LedAxisYConfigured, new[] { "AxisValues" } },
                { PMID.LedAxisZConfigured, new[] { "AxisValues" } },
                { PMID.LedAxisAConfigured, new[] { "AxisValues" } },
                { PMID.LedAxisBConfigured, new[] { "AxisValues" } },
                { PMID.LedAxisCConfigured, new[] { "AxisValues" } },
                { PMID.LedAxisUConfigured, new[] { "AxisValues" } },
                { PMID.LedAxisVConfigured, new[] { "AxisValues" } },
                { PMID.LedAxisWConfigured, new[] { "AxisValues" } }
            };

            // Cleanup undoes both registrations.
            MainCore.Instance.RegisterControlsUpdatedEventSubscriber(this);
            MainCore.Instance.RegisterControlActionEventPublisher(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets axis values List
        /// </summary>
        public IEnumerable<Axis> AxisValues
        {
            // Recomputed on every read: each enum value must be among the module's supported axes
            // and have its configured led active. For example, if X is supported but
            // LedAxisXConfigured is off, X is left out. Spindle is never offered.
            get
            {
                Axis[] supportedAxes = SimpleIoc.Default.GetInstance<ModuleManager>().GetModule().GetSupportedAxes();
                return HelperMethods.GetAllValuesOfEnum<Axis>().Where(a =>
                {
                    // The supported check comes first, so an unsupported enum value returns false
                    // before it can reach the throwing default branch.
                    if (!supportedAxes.Contains(a))
                        return false;

                    switch (a)
                    {
                        case Axis.X:
                            return _pmControls.IsActive(PMID.LedAxisXConfigured);
                        case Axis.Y:
                            return _pmControls.IsActive(PMID.LedAxisYConfigured);
                        case Axis.Z:
                            return _pmControls.IsActive(PMID.LedAxisZConfigured);
                        case Axis.A:
                            return _pmControls.IsActive(PMID.LedAxisAConfigured);
                        case Axis.B:
                            return _pmControls.IsActive(PMID.LedAxisBConfigured);
                        case Axis.C:
                            return _pmControls.IsActive(PMID.LedAxisCConfigured);
                        case Axis.U:
                            return _pmControls.IsActive(PMID.LedAxisUConfigured);
                        case Axis.V:
                            return _pmControls.IsActive(PMID.LedAxisVConfigured);
                        case Axis.W:
                            return _pmControls.IsActive(PMID.LedAxisWConfigured);
                        case Axis.Spindle:
                            return false;
                        default:
                            // Reached only by a supported enum value that has no case above.
                            throw new ArgumentOutOfRangeException("a", a, null);
                    }
                });
            }
        }

        /// <summary>
        /// Gets/sets axis
        /// </summary>
        public Axis Axis
        {
            get
            {
                return _axis;
            }
            set
            {
                // AxisConfig is derived from Axis, so its notification must be raised by hand
                // after the axis changes.
                Set("Axis", ref _axis, value);
                RaisePropertyChanged("AxisConfig");
            }
        }

        /// <summary>
        /// Gets current axis config
        /// </summary>
        public ConfigAxis AxisConfig
        {
            get
            {
                // Matches the configuration entry whose Id equals the enum's integer value, and
                // yields null when no such entry exists.
                return _pmControls.ServerSettings.Device.Axes.FirstOrDefault(a => a.Id == (int) Axis);
            }
        }

        /// <summary>
        /// Gets how long to go of current axis (mm)
        /// </summary>
        public double DistanceToGo
        {
            get
            {
                return _distanceToGo;
            }
            set
            {
                // Near-equal values are treated as unchanged, so no notification is raised for
                // them.
                if (_distanceToGo.IsApproximatelyEqual(value))
                    return;
                _distanceToGo = value;
                RaisePropertyChanged("DistanceToGo");
            }
        }

        /// <summary>
        /// Gets/sets curent axis feed
        /// </summary>
        public double Feed
        {
            get
            {
                return _feed;
            }
            set
            {
                if (_feed.IsApproximatelyEqual(value))
                    return;
                _feed = value;
                RaisePropertyChanged("Feed");
            }
        }

        /// <summary>
        /// Gets/sets getting from user value of moving for axis
        /// </summary>
        public double? MeasuredDistance
        {
            get
            {
                return _measuredDistance;
            }
            set
            {
                // NaN is turned into null so that a NaN never reaches the steps-per-unit
                // calculation.
                if (value.HasValue && double.IsNaN(value.Value))
                    value = null;

                // The change is skipped only when both the old and new values exist and are
                // approximately equal; a switch between null and a value always notifies.
                if (_measuredDistance.HasValue && value.HasValue && _measuredDistance.Value.IsApproximatelyEqual(value.Value))
                    return;

                _measuredDistance = value;
                RaisePropertyChanged("MeasuredDistance");

                // The result follows the measurement. For example, StepsPerUnit 200, DistanceToGo
                // 50 and a measured 49 give 200*50/49 ≈ 204.08.
                if (_measuredDistance.HasValue)
                    CalculatedSpuValue = CalculateStepsPerUnit();
                else
                    CalculatedSpuValue = null;
            }
        }

        /// <summary>
        /// gets calculated StepsPerUnit value
        /// </summary>
        public double? CalculatedSpuValue
        {
            get
            {
                return _calculatedSpuValue;
            }
            private set
            {
                // Uses the same rule as MeasuredDistance: near-equal values are skipped, and a
                // switch to or from null always notifies.
                if (_calculatedSpuValue.HasValue && value.HasValue && _calculatedSpuValue.Value.IsApproximatelyEqual(value.Value))
                    return;
                _calculatedSpuValue = value;
                RaisePropertyChanged("CalculatedSpuValue");
            }
        }

        /// <summary>
        /// Gets/sets IsOperationInProgress
        /// </summary>
        public bool OperationInProgress
        {
            get
            {
                return _isOperationInProgress;
            }
            set
            {
                Set("OperationInProgress", ref _isOperationInProgress, value);
            }
        }

        /// <summary>
        /// Gets/sets is new config applied
        /// </summary>
        public bool NewConfigApplied
        {
            get
            {
                return _newConfigApplied;
            }
            set
            {
                Set("NewConfigApplied", ref _newConfigApplied, value);
            }
        }

        /// <summary>
        /// Gets/sets IsMoving
        /// </summary>
        public bool IsMoving
        {
            get
            {
                // Reports true only while the MDI-running led is also active. When the led goes
                // off, the map re-raises IsMoving and this getter returns false, even though
                // _isMoving is still true.
                return _isMoving && _pmControls.IsActive(PMID.LedMdiRunningId);
            }
            set
            {
                Set("IsMoving", ref _isMoving, value);
            }
        }

        /// <summary>
        /// Gets/sets calibration stage
        /// </summary>
        public CalibrationStage CalibrationStage
        {
            get
            {
                return _calibrationStage;
            }
            set
            {
                Set("CalibrationStage", ref _calibrationStage, value);
            }
        }

        /// <summary>
        /// Gets/sets is MeasuredDistance focused
        /// </summary>
        public bool MeasuredDistanceIsFocused
        {
            get
            {
                return _measuredDistanceIsFocused;
            }
            private set
            {
                // There is no equality check, so every assignment raises a notification, even when
                // the value is unchanged.
                _measuredDistanceIsFocused = value;
                RaisePropertyChanged("MeasuredDistanceIsFocused");
            }
        }

        /// <summary>
        /// Gets/sets is operation stopped after StopCommand was invoked
        /// </summary>
        public bool IsStopped
        {
            get
            {
                return _isStopped;
            }
            private set
            {
                // Raises the notification on every assignment, even when the value is the same.
                _isStopped = value;
                RaisePropertyChanged("IsStopped");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Start command
        /// </summary>
        public ICommand StartCommand
        {
            // The command is created lazily on first access and reused after that; the other two
            // commands work the same way.
            get { return _startCommand ?? (_startCommand = new RelayCommand(Start)); }
        }

        /// <summary>
        /// Stop command
        /// </summary>
        public ICommand StopCommand
        {
            get { return _stopCommand ?? (_stopCommand = new RelayCommand(Stop)); }

        }

        /// <summary>
        /// Send New Config Command
        /// </summary>
        public ICommand SendNewConfigCommand
        {
            get { return _sendNewConfigCommand ?? (_sendNewConfigCommand = new RelayCommand(SendNewConfig)); }
        }

        #endregion

        #region Methods
        
        #region Overridden

        /// <summary>
        /// Unsubscribes this view model from event manager
        /// </summary>
        public override void Cleanup()
        {
            // Undoes both registrations made in the constructor, so MainCore stops delivering
            // updates to this instance and stops listening for its actions.
            MainCore.Instance.UnregisterControlActionEventPublisher(this);
            MainCore.Instance.UnregisterControlsUpdatedEventSubscriber(this);
            base.Cleanup();
        }

        #endregion

        #region Private

        /// <summary>
        /// Send New Config
        /// </summary>
        private void SendNewConfig()
        {
            // Works on a deep copy, so the live ServerSettings stay unchanged; only the published
            // configuration string carries the new value.
            ServerConfig serverSettings = _pmControls.ServerSettings.DeepClone();
            // First throws if the copied configuration has no axis whose Id matches the selected
            // axis.
            ConfigAxis configAxis = serverSettings.Device.Axes.First(a => a.Id == (int)Axis);
            // Requires a calculated value; reading .Value throws InvalidOperationException when
            // CalculatedSpuValue is null.
            configAxis.StepsPerUnit = CalculatedSpuValue.Value;
            // Velocity is lowered when the step rate would exceed the device maximum. For example,
            // with SPU 400 and velocity 3000, 400*3000/60000 = 20; if StepsMaxFrequency is 15, the
            // velocity becomes 15*60000/400 = 2250, which brings the product down to exactly 15.
            if (configAxis.StepsPerUnit * configAxis.Velocity / 60000 > _pmControls.ServerSettings.Device.StepsMaxFrequency)
            {
                configAxis.Velocity = _pmControls.ServerSettings.Device.StepsMaxFrequency * 60000 / configAxis.StepsPerUnit;
                HelperMethods.ShowMessageWindowAsync(string.Format((string)Application.Current.FindResource("StepsPerCalibrationViewModel_MaxStepsExceeded"), AxisConfig.Velocity), string.Empty,
                                        MessageButtons.Ok, MessageBoxImage.Information);
            }

            string configString = SimpleIoc.Default.GetInstance<XmlConfig>().CreateServerConfigString(serverSettings);
            // Cleared before sending; HandleDumpForcedResult sets it again from the server's
            // reply.
            NewConfigApplied = false;
            // The whole serialized configuration travels as the value of a ConfigDumpForced
            // control action.
            OnControlActionDone(new ControlAction(PMID.ConfigDumpForced, configString));
        }

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            Double nominalValue;

            // Resets the state of the previous run. Clearing MeasuredDistance also clears
            // CalculatedSpuValue through its setter.
            MeasuredDistanceIsFocused = false;
            IsStopped = false;
            CalculatedSpuValue = null;
            MeasuredDistance = null;

            StringBuilder stringBuilder = new StringBuilder();

            // The modal state is found by substring markers. ABSOLUTE_MODE is tested first, so if
            // both markers appear, absolute mode wins.
            string modalState = _pmControls.GetStringValue(PMID.CurModalStateId);
            bool? isRelativeMode = null;
            if (modalState.Contains("ABSOLUTE_MODE"))
                isRelativeMode = false;
            else if (modalState.Contains("RELATIVE_MODE"))
                isRelativeMode = true;

            // If neither marker is found, the user and the log get a warning and no move is sent;
            // IsMoving and CalibrationStage keep their values.
            if (!isRelativeMode.HasValue)
            {
                MainWindowViewModel mainWindowViewModel = SimpleIoc.Default.GetInstance<MainWindowViewModel>();
                string firstWarningPart = (string)Application.Current.FindResource("StepsPerCalibrationViewModel_UnknownModalState");
                string secondWarningPart = (string)Application.Current.FindResource("StepsPerCalibrationViewModel_UnknownModalStateHint");
                mainWindowViewModel.ShowClientWarning(string.Format("{0} {1}", firstWarningPart, secondWarningPart));
                Logger.LogWarn(string.Format("{0} {1}", firstWarningPart, secondWarningPart));
                return;
            }

            // In relative mode, the target is the distance itself. In absolute mode, it is the
            // current coordinate plus the distance: X at 10 with a distance of 25 gives 35.
            if (isRelativeMode.Value)
            {
                nominalValue = _distanceToGo;
            }
            else
            {
                switch (Axis)
                {
                    case Axis.X:
                        nominalValue = _pmControls.GetValue(PMID.AxisXCoordId);
                        break;
                    case Axis.Y:
                        nominalValue = _pmControls.GetValue(PMID.AxisYCoordId);
                        break;
                    case Axis.Z:
                        nominalValue = _pmControls.GetValue(PMID.AxisZCoordId);
                        break;
                    case Axis.A:
                        nominalValue = _pmControls.GetValue(PMID.AxisACoordId);
                        break;
                    case Axis.B:
                        nominalValue = _pmControls.GetValue(PMID.AxisBCoordId);
                        break;
                    case Axis.C:
                        nominalValue = _pmControls.GetValue(PMID.AxisCCoordId);
                        break;
                    case Axis.U:
                        nominalValue = _pmControls.GetValue(PMID.AxisUCoordId);
                        break;
                    case Axis.V:
                        nominalValue = _pmControls.GetValue(PMID.AxisVCoordId);
                        break;
                    case Axis.W:
                        nominalValue = _pmControls.GetValue(PMID.AxisWCoordId);
                        break;
                    case Axis.Spindle:
                    default:
                        // Spindle, or any enum value without a case, throws here before any
                        // command is published.
                        throw new ArgumentOutOfRangeException();
                }
                nominalValue = nominalValue + _distanceToGo;
            }

            // The command is built from fixed tokens with no spaces. Axis X, target 35 and feed
            // 500 give "MOVE_COMMANDSEPARATORX35SEPARATORFEED_PREFIX500".
            stringBuilder.Append("MOVE_COMMAND");
            stringBuilder.Append("SEPARATOR");
            stringBuilder.Append(Axis.ToString());
            // Invariant culture keeps '.' as the decimal separator no matter what the UI culture
            // is, so 35.5 stays "35.5".
            stringBuilder.Append(nominalValue.ToString(CultureInfo.InvariantCulture).Replace(',', '.'));
            stringBuilder.Append("SEPARATOR");
            stringBuilder.Append("FEED_PREFIX");
            stringBuilder.Append(_feed.ToString(CultureInfo.InvariantCulture).Replace(',', '.'));

            string strToEnter = stringBuilder.ToString();
            OnControlActionDone(new ControlAction(PMID.GCodeToEnterId, strToEnter));

            // These flags are set only after the command has been published. The IsMoving getter
            // still also depends on the MDI-running led.
            IsMoving = true;
            CalibrationStage = CalibrationStage.CalibrationMoving;
            MeasuredDistanceIsFocused = true;
        }

        /// <summary>
        /// Stop
        /// </summary>
        private void Stop()
        {
            // IsStopped is set before the stop action is published, so bound views see the stop
            // before IsMoving turns false.
            IsStopped = true;
            // The stop button is pressed by publishing its control id with the value 1.
            OnControlActionDone(new ControlAction(PMID.BtnMachineStopId, 1d));
            IsMoving = false;

            // Returns the flow to parameter entry, so another run can be started.
            CalibrationStage = CalibrationStage.SetupParameters;
        }

        /// <summary>
        /// Calculates new StepsPerUnit
        /// </summary>
        /// <returns>New StepsPerUnit</returns>
        private double CalculateStepsPerUnit()
        {
            // The new SPU is old SPU × nominal distance / measured distance. The absolute value
            // keeps a negative move from flipping the sign, but the sign of the measured distance
            // is kept. A measured value of 0 gives infinity through double division. This relies
            // on AxisConfig being non-null.
            return AxisConfig.StepsPerUnit * Math.Abs(DistanceToGo) / MeasuredDistance.Value;
        }

        /// <summary>
        /// Handles ConfigDumpForced result message
        /// </summary>
        private void HandleDumpForcedResult()
        {
            // Runs on a background task started from OnControlsUpdatedEvent, and reads the latest
            // result string from the controls.
            string resultString = _pmControls.GetStringValue(PMID.OperationResult);

            // An empty or null result string is ignored, and no state changes.
            if (!String.IsNullOrEmpty(resultString))
            {
                OperationResult opRes = SerializationOperations<OperationResult>.DeserializeFromXMLString(resultString);
                // Results of any other operation type are ignored, so only replies to
                // SendNewConfig affect this view model.
                if (opRes.OperationType == OperationType.ConfigDumpForced)
                {
                    // The bound properties are assigned through the dispatcher because this method
                    // runs off the UI thread.
                    UtilityMethods.RunInDispatcherThread(() =>
                        {
                            NewConfigApplied = opRes.Result;
                            CalibrationStage = CalibrationStage.SetupParameters;
                        });

                    // Picks a success or failure message depending on NewConfigApplied.
                    if (NewConfigApplied)
                        HelperMethods.ShowMessageWindowAsync((string) Application.Current.FindResource("StepsPerCalibrationViewModel_NewConfigApplied"), string.Empty,
                                                MessageButtons.Ok, MessageBoxImage.Information);
                    else
                        HelperMethods.ShowMessageWindowAsync((string)Application.Current.FindResource("StepsPerCalibrationViewModel_NewConfigApplyingFailed"), string.Empty,
                                                MessageButtons.Ok, MessageBoxImage.Warning);
                }
            }
        }

        #endregion

        #region Event Handlers
        
        /// <summary>
        /// Updates properties
        /// </summary>
        /// <param name="sender">Publisher</param>
        /// <param name="e">Event Args</param>
        private void OnControlsUpdatedEvent(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // A property mapped from several ids that change in the same update is raised once per
            // id.
            foreach (CompositeID pm in e.Data)
            {
                if (_dependsPmToProperty.ContainsKey(pm))
                {
                    foreach (string property in _dependsPmToProperty[pm])
                    {
                        RaisePropertyChanged(property);
                    }
                }
            }

            // Result handling is moved to a new task so that deserializing it and showing message
            // windows does not run inside the update event.
            if (e.Data.Contains(PMID.OperationResult))
            {
                HelperMethods.StartNewTask(HandleDumpForcedResult);
            }
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Occurs after this object wants to perform the buil-in action
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Invokes ControlActionDone event handlers
        /// </summary>
        /// <param name="action">Performed action</param>
        protected virtual void OnControlActionDone(ControlAction action)
        {
            // With no subscriber registered, the action is silently dropped.
            if (ControlActionDone != null)
            {
                ControlActionDone(this, new EventArgs<ControlAction>(action));
            }
        }

        /// <summary>
        /// Gets controls updated event handler
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get { return OnControlsUpdatedEvent; } }

        #endregion
    }
}
