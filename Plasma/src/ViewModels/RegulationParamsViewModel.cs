using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Plasma.Enumerations;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;

namespace Plasma.ViewModels {
    /// <summary>
    /// ViewModel для окна "Параметры регулировки"
    /// </summary>
    public class RegulationParamsViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber {
        /// <summary>
        /// Reads every value and button state live from the controller's control table, so this
        /// view model caches nothing. All getters show what the controller holds now, not what the
        /// operator last typed.
        /// </summary>
        private readonly PmControls mControls;

        /// <summary>
        /// Имена свойств, которые нужно обновить при изменении соответствующего элемента управления
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _ctrlPropertiesDictionary;

        #region Commands

        private ICommand _parameterPlusCommand;
        /// <summary>
        /// Created on first access and reused, so bindings always see the same command instance.
        /// </summary>
        public ICommand ParameterPlusCommand => _parameterPlusCommand
           ?? (_parameterPlusCommand = new RelayCommand<CuttingParameterType>(ParameterPlusCommandHandler));

        private ICommand _parameterMinusCommand;
        /// <summary>
        /// Created lazily, like the plus command.
        /// </summary>
        public ICommand ParameterMinusCommand => _parameterMinusCommand
                ?? (_parameterMinusCommand = new RelayCommand<CuttingParameterType>(ParameterMinusCommandHandler));

        #endregion Commands

        /// <summary>
        /// Делегат для оповещения вышестоящей компоненты о событии
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Обработчик события нажатия на кнопку управления
        /// </summary>
        /// <param name="action">Действие оператора</param>
        protected virtual void OnControlActionDone(ControlAction action) {
            // The action is delivered synchronously to all subscribers. With no subscriber, the
            // operator's change goes nowhere.
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(action));
        }

        #region ControlsUpdatedEventSubscriber

        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => _controlsUpdatedEventHandler;

        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> _controlsUpdatedEventHandler;

        /// <summary>
        /// Only ids listed in the map raise notifications. Ids in the update set that are not in
        /// the map are ignored. An empty set raises nothing.
        /// </summary>
        private void ControlsUpdatedEventHandlerMethod(object sender, EventArgs<HashSet<CompositeID>> e) {
            foreach (CompositeID compositeId in _ctrlPropertiesDictionary.Keys) {
                // One id may refresh several properties. The pipe diameter id, for example,
                // refreshes both the value and the zero flag.
                if (e.Data.Contains(compositeId)) {
                    for (int i = 0; i < _ctrlPropertiesDictionary[compositeId].Length; i++) {
                        RaisePropertyChanged(_ctrlPropertiesDictionary[compositeId][i]);
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether the increment block is shown
        /// </summary>
        public bool ShowIncrementBlock { get; } = true;

        #endregion ControlsUpdatedEventSubscriber

        /// <summary>
        /// конструктор
        /// </summary>
        public RegulationParamsViewModel() {
            // The control table must be registered in the default container before this view model
            // is built. Otherwise construction fails here and the panel cannot open.
            mControls = SimpleIoc.Default.GetInstance<PmControls>();
            // Maps each controller id to the bound properties that must be refreshed when that id
            // changes. Any new bound property that reads a controller id needs an entry here, or
            // the screen will not follow controller updates for it.
            _ctrlPropertiesDictionary = new Dictionary<CompositeID, string[]> {
                { PMID.PlasmaVoltageDesired, new[] { nameof(VoltageDesired) } },
                { PMID.PlasmaVoltageDesiredIncVal, new[] { nameof(VoltageDesiredIncValue) } },
                { PMID.PlasmaVoltageExcess, new[] { nameof(VoltageExcess) } },
                { PMID.PlasmaVoltageExcessIncVal, new[] { nameof(VoltageExcessIncValue) } },
                { PMID.PlasmaVoltageDivider, new[] { nameof(VoltageDivider) } },
                { PMID.PlasmaVoltageDividerIncVal, new[] { nameof(VoltageDividerIncValue) } },
                { PMID.PlasmaRegulationDelay, new[] { nameof(RegulationDelay) } },
                { PMID.PlasmaRegulationDelayIncVal, new[] { nameof(RegulationDelayIncValue) } },
                { PMID.PlasmaSmartBurnHeight, new[] { nameof(SmartBurnHeight) } },
                { PMID.PlasmaSmartBurnHeightIncVal, new[] { nameof(SmartBurnHeightIncValue) } },
                { PMID.PlasmaRegulationSpeed, new[] { nameof(RegulationSpeed) } },
                { PMID.PlasmaRegulationSpeedIncVal, new[] { nameof(RegulationSpeedIncValue) } },
                { PMID.PlasmaRegulationSpeedMin, new[] { nameof(RegulationSpeedMin) } },
                { PMID.PlasmaRegulationSpeedMinIncVal, new[] { nameof(RegulationSpeedMinIncValue) } },
                { PMID.PipeDiameterId, new[] { nameof(TubeDiameter), nameof(IsTubeDiameterZero) } },
                { PMID.PipeDiameterIncValId, new[] { nameof(TubeDiameterIncValue) } },
                { PMID.PipeMaxValueId, new[] { nameof(PipeMaxValue) } },
                { PMID.PlasmaArcSlowdownRadius, new[] { nameof(ArcSlowdownRadius) } },
                { PMID.PlasmaArcSlowdownRadiusIncVal, new[] { nameof(ArcSlowdownRadiusIncValue) } },
                { PMID.PlasmaArcSlowdownPercent, new[] { nameof(ArcSlowdownPercent) } },
                { PMID.PlasmaArcSlowdownPercentIncVal, new[] { nameof(ArcSlowdownPercentIncValue) } },
                { PMID.PlasmaBtnVoltageDesiredMinus, new[] { nameof(BtnVoltageDesiredMinusState), nameof(BtnVoltageDesiredMinusEnabled) } },
                { PMID.PlasmaBtnVoltageDesiredPlus, new[] { nameof(BtnVoltageDesiredPlusState), nameof(BtnVoltageDesiredPlusEnabled) } },
                { PMID.PlasmaBtnVoltageExcessMinus, new[] { nameof(BtnVoltageExcessMinusState), nameof(BtnVoltageExcessMinusEnabled) } },
                { PMID.PlasmaBtnVoltageExcessPlus, new[] { nameof(BtnVoltageExcessPlusState), nameof(BtnVoltageExcessPlusEnabled) } },
                { PMID.PlasmaBtnVoltageDividerMinus, new[] { nameof(BtnVoltageDividerMinusState), nameof(BtnVoltageDividerMinusEnabled) } },
                { PMID.PlasmaBtnVoltageDividerPlus, new[] { nameof(BtnVoltageDividerPlusState), nameof(BtnVoltageDividerPlusEnabled) } },
                { PMID.PlasmaBtnRegulationDelayMinus, new[] { nameof(BtnRegulationDelayMinusState), nameof(BtnRegulationDelayMinusEnabled) } },
                { PMID.PlasmaBtnRegulationDelayPlus, new[] { nameof(BtnRegulationDelayPlusState), nameof(BtnRegulationDelayPlusEnabled) } },
                { PMID.PlasmaBtnSmartBurnHeightMinus, new[] { nameof(BtnSmartBurnHeightMinusState), nameof(BtnSmartBurnHeightMinusEnabled) } },
                { PMID.PlasmaBtnSmartBurnHeightPlus, new[] { nameof(BtnSmartBurnHeightPlusState), nameof(BtnSmartBurnHeightPlusEnabled) } },
                { PMID.PlasmaBtnRegulationSpeedMinus, new[] { nameof(BtnRegulationSpeedMinusState), nameof(BtnRegulationSpeedMinusEnabled) } },
                { PMID.PlasmaBtnRegulationSpeedPlus, new[] { nameof(BtnRegulationSpeedPlusState), nameof(BtnRegulationSpeedPlusEnabled) } },
                { PMID.PlasmaBtnRegulationSpeedMinMinus, new[] { nameof(BtnRegulationSpeedMinMinusState), nameof(BtnRegulationSpeedMinMinusEnabled) } },
                { PMID.PlasmaBtnRegulationSpeedMinPlus, new[] { nameof(BtnRegulationSpeedMinPlusState), nameof(BtnRegulationSpeedMinPlusEnabled) } },
                { PMID.BtnPipeDiameterMinusId, new[] { nameof(BtnTubeDiameterMinusEnabled), nameof(BtnTubeDiameterMinusState) } },
                { PMID.BtnPipeDiameterPlusId, new[] { nameof(BtnTubeDiameterPlusEnabled), nameof(BtnTubeDiameterPlusState) } },
                { PMID.PlasmaBtnArcSlowdownRadiusMinus, new[] { nameof(BtnArcSlowdownRadiusMinusEnabled), nameof(BtnArcSlowdownRadiusMinusState) } },
                { PMID.PlasmaBtnArcSlowdownRadiusPlus, new[] { nameof(BtnArcSlowdownRadiusPlusEnabled), nameof(BtnArcSlowdownRadiusPlusState) } },
                { PMID.PlasmaBtnArcSlowdownPercentMinus, new[] { nameof(BtnArcSlowdownPercentMinusEnabled), nameof(BtnArcSlowdownPercentMinusState) } },
                { PMID.PlasmaBtnArcSlowdownPercentPlus, new[] { nameof(BtnArcSlowdownPercentPlusEnabled), nameof(BtnArcSlowdownPercentPlusState) } }
            };
            // Built once and kept in a field, so the publisher subscribes and unsubscribes with
            // the same delegate instance.
            _controlsUpdatedEventHandler = ControlsUpdatedEventHandlerMethod;
        }

        /// <summary>
        /// Turns a plus button's parameter into the matching button press sent to the controller. A
        /// new parameter type needs a case here and in the minus handler.
        /// </summary>
        private void ParameterPlusCommandHandler(CuttingParameterType cuttingParameterType) {
            switch (cuttingParameterType) {
                case CuttingParameterType.RegulationSpeed: {
                    RegulationSpeedBtnPlusCommandFunc();
                    break;
                }
                case CuttingParameterType.VoltageDivider: {
                    VoltageDividerBtnPlusCommandFunc();
                    break;
                }
                case CuttingParameterType.ArcSlowdownRadius: {
                    ArcSlowdownRadiusBtnPlusCommandFunc();
                    break;
                }
                case CuttingParameterType.ArcSlowdownPercent: {
                    ArcSlowdownPercentBtnPlusCommandFunc();
                    break;
                }
                case CuttingParameterType.VoltageExcess: {
                    VoltageExcessBtnPlusCommandFunc();
                    break;
                }
                case CuttingParameterType.SmartBurnHeight: {
                    SmartBurnHeightBtnPlusCommandFunc();
                    break;
                }
                case CuttingParameterType.RegulationDelay: {
                    RegulationDelayBtnPlusCommandFunc();
                    break;
                }
                case CuttingParameterType.TubeDiameter: {
                    TubeDiameterBtnPlusCommandFunc();
                    break;
                }
                case CuttingParameterType.RegulationSpeedMin: {
                    RegulationSpeedMinBtnPlusCommandFunc();
                    break;
                }
                case CuttingParameterType.VoltageDesired: {
                    VoltageDesiredBtnPlusCommandFunc();
                    break;
                }
                default: {
                    // Any parameter without a case throws, so an unsupported binding fails at once
                    // instead of doing nothing.
                    throw new ArgumentOutOfRangeException(nameof(cuttingParameterType), cuttingParameterType, null);
                }
            }
        }

        /// <summary>
        /// Mirrors the plus handler for the minus buttons. The cases are in a different order, but
        /// the mapping is one to one.
        /// </summary>
        private void ParameterMinusCommandHandler(CuttingParameterType cuttingParameterType) {
            switch (cuttingParameterType) {
                case CuttingParameterType.TubeDiameter: {
                    TubeDiameterBtnMinusCommandFunc();
                    break;
                }
                case CuttingParameterType.RegulationSpeed: {
                    RegulationSpeedBtnMinusCommandFunc();
                    break;
                }
                case CuttingParameterType.VoltageDivider: {
                    VoltageDividerBtnMinusCommandFunc();
                    break;
                }
                case CuttingParameterType.RegulationSpeedMin: {
                    RegulationSpeedMinBtnMinusCommandFunc();
                    break;
                }
                case CuttingParameterType.RegulationDelay: {
                    RegulationDelayBtnMinusCommandFunc();
                    break;
                }
                case CuttingParameterType.ArcSlowdownRadius: {
                    ArcSlowdownRadiusBtnMinusCommandFunc();
                    break;
                }
                case CuttingParameterType.VoltageExcess: {
                    VoltageExcessBtnMinusCommandFunc();
                    break;
                }
                case CuttingParameterType.VoltageDesired: {
                    VoltageDesiredBtnMinusCommandFunc();
                    break;
                }
                case CuttingParameterType.SmartBurnHeight: {
                    SmartBurnHeightBtnMinusCommandFunc();
                    break;
                }
                case CuttingParameterType.ArcSlowdownPercent: {
                    ArcSlowdownPercentBtnMinusCommandFunc();
                    break;
                }
                default:
                    // Throws for parameters without a case, just as the plus handler does.
                    throw new ArgumentOutOfRangeException(nameof(cuttingParameterType), cuttingParameterType, null);
            }
        }

        /// <summary>
        /// Each button handler follows the same pattern. It checks the controller's enabled flag,
        /// sends a press with value 1, then asks the view to re-read the pressed state. The
        /// controller applies the step, and the new value arrives later through the update event.
        /// </summary>
        private void VoltageDesiredBtnMinusCommandFunc() {
            // A disabled button sends nothing, even if the view still let the command run.
            if (!BtnVoltageDesiredMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnVoltageDesiredMinus, 1));
            // Refreshes the pressed look right after sending. The state shown is whatever the
            // controller reports at that moment.
            RaisePropertyChanged(nameof(BtnVoltageDesiredMinusState));
        }

        /// <summary>
        /// Same pattern as the minus handler, for the desired voltage plus button.
        /// </summary>
        private void VoltageDesiredBtnPlusCommandFunc() {
            if (!BtnVoltageDesiredPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnVoltageDesiredPlus, 1));
            RaisePropertyChanged(nameof(BtnVoltageDesiredPlusState));
        }

        /// <summary>
        /// Same pattern, for the excess voltage minus button.
        /// </summary>
        private  void VoltageExcessBtnMinusCommandFunc() {
            if (!BtnVoltageExcessMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnVoltageExcessMinus, 1));
            RaisePropertyChanged(nameof(BtnVoltageExcessMinusState));
        }

        /// <summary>
        /// Same pattern, for the excess voltage plus button.
        /// </summary>
        private void VoltageExcessBtnPlusCommandFunc() {
            if (!BtnVoltageExcessPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnVoltageExcessPlus, 1));
            RaisePropertyChanged(nameof(BtnVoltageExcessPlusState));
        }

        /// <summary>
        /// Same pattern, for the voltage divider minus button.
        /// </summary>
        private void VoltageDividerBtnMinusCommandFunc() {
            if (!BtnVoltageDividerMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnVoltageDividerMinus, 1));
            RaisePropertyChanged(nameof(BtnVoltageDividerMinusState));
        }

        /// <summary>
        /// Same pattern, for the voltage divider plus button.
        /// </summary>
        private void VoltageDividerBtnPlusCommandFunc() {
            if (!BtnVoltageDividerPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnVoltageDividerPlus, 1));
            RaisePropertyChanged(nameof(BtnVoltageDividerPlusState));
        }

        /// <summary>
        /// Same pattern, for the regulation delay minus button.
        /// </summary>
        private void RegulationDelayBtnMinusCommandFunc() {
            if (!BtnRegulationDelayMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnRegulationDelayMinus, 1));
            RaisePropertyChanged(nameof(BtnRegulationDelayMinusState));
        }

        /// <summary>
        /// Same pattern, for the regulation delay plus button.
        /// </summary>
        private void RegulationDelayBtnPlusCommandFunc() {
            if (!BtnRegulationDelayPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnRegulationDelayPlus, 1));
            RaisePropertyChanged(nameof(BtnRegulationDelayPlusState));
        }

        /// <summary>
        /// Same pattern, for the smart burn height minus button.
        /// </summary>
        private void SmartBurnHeightBtnMinusCommandFunc() {
            if (!BtnSmartBurnHeightMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnSmartBurnHeightMinus, 1));
            RaisePropertyChanged(nameof(BtnSmartBurnHeightMinusState));
        }

        /// <summary>
        /// Same pattern, for the smart burn height plus button.
        /// </summary>
        private void SmartBurnHeightBtnPlusCommandFunc() {
            if (!BtnSmartBurnHeightPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnSmartBurnHeightPlus, 1));
            RaisePropertyChanged(nameof(BtnSmartBurnHeightPlusState));
        }

        /// <summary>
        /// Same pattern, for the regulation speed minus button.
        /// </summary>
        private void RegulationSpeedBtnMinusCommandFunc() {
            if (!BtnRegulationSpeedMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnRegulationSpeedMinus, 1));
            RaisePropertyChanged(nameof(BtnRegulationSpeedMinusState));
        }

        /// <summary>
        /// Same pattern, for the regulation speed plus button.
        /// </summary>
        private void RegulationSpeedBtnPlusCommandFunc() {
            if (!BtnRegulationSpeedPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnRegulationSpeedPlus, 1));
            RaisePropertyChanged(nameof(BtnRegulationSpeedPlusState));
        }

        /// <summary>
        /// Same pattern, for the minimum regulation speed minus button.
        /// </summary>
        private void RegulationSpeedMinBtnMinusCommandFunc() {
            if (!BtnRegulationSpeedMinMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnRegulationSpeedMinMinus, 1));
            RaisePropertyChanged(nameof(BtnRegulationSpeedMinMinusState));
        }

        /// <summary>
        /// Same pattern, for the minimum regulation speed plus button.
        /// </summary>
        private void RegulationSpeedMinBtnPlusCommandFunc() {
            if (!BtnRegulationSpeedMinPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnRegulationSpeedMinPlus, 1));
            RaisePropertyChanged(nameof(BtnRegulationSpeedMinPlusState));
        }

        /// <summary>
        /// The pipe diameter buttons use their own ids, but the same enable, send and refresh
        /// steps.
        /// </summary>
        private void TubeDiameterBtnMinusCommandFunc() {
            if (!BtnTubeDiameterMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.BtnPipeDiameterMinusId, 1));
            RaisePropertyChanged(nameof(BtnTubeDiameterMinusState));
        }

        /// <summary>
        /// Same pattern, for the pipe diameter plus button.
        /// </summary>
        private void TubeDiameterBtnPlusCommandFunc() {
            if (!BtnTubeDiameterPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.BtnPipeDiameterPlusId, 1));
            RaisePropertyChanged(nameof(BtnTubeDiameterPlusState));
        }

        /// <summary>
        /// Same pattern, for the slowdown radius minus button.
        /// </summary>
        private void ArcSlowdownRadiusBtnMinusCommandFunc() {
            if (!BtnArcSlowdownRadiusMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnArcSlowdownRadiusMinus, 1));
            RaisePropertyChanged(nameof(BtnArcSlowdownRadiusMinusState));
        }

        /// <summary>
        /// Same pattern, for the slowdown radius plus button.
        /// </summary>
        private void ArcSlowdownRadiusBtnPlusCommandFunc() {
            if (!BtnArcSlowdownRadiusPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnArcSlowdownRadiusPlus, 1));
            RaisePropertyChanged(nameof(BtnArcSlowdownRadiusPlusState));
        }

        /// <summary>
        /// Same pattern, for the slowdown percent minus button.
        /// </summary>
        private void ArcSlowdownPercentBtnMinusCommandFunc() {
            if (!BtnArcSlowdownPercentMinusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnArcSlowdownPercentMinus, 1));
            RaisePropertyChanged(nameof(BtnArcSlowdownPercentMinusState));
        }

        /// <summary>
        /// Same pattern, for the slowdown percent plus button.
        /// </summary>
        private void ArcSlowdownPercentBtnPlusCommandFunc() {
            if (!BtnArcSlowdownPercentPlusEnabled) {
                return;
            }

            OnControlActionDone(new ControlAction(PMID.PlasmaBtnArcSlowdownPercentPlus, 1));
            RaisePropertyChanged(nameof(BtnArcSlowdownPercentPlusState));
        }

        /// <summary>
        /// The state of the button "decrease the programmed"
        /// </summary>
        public bool BtnVoltageDesiredMinusState => mControls.IsActive(PMID.PlasmaBtnVoltageDesiredMinus);

        /// <summary>
        /// The state of the button "decrease the programmed" (enabled/disabled)
        /// </summary>
        public bool BtnVoltageDesiredMinusEnabled => mControls.IsEnabled(PMID.PlasmaBtnVoltageDesiredMinus);

        /// <summary>
        /// The state of the button "increase the programmed"
        /// </summary>
        public bool BtnVoltageDesiredPlusState => mControls.IsActive(PMID.PlasmaBtnVoltageDesiredPlus);

        /// <summary>
        /// The state of the button "increase the programmed" (enabled/disabled)
        /// </summary>
        public bool BtnVoltageDesiredPlusEnabled => mControls.IsEnabled(PMID.PlasmaBtnVoltageDesiredPlus);

        /// <summary>
        /// программируемое напряжение дуги
        /// </summary>
        public double VoltageDesired {
            // Read straight from the controller, so the displayed value can differ from what was
            // just entered until the controller accepts it.
            get {
                return mControls.GetValue(PMID.PlasmaVoltageDesired);
            }
            set {
                // The comparison is approximate, so small rounding differences from text entry do
                // not send a duplicate change to the controller.
                if (VoltageDesired.IsApproximatelyEqual(value)) {
                    return;
                }

                // The setter never stores the value. It only asks the controller to apply it.
                OnControlActionDone(new ControlAction(PMID.PlasmaVoltageDesired,
                    value));
                // The view re-reads through the getter. If the controller has not applied the
                // value yet, the old value comes back, and the later update event corrects the
                // screen.
                RaisePropertyChanged(nameof(VoltageDesired));
            }
        }

        /// <summary>
        /// Value to increment/decrement set voltage 
        /// </summary>
        public double VoltageDesiredIncValue {
            get {
                return mControls.GetValue(PMID.PlasmaVoltageDesiredIncVal);
            }
            set {
                // Step sizes follow the same rule as the values. Near-equal input is dropped, and
                // anything else is sent to the controller.
                if (VoltageDesiredIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaVoltageDesiredIncVal,
                    value));
                RaisePropertyChanged(nameof(VoltageDesiredIncValue));
            }
        }

        /// <summary>
        /// The state of the button "decrease the emergency"
        /// </summary>
        public bool BtnVoltageExcessMinusState => mControls.IsActive(PMID.PlasmaBtnVoltageExcessMinus);

        /// <summary>
        /// The state of the button "decrease the emergency" (enabled/disabled)
        /// </summary>
        public bool BtnVoltageExcessMinusEnabled => mControls.IsEnabled(PMID.PlasmaBtnVoltageExcessMinus);

        /// <summary>
        /// The state of the button "increase the emergency"
        /// </summary>
        public bool BtnVoltageExcessPlusState => mControls.IsActive(PMID.PlasmaBtnVoltageExcessPlus);

        /// <summary>
        /// The state of the button "increase the emergency" (enabled/disabled)
        /// </summary>
        public bool BtnVoltageExcessPlusEnabled => mControls.IsEnabled(PMID.PlasmaBtnVoltageExcessPlus);

        /// <summary>
        /// the programmed emergency voltage
        /// </summary>
        public double VoltageExcess {
            get {
                return mControls.GetValue(PMID.PlasmaVoltageExcess);
            }
            set {
                // Same send-then-refresh pattern as the desired voltage.
                if (VoltageExcess.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaVoltageExcess, value));
                RaisePropertyChanged(nameof(VoltageExcess));
            }
        }

        /// <summary>
        /// Value to increment/decrement set voltage 
        /// </summary>
        public double VoltageExcessIncValue {
            get {
                return mControls.GetValue(PMID.PlasmaVoltageExcessIncVal);
            }
            set {
                // Same rule as the other step values.
                if (VoltageExcessIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaVoltageExcessIncVal,
                    value));
                RaisePropertyChanged(nameof(VoltageExcessIncValue));
            }
        }

        /// <summary>
        /// The state of the button "reduce the share voltage"
        /// </summary>
        public bool BtnVoltageDividerMinusState => mControls.IsActive(PMID.PlasmaBtnVoltageDividerMinus);

        /// <summary>
        /// The state of the button "reduce the share voltage" (enabled/disabled)
        /// </summary>
        public bool BtnVoltageDividerMinusEnabled => mControls.IsEnabled(PMID.PlasmaBtnVoltageDividerMinus);

        /// <summary>
        /// The state of the button "increase the share voltage"
        /// </summary>
        public bool BtnVoltageDividerPlusState => mControls.IsActive(PMID.PlasmaBtnVoltageDividerPlus);

        /// <summary>
        /// The state of the button "increase the share voltage" (enabled/disabled)
        /// </summary>
        public bool BtnVoltageDividerPlusEnabled => mControls.IsEnabled(PMID.PlasmaBtnVoltageDividerPlus);

        /// <summary>
        /// the share regulation voltage
        /// </summary>
        public double VoltageDivider {
            get {
                return mControls.GetValue(PMID.PlasmaVoltageDivider);
            }
            set {
                // Same send-then-refresh pattern.
                if (VoltageDivider.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaVoltageDivider, value));
                RaisePropertyChanged(nameof(VoltageDivider));
            }
        }

        /// <summary>
        /// Value to increment/decrement share voltage 
        /// </summary>
        public double VoltageDividerIncValue {
            get {
                return mControls.GetValue(PMID.PlasmaVoltageDividerIncVal);
            }
            set {
                // Same rule as the other step values.
                if (VoltageDividerIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaVoltageDividerIncVal,
                    value));
                RaisePropertyChanged(nameof(VoltageDividerIncValue));
            }
        }

        /// <summary>
        /// The state of the button "decrease the delay time through the management of"
        /// </summary>
        public bool BtnRegulationDelayMinusState => mControls.IsActive(PMID.PlasmaBtnRegulationDelayMinus);

        /// <summary>
        /// The state of the button "decrease the delay time through the management of" (enabled/disabled)
        /// </summary>
        public bool BtnRegulationDelayMinusEnabled => mControls.IsEnabled(PMID.PlasmaBtnRegulationDelayMinus);

        /// <summary>
        /// The state of the button "increase the delay time through the management of"
        /// </summary>
        public bool BtnRegulationDelayPlusState => mControls.IsActive(PMID.PlasmaBtnRegulationDelayPlus);

        /// <summary>
        /// The state of the button "increase the delay time through the management of" (enabled/disabled)
        /// </summary>
        public bool BtnRegulationDelayPlusEnabled => mControls.IsEnabled(PMID.PlasmaBtnRegulationDelayPlus);

        /// <summary>
        /// Регулировка в миллисекундах
        /// </summary>
        public double RegulationDelay {
            get {
                return mControls.GetValue(PMID.PlasmaRegulationDelay);
            }
            set {
                // Same send-then-refresh pattern.
                if (RegulationDelay.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaRegulationDelay, value));
                RaisePropertyChanged(nameof(RegulationDelay));
            }
        }

        /// <summary>
        /// Value to increment/decrement regulation delay 
        /// </summary>
        public double RegulationDelayIncValue {
            get {
                return mControls.GetValue(PMID.PlasmaRegulationDelayIncVal);
            }
            set {
                // Same rule as the other step values.
                if (RegulationDelayIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaRegulationDelayIncVal,
                    value));
                RaisePropertyChanged(nameof(RegulationDelayIncValue));
            }
        }

        /// <summary>
        /// The state of the button "reduced height of the torch during piercing"
        /// </summary>
        public bool BtnSmartBurnHeightMinusState => mControls.IsActive(PMID.PlasmaBtnSmartBurnHeightMinus);

        /// <summary>
        /// The state of the button "reduced height of the torch during piercing" (enabled/disabled)
        /// </summary>
        public bool BtnSmartBurnHeightMinusEnabled => mControls.IsEnabled(PMID.PlasmaBtnSmartBurnHeightMinus);

        /// <summary>
        /// The state of the button "increased height of the torch during piercing"
        /// </summary>
        public bool BtnSmartBurnHeightPlusState => mControls.IsActive(PMID.PlasmaBtnSmartBurnHeightPlus);

        /// <summary>
        /// The state of the button "increased height of the torch during piercing" (enabled/disabled)
        /// </summary>
        public bool BtnSmartBurnHeightPlusEnabled => mControls.IsEnabled(PMID.PlasmaBtnSmartBurnHeightPlus);

        /// <summary>
        /// Выбранное значение для "высоты прошивки"
        /// </summary>
        public double SmartBurnHeight {
            get {
                return mControls.GetValue(PMID.PlasmaSmartBurnHeight);
            }
            set {
                // Same send-then-refresh pattern.
                if (SmartBurnHeight.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaSmartBurnHeight, value));
                RaisePropertyChanged(nameof(SmartBurnHeight));
            }
        }

        /// <summary>
        /// Value to increment/decrement smart burn height 
        /// </summary>
        public double SmartBurnHeightIncValue {
            get {
                return mControls.GetValue(PMID.PlasmaSmartBurnHeightIncVal);
            }
            set {
                // Same rule as the other step values.
                if (SmartBurnHeightIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaSmartBurnHeightIncVal,
                    value));
                RaisePropertyChanged(nameof(SmartBurnHeightIncValue));
            }
        }

        /// <summary>
        /// The state of the button "reduce the speed of the torch"
        /// </summary>
        public bool BtnRegulationSpeedMinusState => mControls.IsActive(PMID.PlasmaBtnRegulationSpeedMinus);

        /// <summary>
        /// The state of the button "reduce the speed of the torch" (enabled/disabled)
        /// </summary>
        public bool BtnRegulationSpeedMinusEnabled => mControls.IsEnabled(PMID.PlasmaBtnRegulationSpeedMinus);

        /// <summary>
        /// The state of the button "increase the speed of the torch"
        /// </summary>
        public bool BtnRegulationSpeedPlusState => mControls.IsActive(PMID.PlasmaBtnRegulationSpeedPlus);

        /// <summary>
        /// The state of the button "increase the speed of the torch" (enabled/disabled)
        /// </summary>
        public bool BtnRegulationSpeedPlusEnabled => mControls.IsEnabled(PMID.PlasmaBtnRegulationSpeedPlus);

        /// <summary>
        /// Скорость компенсации в мм/сек
        /// </summary>
        public double RegulationSpeed {
            get {
                return mControls.GetValue(PMID.PlasmaRegulationSpeed);
            }
            set {
                // Same send-then-refresh pattern.
                if (RegulationSpeed.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaRegulationSpeed, value));
                RaisePropertyChanged(nameof(RegulationSpeed));
            }
        }

        /// <summary>
        /// Value to increment/decrement regulation speed 
        /// </summary>
        public double RegulationSpeedIncValue {
            get {
                return mControls.GetValue(PMID.PlasmaRegulationSpeedIncVal);
            }
            set {
                // Same rule as the other step values.
                if (RegulationSpeedIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaRegulationSpeedIncVal,
                    value));
                RaisePropertyChanged(nameof(RegulationSpeedIncValue));
            }
        }

        /// <summary>
        /// The state of the button "reduce the minimum speed torch"
        /// </summary>
        public bool BtnRegulationSpeedMinMinusState => mControls.IsActive(PMID.PlasmaBtnRegulationSpeedMinMinus);

        /// <summary>
        /// The state of the button "reduce the minimum speed torch" (enabled/disabled)
        /// </summary>
        public bool BtnRegulationSpeedMinMinusEnabled => mControls.IsEnabled(PMID.PlasmaBtnRegulationSpeedMinMinus);

        /// <summary>
        /// The state of the button "increase the minimum speed of the torch"
        /// </summary>
        public bool BtnRegulationSpeedMinPlusState => mControls.IsActive(PMID.PlasmaBtnRegulationSpeedMinPlus);

        /// <summary>
        /// The state of the button "increase the minimum speed of the torch" (enabled/disabled)
        /// </summary>
        public bool BtnRegulationSpeedMinPlusEnabled => mControls.IsEnabled(PMID.PlasmaBtnRegulationSpeedMinPlus);

        /// <summary>
        /// Минимальная скорость компенсации в мм/сек
        /// </summary>
        public double RegulationSpeedMin {
            get {
                return mControls.GetValue(PMID.PlasmaRegulationSpeedMin);
            }
            set {
                // Same send-then-refresh pattern.
                if (RegulationSpeedMin.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaRegulationSpeedMin, value));
                RaisePropertyChanged(nameof(RegulationSpeedMin));
            }
        }

        /// <summary>
        /// Value to increment/decrement min regulation speed 
        /// </summary>
        public double RegulationSpeedMinIncValue {
            get {
                return mControls.GetValue(PMID.PlasmaRegulationSpeedMinIncVal);
            }
            set {
                // Same rule as the other step values.
                if (RegulationSpeedMinIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaRegulationSpeedMinIncVal,
                    value));
                RaisePropertyChanged(nameof(RegulationSpeedMinIncValue));
            }
        }

        /// <summary>
        /// The state of the button "reduce the diameter of the pipe"
        /// </summary>
        public bool BtnTubeDiameterMinusEnabled => mControls.IsEnabled(PMID.BtnPipeDiameterMinusId);

        /// <summary>
        /// The state of the button "increase the diameter of the pipe"
        /// </summary>
        public bool BtnTubeDiameterPlusEnabled => mControls.IsEnabled(PMID.BtnPipeDiameterPlusId);

        /// <summary>
        /// The state of the button "reduce the diameter of the pipe"
        /// </summary>
        public bool BtnTubeDiameterMinusState => mControls.IsActive(PMID.BtnPipeDiameterMinusId);

        /// <summary>
        /// The state of the button "increase the diameter of the pipe"
        /// </summary>
        public bool BtnTubeDiameterPlusState => mControls.IsActive(PMID.BtnPipeDiameterPlusId);

        /// <summary>
        /// Диаметр трубы
        /// </summary>
        public double TubeDiameter {
            get {
                return mControls.GetValue(PMID.PipeDiameterId);
            }
            set {
                // Same send-then-refresh pattern. The zero flag is refreshed by the update event
                // through the map, not here.
                if (TubeDiameter.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PipeDiameterId, value));
                RaisePropertyChanged(nameof(TubeDiameter));
            }
        }

        /// <summary>
        /// Read from the same controller id as the diameter, so it is refreshed together with it.
        /// </summary>
        public bool IsTubeDiameterZero => mControls.GetValue(PMID.PipeDiameterId).Equals(0);

        /// <summary>
        /// Step of increment/decrement tube diameter 
        /// </summary>
        public double TubeDiameterIncValue {
            get {
                return mControls.GetValue(PMID.PipeDiameterIncValId);
            }
            set {
                // Same rule as the other step values.
                if (TubeDiameterIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PipeDiameterIncValId,
                    value));
                RaisePropertyChanged(nameof(TubeDiameterIncValue));
            }
        }

        /// <summary>
        /// The name of the preset whose parameters were applied last.
        /// </summary>
        public string PresetName {
            get { return presetName; }
            set { Set(nameof(PresetName), ref presetName, value); }
        }

        private string presetName;

        /// <summary>
        /// The maximum diameter of the pipe
        /// </summary>
        public double PipeMaxValue {
            get {
                // This value is read only. The operator cannot set it from this panel.
                var maxValue = mControls.GetValue(PMID.PipeMaxValueId);
                //Double.MaxValue - неограниченное значение
                return (maxValue > 0) ? maxValue : double.MaxValue;
            }
        }

        /// <summary>
        /// The state of the button "reduce a radius of the slowdown at internal angles"
        /// </summary>
        public bool BtnArcSlowdownRadiusMinusEnabled => mControls.IsEnabled(PMID.PlasmaBtnArcSlowdownRadiusMinus);

        /// <summary>
        /// The state of the button "increase a radius of the slowdown at internal angles"
        /// </summary>
        public bool BtnArcSlowdownRadiusPlusEnabled => mControls.IsEnabled(PMID.PlasmaBtnArcSlowdownRadiusPlus);

        /// <summary>
        /// The state of the button "reduce a radius of the slowdown at internal angles"
        /// </summary>
        public bool BtnArcSlowdownRadiusMinusState => mControls.IsActive(PMID.PlasmaBtnArcSlowdownRadiusMinus);

        /// <summary>
        /// The state of the button "increase a radius of the slowdown at internal angles"
        /// </summary>
        public bool BtnArcSlowdownRadiusPlusState => mControls.IsActive(PMID.PlasmaBtnArcSlowdownRadiusPlus);

        /// <summary>
        /// Радиус замедления на внутренних углах в мм.
        /// </summary>
        public double ArcSlowdownRadius {
            get {
                return mControls.GetValue(PMID.PlasmaArcSlowdownRadius);
            }
            set {
                if (ArcSlowdownRadius.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaArcSlowdownRadius, value));
                RaisePropertyChanged(nameof(ArcSlowdownRadius));
            }
        }

        /// <summary>
        /// Step of increment/decrement radius of the slowdown in mm.
        /// </summary>
        public double ArcSlowdownRadiusIncValue {
            get {
                return mControls.GetValue(PMID.PlasmaArcSlowdownRadiusIncVal);
            }
            set {
                if (ArcSlowdownRadiusIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.PlasmaArcSlowdownRadiusIncVal,
                    value));
                RaisePropertyChanged(nameof(ArcSlowdownRadiusIncValue));
            }
        }

        /// <summary>
        /// The state of the button "reduce the of the slowdown as a percentage of the inner angles"
        /// </summary>
        public bool BtnArcSlowdownPercentMinusEnabled => mControls.IsEnabled(PMID.PlasmaBtnArcSlowdownPercentMinus);

        /// <summary>
        /// The state of the button "increase the of the slowdown as a percentage of the inner angles"
        /// </summary>
        public bool BtnArcSlowdownPercentPlusEnabled => mControls.IsEnabled(PMID.PlasmaBtnArcSlowdownPercentPlus);

        /// <summary>
        /// The state of the button "reduce the of the slowdown as a percentage of the inner angles"
        /// </summary>
        public bool BtnArcSlowdownPercentMinusState => mControls.IsActive(PMID.PlasmaBtnArcSlowdownPercentMinus);

        /// <summary>
        /// The state of the button "increase the of the slowdown as a percentage of the inner angles"
        /// </summary>
        public bool BtnArcSlowdownPercentPlusState => mControls.IsActive(PMID.PlasmaBtnArcSlowdownPercentPlus);

        /// <summary>
        /// Процент замедления на внутренних углах
        /// </summary>
        public double ArcSlowdownPercent {
            get {
                // The controller holds a fraction and the panel shows a percentage. For example,
                // 0.25 is shown as 25.
                return mControls.GetValue(PMID.PlasmaArcSlowdownPercent) * 100;
            }
            set {
                // The comparison runs in percent units, against the scaled getter.
                if (ArcSlowdownPercent.IsApproximatelyEqual(value)) {
                    return;
                }

                // Converted back to a fraction before sending. For example, entering 30 sends 0.3.
                OnControlActionDone(new ControlAction(PMID.PlasmaArcSlowdownPercent, value / 100));
                RaisePropertyChanged(nameof(ArcSlowdownPercent));
            }
        }

        /// <summary>
        /// Step of increment/decrement slowdown as a percentage of the inner angles 
        /// </summary>
        public double ArcSlowdownPercentIncValue {
            get {
                // The step is scaled the same way. For example, 0.05 is shown as 5.
                return mControls.GetValue(PMID.PlasmaArcSlowdownPercentIncVal) * 100;
            }
            set {
                // The comparison runs in percent units.
                if (ArcSlowdownPercentIncValue.IsApproximatelyEqual(value)) {
                    return;
                }

                // The step is sent as a fraction. For example, entering 5 sends 0.05.
                OnControlActionDone(new ControlAction(PMID.PlasmaArcSlowdownPercentIncVal,
                    value / 100));
                RaisePropertyChanged(nameof(ArcSlowdownPercentIncValue));
            }
        }
    }
}
