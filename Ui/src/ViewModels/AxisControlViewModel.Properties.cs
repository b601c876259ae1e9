/*
 * Exposes the axis control panel's commands and state to the WPF view through bindable properties.
 * Each command is built on first read and then cached in a field. Boolean and coordinate getters
 * read straight from the shared controls store by PMID identifier, so they keep no state of their
 * own and show whatever the store holds at the moment of the read. Coordinate setters never write
 * to the store; they publish a ControlAction through ControlActionDone for something else to
 * apply. Only the sheet alignment flag has a backing field and raises PropertyChanged itself.
 */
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

        /// <summary>
        /// The null-coalescing assignment creates the RelayCommand on the first read and stores it,
        /// so every later read returns the same instance. Any binding that reads the property more
        /// than once therefore gets one shared command and not a fresh object each time.
        /// </summary>
        public ICommand HomeWCommand
        {
            get
            {
                return homeWCommand ?? (homeWCommand = new RelayCommand(HomeW));
            }
        }

        /// <summary>
        /// Runs btnHomingAndZero and follows the same create-once, cache-in-field pattern as the
        /// other commands.
        /// </summary>
        public ICommand HomingAndZeroCommand
        {
            get
            {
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

        /// <summary>
        /// Invokes MCoordExecute; the command name suggests a toggle, but any switching between
        /// machine and working coordinates happens in that handler.
        /// </summary>
        public ICommand ToggleMachineCoordCommand
        {
            get
            {
                return toggleMachineCoordCommand ?? (toggleMachineCoordCommand = new RelayCommand(MCoordExecute));
            }
        }

        /// <summary>
        /// The lambda fixes the argument to PMID.BtnSoftLimitsId. Because the command is cached,
        /// this one closure serves every execution, and the view passes no parameter to it.
        /// </summary>
        public ICommand ToggleSoftLimitsCommand
        {
            get
            {
                return toggleSoftLimitsCommand ?? (toggleSoftLimitsCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsId)));
            }
        }

        /// <summary>
        /// The generic RelayCommand hands the binding's CommandParameter, typed as
        /// FrameworkElement, to CalibrationSheetTest, so the view must supply a FrameworkElement as
        /// that parameter. The caching field's name differs from the property name.
        /// </summary>
        public ICommand ShowSheetAlignmentWindowCommand
        {
            get
            {
                return sheetAlignmentWindowCommand ?? (sheetAlignmentWindowCommand = new RelayCommand<FrameworkElement>(CalibrationSheetTest));
            }
        }

        /// <summary>
        /// The forced-home commands for A, B and C call Reference handlers, while the ones for X,
        /// Y, Z, U, V and W call RefForced handlers; each axis gets its own cached command.
        /// </summary>
        public ICommand ForcedHomeACommand
        {
            get
            {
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

        /// <summary>
        /// First of the RefForced group; nothing here links it to the Reference handlers used for A
        /// to C.
        /// </summary>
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
        /// Whether each axis's soft-limit button can be used is read from controls.IsEnabled for
        /// that axis's PMID. This is a separate query from IsChecked below, so a button can be
        /// enabled and unchecked, or the reverse.
        /// </summary>
        public bool BtnSoftLimitsXIsEnabled
        {
            get
            {
                return controls.IsEnabled(PMID.BtnSoftLimitsX);
            }
        }

        public bool BtnSoftLimitsYIsEnabled
        {
            get
            {
                return controls.IsEnabled(PMID.BtnSoftLimitsY);
            }
        }

        public bool BtnSoftLimitsZIsEnabled
        {
            get
            {
                return controls.IsEnabled(PMID.BtnSoftLimitsZ);
            }
        }

        public bool BtnSoftLimitsAIsEnabled
        {
            get
            {
                return controls.IsEnabled(PMID.BtnSoftLimitsA);
            }
        }

        public bool BtnSoftLimitsBIsEnabled
        {
            get
            {
                return controls.IsEnabled(PMID.BtnSoftLimitsB);
            }
        }

        public bool BtnSoftLimitsCIsEnabled
        {
            get
            {
                return controls.IsEnabled(PMID.BtnSoftLimitsC);
            }
        }

        public bool BtnSoftLimitsUIsEnabled
        {
            get
            {
                return controls.IsEnabled(PMID.BtnSoftLimitsU);
            }
        }

        public bool BtnSoftLimitsVIsEnabled
        {
            get
            {
                return controls.IsEnabled(PMID.BtnSoftLimitsV);
            }
        }

        public bool BtnSoftLimitsWIsEnabled
        {
            get
            {
                return controls.IsEnabled(PMID.BtnSoftLimitsW);
            }
        }

        /// <summary>
        /// The checked state comes from controls.IsActive and not IsEnabled. It reports whether
        /// soft limits are active for the axis, which is independent of whether the user may click
        /// the button.
        /// </summary>
        public bool BtnSoftLimitsXIsChecked
        {
            get
            {
                return controls.IsActive(PMID.BtnSoftLimitsX);
            }
        }

        public bool BtnSoftLimitsYIsChecked
        {
            get
            {
                return controls.IsActive(PMID.BtnSoftLimitsY);
            }
        }

        public bool BtnSoftLimitsZIsChecked
        {
            get
            {
                return controls.IsActive(PMID.BtnSoftLimitsZ);
            }
        }

        public bool BtnSoftLimitsAIsChecked
        {
            get
            {
                return controls.IsActive(PMID.BtnSoftLimitsA);
            }
        }

        public bool BtnSoftLimitsBIsChecked
        {
            get
            {
                return controls.IsActive(PMID.BtnSoftLimitsB);
            }
        }

        public bool BtnSoftLimitsCIsChecked
        {
            get
            {
                return controls.IsActive(PMID.BtnSoftLimitsC);
            }
        }

        public bool BtnSoftLimitsUIsChecked
        {
            get
            {
                return controls.IsActive(PMID.BtnSoftLimitsU);
            }
        }

        public bool BtnSoftLimitsVIsChecked
        {
            get
            {
                return controls.IsActive(PMID.BtnSoftLimitsV);
            }
        }

        public bool BtnSoftLimitsWIsChecked
        {
            get
            {
                return controls.IsActive(PMID.BtnSoftLimitsW);
            }
        }

        #endregion

        #region SOFT LIMITS RADIO BUTTON TRIGGERS

        /// <summary>
        /// The Off radio state depends only on the master soft-limits toggle. When that toggle is
        /// unchecked this is true whatever the homing state, and Ready and On are both false.
        /// </summary>
        public bool SoftLimitsStateOff
        {
            get
            {
                return !BtnSoftLimitsIsChecked;
            }
        }

        /// <summary>
        /// Trace: toggle checked with the soft-limited axes not yet homed makes Ready true and On
        /// false; once AreSoftLimitedAxesHomed() returns true the same toggle gives On true and
        /// Ready false.
        /// </summary>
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

        /// <summary>
        /// AreSoftLimitedAxesHomed() runs again on every read of Ready or On. The radio buttons are
        /// only as current as the moment the view last re-read these properties.
        /// </summary>
        public bool SoftLimitsStateOn
        {
            get
            {
                return AreSoftLimitedAxesHomed() && BtnSoftLimitsIsChecked;
            }
        }

        #endregion

        #region OTHER BOOLS

        /// <summary>
        /// These flags feed the view's per-axis visibility or enabling; each one simply mirrors the
        /// configured-LED state held in controls for that axis.
        /// </summary>
        public bool IsAxisXConfigured
        {
            get
            {
                // The controller lights one LED per configured axis.
                return controls.IsActive(PMID.LedAxisXConfigured);
            }
        }

        public bool IsAxisYConfigured
        {
            get
            {
                return controls.IsActive(PMID.LedAxisYConfigured);
            }
        }

        public bool IsAxisZConfigured
        {
            get
            {
                return controls.IsActive(PMID.LedAxisZConfigured);
            }
        }

        public bool IsAxisAConfigured
        {
            get
            {
                return controls.IsActive(PMID.LedAxisAConfigured);
            }
        }

        public bool IsAxisBConfigured
        {
            get
            {
                return controls.IsActive(PMID.LedAxisBConfigured);
            }
        }

        public bool IsAxisCConfigured
        {
            get
            {
                return controls.IsActive(PMID.LedAxisCConfigured);
            }
        }

        /// <summary>
        /// The U, V and W flags follow the same LED lookup as X to C, each with its own PMID.
        /// </summary>
        public bool IsAxisUConfigured
        {
            get
            {
                return controls.IsActive(PMID.LedAxisUConfigured);
            }
        }

        public bool IsAxisVConfigured
        {
            get
            {
                return controls.IsActive(PMID.LedAxisVConfigured);
            }
        }

        public bool IsAxisWConfigured
        {
            get
            {
                return controls.IsActive(PMID.LedAxisWConfigured);
            }
        }

        #endregion

        #region WINDOWS

        /// <summary>
        /// Shows or Hides the Sheet Alignment Calculator Window.
        /// </summary>
        public bool SheetAlignmentWindowOpen
        {
            // Returns the cached flag and does not check whether a window actually exists.
            get
            {
                return isSheetAlignmentWindowActive;
            }

            set
            {
                // The equality guard skips redundant assignments, so setting the current value
                // raises no PropertyChanged and no binding or handler runs again.
                if (isSheetAlignmentWindowActive != value)
                {
                    isSheetAlignmentWindowActive = value;
                    // The property name is passed as a string literal. If the property is renamed,
                    // this literal must change with it or the view stops getting updates.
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
                // Reads the machine coordinate from the store on every call, using the machine ID
                // AxisMCoordXId, which is distinct from the working ID AxisXCoordId used by
                // AxisXWorkingCoord.
                return controls.GetValue(PMID.AxisMCoordXId);
            }

            set
            {
                // Compares the requested value with what the store holds now, not with any value
                // set earlier. A binding that writes back the number it just read differs by zero
                // and raises no action. Any value within DoubleValueDifference of the stored one
                // is likewise dropped.
                if (Math.Abs(controls.GetValue(PMID.AxisMCoordXId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                // The setter never stores the value; the getter keeps returning the value held in
                // controls until it changes there, so the displayed number only moves once the new
                // value is reflected back.
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordXId, value)));
            }
        }

        /// <summary>
        /// The working coordinate reads a different store entry from the machine coordinate, so the
        /// two values can differ for the same axis; the setter follows the same
        /// tolerance-then-publish rule.
        /// </summary>
        public double AxisXWorkingCoord
        {
            get
            {
                return controls.GetValue(PMID.AxisXCoordId);
            }

            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisXCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                // The published ControlAction carries the working ID AxisXCoordId, so subscribers
                // can tell a working-coordinate request from a machine-coordinate one for the same
                // axis.
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisXCoordId, value)));
            }
        }

        /// <summary>
        /// Y repeats the X pattern with AxisMCoordYId for machine and AxisYCoordId for working; the
        /// getter and the setter's comparison must use the same ID.
        /// </summary>
        public double AxisYMachineCoord
        {
            get
            {
                return controls.GetValue(PMID.AxisMCoordYId);
            }

            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisMCoordYId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordYId, value)));
            }
        }

        public double AxisYWorkingCoord
        {
            get
            {
                return controls.GetValue(PMID.AxisYCoordId);
            }

            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisYCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisYCoordId, value)));
            }
        }

        /// <summary>
        /// For Z, as for X and Y, a copy-paste slip that used one axis's ID in another's getter or
        /// setter would silently show or send the wrong axis.
        /// </summary>
        public double AxisZMachineCoord
        {
            get
            {
                return controls.GetValue(PMID.AxisMCoordZId);
            }

            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisMCoordZId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordZId, value)));
            }
        }

        public double AxisZWorkingCoord
        {
            get
            {
                return controls.GetValue(PMID.AxisZCoordId);
            }

            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisZCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                // If nothing handles the published action and updates the store, the getter keeps
                // returning the old Z value. The view then snaps back to it on its next read.
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisZCoordId, value)));
            }
        }

        #endregion

        #region OTHER COORDS

        /// <summary>
        /// Rotary and extra axes follow the same getter/setter scheme as X, Y and Z, with machine
        /// IDs named AxisMCoord… and working IDs named Axis…CoordId.
        /// </summary>
        public double AxisAMachineCoord
        {
            get
            {
                return controls.GetValue(PMID.AxisMCoordAId);
            }

            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisMCoordAId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordAId, value)));
            }
        }

        public double AxisAWorkingCoord
        {
            get
            {
                return controls.GetValue(PMID.AxisACoordId);
            }

            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisACoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisACoordId, value)));
            }
        }

        /// <summary>
        /// B has only a machine coordinate property in this region; like the others, its setter
        /// publishes an action and leaves the store unchanged.
        /// </summary>
        public double AxisBMachineCoord
        {
            get
            {
                return controls.GetValue(PMID.AxisMCoordBId);
            }

            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisMCoordBId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                // Raised with this view model as sender and the B machine-coordinate ID, so
                // handlers can route the request by ID alone.
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordBId, value)));
            }
        }

        #endregion

        #endregion
    }
}
