/*
 * Exposes the axis coordinates and the button and LED states of the axis control view as
 * properties that read directly from the shared controls store, each keyed by a PMID identifier. A
 * coordinate setter compares the requested value with the stored one using the tolerance
 * CommonSharedConstants.DoubleValueDifference. If the values differ, it publishes a ControlAction
 * through ControlActionDone and does not keep the value itself. All boolean properties are
 * read-only: IsActive supplies the checked, in-progress or done flags, and IsEnabled supplies the
 * enabled flags. None of these properties raises a change notification, so a bound view only shows
 * a new state when other code reports the change.
 */
namespace Ui.ViewModels
{
    using Common.EventArgs;
    using Common.Helpers.Methods;
    using Shared.Models;
    using System;
    using Common.Constants;
    using GalaSoft.MvvmLight;
    using Ui.Abstract;
    using Ui.Core;

    public partial class AxisControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Public properties
        
		/// <summary>
		/// Setting a working or machine coordinate never writes it locally; it only raises a
		/// control action with the command id and new value, and the getter keeps reading the value
		/// held by controls until that store changes.
		/// </summary>
		public double AxisBWorkingCoord   
        {
            // The getter reads the store on every access and caches nothing, so it always returns
            // the latest value that controls holds for this id.
            get {return controls.GetValue(PMID.AxisBCoordId);}
            set
            {
                // The action is sent only when |stored − value| is at least DoubleValueDifference.
                // For example, writing back the exact value just read gives a difference of 0, so
                // the setter returns at once and no duplicate action is published.
                if (Math.Abs(controls.GetValue(PMID.AxisBCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                // The ControlAction carries the same id that the getter reads, so whatever handles
                // the event and updates controls under that id is what the getter will return
                // next.
                ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(PMID.AxisBCoordId, value)));
            }
        }

		/// <summary>
		/// Machine coordinates use ids named AxisMCoord plus the axis letter, while working
		/// coordinates use Axis plus the letter plus CoordId. Swapping the two would send a working
		/// value under a machine id, or the reverse.
		/// </summary>
		public double AxisCMachineCoord   
        {
            get {return controls.GetValue(PMID.AxisMCoordCId);}
            set
            {
                // The comparison uses the same id as the getter and the raised action, so all
                // three must change together if the id changes.
                if (Math.Abs(controls.GetValue(PMID.AxisMCoordCId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(PMID.AxisMCoordCId, value)));
            }
        }

		/// <summary>
		/// Same read-compare-publish pattern as the B working coordinate, here keyed by
		/// PMID.AxisCCoordId.
		/// </summary>
		public double AxisCWorkingCoord   
        {
            get {return controls.GetValue(PMID.AxisCCoordId);}
            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisCCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(PMID.AxisCCoordId, value)));
            }
        }

		/// <summary>
		/// Machine coordinate of U, with the tolerance check and the published action both keyed by
		/// PMID.AxisMCoordUId.
		/// </summary>
		public double AxisUMachineCoord   
        {
            get {return controls.GetValue(PMID.AxisMCoordUId);}
            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisMCoordUId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(PMID.AxisMCoordUId, value)));
            }
        }

		/// <summary>
		/// Working coordinate of U, keyed by PMID.AxisUCoordId. It is a separate entry from
		/// AxisUMachineCoord, so setting one never changes the other in this class.
		/// </summary>
		public double AxisUWorkingCoord   
        {
            get {return controls.GetValue(PMID.AxisUCoordId);}
            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisUCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(PMID.AxisUCoordId, value)));
            }
        }

		/// <summary>
		/// Machine coordinate of V, which follows the same pattern with PMID.AxisMCoordVId.
		/// </summary>
		public double AxisVMachineCoord   
        {
            get {return controls.GetValue(PMID.AxisMCoordVId);}
            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisMCoordVId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(PMID.AxisMCoordVId, value)));
            }
        }

		/// <summary>
		/// Working coordinate of V, keyed by PMID.AxisVCoordId.
		/// </summary>
		public double AxisVWorkingCoord   
        {
            get {return controls.GetValue(PMID.AxisVCoordId);}
            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisVCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(PMID.AxisVCoordId, value)));
            }
        }

		/// <summary>
		/// Machine coordinate of W, keyed by PMID.AxisMCoordWId.
		/// </summary>
		public double AxisWMachineCoord   
        {
            get {return controls.GetValue(PMID.AxisMCoordWId);}
            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisMCoordWId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(PMID.AxisMCoordWId, value)));
            }
        }

		/// <summary>
		/// Working coordinate of W, keyed by PMID.AxisWCoordId. Like the other coordinates, it is
		/// not written locally, so the value shown depends on the controls store being updated.
		/// </summary>
		public double AxisWWorkingCoord   
        {
            get {return controls.GetValue(PMID.AxisWCoordId);}
            set
            {
                if (Math.Abs(controls.GetValue(PMID.AxisWCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(PMID.AxisWCoordId, value)));
            }
        }

        /// <summary>
        /// The checked state comes from IsActive on the button's id. Since there is no setter, a
        /// two-way binding to this property has nothing to write back.
        /// </summary>
        public bool BtnZeroXIsChecked
        {
            get { return controls.IsActive(PMID.BtnZeroXId); }
        }

        /// <summary>
        /// Enabled is a separate IsEnabled query on the same id, so a zero button can report
        /// checked and disabled at once.
        /// </summary>
        public bool BtnZeroXIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnZeroXId); }
        }
        /// <summary>
        /// Each axis has a checked and enabled pair keyed by its own BtnZero id. The same pairing
        /// repeats for Y, Z, A, B, C, U, V and W.
        /// </summary>
        public bool BtnZeroYIsChecked
        {
            get { return controls.IsActive(PMID.BtnZeroYId); }
        }

        public bool BtnZeroYIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnZeroYId); }
        }
        public bool BtnZeroZIsChecked
        {
            get { return controls.IsActive(PMID.BtnZeroZId); }
        }

        public bool BtnZeroZIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnZeroZId); }
        }
        public bool BtnZeroAIsChecked
        {
            get { return controls.IsActive(PMID.BtnZeroAId); }
        }

        public bool BtnZeroAIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnZeroAId); }
        }
        public bool BtnZeroBIsChecked
        {
            get { return controls.IsActive(PMID.BtnZeroBId); }
        }

        public bool BtnZeroBIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnZeroBId); }
        }
        public bool BtnZeroCIsChecked
        {
            get { return controls.IsActive(PMID.BtnZeroCId); }
        }

        public bool BtnZeroCIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnZeroCId); }
        }
        public bool BtnZeroUIsChecked
        {
            get { return controls.IsActive(PMID.BtnZeroUId); }
        }

        public bool BtnZeroUIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnZeroUId); }
        }
        public bool BtnZeroVIsChecked
        {
            get { return controls.IsActive(PMID.BtnZeroVId); }
        }

        public bool BtnZeroVIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnZeroVId); }
        }
        /// <summary>
        /// This is the last zero-button pair. Adding an axis means adding both properties with a
        /// matching PMID id.
        /// </summary>
        public bool BtnZeroWIsChecked
        {
            get { return controls.IsActive(PMID.BtnZeroWId); }
        }

        public bool BtnZeroWIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnZeroWId); }
        }

        /// <summary>
        /// Home buttons use the same IsActive lookup as the zero buttons, but here the active flag
        /// is named InProgress.
        /// </summary>
        public bool BtnHomeXInProgress
        {
            get { return controls.IsActive(PMID.BtnHomeXId); }
        }

        /// <summary>
        /// Enabled state of the X home button is read separately from its in-progress state through
        /// IsEnabled.
        /// </summary>
        public bool BtnHomeXIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnHomeXId); }
        }

        public bool BtnHomeYInProgress
        {
            get { return controls.IsActive(PMID.BtnHomeYId); }
        }

        public bool BtnHomeYIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnHomeYId); }
        }

        public bool BtnHomeZInProgress
        {
            get { return controls.IsActive(PMID.BtnHomeZId); }
        }

        public bool BtnHomeZIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnHomeZId); }
        }

        public bool BtnHomeAInProgress
        {
            get { return controls.IsActive(PMID.BtnHomeAId); }
        }

        public bool BtnHomeAIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnHomeAId); }
        }

        public bool BtnHomeBInProgress
        {
            get { return controls.IsActive(PMID.BtnHomeBId); }
        }

        public bool BtnHomeBIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnHomeBId); }
        }

        public bool BtnHomeCInProgress
        {
            get { return controls.IsActive(PMID.BtnHomeCId); }
        }

        public bool BtnHomeCIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnHomeCId); }
        }

        /// <summary>
        /// The U, V and W home buttons follow the same pattern, each reading its own BtnHome id.
        /// </summary>
        public bool BtnHomeUInProgress
        {
            get { return controls.IsActive(PMID.BtnHomeUId); }
        }

        public bool BtnHomeUIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnHomeUId); }
        }

        public bool BtnHomeVInProgress
        {
            get { return controls.IsActive(PMID.BtnHomeVId); }
        }

        public bool BtnHomeVIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnHomeVId); }
        }

        public bool BtnHomeWInProgress
        {
            get { return controls.IsActive(PMID.BtnHomeWId); }
        }

        public bool BtnHomeWIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnHomeWId); }
        }
		/// <summary>
		/// The forced-reference buttons use PMID members without the Id suffix, BtnRefForced plus
		/// the axis letter, and read IsActive and IsEnabled on them.
		/// </summary>
		public bool BtnRefForcedAInProgress
        {
            get { return controls.IsActive(PMID.BtnRefForcedA); }
        }

        /// <summary>
        /// As with the other buttons, the enabled flag is read from the store independently of the
        /// in-progress flag for the same id.
        /// </summary>
        public bool BtnRefForcedAIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnRefForcedA); }
        }

		public bool BtnRefForcedBInProgress
        {
            get { return controls.IsActive(PMID.BtnRefForcedB); }
        }

        public bool BtnRefForcedBIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnRefForcedB); }
        }

		public bool BtnRefForcedCInProgress
        {
            get { return controls.IsActive(PMID.BtnRefForcedC); }
        }

        public bool BtnRefForcedCIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnRefForcedC); }
        }

		/// <summary>
		/// The forced-reference pairs for X, Y and Z follow those for A, B and C, and each has its
		/// own PMID member.
		/// </summary>
		public bool BtnRefForcedXInProgress
        {
            get { return controls.IsActive(PMID.BtnRefForcedX); }
        }

        public bool BtnRefForcedXIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnRefForcedX); }
        }

		public bool BtnRefForcedYInProgress
        {
            get { return controls.IsActive(PMID.BtnRefForcedY); }
        }

        public bool BtnRefForcedYIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnRefForcedY); }
        }

		public bool BtnRefForcedZInProgress
        {
            get { return controls.IsActive(PMID.BtnRefForcedZ); }
        }

        public bool BtnRefForcedZIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnRefForcedZ); }
        }

		public bool BtnRefForcedUInProgress
        {
            get { return controls.IsActive(PMID.BtnRefForcedU); }
        }

        public bool BtnRefForcedUIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnRefForcedU); }
        }

		public bool BtnRefForcedVInProgress
        {
            get { return controls.IsActive(PMID.BtnRefForcedV); }
        }

        public bool BtnRefForcedVIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnRefForcedV); }
        }

		/// <summary>
		/// The W forced-reference in-progress flag closes the forced-reference group. Like the
		/// others, it has no setter.
		/// </summary>
		public bool BtnRefForcedWInProgress
        {
            get { return controls.IsActive(PMID.BtnRefForcedW); }
        }

        public bool BtnRefForcedWIsEnabled
        {
            get { return controls.IsEnabled(PMID.BtnRefForcedW); }
        }

        /// <summary>
        /// The homing LEDs read separate LedHoming state ids rather than the home-button ids, and
        /// only query IsActive, so they have no enabled counterpart.
        /// </summary>
        public bool LedHomingXDone
        {
            get { return controls.IsActive(PMID.LedHomingXStateId); }
        }

        public bool LedHomingYDone
        {
            get { return controls.IsActive(PMID.LedHomingYStateId); }
        }

        public bool LedHomingZDone
        {
            get { return controls.IsActive(PMID.LedHomingZStateId); }
        }

        /// <summary>
        /// The LED set covers X, Y, Z, A, B and C. Unlike the buttons, there are no LED properties
        /// here for U, V or W.
        /// </summary>
        public bool LedHomingADone
        {
            get { return controls.IsActive(PMID.LedHomingAStateId); }
        }

        public bool LedHomingBDone
        {
            get { return controls.IsActive(PMID.LedHomingBStateId); }
        }

        /// <summary>
        /// The C homing LED reads PMID.LedHomingCStateId, so its done flag can differ from
        /// BtnHomeCInProgress, which is keyed by a different id.
        /// </summary>
        public bool LedHomingCDone
        {
            get { return controls.IsActive(PMID.LedHomingCStateId); }
        }

        #endregion
    }
}
