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
		/// held by BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN until that store changes.
		/// </summary>
		public double AxisBWorkingCoord   
        {
            get {return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisBWorkingCoordId);}
            set
            {
                // Values closer than CommonSharedConstants.DoubleValueDifference count as equal,
                // so a binding that writes back the value it just read, or one that differs only
                // by rounding, sends no action. For example, if the stored value is 10.0 and the
                // field writes 10.0 again, the difference is 0 and nothing is raised.
                if (Math.Abs(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisBWorkingCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    // Returning here also means a value within the tolerance of the current one
                    // can never be sent, even if the user meant it as a deliberate small
                    // correction.
                    return;
                }
            
                // The action carries the same id the getter reads, so whatever applies it must
                // update that id for the displayed value to follow the edit.
                LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(BCmdAxisBWorkingCoordId, value)));
            }
        }

		/// <summary>
		/// Same pattern as AxisBWorkingCoord: compare against the stored value with the shared
		/// tolerance, then raise a control action for the machine coordinate of axis C.
		/// </summary>
		public double AxisCMachineCoord   
        {
            get {return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisCMachineCoordId);}
            set
            {
                if (Math.Abs(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisCMachineCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(BCmdAxisCMachineCoordId, value)));
            }
        }

		/// <summary>
		/// Same pattern for the working coordinate of axis C; the stored value is read a second
		/// time in the setter, so it is compared against the latest stored value, not against an
		/// earlier read.
		/// </summary>
		public double AxisCWorkingCoord   
        {
            get {return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisCWorkingCoordId);}
            set
            {
                if (Math.Abs(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisCWorkingCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(BCmdAxisCWorkingCoordId, value)));
            }
        }

		/// <summary>
		/// Same pattern for the machine coordinate of axis U.
		/// </summary>
		public double AxisUMachineCoord   
        {
            get {return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisUMachineCoordId);}
            set
            {
                if (Math.Abs(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisUMachineCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(BCmdAxisUMachineCoordId, value)));
            }
        }

		/// <summary>
		/// Same pattern for the working coordinate of axis U.
		/// </summary>
		public double AxisUWorkingCoord   
        {
            get {return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisUWorkingCoordId);}
            set
            {
                if (Math.Abs(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisUWorkingCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(BCmdAxisUWorkingCoordId, value)));
            }
        }

		/// <summary>
		/// Same pattern for the machine coordinate of axis V.
		/// </summary>
		public double AxisVMachineCoord   
        {
            get {return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisVMachineCoordId);}
            set
            {
                if (Math.Abs(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisVMachineCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(BCmdAxisVMachineCoordId, value)));
            }
        }

		/// <summary>
		/// Same pattern for the working coordinate of axis V.
		/// </summary>
		public double AxisVWorkingCoord   
        {
            get {return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisVWorkingCoordId);}
            set
            {
                if (Math.Abs(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisVWorkingCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(BCmdAxisVWorkingCoordId, value)));
            }
        }

		/// <summary>
		/// Same pattern for the machine coordinate of axis W.
		/// </summary>
		public double AxisWMachineCoord   
        {
            get {return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisWMachineCoordId);}
            set
            {
                if (Math.Abs(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisWMachineCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(BCmdAxisWMachineCoordId, value)));
            }
        }

		/// <summary>
		/// Same pattern for the working coordinate of axis W.
		/// </summary>
		public double AxisWWorkingCoord   
        {
            get {return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisWWorkingCoordId);}
            set
            {
                if (Math.Abs(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.GetValue(BCmdAxisWWorkingCoordId) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
            
                LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new Common.EventArgs.EventArgs<Shared.Models.ControlAction>(new Shared.Models.ControlAction(BCmdAxisWWorkingCoordId, value)));
            }
        }

        /// <summary>
        /// The zero buttons are read-only here; Checked reflects IsActive and Enabled reflects
        /// IsEnabled of the same command id, so both states come from one entry in the store.
        /// </summary>
        public bool BtnZeroXIsChecked
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdZeroXId); }
        }

        public bool BtnZeroXIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdZeroXId); }
        }
        public bool BtnZeroYIsChecked
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdZeroYId); }
        }

        public bool BtnZeroYIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdZeroYId); }
        }
        public bool BtnZeroZIsChecked
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdZeroZId); }
        }

        public bool BtnZeroZIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdZeroZId); }
        }
        public bool BtnZeroAIsChecked
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdZeroAId); }
        }

        public bool BtnZeroAIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdZeroAId); }
        }
        public bool BtnZeroBIsChecked
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdZeroBId); }
        }

        public bool BtnZeroBIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdZeroBId); }
        }
        public bool BtnZeroCIsChecked
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdZeroCId); }
        }

        public bool BtnZeroCIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdZeroCId); }
        }
        public bool BtnZeroUIsChecked
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdZeroUId); }
        }

        public bool BtnZeroUIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdZeroUId); }
        }
        public bool BtnZeroVIsChecked
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdZeroVId); }
        }

        public bool BtnZeroVIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdZeroVId); }
        }
        public bool BtnZeroWIsChecked
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdZeroWId); }
        }

        public bool BtnZeroWIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdZeroWId); }
        }

        /// <summary>
        /// For homing, InProgress and IsEnabled both use the in-progress id, so one entry both
        /// shows that homing is running and decides whether the button can be pressed.
        /// </summary>
        public bool BtnHomeXInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomeAxisXInProgressId); }
        }

        public bool BtnHomeXIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BHomeAxisXInProgressId); }
        }

        public bool BtnHomeYInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomeAxisYInProgressId); }
        }

        public bool BtnHomeYIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BHomeAxisYInProgressId); }
        }

        public bool BtnHomeZInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomeAxisZInProgressId); }
        }

        public bool BtnHomeZIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BHomeAxisZInProgressId); }
        }

        public bool BtnHomeAInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomeAxisAInProgressId); }
        }

        public bool BtnHomeAIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BHomeAxisAInProgressId); }
        }

        public bool BtnHomeBInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomeAxisBInProgressId); }
        }

        public bool BtnHomeBIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BHomeAxisBInProgressId); }
        }

        public bool BtnHomeCInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomeAxisCInProgressId); }
        }

        public bool BtnHomeCIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BHomeAxisCInProgressId); }
        }

        public bool BtnHomeUInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomeAxisUInProgressId); }
        }

        public bool BtnHomeUIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BHomeAxisUInProgressId); }
        }

        public bool BtnHomeVInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomeAxisVInProgressId); }
        }

        public bool BtnHomeVIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BHomeAxisVInProgressId); }
        }

        public bool BtnHomeWInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomeAxisWInProgressId); }
        }

        public bool BtnHomeWIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BHomeAxisWInProgressId); }
        }
		/// <summary>
		/// The forced-reference buttons follow the same pairing as homing: IsActive for in progress
		/// and IsEnabled for whether the button can be pressed, both from one id per axis.
		/// </summary>
		public bool BtnRefForcedAInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdRefForcedAInProgressId); }
        }

        public bool BtnRefForcedAIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdRefForcedAInProgressId); }
        }

		public bool BtnRefForcedBInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdRefForcedBInProgressId); }
        }

        public bool BtnRefForcedBIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdRefForcedBInProgressId); }
        }

		public bool BtnRefForcedCInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdRefForcedCInProgressId); }
        }

        public bool BtnRefForcedCIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdRefForcedCInProgressId); }
        }

		public bool BtnRefForcedXInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdRefForcedXInProgressId); }
        }

        public bool BtnRefForcedXIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdRefForcedXInProgressId); }
        }

		public bool BtnRefForcedYInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdRefForcedYInProgressId); }
        }

        public bool BtnRefForcedYIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdRefForcedYInProgressId); }
        }

		public bool BtnRefForcedZInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdRefForcedZInProgressId); }
        }

        public bool BtnRefForcedZIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdRefForcedZInProgressId); }
        }

		public bool BtnRefForcedUInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdRefForcedUInProgressId); }
        }

        public bool BtnRefForcedUIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdRefForcedUInProgressId); }
        }

		public bool BtnRefForcedVInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdRefForcedVInProgressId); }
        }

        public bool BtnRefForcedVIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdRefForcedVInProgressId); }
        }

		public bool BtnRefForcedWInProgress
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BCmdRefForcedWInProgressId); }
        }

        public bool BtnRefForcedWIsEnabled
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsEnabled(BCmdRefForcedWInProgressId); }
        }

        /// <summary>
        /// The homing-done lamps use separate done ids from the in-progress ids, so a lamp can be
        /// on while the home button for that axis is not active. Only X, Y, Z, A, B and C have a
        /// lamp here, although homing buttons exist for U, V and W as well.
        /// </summary>
        public bool LedHomingXDone
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomingAxisXDoneId); }
        }

        public bool LedHomingYDone
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomingAxisYDoneId); }
        }

        public bool LedHomingZDone
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomingAxisZDoneId); }
        }

        public bool LedHomingADone
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomingAxisADoneId); }
        }

        public bool LedHomingBDone
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomingAxisBDoneId); }
        }

        public bool LedHomingCDone
        {
            get { return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.IsActive(BHomingAxisCDoneId); }
        }

        #endregion
    }
}
