/*
 * Shows the probing measurements and settings of a PmControls controller to a view, and turns user
 * edits and commands into ControlAction events instead of writing to the controller. Every
 * device-backed getter reads the controller on each access, so the view sees a new value only when
 * PropertyChanged is raised for that property. That happens on two paths. Setters and commands
 * raise it right after publishing an action. EventHandlerRefreshControls raises it when the
 * subscriber handler receives a batch of updated ids and maps them through _proberties to property
 * names. Two pieces of state are held locally: the rotate-CS flag and the selected probing
 * control, which picks the run button StartMacroCommand sends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Ui.Core;
using Ui.Enumerations;
using Common.EventArgs;
using Shared.Core;
using Shared.Models;
using Ui;
using Ui.Abstract;

namespace Ui.ViewModels
{
    public class ProbingViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region FIELDS

        /// <summary>
        /// Source of every device-backed value; this class only reads from it, and requested
        /// changes leave through ControlActionDone.
        /// </summary>
        private readonly PmControls _pmController;

        /// <summary>
        /// Maps a control id to the names of the properties whose getters depend on it, so one
        /// update can refresh several bindings; StepOnYForRotationCS lists two.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _proberties;

        private readonly ICommand _stopMacroCommand;

        private readonly ICommand _startMacroCommand;

        private readonly ICommand _dropRotateCsWorkpieceCommand;

        /// <summary>
        /// Kept in a field so ControlsUpdatedEventHandler returns the same delegate on every read.
        /// </summary>
        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> _controlsUpdatedEventHandler;

        #endregion FIELDS

        #region CONSTRUCTOR

        /// <summary>
        /// Reads the probing results from the given controls; each control id refreshes the
        /// properties that read it.
        /// </summary>
        public ProbingViewModel(PmControls pmController)
        {
            _pmController = pmController;
            // A new device-backed property needs an entry here, or controller updates for its id
            // never reach the view.
            _proberties = new Dictionary<CompositeID, string[]>
            {
                { PMID.DiamRoundHole, new[] { nameof(DiamRoundHole) } },
                { PMID.LengthSquareHole, new[] { nameof(LengthSquareHole) } },
                { PMID.WidthSquareHole, new[] { nameof(WidthSquareHole) } },
                { PMID.CenterXRoundHole, new[] { nameof(CenterXRoundHole) } },
                { PMID.CenterYRoundHole, new[] { nameof(CenterYRoundHole) } },
                { PMID.CenterXSquareHole, new[] { nameof(CenterXSquareHole) } },
                { PMID.CenterYSquareHole, new[] { nameof(CenterYSquareHole) } },
                { PMID.CenterXRoundStock, new[] { nameof(CenterXRoundStock) } },
                { PMID.CenterYRoundStock, new[] { nameof(CenterYRoundStock) } },
                { PMID.CenterXSquareStock, new[] { nameof(CenterXSquareStock) } },
                { PMID.CenterYSquareStock, new[] { nameof(CenterYSquareStock) } },
                { PMID.FactLengthSquareStock, new[] { nameof(FactLengthSquareStock) } },
                { PMID.FactWidthSquareStock, new[] { nameof(FactWidthSquareStock) } },
                { PMID.FactDiamRoundStock, new[] { nameof(FactDiamRoundStock) } },
                { PMID.LedProbingMacroRoundHole, new[] { nameof(IsProbingRHActive) } },
                { PMID.LedProbingMacroSquareHole, new[] { nameof(IsProbingSHActive) } },
                { PMID.LedProbingMacroRoudStock, new[] { nameof(IsProbingRSActive) } },
                { PMID.LedProbingMacroSquareStock, new[] { nameof(IsProbingSSActive) } },
                { PMID.OrientalDiamRoundStock, new[] { nameof(OrientalDiamRoundStockProperty) } },
                { PMID.AllowableHeightForSquareStock, new[] { nameof(AllowHeightStockProperty) } },
                { PMID.StepOnYForRotationCS, new[] { nameof(StepOnY), nameof(UseRotateCsWorkpiece) } },
                { PMID.AllowableHeightForRoundStock, new[] { nameof(AllowableHeightForRoundStockValue) } },
                { PMID.SearchingZoneForSquareStock, new[] { nameof(SearchingZoneForSquareStockValue) } }
            };
            _stopMacroCommand = new GalaSoft.MvvmLight.Command.RelayCommand(StopMacroExecute);
            // The lambda reads VisibilityProbingControlProperty when the command runs, not when it
            // is built, so the run button sent follows the control selected at that moment.
            _startMacroCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => VisibilityProbingControlPropertyOnPropertyChanged(VisibilityProbingControlProperty));
            _dropRotateCsWorkpieceCommand = new GalaSoft.MvvmLight.Command.RelayCommand(PmControlsOnDropRotateCsEvent);
            _controlsUpdatedEventHandler = EventHandlerRefreshControls;
        }

        #endregion CONSTRUCTOR

        #region EVENTS

        /// <summary>
        /// Carries each requested change as an id and a value; the view model itself never applies
        /// it to _pmController.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Делает вызов ивента
        /// </summary>
        /// <param name="action"></param>
        protected virtual void OnControlActionDone(ControlAction action)
        {
            // With no subscriber the action is dropped, and callers still go on to raise
            // PropertyChanged.
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(action));
        }

        #region Implementing IControlsUpdateEventSubscriber

        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        {
            get { return _controlsUpdatedEventHandler; }
        }

        private void EventHandlerRefreshControls(object sender, EventArgs<HashSet<CompositeID>> data)
        {
            // For the set {DiamRoundHole, StepOnYForRotationCS, an unmapped id} this raises
            // DiamRoundHole, StepOnY and UseRotateCsWorkpiece, and does nothing for the third id.
            foreach (var pmId in data.Data)
            {
                ReflectPropertyEventHandler(pmId);
            }
        }

        private void ReflectPropertyEventHandler(CompositeID id)
        {
            // Ids with no property here, such as the run buttons and the stop button, are skipped.
            if (!_proberties.ContainsKey(id))
                return;

            // Raising UseRotateCsWorkpiece only makes the view re-read the local _useRotateCs; no
            // device value is copied into it.
            for (var i = 0; i < _proberties[id].Length; i++)
            {
                RaisePropertyChanged(_proberties[id][i]);
            }
        }

        #endregion

        #endregion EVENTS

        #region PROPERTY INSIDE VIEW

        /// <summary>
        /// Local only and never read from the controller; starts false. Clearing it also requests a
        /// zero StepOnYForRotationCS.
        /// </summary>
        private bool _useRotateCs;

        /// <summary>
        /// Какой элемент контрола в данный момент отображаетя
        /// </summary>
        private VisibilityProbingControl _visibilityProbingControl;

        #endregion PROPERTY INSIDE VIEW

        #region PROPERTIES REFLECTED ON DEVICE

        /// <summary>
        /// Диаметр круглого отверстия
        /// </summary>
        public double DiamRoundHole
        {
            // Each access queries the controller with no caching, so the view refreshes this only
            // when PropertyChanged names it, which comes through the id map.
            get { return _pmController.GetValue(PMID.DiamRoundHole); }            
        }

        /// <summary>
        /// Длина квадратного отверстия
        /// </summary>
        public double LengthSquareHole
        {
            get { return _pmController.GetValue(PMID.LengthSquareHole); }           
        }

        /// <summary>
        /// Ширина квадратного отверстия
        /// </summary>
        public double WidthSquareHole
        {
            get { return _pmController.GetValue(PMID.WidthSquareHole); }           
        }

        /// <summary>
        /// Координата X центра круглого отверстия
        /// </summary>
        public double CenterXRoundHole
        {
            get { return _pmController.GetValue(PMID.CenterXRoundHole); }           
        }

        /// <summary>
        /// Координата Y центра круглого отверстия
        /// </summary>
        public double CenterYRoundHole
        {
            get { return _pmController.GetValue(PMID.CenterYRoundHole); }            
        }

        /// <summary>
        /// Координата X центра квадратного отверстия
        /// </summary>
        public double CenterXSquareHole
        {
            get { return _pmController.GetValue(PMID.CenterXSquareHole); }           
        }

        /// <summary>
        /// Координата Y центра квадратного отверстия
        /// </summary>
        public double CenterYSquareHole
        {
            get { return _pmController.GetValue(PMID.CenterYSquareHole); }
        }

        /// <summary>
        /// Координата X центра круглой заготовки
        /// </summary>
        public double CenterXRoundStock
        {
            get { return _pmController.GetValue(PMID.CenterXRoundStock); }            
        }

        /// <summary>
        /// Координата Y центра круглой заготовки
        /// </summary>
        public double CenterYRoundStock
        {
            get { return _pmController.GetValue(PMID.CenterYRoundStock); }            
        }

        /// <summary>
        /// Координата X центра квадратной заготовки
        /// </summary>
        public double CenterXSquareStock
        {
            get { return _pmController.GetValue(PMID.CenterXSquareStock); }
        }

        /// <summary>
        /// Координата Y центра квадратной заготовки
        /// </summary>
        public double CenterYSquareStock
        {
            get { return _pmController.GetValue(PMID.CenterYSquareStock); }
        }

        /// <summary>
        /// Фактическая длина квадратной заготовки
        /// </summary>
        public double FactLengthSquareStock
        {
            get { return _pmController.GetValue(PMID.FactLengthSquareStock); }            
        }

        /// <summary>
        /// Фактическая ширина квадратной заготовки
        /// </summary>
        public double FactWidthSquareStock
        {
            get { return _pmController.GetValue(PMID.FactWidthSquareStock); }            
        }

        /// <summary>
        /// Фактический диаметр круглой заготовки
        /// </summary>
        public double FactDiamRoundStock
        {
            get { return _pmController.GetValue(PMID.FactDiamRoundStock); }
        }

        /// <summary>
        /// Выполняется ли макропроцедура "Щуп на круглом отверстие"
        /// </summary>
        public bool IsProbingRHActive
        {
            // Reads the macro's LED id; these four flags change only through controller updates,
            // never from this class.
            get { return _pmController.IsActive(PMID.LedProbingMacroRoundHole); }
        }

        /// <summary>
        /// Выполняется ли макропроцедура "Щуп на квадратном отверстие"
        /// </summary>
        public bool IsProbingSHActive
        {
            get { return _pmController.IsActive(PMID.LedProbingMacroSquareHole); }
        }

        /// <summary>
        /// Выполняется ли макропроцедура "Щуп на круглой заготовке"
        /// </summary>
        public bool IsProbingRSActive
        {
            get { return _pmController.IsActive(PMID.LedProbingMacroRoudStock); }
        }

        /// <summary>
        /// Выполняется ли макропроцедура "Щуп на квадратной заготовке"
        /// </summary>
        public bool IsProbingSSActive
        {
            get { return _pmController.IsActive(PMID.LedProbingMacroSquareStock); }
        }

        /// <summary>
        /// Свойство, индицирующее выборанный диаметр круглой заготовки сбоку
        /// </summary>
        public double OrientalDiamRoundStockProperty
        {
            get
            {
                return _pmController.GetValue(PMID.OrientalDiamRoundStock);
            }
            set
            {
                // Skips both the event and the refresh when the new value is approximately equal
                // to what the controller holds, so re-entering the same number sends nothing.
                // Going from 10 to 12 publishes ControlAction(OrientalDiamRoundStock, 12), then
                // the view re-reads the getter.
                if (_pmController.GetValue(PMID.OrientalDiamRoundStock).IsApproximatelyEqual(value)) return;

                OnControlActionDone(new ControlAction(PMID.OrientalDiamRoundStock, value));
                // The getter reads the controller, not value, so the view shows whatever the
                // controller holds right now; a later update for the id refreshes it again.
                RaisePropertyChanged(nameof(OrientalDiamRoundStockProperty));
            }
        }

        /// <summary>
        /// Свойство, индицирующее высоту снятия заготовки сбоку
        /// </summary>
        public double AllowHeightStockProperty
        {
            get { return _pmController.GetValue(PMID.AllowableHeightForSquareStock); }
            set
            {
                // Same compare, publish and refresh order as the diameter setter, for
                // AllowableHeightForSquareStock.
                if (_pmController.GetValue(PMID.AllowableHeightForSquareStock).IsApproximatelyEqual(value)) return;

                OnControlActionDone(new ControlAction(PMID.AllowableHeightForSquareStock, value));
                RaisePropertyChanged(nameof(AllowHeightStockProperty));
            }
        }

        /// <summary>
        /// Свойство, индицирующее переход по Y при повороте для щупа заготовки сбоку
        /// </summary>
        public double StepOnY
        {
            get { return _pmController.GetValue(PMID.StepOnYForRotationCS); }
            set
            {
                // A nonzero step here does not set UseRotateCsWorkpiece; the two are linked only
                // when the flag is cleared, which sends 0.
                if (_pmController.GetValue(PMID.StepOnYForRotationCS).IsApproximatelyEqual(value)) return;

                OnControlActionDone(new ControlAction(PMID.StepOnYForRotationCS, value));
                RaisePropertyChanged(nameof(StepOnY));
            }
        }

        /// <summary>
        /// Высота снятия заготовки (для круглой заготовки)
        /// </summary>
        public double AllowableHeightForRoundStockValue
        {
            get { return _pmController.GetValue(PMID.AllowableHeightForRoundStock); }

            set
            {
                // Same compare, publish and refresh order, for AllowableHeightForRoundStock.
                if (_pmController.GetValue(PMID.AllowableHeightForRoundStock).IsApproximatelyEqual(value)) return;

                OnControlActionDone(new ControlAction(PMID.AllowableHeightForRoundStock, value));
                RaisePropertyChanged(nameof(AllowableHeightForRoundStockValue));
            }
        }

        /// <summary>
        /// Зона поиска (для квадартной заготовки)
        /// </summary>
        public double SearchingZoneForSquareStockValue
        {
            get { return _pmController.GetValue(PMID.SearchingZoneForSquareStock); }
            set
            {
                // Same compare, publish and refresh order, for SearchingZoneForSquareStock.
                if (_pmController.GetValue(PMID.SearchingZoneForSquareStock).IsApproximatelyEqual(value)) return;

                OnControlActionDone(new ControlAction(PMID.SearchingZoneForSquareStock, value));
                RaisePropertyChanged(nameof(SearchingZoneForSquareStockValue));
            }
        }

        #endregion

        #region PROPERTIES TO BIND TO VIEW

        public bool UseRotateCsWorkpiece
        {
            get { return _useRotateCs; }
            set
            {
                // There is no equality check, so assigning false again publishes another zero
                // step.
                _useRotateCs = value;

                // Only turning the flag off touches the device, by requesting StepOnYForRotationCS
                // = 0. Turning it on sends nothing, so StepOnY keeps its previous value until the
                // user edits it.
                if (!_useRotateCs)
                {
                    OnControlActionDone(new ControlAction(PMID.StepOnYForRotationCS, 0));
                }

                // StepOnY is refreshed so the field shows the controller's step after a zero
                // request.
                RaisePropertyChanged(nameof(StepOnY));
                RaisePropertyChanged(nameof(UseRotateCsWorkpiece));
            }
        }

        public VisibilityProbingControl VisibilityProbingControlProperty
        {
            get { return _visibilityProbingControl; }
            set
            {
                // Changing the selection sends nothing to the device; it only decides which run
                // button StartMacroCommand presses later.
                _visibilityProbingControl = value;
                RaisePropertyChanged(nameof(VisibilityProbingControlProperty));
            }
        }

        #endregion

        #region COMMANDS TO BIND FROM VIEW

        public ICommand StopMacroCommand
        {
            get { return _stopMacroCommand; }
        }

        public ICommand StartMacroCommand
        {
            get { return _startMacroCommand; }
        }

        public ICommand DropRotateCommand
        {
            get { return _dropRotateCsWorkpieceCommand; }
        }

        #endregion

        #region METHODS

        private void VisibilityProbingControlPropertyOnPropertyChanged(VisibilityProbingControl val)
        {
            // Logs the selection before any action is published, including selections that start
            // nothing.
            Logger.LogInfo(string.Format("VisibilityProbingControlProperty{0}", val.ToString() ?? "NULL"));

            // Each probing control maps to its own run button id, sent with value 1 as a press;
            // for SquareWorkpiece that is BtnRectangleWorkpieceProbingRun.
            switch (val)
            {
                case VisibilityProbingControl.RoundHole:
                    OnControlActionDone(new ControlAction(PMID.BtnRoundHoleProbingRun, 1));
                    break;
                case VisibilityProbingControl.SquareHole:
                    OnControlActionDone(new ControlAction(PMID.BtnRectangleHoleProbingRun, 1));
                    break;
                case VisibilityProbingControl.RoundWorkpiece:
                    OnControlActionDone(new ControlAction(PMID.BtnRoundWorkpieceProbingRun, 1));
                    break;
                case VisibilityProbingControl.SquareWorkpiece:
                    OnControlActionDone(new ControlAction(PMID.BtnRectangleWorkpieceProbingRun, 1));
                    break;
                // Any other VisibilityProbingControl value starts nothing and publishes no action.
                default:
                    break;
            }
        }

        private void PmControlsOnDropRotateCsEvent()
        {
            // Goes through the setter, so this also publishes StepOnYForRotationCS = 0 and
            // refreshes StepOnY.
            UseRotateCsWorkpiece = false;
            RaisePropertyChanged(nameof(UseRotateCsWorkpiece));
        }

        private void StopMacroExecute()
        {
            // Stop is a single press of the machine stop id, whichever probing macro is running.
            OnControlActionDone(new ControlAction(PMID.BtnMachineStopId, 1));
        }

        #endregion METHODS
    }
}
