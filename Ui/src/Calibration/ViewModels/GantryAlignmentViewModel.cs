/*
 * Drives a two-step gantry alignment screen on top of machine values held in PmControls. Property
 * setters and commands never change machine values directly. They raise ControlAction events
 * through ControlActionDone to MainCore, which the constructor subscribes to. MainCore reports
 * changed control ids back through OnControlsUpdated, which turns them into PropertyChanged
 * notifications. Starting the macro sends a G-code line; the serialized operation result is then
 * read on a background task, where a move result that becomes finished switches from step one to
 * step two, and a successful calc result lets UpdateGantry send a new configuration. Cleanup must
 * run to drop the MainCore registrations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Common.Constants;
using Common.Collections;
using Common.EventArgs;
using Shared.Models;
using Common.Helpers.Methods;
using Ui.Abstract;
using Ui.Calibration.Enums;
using Ui.Calibration.Models;
using Ui.Core;
using Ui.Enumerations;
using Ui.ExtensionMethods;
using Ui.Helpers;
using Ui.Models;
using Ui.XmlConfiguration;

namespace Ui.Calibration.ViewModels
{
    public class GantryAlignmentViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Used both in the "M20 Q" G-code commands and as the value ExecutingMacroId must hold for
        /// BtnStartStage1IsChecked to be true.
        /// </summary>
        private const int GantryAlignmentMacroId = 201;

        private readonly PmControls _pmControls;
        /// <summary>
        /// Maps each control id to the properties whose getters read it, so OnControlsUpdated knows
        /// which names to raise. One id can refresh several properties, and one property can be
        /// listed under several ids, as BtnStartStage1IsChecked is. A new property that reads a
        /// control needs an entry here, or the view will not refresh when that control changes.
        /// </summary>
        private static readonly Dictionary<CompositeID, string[]> _pmIdToPropertyNamesMap = new Dictionary<CompositeID, string[]>
        {
            { PMID.GantryAlignmentRectAlongX, new[] { "SizeAlongX" } },
            { PMID.GantryAlignmentRectAlongY, new[] { "SizeAlongY" } },
            { PMID.BtnGantryAlignmentResetMoveStage, new[] { "BtnResetMoveStageIsChecked", "BtnResetMoveStageIsEnabled" } },
            { PMID.GantryWidth, new[] { "GantryWidth" } },
            { PMID.LedGantryAlignmentAxisHomingDirectionPositive, new[] { "HomeSendAtPositiveDirection", "HomeSendAtNegativeDirection" } },
            { PMID.GantryAxisToAlignment, new[] { "SelectedAxis" } },
            { PMID.ExecutingMacroId, new[] { "BtnStartStage1IsChecked" } },
            { PMID.LedMdiRunningId, new[] { "BtnStartStage1IsChecked", "BtnStopIsVisible" } },
            { PMID.LedGCodeRunningId, new[] { "BtnStopIsVisible" } },
            { PMID.GantryCurrentMoveStage, new[] { "NextMoveStage" } },
            { PMID.GantryPlasmaMark, new[] { "UsePlasmaMark"} }
        };

        #region Constructors

        /// <summary>
        /// Registration here makes MainCore hold this instance until Cleanup unregisters it.
        /// </summary>
        public GantryAlignmentViewModel(PmControls controls)
        {
            if (null == controls)
            {
                throw new ArgumentNullException("controls");
            }

            _pmControls = controls;

            Ui.Core.MainCore.Instance.RegisterControlsUpdatedEventSubscriber(this);
            Ui.Core.MainCore.Instance.RegisterControlActionEventPublisher(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// A new list is built on every get, and only X and Y are offered.
        /// </summary>
        public IEnumerable<Axis> AxisValues
        {
            get
            {
                return new List<Axis>
                {
                    Axis.X,
                    Axis.Y
                };
            }
        }

        public Axis SelectedAxis
        {
            // The control stores a double, which is truncated to int and then cast to Axis.
            get { return (Axis)(int)_pmControls.GetValue(PMID.GantryAxisToAlignment); }
            set
            {
                double newValue = (int) value;
                // A set within tolerance of the current value sends nothing. Otherwise the new
                // axis is only requested; the getter still returns the old value until MainCore
                // reports GantryAxisToAlignment as updated and the map raises SelectedAxis.
                if (Math.Abs(newValue - _pmControls.GetValue(PMID.GantryAxisToAlignment)) <
                    CommonSharedConstants.DoubleValueDifference)
                    return;

                OnControlActionDone(new ControlAction(PMID.GantryAxisToAlignment, newValue));
            }
        }

        public double SizeAlongX
        {
            get { return _pmControls.GetValue(PMID.GantryAlignmentRectAlongX); }
            set
            {
                // The same request-only pattern as SelectedAxis: no PropertyChanged is raised
                // here, and the refresh comes back through the id map.
                if (_pmControls.GetValue(PMID.GantryAlignmentRectAlongX).IsApproximatelyEqual(value)) return;


                    OnControlActionDone(new ControlAction(PMID.GantryAlignmentRectAlongX, value));
            }
        }

        public double SizeAlongY
        {
            get { return _pmControls.GetValue(PMID.GantryAlignmentRectAlongY); }
            set
            {
                if (_pmControls.GetValue(PMID.GantryAlignmentRectAlongY).IsApproximatelyEqual(value)) return;

                
                    OnControlActionDone(new ControlAction(PMID.GantryAlignmentRectAlongY, value));
            }
        }

        public double GantryWidth
        {
            get { return _pmControls.GetValue(PMID.GantryWidth); }
            set
            {
                // Gantry width follows the same request-and-wait pattern as the two rectangle
                // sizes.
                if (_pmControls.GetValue(PMID.GantryWidth).IsApproximatelyEqual(value)) return;

                OnControlActionDone(new ControlAction(PMID.GantryWidth, value));
            }
        }

        /// <summary>
        /// Diagonal1 and Diagonal2 are local measurements typed in by the user. They are cleared to
        /// 0 by the start and stop commands and sent to the macro by CalCorrectionCommand.
        /// </summary>
        private double _diagonal1;
        public double Diagonal1
        {
            get { return _diagonal1; }
            set { Set(() => Diagonal1, ref _diagonal1, value); }
        }

        private double _diagonal2;
        public double Diagonal2
        {
            get { return _diagonal2; }
            set { Set(() => Diagonal2, ref _diagonal2, value); }
        }

        public bool BtnStartStage1IsChecked
        {
            get
            {
                // True only while the executing macro is this one. For example, ExecutingMacroId
                // 201.0 truncates to 201 and gives true, while 0 gives false.
                return ((int)_pmControls.GetValue(PMID.ExecutingMacroId) ==
                       GantryAlignmentMacroId);
            }
        }

        private bool _diag1IsHighlighted;
        public bool Diag1IsHighlighted
        {
            get { return _diag1IsHighlighted; }
            private set { Set(() => Diag1IsHighlighted, ref _diag1IsHighlighted, value); }
        }

        private bool _diag2IsHighlighted;
        public bool Diag2IsHighlighted
        {
            get { return _diag2IsHighlighted; }
            private set { Set(() => Diag2IsHighlighted, ref _diag2IsHighlighted, value); }
        }

        private GantryAlignMoveOperationResult _moveResult;
        public GantryAlignMoveOperationResult MoveResult
        {
            get { return _moveResult; }
            protected set
            {
                // Worked out before Set, because Set overwrites _moveResult. It is true only on a
                // transition from a stored, unfinished result to a finished one. Going from null
                // to finished, or from finished to finished, leaves the visible step unchanged.
                var finished = _moveResult != null && !_moveResult.Finished && value != null && value.Finished;
                Set(() => MoveResult, ref _moveResult, value);

                if (!finished) return;
                IsStepOneVisible = false;
                IsStepTwoVisible = true;
            }
        }

        private GantryAlignCalcOperationResult _calcResult;
        /// <summary>
        /// Filled by ReadOperationResult and cleared to null by the start and stop commands.
        /// UpdateGantry acts only on a non-null result whose Result is true.
        /// </summary>
        public GantryAlignCalcOperationResult CalcResult
        {
            get { return _calcResult; }

            set
            {
                Set(() => CalcResult, ref _calcResult, value);
            }
        }

        private bool _isStepOneVisible;
        public bool IsStepOneVisible
        {
            get { return _isStepOneVisible; }
            set { Set(() => IsStepOneVisible, ref _isStepOneVisible, value); }
        }

        private bool _isStepTwoVisible;
        public bool IsStepTwoVisible
        {
            get { return _isStepTwoVisible; }
            set { Set(() => IsStepTwoVisible, ref _isStepTwoVisible, value); }
        }
        private bool _gantryWidthIsHighlighted;
        public bool GantryWidthIsHighlighted
        {
            get { return _gantryWidthIsHighlighted; }
            set { Set(() => GantryWidthIsHighlighted, ref _gantryWidthIsHighlighted, value); }
        }

        /// <summary>
        /// This getter and HomeSendAtNegativeDirection read the same LED as opposites. The map
        /// raises both names whenever that LED changes.
        /// </summary>
        public bool HomeSendAtPositiveDirection
        {
            get { return _pmControls.IsActive(PMID.LedGantryAlignmentAxisHomingDirectionPositive); }
        }

        public bool HomeSendAtNegativeDirection
        {
            get { return !_pmControls.IsActive(PMID.LedGantryAlignmentAxisHomingDirectionPositive); }
        }

        private bool _sizeAlongVerticalIsHighlighted;
        public bool SizeAlongVerticalIsHighlighted
        {
            get { return _sizeAlongVerticalIsHighlighted; }
            set { Set(() => SizeAlongVerticalIsHighlighted, ref _sizeAlongVerticalIsHighlighted, value); }
        }

        private bool _sizeAlongHorizontalIsHighlighted;
        public bool SizeAlongHorizontalIsHighlighted
        {
            get { return _sizeAlongHorizontalIsHighlighted; }
            set { Set(() => SizeAlongHorizontalIsHighlighted, ref _sizeAlongHorizontalIsHighlighted, value); }
        }

        public CalibrationMoveStage NextMoveStage
        {
            // The stage number arrives as a double and is truncated to int before the enum cast.
            get { return (CalibrationMoveStage)(int) _pmControls.GetValue(PMID.GantryCurrentMoveStage); }
        }

        public bool UsePlasmaMark
        {
            // Any value above zero counts as on.
            get { return _pmControls.GetValue(PMID.GantryPlasmaMark) > 0; }
            set
            {
                // Unlike the other setters, this one has no equality check, so every set sends 1
                // or 0. The immediate notification makes the view re-read the getter, which shows
                // the control value until MainCore reports the change.
                OnControlActionDone(new ControlAction(PMID.GantryPlasmaMark, value ? 1 : 0));

                RaisePropertyChanged("UsePlasmaMark");
            }
        }

        public bool BtnResetMoveStageIsEnabled
        {
            get { return _pmControls.IsEnabled(PMID.BtnGantryAlignmentResetMoveStage); }
        }

        public bool BtnResetMoveStageIsChecked
        {
            get { return _pmControls.IsActive(PMID.BtnGantryAlignmentResetMoveStage); }
        }

        public bool BtnStopIsVisible
        {
            // The stop button stays visible while either an MDI command or a G-code program is
            // running.
            get { return _pmControls.IsActive(PMID.LedMdiRunningId) || _pmControls.IsActive(PMID.LedGCodeRunningId); }
        }

        #endregion

        #region Commands

        private ICommand _startStage1Command;
        public ICommand StartStage1Command
        {
            get
            {
                // Each command is created on first access and cached, so bindings always receive
                // the same instance.
                return _startStage1Command ??
                       (_startStage1Command = new RelayCommand(() =>
                       {
                           Diagonal1 = 0;
                           Diagonal2 = 0;
                           CalcResult = null;
                           // A finished move result is dropped before the macro restarts. An
                           // unfinished one is kept as it is.
                           if (MoveResult != null && MoveResult.Finished)
                           {
                               MoveResult = null;
                           }

                           // Sends the macro call alone, for example "M20 Q201", with no result
                           // arguments.
                           OnControlActionDone(new ControlAction(PMID.GCodeToEnterId,
                               string.Format("M20 Q{0}", GantryAlignmentMacroId)));
                       }));
            }
        }

        private ICommand _stopStage1Command;
        public ICommand StopStage1Command
        {
            get
            {
                return _stopStage1Command ?? (_stopStage1Command = new RelayCommand(() =>
                {
                    Diagonal1 = 0;
                    Diagonal2 = 0;
                    CalcResult = null;
                    // Clears the same local state as the start command, then presses machine stop
                    // with the value 1.0.
                    OnControlActionDone(new ControlAction(PMID.BtnMachineStopId, 1.0));
                }));
            }
        }

        private ICommand _calCorrectionCommand;
        public ICommand CalCorrectionCommand
        {
            get
            {
                return _calCorrectionCommand ?? (_calCorrectionCommand = new RelayCommand(() =>
                {
                    // Both diagonals are formatted with '.' as the decimal separator, as the
                    // G-code text expects.
                    string diag1 = Diagonal1.ToString(CultureInfo.InvariantCulture).Replace(',', '.');
                    string diag2 = Diagonal2.ToString(CultureInfo.InvariantCulture).Replace(',', '.');

                    // Doubled braces are literal braces in string.Format. With diagonals 1234.5
                    // and 1233.9 the line becomes "M20
                    // Q201;#ResultGantryHomeMotorAlign={1234.5,1233.9,M,0}".
                    string gCode = string.Format("M20 Q{0}", GantryAlignmentMacroId) +
                                   string.Format(";#ResultGantryHomeMotorAlign={{{0},{1},M,0}}", diag1, diag2);

                    OnControlActionDone(new ControlAction(PMID.GCodeToEnterId, gCode));
                }));
            }
        }

        private ICommand _applyCorrectionCommand;
        public ICommand ApplyCorrectionCommand
        {
            get
            {
                return _applyCorrectionCommand ?? (_applyCorrectionCommand = new RelayCommand(UpdateGantry));
            }
        }

        private ICommand _goToPrevScreen;
        private ICommand _goToNextScreen;

        public ICommand GoToPrevScreenCommand
        {
            get
            {
                // The second lambda is the can-execute check. Going back is offered only while
                // step one is hidden, and going forward only while step two is hidden.
                return _goToPrevScreen ?? (_goToPrevScreen = new RelayCommand(() =>
                {
                    IsStepTwoVisible = false;
                    IsStepOneVisible = true;
                }, () => !IsStepOneVisible));
            }
        }

        public ICommand GoToNextScreenCommand
        {
            get
            {
                return _goToNextScreen ?? (_goToNextScreen = new RelayCommand(() =>
                {
                    IsStepOneVisible = false;
                    IsStepTwoVisible = true;
                }, () => !IsStepTwoVisible));
            }
        }

        private ICommand _setGantryHighlighted;
        public ICommand SetGantryHighlighted
        {
            // The view passes the highlight state as the bool command parameter. The two diagonal
            // commands below work the same way.
            get { return _setGantryHighlighted ?? (_setGantryHighlighted = new RelayCommand<bool>((a) => { GantryWidthIsHighlighted = a; })); }
        }

        private ICommand _setDiag1Highlighted;
        public ICommand SetDiag1Highlighted
        {
            get { return _setDiag1Highlighted ?? (_setDiag1Highlighted = new RelayCommand<bool>((a) => { Diag1IsHighlighted = a; })); }
        }

        private ICommand _setDiag2Highlighted;
        public ICommand SetDiag2Highlighted
        {
            get { return _setDiag2Highlighted ?? (_setDiag2Highlighted = new RelayCommand<bool>((a) => { Diag2IsHighlighted = a; })); }
        }

        private ICommand _setSizeAlongVerticalAxisHighlighted;
        public ICommand SetSizeAlongVerticalAxisHighlighted
        {
            get
            {
                return _setSizeAlongVerticalAxisHighlighted ??
                       (_setSizeAlongVerticalAxisHighlighted = new RelayCommand<bool>((a) =>
                       {
                           // Which size field counts as vertical depends on the axis. With X
                           // selected, this command highlights the horizontal field; with Y, the
                           // vertical one. Any other axis value clears both highlights.
                           var axis = SelectedAxis;
                           if (axis == Axis.X)
                           {
                               SizeAlongHorizontalIsHighlighted = a;
                               return;
                           }

                           if (axis == Axis.Y)
                           {
                               SizeAlongVerticalIsHighlighted = a;
                               return;
                           }

                           SizeAlongHorizontalIsHighlighted = false;
                           SizeAlongVerticalIsHighlighted = false;
                       }));
            }
        }

        private ICommand _setSizeAlongHorizontalAxisHighlighted;
        public ICommand SetSizeAlongHorizontalAxisHighlighted
        {
            get
            {
                return _setSizeAlongHorizontalAxisHighlighted ??
                       (_setSizeAlongHorizontalAxisHighlighted = new RelayCommand<bool>((a) =>
                       {
                           // The mirror of the vertical command: X highlights the vertical field
                           // and Y the horizontal one.
                           var axis = SelectedAxis;
                           if (axis == Axis.X)
                           {
                               SizeAlongVerticalIsHighlighted = a;
                               return;
                           }

                           if (axis == Axis.Y)
                           {
                               SizeAlongHorizontalIsHighlighted = a;
                               return;
                           }

                           SizeAlongHorizontalIsHighlighted = false;
                           SizeAlongVerticalIsHighlighted = false;
                       }));
            }
        }

        private ICommand _resetMoveStageCommand;
        public ICommand ResetMoveStageCommand
        {
            get
            {
                return _resetMoveStageCommand ?? (_resetMoveStageCommand = new RelayCommand(() =>
                {
                    // The command itself checks the control's enabled state, so a press is not
                    // sent while the reset button is disabled.
                    if (!BtnResetMoveStageIsEnabled) return;

                    // Presses the reset control with 1.0. Whether it became active is read back
                    // through BtnResetMoveStageIsChecked once MainCore reports the change.
                    OnControlActionDone(new ControlAction(PMID.BtnGantryAlignmentResetMoveStage, 1.0));
                }));
            }
        }

        #endregion
        
        /// <summary>
        /// Without these unregistrations, MainCore keeps calling and holding this instance after
        /// the view is gone.
        /// </summary>
        public override void Cleanup()
        {
            Ui.Core.MainCore.Instance.UnregisterControlActionEventPublisher(this);
            Ui.Core.MainCore.Instance.UnregisterControlsUpdatedEventSubscriber(this);

            base.Cleanup();
        }

        private void UpdateGantry()
        {
            // Only a successful calculation is applied; the view keeps the button disabled until
            // then, and the command is guarded here as well.
            if (CalcResult == null || !CalcResult.Result) return;

            // The motors edited below belong to this copy.
            var serverSettings = _pmControls.ServerSettings.DeepClone();
            var allMotors = serverSettings.Device.Motors;

            // Keeps motors whose MappedToAxis equals the selected axis as an int, in the order
            // they appear in Device.Motors. That order decides which motor Skip(1) treats as the
            // reference.
            var motorsOnOtherAxis = allMotors.Where(motor => motor.MappedToAxis == (int)SelectedAxis);

            // The first motor of the axis is the reference; the other side is homed further by the
            // delta, signed by PositiveSide. The diagonals were measured with the current
            // correction in place, so the delta is added to it.
            double delta = CalcResult.Delta.GetValueOrDefault();
            // Example: delta 0.4 and a second motor with HomingCorrection 1.0 gives 1.4 when
            // PositiveSide is true, and 0.6 when it is false. With a single matching motor nothing
            // changes, yet the configuration is still sent. A null Delta counts as 0.
            foreach (var motor in motorsOnOtherAxis.Skip(1))
                motor.HomingCorrection += CalcResult.PositiveSide ? delta : -delta;

            // Sent as the steps-per-unit page sends its new configuration; the live settings stay
            // as they are until the controller accepts the dump.
            string configString = SimpleIoc.Default.GetInstance<XmlConfig>().CreateServerConfigString(serverSettings);
            // The whole configuration string goes out as one forced dump action.
            OnControlActionDone(new ControlAction(PMID.ConfigDumpForced, configString));
        }

        /// <summary>
        /// Runs on the task started by OnControlsUpdated, so the property sets below happen off the
        /// caller's thread. The cast in each case expects the deserializer to return the subclass
        /// that matches OperationType. Other operation types are ignored.
        /// </summary>
        private void ReadOperationResult()
        {
            var operationResult = _pmControls.GetStringValue(PMID.OperationResult).DeserializeOperationResult();
            
            switch (operationResult.OperationType)
            {
                case OperationType.GantryAlignmentMove:
                    {
                        MoveResult = (GantryAlignMoveOperationResult)operationResult;
                        break;
                    }
                case OperationType.GantryAlignmentCalc:
                    {
                        CalcResult = (GantryAlignCalcOperationResult)operationResult;
                        break;
                    }
            }
        }

        #region Work with controls

        /// <summary>
        /// MainCore reads this property after registration and calls the handler with the set of
        /// ids that changed.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        {
            get { return OnControlsUpdated; }
        }

        /// <summary>
        /// Each id in the update is handled on its own, so one update can raise many notifications
        /// and may start the result read as well.
        /// </summary>
        private void OnControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (var id in e.Data)
            {
                if (id.Equals(PMID.OperationResult))
                {
                    // The read is started on a new task and not awaited. The loop then goes on,
                    // and since OperationResult has no map entry, it moves to the next id.
                    HelperMethods.StartNewTask(new Action(ReadOperationResult), null);
                }

                if (!_pmIdToPropertyNamesMap.ContainsKey(id))
                {
                    continue;
                }

                foreach (string propertyName in _pmIdToPropertyNamesMap[id])
                {
                    RaisePropertyChanged(propertyName);
                }
            }
        }

        #endregion Work with controls

        #region MainCore's methods

        /// <summary>
        /// MainCore receives every control action through this event once the constructor has
        /// registered this instance as a publisher.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        protected virtual void OnControlActionDone(ControlAction controlAction)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null invocation. With no subscriber, the action is silently
            // dropped.
            var handler = ControlActionDone;
            if (handler != null)
            {
                handler(this, new EventArgs<ControlAction>(controlAction));
            }
        }
        #endregion
    }
}
