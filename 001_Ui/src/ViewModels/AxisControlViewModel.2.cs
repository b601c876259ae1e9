namespace Ui.ViewModels
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Common;
    using Common.Constants;
    using Common.EventArgs;
    using Common.Helpers.Methods;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Shared.Models;
    using Ui.Abstract;
    using Ui.Constants;
    using Ui.Helpers.Methods;

    public partial class AxisControlViewModel: ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region PROPERTIES

        #region COMMANDS

        public ICommand HomeWCommand
        {
            get
            {
                // Each command is created on first read and then reused, so bindings always get
                // the same instance.
                return homeWCommand ?? (homeWCommand = new RelayCommand(HomeW));
            }
        }

        public ICommand HomingAndZeroCommand
        {
            get
            {
                // HomingAndZeroCommand is separate from HomingCommand; the zeroing step is tied
                // only to this command.
                return homingAndZeroCommand ?? (homingAndZeroCommand = new RelayCommand(btnHomingAndZero));
            }
        }

        public ICommand HomingCommand
        {
            get
            {
                return homingCommand ?? (homingCommand = new RelayCommand(Homing));
            }
        }

        public ICommand ToggleMachineCoordCommand
        {
            get
            {
                return toggleMachineCoordCommand ?? (toggleMachineCoordCommand = new RelayCommand(MCoordExecute));
            }
        }

        public ICommand ToggleSoftLimitsCommand
        {
            get
            {
                return toggleSoftLimitsCommand ?? (toggleSoftLimitsCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsId)));
            }
        }

        public ICommand ShowSheetAlignmentWindowCommand
        {
            get
            {
                // The parameter is typed as FrameworkElement; a command parameter of another type
                // does not match RelayCommand<FrameworkElement>.
                return sheetAlignmentWindowCommand ?? (sheetAlignmentWindowCommand = new RelayCommand<FrameworkElement>(CalibrationSheetTest));
            }
        }

        public ICommand ForcedHomeACommand
        {
            get
            {
                // Each forced-homing command targets exactly one axis, so homing several axes by
                // force needs one command per axis.
                return forcedHomeACommand ?? (forcedHomeACommand = new RelayCommand(ReferenceA));
            }
        }

        public ICommand ForcedHomeBCommand
        {
            get
            {
                return forcedHomeBCommand ?? (forcedHomeBCommand = new RelayCommand(ReferenceB));
            }
        }

        public ICommand ForcedHomeCCommand
        {
            get
            {
                return forcedHomeCCommand ?? (forcedHomeCCommand = new RelayCommand(ReferenceC));
            }
        }

        public ICommand ForcedHomeXCommand
        {
            get
            {
                return forcedHomeXCommand ?? (forcedHomeXCommand = new RelayCommand(RefForcedX));
            }
        }

        public ICommand ForcedHomeYCommand
        {
            get
            {
                return forcedHomeYCommand ?? (forcedHomeYCommand = new RelayCommand(RefForcedY));
            }
        }

        public ICommand ForcedHomeZCommand
        {
            get
            {
                return forcedHomeZCommand ?? (forcedHomeZCommand = new RelayCommand(RefForcedZ));
            }
        }

        public ICommand ForcedHomeUCommand
        {
            get
            {
                return forcedHomeUCommand ?? (forcedHomeUCommand = new RelayCommand(RefForcedU));
            }
        }

        public ICommand ForcedHomeVCommand
        {
            get
            {
                return forcedHomeVCommand ?? (forcedHomeVCommand = new RelayCommand(RefForcedV));
            }
        }

        public ICommand ForcedHomeWCommand
        {
            get
            {
                return forcedHomeWCommand ?? (forcedHomeWCommand = new RelayCommand(RefForcedW));
            }
        }

        #endregion

        #region SOFT LIMITS CHECKED BOOLEANS

        /// <summary>
        /// These getters query the component on every read and raise no change notification
        /// themselves, so bindings refresh only when a notification for the property name is
        /// raised.
        /// </summary>
        public bool BtnSoftLimitsXIsEnabled
        {
            get
            {
                // IsEnabled() and IsActive() are separate states of the same component id; the
                // button can be enabled while unchecked and the reverse.
                return "AxisX".AsCompId().IsEnabled();
            }
        }

        public bool BtnSoftLimitsYIsEnabled
        {
            get
            {
                return "AxisY".AsCompId().IsEnabled();
            }
        }

        public bool BtnSoftLimitsZIsEnabled
        {
            get
            {
                return "AxisZ".AsCompId().IsEnabled();
            }
        }

        public bool BtnSoftLimitsAIsEnabled
        {
            get
            {
                return "AxisA".AsCompId().IsEnabled();
            }
        }

        public bool BtnSoftLimitsBIsEnabled
        {
            get
            {
                return "AxisB".AsCompId().IsEnabled();
            }
        }

        public bool BtnSoftLimitsCIsEnabled
        {
            get
            {
                return "AxisC".AsCompId().IsEnabled();
            }
        }

        public bool BtnSoftLimitsUIsEnabled
        {
            get
            {
                return "AxisU".AsCompId().IsEnabled();
            }
        }

        public bool BtnSoftLimitsVIsEnabled
        {
            get
            {
                return "AxisV".AsCompId().IsEnabled();
            }
        }

        public bool BtnSoftLimitsWIsEnabled
        {
            get
            {
                return "AxisW".AsCompId().IsEnabled();
            }
        }

        public bool BtnSoftLimitsXIsChecked
        {
            get
            {
                return "AxisX".AsCompId().IsActive();
            }
        }

        public bool BtnSoftLimitsYIsChecked
        {
            get
            {
                return "AxisY".AsCompId().IsActive();
            }
        }

        public bool BtnSoftLimitsZIsChecked
        {
            get
            {
                return "AxisZ".AsCompId().IsActive();
            }
        }

        public bool BtnSoftLimitsAIsChecked
        {
            get
            {
                return "AxisA".AsCompId().IsActive();
            }
        }

        public bool BtnSoftLimitsBIsChecked
        {
            get
            {
                return "AxisB".AsCompId().IsActive();
            }
        }

        public bool BtnSoftLimitsCIsChecked
        {
            get
            {
                return "AxisC".AsCompId().IsActive();
            }
        }

        public bool BtnSoftLimitsUIsChecked
        {
            get
            {
                return "AxisU".AsCompId().IsActive();
            }
        }

        public bool BtnSoftLimitsVIsChecked
        {
            get
            {
                return "AxisV".AsCompId().IsActive();
            }
        }

        public bool BtnSoftLimitsWIsChecked
        {
            get
            {
                return "AxisW".AsCompId().IsActive();
            }
        }

        #endregion

        #region SOFT LIMITS RADIO BUTTON TRIGGERS

        public bool SoftLimitsStateOff
        {
            get
            {
                // Off depends only on BtnSoftLimitsIsChecked, whatever the forced state is.
                return !BtnSoftLimitsIsChecked;
            }
        }

        public bool SoftLimitsStateReady
        {
            get
            {
                // Ready and On differ only in AreSoftLimitedAxesHomed(); with BtnSoftLimitsIsChecked
                // true exactly one of them is true, and with it false only SoftLimitsStateOff is
                // true, so the three radio states never overlap.
                return !AreSoftLimitedAxesHomed() && BtnSoftLimitsIsChecked;
            }
        }

        public bool SoftLimitsStateOn
        {
            get
            {
                return AreSoftLimitedAxesHomed() && BtnSoftLimitsIsChecked;
            }
        }

        #endregion

        #region OTHER BOOLS

        public bool IsAxisXConfigured
        {
            get
            {
                // This reads the same IsActive() state as BtnSoftLimitsXIsChecked, so an axis
                // counts as configured exactly when its soft-limit button shows as checked.
                return "AxisX".AsCompId().IsActive();
            }
        }

        public bool IsAxisYConfigured
        {
            get
            {
                return "AxisY".AsCompId().IsActive();
            }
        }

        public bool IsAxisZConfigured
        {
            get
            {
                return "AxisZ".AsCompId().IsActive();
            }
        }

        public bool IsAxisAConfigured
        {
            get
            {
                return "AxisA".AsCompId().IsActive();
            }
        }

        public bool IsAxisBConfigured
        {
            get
            {
                return "AxisB".AsCompId().IsActive();
            }
        }

        public bool IsAxisCConfigured
        {
            get
            {
                return "AxisC".AsCompId().IsActive();
            }
        }

        public bool IsAxisUConfigured
        {
            get
            {
                return "AxisU".AsCompId().IsActive();
            }
        }

        public bool IsAxisVConfigured
        {
            get
            {
                return "AxisV".AsCompId().IsActive();
            }
        }

        public bool IsAxisWConfigured
        {
            get
            {
                return "AxisW".AsCompId().IsActive();
            }
        }

        #endregion

        #region WINDOWS

        /// <summary>
        /// Shows or Hides the Sheet Alignment Calculator Window.
        /// </summary>
        public bool SheetAlignmentWindowOpen
        {
            get
            {
                return isSheetAlignmentWindowActive;
            }

            set
            {
                if (isSheetAlignmentWindowActive != value)
                {
                    // The backing field is assigned before the notification so that handlers
                    // reading SheetAlignmentWindowOpen see the new value; setting the same value
                    // raises nothing.
                    isSheetAlignmentWindowActive = value;
                    RaisePropertyChanged("SheetAlignmentWindowOpen");
                }
            }
        }

        #endregion

        #region XYZ

        /// <summary>
        /// Coordinate properties have no backing field; controls is the only store, so every read
        /// reflects the latest machine state.
        /// </summary>
        public double AxisXMachineCoord
        {
            get
            {
                return controls.GetValue("AxisXMachineCoord".AsCompId());
            }

            set
            {
                // A value within CommonSharedConstants.DoubleValueDifference of the current one is
                // dropped, so echoes from two-way binding or formatting round-off send no action
                // to the machine. The tolerance is absolute, in whatever unit the axis uses.
                if (Math.Abs(controls.GetValue("AxisXMachineCoord".AsCompId()) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                // The setter never stores the value; the getter keeps returning the value held in
                // controls until it changes there, so the displayed number only moves once the new
                // value is reflected back.
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("AxisXMachineCoord".AsCompId(), value)));
            }
        }

        public double AxisXWorkingCoord
        {
            get
            {
                return controls.GetValue("AxisXWorkingCoord".AsCompId());
            }

            set
            {
                // Working coordinates use the same tolerance check as machine coordinates; with a
                // tolerance of 0.001, setting 10.0005 while 10.0 is held sends nothing.
                if (Math.Abs(controls.GetValue("AxisXWorkingCoord".AsCompId()) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("AxisXWorkingCoord".AsCompId(), value)));
            }
        }

        public double AxisYMachineCoord
        {
            get
            {
                return controls.GetValue("AxisYMachineCoord".AsCompId());
            }

            set
            {
                if (Math.Abs(controls.GetValue("AxisYMachineCoord".AsCompId()) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("AxisYMachineCoord".AsCompId(), value)));
            }
        }

        public double AxisYWorkingCoord
        {
            get
            {
                return controls.GetValue("AxisYWorkingCoord".AsCompId());
            }

            set
            {
                if (Math.Abs(controls.GetValue("AxisYWorkingCoord".AsCompId()) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("AxisYWorkingCoord".AsCompId(), value)));
            }
        }

        public double AxisZMachineCoord
        {
            get
            {
                return controls.GetValue("AxisZMachineCoord".AsCompId());
            }

            set
            {
                if (Math.Abs(controls.GetValue("AxisZMachineCoord".AsCompId()) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("AxisZMachineCoord".AsCompId(), value)));
            }
        }

        public double AxisZWorkingCoord
        {
            get
            {
                return controls.GetValue("AxisZWorkingCoord".AsCompId());
            }

            set
            {
                if (Math.Abs(controls.GetValue("AxisZWorkingCoord".AsCompId()) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("AxisZWorkingCoord".AsCompId(), value)));
            }
        }

        #endregion

        #region OTHER COORDS

        public double AxisAMachineCoord
        {
            get
            {
                return controls.GetValue("AxisAMachineCoord".AsCompId());
            }

            set
            {
                if (Math.Abs(controls.GetValue("AxisAMachineCoord".AsCompId()) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("AxisAMachineCoord".AsCompId(), value)));
            }
        }

        public double AxisAWorkingCoord
        {
            get
            {
                return controls.GetValue("AxisAWorkingCoord".AsCompId());
            }

            set
            {
                if (Math.Abs(controls.GetValue("AxisAWorkingCoord".AsCompId()) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("AxisAWorkingCoord".AsCompId(), value)));
            }
        }

        public double AxisBMachineCoord
        {
            get
            {
                return controls.GetValue("AxisBMachineCoord".AsCompId());
            }

            set
            {
                if (Math.Abs(controls.GetValue("AxisBMachineCoord".AsCompId()) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("AxisBMachineCoord".AsCompId(), value)));
            }
        }

        #endregion

        #endregion
    }
}
