/*
 * Shows a diagnostic screen's machine state to WPF bindings and sends the user's changes back out.
 * Values are read from the shared PmControls object each time a getter runs. Most user changes are
 * not stored here; they go out as a ControlAction through the ControlActionDone event. Change
 * notices arrive as sets of CompositeID through ControlsUpdatedEventHandler. Each id is looked up
 * in a table of property names so the matching bindings re-read, and motor-disabled LED states are
 * copied into a per-motor dictionary. The lookup tables are built once in the constructor, and the
 * properties that build them throw if read again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvlaRix.Model;
using Shared.Core;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Models;

namespace Ui.ViewModels
{
    /// <summary>
    /// Works on both sides of the control link: it raises ControlActionDone for outgoing requests
    /// and exposes ControlsUpdatedEventHandler for incoming sets of changed ids.
    /// </summary>
    public class DiagnosticViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region enum

        /// <summary>
        /// The six selectable coordinate systems. EnumMap turns each one into the button id used
        /// both for the enabled check and for the outgoing action.
        /// </summary>
        private enum E_G5X
        {
            G54, G55, G56, G57, G58, G59
        }

        #endregion

        #region private fields

        /// <summary>
        /// Source of every value shown. Getters query it on each read instead of caching, so a
        /// binding that re-reads always gets the current state.
        /// </summary>
        private readonly PmControls _pmControls;
        /// <summary>
        /// Read for ClientReadonly. Any of its property changes is passed on as an
        /// OutputControlIsEnabled change.
        /// </summary>
        private readonly AccessControlViewModel _acvm;
        /// <summary>
        /// Maps each incoming control id to the names of the properties whose bindings must refresh
        /// when that id changes. It is assigned once from CompositeIds.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _compositeIds;
        /// <summary>
        /// Built once from ButtonIds. Building it reads the select and all-motors command
        /// properties, so those commands are created during construction.
        /// </summary>
        private readonly Dictionary<CompositeID, ICommand> _buttonIds;
        /// <summary>
        /// Written by the BtnSetOutputsIsChecked getter; the value that getter returns comes
        /// straight from the controller, not from this field.
        /// </summary>
        private bool _btnSetOutputsIsChecked;
        /// <summary>
        /// Gates OnSetMuxOutputsBtnState. The view sets it, and it is forced to false whenever
        /// OutputControlIsEnabled evaluates to false.
        /// </summary>
        private bool _btnSetMuxOutputsIsChecked;
        /// <summary>
        /// Maps each motor-disabled LED id to a motor index from 0 to 11, so updates can be routed
        /// into _motorDisabled.
        /// </summary>
        private readonly Dictionary<CompositeID, int> _motorDisabledLedId;
        /// <summary>
        /// Starts empty. A motor index gets an entry only after its LED id first appears in an
        /// update, so readers cannot assume all twelve keys exist.
        /// </summary>
        private readonly Dictionary<int, bool> _motorDisabled;
        /// <summary>
        /// Command fields like this one are filled lazily by their property getters: the command is
        /// created on the first read and the same instance is returned afterwards.
        /// </summary>
        private ICommand _selectG54Command;
        /// <summary>
        /// Relay command that takes an OutputSignalState from the view and hands it to
        /// OnSetOutputsBtnState.
        /// </summary>
        private readonly ICommand _setOutputStateCmd;
        /// <summary>
        /// Relay command for multiplexed outputs; it hands its OutputSignalState to
        /// OnSetMuxOutputsBtnState.
        /// </summary>
        private readonly ICommand _setMuxOutputStateCmd;
        private ICommand _selectG55Command;
        private ICommand _selectG56Command;
        private ICommand _selectG57Command;
        private ICommand _selectG58Command;
        private ICommand _selectG59Command;
        private ICommand _setActiveMotorsAllCommand;
        /// <summary>
        /// Parameterless command that sends a BtnOpenPinLook request through SetOutputsButtonState.
        /// </summary>
        private readonly ICommand _setOutputsButtonStateChanged;

        /// <summary>
        /// Static, so every instance shares it. Every E_G5X value has an entry, so the lookups in
        /// Set_G5xCoordSystem cannot miss.
        /// </summary>
        private static readonly Dictionary<E_G5X, CompositeID> EnumMap = new Dictionary<E_G5X, CompositeID>
        {
            { E_G5X.G54, PMID.BtnSelectG54Id },
            { E_G5X.G55, PMID.BtnSelectG55Id },
            { E_G5X.G56, PMID.BtnSelectG56Id },
            { E_G5X.G57, PMID.BtnSelectG57Id },
            { E_G5X.G58, PMID.BtnSelectG58Id },
            { E_G5X.G59, PMID.BtnSelectG59Id }
        };

        #endregion

        #region constructor

        /// <summary>
        /// The order matters: _compositeIds and _buttonIds are still null when their builder
        /// properties run, and null is the only state in which those properties return a table
        /// instead of throwing.
        /// </summary>
        public DiagnosticViewModel(PmControls pmControls, AccessControlViewModel acvm)
        {
            _pmControls = pmControls;
            _acvm = acvm;

            _compositeIds = CompositeIds;

            // Reading ButtonIds also reads the six select command properties and
            // SetActiveMotorsAllCommand, so their lazy fields are filled here.
            _buttonIds = ButtonIds;
            _setOutputStateCmd = new RelayCommand<OutputSignalState>(OnSetOutputsBtnState);
            _setMuxOutputStateCmd = new RelayCommand<OutputSignalState>(OnSetMuxOutputsBtnState);
            _setOutputsButtonStateChanged = new RelayCommand(SetOutputsButtonState);

            // The twelve LED ids map to consecutive indices 0 to 11, which become the keys of
            // MotorDisabledIds.
            _motorDisabledLedId = new Dictionary<CompositeID, int>
            {
                { PMID.LedMotorDisabled0, 0 },
                { PMID.LedMotorDisabled1, 1 },
                { PMID.LedMotorDisabled2, 2 },
                { PMID.LedMotorDisabled3, 3 },
                { PMID.LedMotorDisabled4, 4 },
                { PMID.LedMotorDisabled5, 5 },
                { PMID.LedMotorDisabled6, 6 },
                { PMID.LedMotorDisabled7, 7 },
                { PMID.LedMotorDisabled8, 8 },
                { PMID.LedMotorDisabled9, 9 },
                { PMID.LedMotorDisabled10, 10 },
                { PMID.LedMotorDisabled11, 11 }
            };

            _motorDisabled = new Dictionary<int, bool>();

            // A no-op subscriber keeps the event delegate non-null, so raising it works before any
            // outside code subscribes.
            ControlActionDone = (o, e) => { };
            // The incoming-update handler is fixed here. Its setter is private, so other code can
            // read and invoke the handler but cannot replace it.
            ControlsUpdatedEventHandler = OnControlUpdatedEvent;

            // Every property change on the access view model, whichever property it is, refreshes
            // OutputControlIsEnabled, because that property depends on ClientReadonly.
            _acvm.PropertyChanged += (s, e) => RaisePropertyChanged("OutputControlIsEnabled");
        }

        #endregion

        #region control events

        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

        /// <summary>
        /// Copies the event to a local before the null check, so an unsubscribe between the check
        /// and the call cannot leave a null delegate. The all-motors and outputs-button paths use
        /// this method; the other paths call Raise directly.
        /// </summary>
        private void OnControlActionDone(ControlAction action)
        {
            var handler = ControlActionDone;
            if (handler != null)
                handler(this, new EventArgs<ControlAction>(action));
        }

        /// <summary>
        /// Handles one batch of changed ids. An id can match both tables, and each match only
        /// raises notifications so bindings re-read through the getters. Example: a batch holding
        /// AxisXCoordId and BtnSelectG54Id raises AxisXWorkCoord, then BtnSelectG54IsChecked and
        /// BtnSelectG54IsEnabled.
        /// </summary>
        private void OnControlUpdatedEvent(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (var id in e.Data)
            {
                if (_motorDisabledLedId.ContainsKey(id))
                {
                    // The dictionary indexer adds or overwrites, so each motor keeps its latest
                    // state. With LedMotorDisabled3 reported active, key 3 becomes true.
                    MotorDisabledIds[_motorDisabledLedId[id]] = _pmControls.IsActive(id);
                    // Raised once for each LED id in the batch, not once per batch.
                    RaisePropertyChanged("MotorsDisabled");
                }

                // Ids found in neither table are ignored.
                if (_compositeIds.ContainsKey(id))
                    foreach (var pn in _compositeIds[id])
                        RaisePropertyChanged(pn);
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Returns the live dictionary itself, so the view sees entries as soon as they are
        /// written. Bindings learn of a change only through the notification raised in
        /// OnControlUpdatedEvent.
        /// </summary>
        public Dictionary<int, bool> MotorDisabledIds
        {
            get { return _motorDisabled; }
        }

        /// <summary>
        /// True only when the machine-enable button is active on the controller and the client is
        /// not read-only.
        /// </summary>
        public bool OutputControlIsEnabled
        {
            get
            {
                var result = _pmControls.IsActive(PMID.BtnMachineEnableId) && !_acvm.ClientReadonly;
                // Reading this property has a side effect. When output control is off, the mux
                // toggle is cleared, and Set raises that toggle's own change notice, so mux
                // outputs cannot stay armed while control is disabled.
                if (!result)
                    BtnSetMuxOutputsIsChecked = false;
                return result;
            }
        }

        /// <summary>
        /// Has no setter, so the checked state always mirrors BtnOpenPinLook on the controller. The
        /// view changes it only by running SetOutputsButtonStateChanged and waiting for the
        /// controller's update.
        /// </summary>
        public bool BtnSetOutputsIsChecked
        {
            get
            {
                _btnSetOutputsIsChecked = _pmControls.IsActive(PMID.BtnOpenPinLook);
                return _pmControls.IsActive(PMID.BtnOpenPinLook);
            }
        }

        public bool BtnSetMuxOutputsIsChecked
        {
            get
            {
                return _btnSetMuxOutputsIsChecked;
            }
            set
            {
                // Set stores the value and raises PropertyChanged only when the new value differs
                // from the stored one.
                Set(() => BtnSetMuxOutputsIsChecked, ref _btnSetMuxOutputsIsChecked, value);
            }
        }

        /// <summary>
        /// Every axis work-coordinate, machine-coordinate and work-offset property follows this
        /// pattern. The getter reads the controller. The setter stores nothing and instead
        /// publishes a ControlAction for the same id, so the value shown changes only after the
        /// controller reports that id as updated.
        /// </summary>
        public double AxisXWorkCoord
        {
            get { return _pmControls.GetValue(PMID.AxisXCoordId); }
            set
            {
                // Values within the shared tolerance of the current value are dropped, so writing
                // back an unchanged number sends nothing. With a current value of 10.0, setting
                // 10.0 returns here, while setting 12.5 publishes ControlAction(AxisXCoordId,
                // 12.5).
                if (Math.Abs(_pmControls.GetValue(PMID.AxisXCoordId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisXCoordId, value)));
            }
        }

        public double AxisYWorkCoord
        {
            get { return _pmControls.GetValue(PMID.AxisYCoordId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisYCoordId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisYCoordId, value)));
            }
        }

        public double AxisZWorkCoord
        {
            get { return _pmControls.GetValue(PMID.AxisZCoordId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisZCoordId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisZCoordId, value)));
            }
        }

        public double AxisAWorkCoord
        {
            get { return _pmControls.GetValue(PMID.AxisACoordId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisACoordId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisACoordId, value)));
            }
        }

        public double AxisBWorkCoord
        {
            get { return _pmControls.GetValue(PMID.AxisBCoordId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisBCoordId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisBCoordId, value)));
            }
        }

        public double AxisCWorkCoord
        {
            get { return _pmControls.GetValue(PMID.AxisCCoordId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisCCoordId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisCCoordId, value)));
            }
        }

        public double AxisUWorkCoord
        {
            get { return _pmControls.GetValue(PMID.AxisUCoordId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisUCoordId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisUCoordId, value)));
            }
        }

        public double AxisVWorkCoord
        {
            get { return _pmControls.GetValue(PMID.AxisVCoordId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisVCoordId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisVCoordId, value)));
            }
        }

        public double AxisWWorkCoord
        {
            get { return _pmControls.GetValue(PMID.AxisWCoordId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWCoordId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWCoordId, value)));
            }
        }

        /// <summary>
        /// Machine coordinates use the AxisMCoord ids and the same compare-then-publish setter as
        /// the work coordinates.
        /// </summary>
        public double AxisXMachineCoord
        {
            get { return _pmControls.GetValue(PMID.AxisMCoordXId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisMCoordXId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordXId, value)));
            }
        }

        public double AxisYMachineCoord
        {
            get { return _pmControls.GetValue(PMID.AxisMCoordYId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisMCoordYId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordYId, value)));
            }
        }

        public double AxisZMachineCoord
        {
            get { return _pmControls.GetValue(PMID.AxisMCoordZId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisMCoordZId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordZId, value)));
            }
        }

        public double AxisAMachineCoord
        {
            get { return _pmControls.GetValue(PMID.AxisMCoordAId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisMCoordAId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordAId, value)));
            }
        }

        public double AxisBMachineCoord
        {
            get { return _pmControls.GetValue(PMID.AxisMCoordBId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisMCoordBId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordBId, value)));
            }
        }

        public double AxisCMachineCoord
        {
            get { return _pmControls.GetValue(PMID.AxisMCoordCId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisMCoordCId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordCId, value)));
            }
        }

        public double AxisUMachineCoord
        {
            get { return _pmControls.GetValue(PMID.AxisMCoordUId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisMCoordUId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordUId, value)));
            }
        }

        public double AxisVMachineCoord
        {
            get { return _pmControls.GetValue(PMID.AxisMCoordVId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisMCoordVId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordVId, value)));
            }
        }

        public double AxisWMachineCoord
        {
            get { return _pmControls.GetValue(PMID.AxisMCoordWId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisMCoordWId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisMCoordWId, value)));
            }
        }

        /// <summary>
        /// Work offsets can also be changed by publishing an action. The G92 and tool offsets
        /// further down have getters only.
        /// </summary>
        public double AxisXWorkOffset
        {
            get { return _pmControls.GetValue(PMID.AxisWorkOffsetXId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWorkOffsetXId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWorkOffsetXId, value)));
            }
        }

        public double AxisYWorkOffset
        {
            get { return _pmControls.GetValue(PMID.AxisWorkOffsetYId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWorkOffsetYId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWorkOffsetYId, value)));
            }
        }

        public double AxisZWorkOffset
        {
            get { return _pmControls.GetValue(PMID.AxisWorkOffsetZId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWorkOffsetZId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWorkOffsetZId, value)));
            }
        }

        public double AxisAWorkOffset
        {
            get { return _pmControls.GetValue(PMID.AxisWorkOffsetAId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWorkOffsetAId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWorkOffsetAId, value)));
            }
        }

        public double AxisBWorkOffset
        {
            get { return _pmControls.GetValue(PMID.AxisWorkOffsetBId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWorkOffsetBId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWorkOffsetBId, value)));
            }
        }

        public double AxisCWorkOffset
        {
            get { return _pmControls.GetValue(PMID.AxisWorkOffsetCId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWorkOffsetCId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWorkOffsetCId, value)));
            }
        }

        public double AxisUWorkOffset
        {
            get { return _pmControls.GetValue(PMID.AxisWorkOffsetUId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWorkOffsetUId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWorkOffsetUId, value)));
            }
        }

        public double AxisVWorkOffset
        {
            get { return _pmControls.GetValue(PMID.AxisWorkOffsetVId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWorkOffsetVId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWorkOffsetVId, value)));
            }
        }

        public double AxisWWorkOffset
        {
            get { return _pmControls.GetValue(PMID.AxisWorkOffsetWId); }
            set
            {
                if (Math.Abs(_pmControls.GetValue(PMID.AxisWorkOffsetWId) - value) < Common.Constants.CommonSharedConstants.DoubleValueDifference) return;
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisWorkOffsetWId, value)));
            }
        }

        /// <summary>
        /// Display-only. It refreshes when AxisG92OffsetXId appears in an update batch, through the
        /// name table in CompositeIds.
        /// </summary>
        public double AxisXg92Offset
        {
            get { return _pmControls.GetValue(PMID.AxisG92OffsetXId); }
        }

        public double AxisYg92Offset
        {
            get { return _pmControls.GetValue(PMID.AxisG92OffsetYId); }
        }

        public double AxisZg92Offset
        {
            get { return _pmControls.GetValue(PMID.AxisG92OffsetZId); }
        }

        public double AxisAg92Offset
        {
            get { return _pmControls.GetValue(PMID.AxisG92OffsetAId); }
        }

        public double AxisBg92Offset
        {
            get { return _pmControls.GetValue(PMID.AxisG92OffsetBId); }
        }

        public double AxisCg92Offset
        {
            get { return _pmControls.GetValue(PMID.AxisG92OffsetCId); }
        }

        public double AxisUg92Offset
        {
            get { return _pmControls.GetValue(PMID.AxisG92OffsetUId); }
        }

        public double AxisVg92Offset
        {
            get { return _pmControls.GetValue(PMID.AxisG92OffsetVId); }
        }

        public double AxisWg92Offset
        {
            get { return _pmControls.GetValue(PMID.AxisG92OffsetWId); }
        }

        /// <summary>
        /// Tool offsets are display-only too and refresh through their entries in CompositeIds.
        /// </summary>
        public double AxisXToolOffset
        {
            get { return _pmControls.GetValue(PMID.AxisToolOffsetXId); }
        }

        public double AxisYToolOffset
        {
            get { return _pmControls.GetValue(PMID.AxisToolOffsetYId); }
        }

        public double AxisZToolOffset
        {
            get { return _pmControls.GetValue(PMID.AxisToolOffsetZId); }
        }

        public double AxisAToolOffset
        {
            get { return _pmControls.GetValue(PMID.AxisToolOffsetAId); }
        }

        public double AxisBToolOffset
        {
            get { return _pmControls.GetValue(PMID.AxisToolOffsetBId); }
        }

        public double AxisCToolOffset
        {
            get { return _pmControls.GetValue(PMID.AxisToolOffsetCId); }
        }

        public double AxisUToolOffset
        {
            get { return _pmControls.GetValue(PMID.AxisToolOffsetUId); }
        }

        public double AxisVToolOffset
        {
            get { return _pmControls.GetValue(PMID.AxisToolOffsetVId); }
        }

        public double AxisWToolOffset
        {
            get { return _pmControls.GetValue(PMID.AxisToolOffsetWId); }
        }

        /// <summary>
        /// IsEnabled and IsActive are separate controller queries. Both property names refresh
        /// together when the button's id is updated.
        /// </summary>
        public bool BtnSelectG54IsEnabled
        {
            get { return _pmControls.IsEnabled(PMID.BtnSelectG54Id); }
        }

        /// <summary>
        /// The setter ignores the value and only raises a change notice. A toggle clicked in the
        /// view therefore snaps back to the controller's state; the select command is what sends
        /// the actual request.
        /// </summary>
        public bool BtnSelectG54IsChecked
        {
            get { return _pmControls.IsActive(PMID.BtnSelectG54Id); }
            set
            {
                RaisePropertyChanged(() => BtnSelectG54IsChecked);
            }
        }

        public bool BtnSelectG55IsEnabled
        {
            get { return _pmControls.IsEnabled(PMID.BtnSelectG55Id); }
        }

        /// <summary>
        /// Uses the same snap-back setter as G54.
        /// </summary>
        public bool BtnSelectG55IsChecked
        {
            get { return _pmControls.IsActive(PMID.BtnSelectG55Id); }
            set
            {
                RaisePropertyChanged(() => BtnSelectG55IsChecked);
            }
        }

        public bool BtnSelectG56IsEnabled
        {
            get { return _pmControls.IsEnabled(PMID.BtnSelectG56Id); }
        }

        public bool BtnSelectG56IsChecked
        {
            get { return _pmControls.IsActive(PMID.BtnSelectG56Id); }
            set
            {
                RaisePropertyChanged(() => BtnSelectG56IsChecked);
            }
        }

        public bool BtnSelectG57IsEnabled
        {
            get { return _pmControls.IsEnabled(PMID.BtnSelectG57Id); }
        }

        public bool BtnSelectG57IsChecked
        {
            get { return _pmControls.IsActive(PMID.BtnSelectG57Id); }
            set
            {
                RaisePropertyChanged(() => BtnSelectG57IsChecked);
            }
        }

        public bool BtnSelectG58IsEnabled
        {
            get { return _pmControls.IsEnabled(PMID.BtnSelectG58Id); }
        }

        public bool BtnSelectG58IsChecked
        {
            get { return _pmControls.IsActive(PMID.BtnSelectG58Id); }
            set
            {
                RaisePropertyChanged(() => BtnSelectG58IsChecked);
            }
        }

        public bool BtnSelectG59IsEnabled
        {
            get { return _pmControls.IsEnabled(PMID.BtnSelectG59Id); }
        }

        /// <summary>
        /// Uses the same snap-back setter as the other select buttons.
        /// </summary>
        public bool BtnSelectG59IsChecked
        {
            get { return _pmControls.IsActive(PMID.BtnSelectG59Id); }
            set
            {
                RaisePropertyChanged(() => BtnSelectG59IsChecked);
            }
        }

        public bool BtnSetActiveMotorsAllIsEnabled
        {
            get { return _pmControls.IsEnabled(PMID.BtnSetActiveMotorsAll); }
        }

        /// <summary>
        /// Uses the same snap-back setter: the checked state comes only from the controller.
        /// </summary>
        public bool BtnSetActiveMotorsAllIsChecked
        {
            get { return _pmControls.IsActive(PMID.BtnSetActiveMotorsAll); }
            set
            {
                RaisePropertyChanged(() => BtnSetActiveMotorsAllIsChecked);
            }
        }

        /// <summary>
        /// Visible when either licence feature is active. The value is re-read only when a change
        /// notice for it is raised, as OnFeatureStateChanged does.
        /// </summary>
        public bool BtnSetActiveMotorsAllVisibility
        {
            get
            {
                return _pmControls.FeatureIsActive(LicenseCode.LicFeatureAxisMotorSwitching) ||
                       _pmControls.FeatureIsActive(LicenseCode.LicFeatureService);
            }
        }

        #endregion

        #region commands (ICommand)

        /// <summary>
        /// Bound to the per-output toggles. The parameter carries the output's descriptor and the
        /// state it should take.
        /// </summary>
        public ICommand SetOutputStateCmd
        {
            get
            {
                return _setOutputStateCmd;
            }
        }

        /// <summary>
        /// Same kind of binding for multiplexed outputs, but gated by the local mux flag instead of
        /// the controller state.
        /// </summary>
        public ICommand SetMuxOutputStateCmd
        {
            get
            {
                return _setMuxOutputStateCmd;
            }
        }

        #endregion

        #region public event handlers

        /// <summary>
        /// Created on first read, which happens in the constructor through ButtonIds. Each select
        /// command forwards to Set_G5xCoordSystem with its own coordinate system.
        /// </summary>
        public ICommand SelectG54Command
        {
            get
            {
                return _selectG54Command ?? (_selectG54Command = new RelayCommand(() =>
                {
                    Set_G5xCoordSystem(E_G5X.G54);
                }));
            }
        }

        public ICommand SelectG55Command
        {
            get
            {
                return _selectG55Command ?? (_selectG55Command = new RelayCommand(() =>
                {
                    Set_G5xCoordSystem(E_G5X.G55);
                }));
            }
        }

        public ICommand SelectG56Command
        {
            get
            {
                return _selectG56Command ?? (_selectG56Command = new RelayCommand(() =>
                {
                    Set_G5xCoordSystem(E_G5X.G56);
                }));
            }
        }

        public ICommand SelectG57Command
        {
            get
            {
                return _selectG57Command ?? (_selectG57Command = new RelayCommand(() =>
                {
                    Set_G5xCoordSystem(E_G5X.G57);
                }));
            }
        }

        public ICommand SelectG58Command
        {
            get
            {
                return _selectG58Command ?? (_selectG58Command = new RelayCommand(() =>
                {
                    Set_G5xCoordSystem(E_G5X.G58);
                }));
            }
        }

        public ICommand SelectG59Command
        {
            get
            {
                return _selectG59Command ?? (_selectG59Command = new RelayCommand(() =>
                {
                    Set_G5xCoordSystem(E_G5X.G59);
                }));
            }
        }

        /// <summary>
        /// Does nothing while the controller reports the button as disabled.
        /// </summary>
        public ICommand SetActiveMotorsAllCommand
        {
            get
            {
                return _setActiveMotorsAllCommand ?? (_setActiveMotorsAllCommand = new RelayCommand(() =>
                {
                    if (BtnSetActiveMotorsAllIsEnabled)
                    {
                        // Raised before the action so the view re-reads the checked state, which
                        // shows the controller's value until an update arrives.
                        RaisePropertyChanged(() => BtnSetActiveMotorsAllIsChecked);
                        // The same value, 1d, is sent on every press, so no on or off direction is
                        // chosen here.
                        OnControlActionDone(new ControlAction(PMID.BtnSetActiveMotorsAll, 1d));
                    }
                }));
            }
        }

        /// <summary>
        /// Running this sends a BtnOpenPinLook request. BtnSetOutputsIsChecked follows only once
        /// the controller reports the change.
        /// </summary>
        public ICommand SetOutputsButtonStateChanged
        {
            get
            {
                return _setOutputsButtonStateChanged;
            }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Makes the view re-check both licence features behind BtnSetActiveMotorsAllVisibility.
        /// </summary>
        private void OnFeatureStateChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => BtnSetActiveMotorsAllVisibility);
        }

        /// <summary>
        /// Always sends 1d; the current checked state is neither read nor changed here.
        /// </summary>
        private void SetOutputsButtonState()
        {
            OnControlActionDone(new ControlAction(PMID.BtnOpenPinLook, 1d));
        }

        /// <summary>
        /// Builds the update-routing table. The guard makes it usable only before _compositeIds is
        /// assigned, so any later read throws InvalidOperationException instead of returning a
        /// fresh copy.
        /// </summary>
        private Dictionary<CompositeID, string[]> CompositeIds
        {
            get
            {
                if (_compositeIds != null)
                    throw new InvalidOperationException(string.Format("{0} can't be changed", "CompositeIds"));

                // Most ids refresh one property, while button ids refresh both their checked and
                // enabled names. A property left out of this table never refreshes from controller
                // updates.
                return new Dictionary<CompositeID, string[]>
                        {
                            { PMID.AxisXCoordId, new[] { "AxisXWorkCoord" } },
                            { PMID.AxisYCoordId, new[] { "AxisYWorkCoord" } },
                            { PMID.AxisZCoordId, new[] { "AxisZWorkCoord" } },
                            { PMID.AxisACoordId, new[] { "AxisAWorkCoord" } },
                            { PMID.AxisBCoordId, new[] { "AxisBWorkCoord" } },
                            { PMID.AxisCCoordId, new[] { "AxisCWorkCoord" } },
                            { PMID.AxisUCoordId, new[] { "AxisUWorkCoord" } },
                            { PMID.AxisVCoordId, new[] { "AxisVWorkCoord" } },
                            { PMID.AxisWCoordId, new[] { "AxisWWorkCoord" } },
                            { PMID.AxisMCoordXId, new[] { "AxisXMachineCoord" } },
                            { PMID.AxisMCoordYId, new[] { "AxisYMachineCoord" } },
                            { PMID.AxisMCoordZId, new[] { "AxisZMachineCoord" } },
                            { PMID.AxisMCoordAId, new[] { "AxisAMachineCoord" } },
                            { PMID.AxisMCoordBId, new[] { "AxisBMachineCoord" } },
                            { PMID.AxisMCoordCId, new[] { "AxisCMachineCoord" } },
                            { PMID.AxisMCoordUId, new[] { "AxisUMachineCoord" } },
                            { PMID.AxisMCoordVId, new[] { "AxisVMachineCoord" } },
                            { PMID.AxisMCoordWId, new[] { "AxisWMachineCoord" } },
                            { PMID.AxisWorkOffsetXId, new[] { "AxisXWorkOffset" } },
                            { PMID.AxisWorkOffsetYId, new[] { "AxisYWorkOffset" } },
                            { PMID.AxisWorkOffsetZId, new[] { "AxisZWorkOffset" } },
                            { PMID.AxisWorkOffsetAId, new[] { "AxisAWorkOffset" } },
                            { PMID.AxisWorkOffsetBId, new[] { "AxisBWorkOffset" } },
                            { PMID.AxisWorkOffsetCId, new[] { "AxisCWorkOffset" } },
                            { PMID.AxisWorkOffsetUId, new[] { "AxisUWorkOffset" } },
                            { PMID.AxisWorkOffsetVId, new[] { "AxisVWorkOffset" } },
                            { PMID.AxisWorkOffsetWId, new[] { "AxisWWorkOffset" } },
                            { PMID.AxisG92OffsetXId, new[] { "AxisXg92Offset" } },
                            { PMID.AxisG92OffsetYId, new[] { "AxisYg92Offset" } },
                            { PMID.AxisG92OffsetZId, new[] { "AxisZg92Offset" } },
                            { PMID.AxisG92OffsetAId, new[] { "AxisAg92Offset" } },
                            { PMID.AxisG92OffsetBId, new[] { "AxisBg92Offset" } },
                            { PMID.AxisG92OffsetCId, new[] { "AxisCg92Offset" } },
                            { PMID.AxisG92OffsetUId, new[] { "AxisUg92Offset" } },
                            { PMID.AxisG92OffsetVId, new[] { "AxisVg92Offset" } },
                            { PMID.AxisG92OffsetWId, new[] { "AxisWg92Offset" } },
                            { PMID.AxisToolOffsetXId, new[] { "AxisXToolOffset" } },
                            { PMID.AxisToolOffsetYId, new[] { "AxisYToolOffset" } },
                            { PMID.AxisToolOffsetZId, new[] { "AxisZToolOffset" } },
                            { PMID.AxisToolOffsetAId, new[] { "AxisAToolOffset" } },
                            { PMID.AxisToolOffsetBId, new[] { "AxisBToolOffset" } },
                            { PMID.AxisToolOffsetCId, new[] { "AxisCToolOffset" } },
                            { PMID.AxisToolOffsetUId, new[] { "AxisUToolOffset" } },
                            { PMID.AxisToolOffsetVId, new[] { "AxisVToolOffset" } },
                            { PMID.AxisToolOffsetWId, new[] { "AxisWToolOffset" } },
                            { PMID.BtnMachineEnableId, new[] { "OutputControlIsEnabled" } },
                            { PMID.BtnSelectG54Id, new[] { "BtnSelectG54IsChecked", "BtnSelectG54IsEnabled" } },
                            { PMID.BtnSelectG55Id, new[] { "BtnSelectG55IsChecked", "BtnSelectG55IsEnabled" } },
                            { PMID.BtnSelectG56Id, new[] { "BtnSelectG56IsChecked", "BtnSelectG56IsEnabled" } },
                            { PMID.BtnSelectG57Id, new[] { "BtnSelectG57IsChecked", "BtnSelectG57IsEnabled" } },
                            { PMID.BtnSelectG58Id, new[] { "BtnSelectG58IsChecked", "BtnSelectG58IsEnabled" } },
                            { PMID.BtnSelectG59Id, new[] { "BtnSelectG59IsChecked", "BtnSelectG59IsEnabled" } },
                            { PMID.BtnSetActiveMotorsAll, new[] { "BtnSetActiveMotorsAllIsChecked", "BtnSetActiveMotorsAllIsEnabled" } },
                            { PMID.BtnOpenPinLook, new[] { "BtnSetOutputsIsChecked", "BtnMachineEnableIsChecked" } }
                        };
            }
        }

        /// <summary>
        /// Uses the same one-shot guard as CompositeIds. Reading the command properties here
        /// creates them as a side effect.
        /// </summary>
        private Dictionary<CompositeID, ICommand> ButtonIds
        {
            get
            {
                if (_buttonIds != null)
                    throw new InvalidOperationException(string.Format("{0} can't be changed", "ButtonIds"));

                return new Dictionary<CompositeID, ICommand>
                           {
                               { PMID.BtnSelectG54Id, SelectG54Command },
                               { PMID.BtnSelectG55Id, SelectG55Command },
                               { PMID.BtnSelectG56Id, SelectG56Command },
                               { PMID.BtnSelectG57Id, SelectG57Command },
                               { PMID.BtnSelectG58Id, SelectG58Command },
                               { PMID.BtnSelectG59Id, SelectG59Command },
                               { PMID.BtnSetActiveMotorsAll, SetActiveMotorsAllCommand }
                           };
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Skips a coordinate system whose button is disabled. Otherwise it writes 1 to that button
        /// on the local PmControls and publishes the same id and value. Example: G56 maps to
        /// BtnSelectG56Id, so both calls use that id.
        /// </summary>
        private void Set_G5xCoordSystem(E_G5X g5x)
        {
            if (!_pmControls.IsEnabled(EnumMap[g5x]))
                return;

            // The local write comes before the event, so a handler that reads this PmControls
            // value while handling the event already sees 1.
            _pmControls.SetValue(EnumMap[g5x], 1d);
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(EnumMap[g5x], 1d)));
        }

        /// <summary>
        /// Acts only while the controller reports BtnOpenPinLook active. The check is made on every
        /// call, so a toggle made before the button turns on is dropped, not queued.
        /// </summary>
        private void OnSetOutputsBtnState(OutputSignalState state)
        {
            if (!BtnSetOutputsIsChecked) return;
            // The log line puts the negation of state.IsActive next to the device name.
            Logger.LogInfo(string.Format("Device:{0} {1}", state.Descriptor.Name, (!state.IsActive)));
            // The requested state chooses between the activate and deactivate ids. The value sent
            // is the descriptor's peripheral Id, not a signal level, so IsActive true publishes
            // ActivateOutputId carrying that Id.
            if (state.IsActive)
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.ActivateOutputId, state.Descriptor.PeriphInfo.Id)));
            else
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.DeactivateOutputId, state.Descriptor.PeriphInfo.Id)));
        }

        /// <summary>
        /// Works like OnSetOutputsBtnState but is gated by the local mux flag rather than the
        /// controller. It acts only while the view keeps the mux toggle on and
        /// OutputControlIsEnabled has not cleared it.
        /// </summary>
        private void OnSetMuxOutputsBtnState(OutputSignalState state)
        {
            if (!_btnSetMuxOutputsIsChecked) return;
            Logger.LogInfo(string.Format("Device:{0} {1}", state.Descriptor.Name, (!state.IsActive)));
            if (state.IsActive)
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.ActivateOutputId, state.Descriptor.PeriphInfo.Id)));
            else
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.DeactivateOutputId, state.Descriptor.PeriphInfo.Id)));
        }
        #endregion
    }
}
