/*
 * Connects a view to the spindle speed, spindle direction and coolant controls, reading control
 * values live from a PmControls instance instead of caching them. User input leaves as
 * ControlAction objects through the ControlActionDone event: button commands, keyboard shortcuts,
 * the two speed setters and the slider command each build one. Updates come back through
 * ControlsUpdatedEventHandler: whoever holds that delegate passes a set of changed control IDs,
 * and the handler maps each ID to property names to re-notify. The constructor builds the action
 * and observable maps before handing the commands to the keyboard manager.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Common.EventArgs;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;

using Common.Helpers.Methods;
using Shared.Models;
using Ui.Abstract;

using GalaSoft.MvvmLight;
using Ui.Core;

#endregion



namespace Ui.ViewModels {
    /// <summary>
    /// Publishes control actions outward and receives control-updated notices inward. It keeps no
    /// copy of control values, only the maps that link control IDs to commands and property names.
    /// </summary>
    public class SpindleControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber {
        public event EventHandler<Common.EventArgs.EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Copies the delegate into a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave it null.
        /// </summary>
        private void OnControlActionDone(ControlAction a) {
            var handler = ControlActionDone;

            if (handler != null) {
                handler(this, new Common.EventArgs.EventArgs<ControlAction>(a));
            }
        }



        /// <summary>
        /// This view model does not subscribe itself. It hands out this delegate for the event
        /// source to attach, and the same instance is returned every time, so detaching with it
        /// works.
        /// </summary>
        public EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler {
            get { return _onControlsUpdated; }
        }
        /// <summary>
        /// Created once in the constructor from ProcessControlsUpdatedEvent and never reassigned,
        /// which keeps the delegate identity stable for attach and detach.
        /// </summary>
        private readonly EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> _onControlsUpdated;

        /// <summary>
        /// Every getter reads through this controller on each call, so a property shows whatever
        /// the controller holds at the moment the view re-reads it.
        /// </summary>
        private readonly PmControls _eventsController;
        /// <summary>
        /// Maps each control ID to the property names that must be re-notified when that control
        /// changes. An ID may list more than one name, as with SpCurPercent and the derived
        /// SpindleIsOverriden.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _observableControls;
        /// <summary>
        /// Maps button control IDs to the same command instances the view binds to, so a keyboard
        /// shortcut and a button click run the same handler.
        /// </summary>
        private readonly Dictionary<CompositeID, ICommand> _actionControls;

        /// <summary>
        /// Reads the spindle and coolant controls from the given controls and registers the
        /// spindle buttons for the keyboard shortcuts.
        /// </summary>
        public SpindleControlViewModel(PmControls eventsController, KeyboardManager keyboardManager) {
            _eventsController = eventsController;
            // GetActionControls throws if the map is already set. Here it is still null, so the
            // guard passes. Building the map also creates every button command as a side effect of
            // reading the command properties.
            _actionControls = GetActionControls();
            _observableControls = GetObservableControls();
            _onControlsUpdated = ProcessControlsUpdatedEvent;
            // Must come after the action map is built, because the keyboard manager receives the
            // finished dictionary.
            keyboardManager.RegisterAllCommands(_actionControls);
        }



        #region Data Members

        /// <summary>
        /// Plain backing-field property. It is not tied to the controller and raises no change
        /// notice.
        /// </summary>
        public string MyProperty {
            get { return _myProperty; }
            set { _myProperty = value; }
        }
        private string _myProperty;



        /// <summary>
        /// Recomputed on every read from two controller values. The view learns of changes only
        /// because the SpCurPercent entry in the observable map also lists this property's name.
        /// </summary>
        public bool SpindleIsOverriden {
            get {
                return
                    SpCurPercent
                    .DifferentFrom(SpNormal);
            }
        }

        public double SpCurPercent {
            get {
                return _eventsController.GetValue(PMID.SpCurPercent);
            }
            // Compares against the controller's value, not a local field. A value approximately
            // equal to the current one publishes nothing and raises no notice. Otherwise the
            // action carries the new value, and the getter still reads the controller, so what the
            // view shows depends on whether the controller has applied it yet.
            set {
                if (_eventsController.GetValue(PMID.SpCurPercent).IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.SpCurPercent, value));

                RaisePropertyChanged(PropName.SpCurPercent);
            }
        }

        public double SpCurMinute {
            get {
                return _eventsController.GetValue(PMID.SpCurMinuteId);
            }
        }

        public double SpLow {
            get {
                return _eventsController.GetValue(PMID.SpLowId);
            }
        }

        public double SpNormal {
            get {
                return _eventsController.GetValue(PMID.SpNormalId);
            }
        }

        public double SpHigh {
            get {
                return _eventsController.GetValue(PMID.SpHighId);
            }
        }

        public bool BtnSpPlusState {
            get {
                return _eventsController.IsActive(PMID.BtnSpPlusId);
            }
            // Ignores the assigned value. Setting it only raises a change notice so bindings
            // re-read IsActive from the controller, so a binding write never changes the active
            // state.
            set {
                RaisePropertyChanged(PropName.BtnSpPlusState);
            }
        }

        /// <summary>
        /// Read-only; its change notice is raised only through the controls-updated path, where
        /// BtnSpPlusId lists both the State and Enabled names.
        /// </summary>
        public bool BtnSpPlusEnabled {
            get {
                return _eventsController.IsEnabled(PMID.BtnSpPlusId);
            }
        }

        public bool BtnSpMinusState {
            get {
                return _eventsController.IsActive(PMID.BtnSpMinusId);
            }
            set {
                RaisePropertyChanged(PropName.BtnSpMinusState);
            }
        }

        public bool BtnSpMinusEnabled {
            get {
                return _eventsController.IsEnabled(PMID.BtnSpMinusId);
            }
        }

        public bool BtnSpCwState {
            get {
                return _eventsController.IsActive(PMID.BtnSpCWId);
            }
            set {
                RaisePropertyChanged(PropName.BtnSpCwState);
            }
        }

        public bool BtnSpCwEnabled {
            get {
                return _eventsController.IsEnabled(PMID.BtnSpCWId);
            }
        }

        public bool BtnSpNormalState {
            get {
                return _eventsController.IsActive(PMID.BtnSpNormalId);
            }
            set {
                RaisePropertyChanged(PropName.BtnSpNormalState);
            }
        }

        public bool BtnSpNormalEnabled {
            get {
                return _eventsController.IsEnabled(PMID.BtnSpNormalId);
            }
        }

        public bool BtnSpCcwState {
            get {
                return _eventsController.IsActive(PMID.BtnSpCCWId);
            }
            set {
                RaisePropertyChanged(PropName.BtnSpCcwState);
            }
        }

        public bool BtnSpCcwEnabled {
            get {
                return _eventsController.IsEnabled(PMID.BtnSpCCWId);
            }
        }

        public bool BtnSpToggleState {
            get {
                return _eventsController.IsActive(PMID.BtnSpToggleId);
            }
            set {
                RaisePropertyChanged(PropName.BtnSpToggleState);
            }
        }

        public bool BtnSpToggleEnabled {
            get {
                return _eventsController.IsEnabled(PMID.BtnSpToggleId);
            }
        }

        public bool BtnMistToggleState {
            get {
                return _eventsController.IsActive(PMID.BtnMistToggleId);
            }
            set {
                RaisePropertyChanged(PropName.BtnMistToggleState);
            }
        }

        public bool BtnMistToggleEnabled {
            get {
                return _eventsController.IsEnabled(PMID.BtnMistToggleId);
            }
        }

        public bool BtnFloodToggleState {
            get {
                return _eventsController.IsActive(PMID.BtnFloodToggleId);
            }
            set {
                RaisePropertyChanged(PropName.BtnFloodToggleState);
            }
        }

        public bool BtnFloodToggleEnabled {
            get {
                return _eventsController.IsEnabled(PMID.BtnFloodToggleId);
            }
        }

        /// <summary>
        /// Same pattern as SpCurPercent: the getter reads the controller, and the setter publishes
        /// an action only when the value is not approximately equal to the controller's.
        /// </summary>
        public double SpindleSpeedFromGcode {
            get {
                return _eventsController.GetValue(PMID.SpindleSpeedFromGcodeId);
            }
            set {
                if (_eventsController.GetValue(PMID.SpindleSpeedFromGcodeId).IsApproximatelyEqual(value)) {
                    return;
                }

                OnControlActionDone(new ControlAction(PMID.SpindleSpeedFromGcodeId, value));

                RaisePropertyChanged(PropName.SpindleSpeedFromGcode);
            }
        }

        /// <summary>
        /// Read-only indicator. It is refreshed only when an update set contains
        /// LedSpindleChangingId.
        /// </summary>
        public bool LedSpindleChanging {
            get {
                return _eventsController.IsActive(PMID.LedSpindleChangingId);
            }
        }
        #endregion



        #region ICommands

        /// <summary>
        /// Backing fields for lazily created commands. Each is filled on the first read of its
        /// public property, which for the button commands happens inside GetActionControls during
        /// construction.
        /// </summary>
        private ICommand _btnSpPlus;
        private ICommand _btnSpMinus;
        private ICommand _btnSpCW;
        private ICommand _btnSpNormal;
        private ICommand _btnSpCCW;
        private ICommand _btnSpToggle;
        private ICommand _btnMistToggle;
        private ICommand _btnFloodToggle;
        private ICommand _sliderValueChanged;

        /// <summary>
        /// The null-coalescing assignment creates the RelayCommand once and returns the cached
        /// instance on later reads.
        /// </summary>
        public ICommand SpPlusCommand {
            get {
                return _btnSpPlus
                    ?? (_btnSpPlus = new RelayCommand(OnBtnSpPlus));
            }
        }

        public ICommand SpMinusCommand {
            get {
                return _btnSpMinus
                    ?? (_btnSpMinus = new RelayCommand(OnBtnSpMinus));
            }
        }

        public ICommand SpCwCommand {
            get {
                return _btnSpCW
                    ?? (_btnSpCW = new RelayCommand(OnBtnSpCw));
            }
        }

        public ICommand SpNormalCommand {
            get {
                return _btnSpNormal
                    ?? (_btnSpNormal = new RelayCommand(OnBtnSpNormal));
            }
        }

        public ICommand SpCcwCommand {
            get {
                return _btnSpCCW
                    ?? (_btnSpCCW = new RelayCommand(OnBtnSpCCW));
            }
        }

        public ICommand SpToggleCommand {
            get {
                return _btnSpToggle
                    ?? (_btnSpToggle = new RelayCommand(OnBtnSpToggle));
            }
        }

        public ICommand MistToggleCommand {
            get {
                return _btnMistToggle
                    ?? (_btnMistToggle = new RelayCommand(OnBtnMistToggle));
            }
        }

        public ICommand FloodToggleCommand {
            get {
                return _btnFloodToggle
                    ?? (_btnFloodToggle = new RelayCommand(OnBtnFloodToggle));
            }
        }

        /// <summary>
        /// Receives the slider's routed change arguments. Unlike the SpCurPercent setter, it raises
        /// no property change and relies on the controls-updated notice to refresh the view.
        /// </summary>
        public ICommand SliderValueChangedCommand {
            get {
                return _sliderValueChanged
                    ?? (_sliderValueChanged = new RelayCommand<System.Windows.RoutedPropertyChangedEventArgs<double>>((a) => {
                        // Skips publishing when the slider's new value is approximately equal to
                        // the controller's current percent. For example, with the controller at
                        // 100 a move to 110 publishes (SpCurPercent, 110), but a move that lands
                        // back on 100 publishes nothing.
                        if (a.NewValue.IsApproximatelyEqual(SpCurPercent)) {
                            return;
                        }
                        
                        OnControlActionDone(new ControlAction(PMID.SpCurPercent, a.NewValue));
                    }));
            }
        }
        #endregion



        #region Local Data Member Methods

        /// <summary>
        /// Returns a fresh map from button IDs to their commands. The guard makes a second call
        /// fail once the field is set, so the map is built only during construction.
        /// </summary>
        private Dictionary<CompositeID, ICommand> GetActionControls() {
            if (_actionControls != null) {
                throw new InvalidOperationException(string.Format("{0} has already been defined", PropName.ActionControls));
            }

            // Reading each command property here creates and caches that command, so later reads
            // by the view return these same instances.
            return new Dictionary<CompositeID, ICommand>(){
                {PMID.BtnSpCWId,     SpCwCommand},
                {PMID.BtnSpCCWId,    SpCcwCommand},
                {PMID.BtnSpPlusId,    SpPlusCommand},
                {PMID.BtnSpMinusId,   SpMinusCommand},
                {PMID.BtnSpNormalId,  SpNormalCommand},
                {PMID.BtnSpToggleId,  SpToggleCommand},
                {PMID.BtnMistToggleId,MistToggleCommand},
                {PMID.BtnFloodToggleId,    FloodToggleCommand}
            };
        }



        /// <summary>
        /// Builds the table ProcessControlsUpdatedEvent uses to turn control IDs into property
        /// names. Dictionary.Add throws on a repeated key, so each control ID may appear only once.
        /// </summary>
        private Dictionary<CompositeID, string[]> GetObservableControls() {
            if (_observableControls != null) {
                throw new InvalidOperationException(string.Format("{0} has already been defined", PropName.ObservableControls));
            }

            var r = new Dictionary<CompositeID, string[]>();

            // Lists two names because SpindleIsOverriden is derived from SpCurPercent and has no
            // control ID of its own.
            r.Add(PMID.SpCurPercent,            new [] { PropName.SpCurPercent,             PropName.SpindleIsOverriden  });
            // The constant SpCurMin resolves to the property name SpCurMinute through nameof, so
            // the two names differ on purpose.
            r.Add(PMID.SpCurMinuteId,           new [] { PropName.SpCurMin                  });
            r.Add(PMID.SpLowId,                 new [] { PropName.SpLow                     });
            r.Add(PMID.SpNormalId,              new [] { PropName.SpNormal                  });
            r.Add(PMID.SpHighId,                new [] { PropName.SpHigh                    });
            r.Add(PMID.BtnSpPlusId,             new [] { PropName.BtnSpPlusState,           PropName.BtnSpPlusEnabled   });
            r.Add(PMID.BtnSpMinusId,            new [] { PropName.BtnSpMinusState,          PropName.BtnSpMinusEnabled  });
            r.Add(PMID.BtnSpCWId,               new [] { PropName.BtnSpCwState,             PropName.BtnSpCwEnabled     });
            r.Add(PMID.BtnSpNormalId,           new [] { PropName.BtnSpNormalState,         PropName.BtnSpNormalEnabled });
            r.Add(PMID.BtnSpCCWId,              new [] { PropName.BtnSpCcwState,            PropName.BtnSpCcwEnabled    });
            r.Add(PMID.BtnSpToggleId,           new [] { PropName.BtnSpToggleState,         PropName.BtnSpToggleEnabled });
            r.Add(PMID.BtnMistToggleId,         new [] { PropName.BtnMistToggleState,       PropName.BtnMistToggleEnabled });
            r.Add(PMID.BtnFloodToggleId,        new [] { PropName.BtnFloodToggleState,      PropName.BtnFloodToggleEnabled });
            r.Add(PMID.SpindleSpeedFromGcodeId, new [] { PropName.SpindleSpeedFromGcode     });
            r.Add(PMID.LedSpindleChangingId,    new [] { PropName.LedSpindleChanging        });

            return r;
        }

        #endregion



        #region ICommand Methods

        /// <summary>
        /// Each button handler follows the same three steps: return early when the controller
        /// reports the button disabled, so a disabled button or shortcut does nothing; raise the
        /// State notice; then publish an action for that button ID with the value 1.
        /// </summary>
        private void OnBtnSpPlus() {
            if (!BtnSpPlusEnabled) return;
            RaisePropertyChanged(PropName.BtnSpPlusState);
            OnControlActionDone(new ControlAction(PMID.BtnSpPlusId, 1));
        }

        private void OnBtnSpMinus() {
            if (!BtnSpMinusEnabled) return;
            RaisePropertyChanged(PropName.BtnSpMinusState);
            OnControlActionDone(new ControlAction(PMID.BtnSpMinusId, 1));
        }

        private void OnBtnSpCw() {
            if (!BtnSpCwEnabled) return;
            RaisePropertyChanged(PropName.BtnSpCwState);
            OnControlActionDone(new ControlAction(PMID.BtnSpCWId, 1));
        }

        private void OnBtnSpNormal() {
            if (!BtnSpNormalEnabled) return;
            RaisePropertyChanged(PropName.BtnSpNormalState);
            OnControlActionDone(new ControlAction(PMID.BtnSpNormalId, 1));
        }

        private void OnBtnSpCCW() {
            if (!BtnSpCcwEnabled) return;
            RaisePropertyChanged(PropName.BtnSpCcwState);
            OnControlActionDone(new ControlAction(PMID.BtnSpCCWId, 1));
        }

        private void OnBtnSpToggle() {
            if (!BtnSpToggleEnabled) return;
            RaisePropertyChanged(PropName.BtnSpToggleState);
            OnControlActionDone(new ControlAction(PMID.BtnSpToggleId, 1));
        }

        private void OnBtnMistToggle() {
            if (!BtnMistToggleEnabled) return;
            RaisePropertyChanged(PropName.BtnMistToggleState);
            OnControlActionDone(new ControlAction(PMID.BtnMistToggleId, 1));
        }

        private void OnBtnFloodToggle() {
            if (!BtnFloodToggleEnabled) return;
            RaisePropertyChanged(PropName.BtnFloodToggleState);
            OnControlActionDone(new ControlAction(PMID.BtnFloodToggleId, 1));
        }
        #endregion



        #region Event Handler
        /// <summary>
        /// Loops over the observable map's keys, not over the incoming set, so IDs in the set that
        /// have no entry are ignored. For each key found in the set, every listed name is
        /// re-notified in array order. A set holding SpCurPercent and BtnSpCWId raises
        /// SpCurPercent, SpindleIsOverriden, BtnSpCwState and BtnSpCwEnabled.
        /// </summary>
        private void ProcessControlsUpdatedEvent(object sender, Common.EventArgs.EventArgs<HashSet<CompositeID>> args) {
            foreach (var cId in _observableControls.Keys) {
                if (!args.Data.Contains(cId)) {
                    continue;
                }

                for (var i = 0; i < _observableControls[cId].Length; i++) {
                    RaisePropertyChanged(_observableControls[cId][i]);
                }
            }
        }

        #endregion

        /// <summary>
        /// Names of the properties and maps that the change notices and messages refer to.
        /// </summary>
        private static class PropName
        {
            /// <summary>
            /// Built with nameof, so renaming a member updates its constant at compile time.
            /// ActionControls and ObservableControls name private fields and appear only in the
            /// guard exception messages.
            /// </summary>
            public const string ActionControls = nameof(SpindleControlViewModel._actionControls);
            public const string BtnFloodToggleEnabled = nameof(SpindleControlViewModel.BtnFloodToggleEnabled);
            public const string BtnFloodToggleState = nameof(SpindleControlViewModel.BtnFloodToggleState);
            public const string BtnMistToggleEnabled = nameof(SpindleControlViewModel.BtnMistToggleEnabled);
            public const string BtnMistToggleState = nameof(SpindleControlViewModel.BtnMistToggleState);
            public const string BtnSpCcwEnabled = nameof(SpindleControlViewModel.BtnSpCcwEnabled);
            public const string BtnSpCcwState = nameof(SpindleControlViewModel.BtnSpCcwState);
            public const string BtnSpCwEnabled = nameof(SpindleControlViewModel.BtnSpCwEnabled);
            public const string BtnSpCwState = nameof(SpindleControlViewModel.BtnSpCwState);
            public const string BtnSpMinusEnabled = nameof(SpindleControlViewModel.BtnSpMinusEnabled);
            public const string BtnSpMinusState = nameof(SpindleControlViewModel.BtnSpMinusState);
            public const string BtnSpNormalEnabled = nameof(SpindleControlViewModel.BtnSpNormalEnabled);
            public const string BtnSpNormalState = nameof(SpindleControlViewModel.BtnSpNormalState);
            public const string BtnSpPlusEnabled = nameof(SpindleControlViewModel.BtnSpPlusEnabled);
            public const string BtnSpPlusState = nameof(SpindleControlViewModel.BtnSpPlusState);
            public const string BtnSpToggleEnabled = nameof(SpindleControlViewModel.BtnSpToggleEnabled);
            public const string BtnSpToggleState = nameof(SpindleControlViewModel.BtnSpToggleState);
            public const string LedSpindleChanging = nameof(SpindleControlViewModel.LedSpindleChanging);
            public const string ObservableControls = nameof(SpindleControlViewModel._observableControls);
            /// <summary>
            /// Named SpCurMin while resolving to the SpCurMinute property. The string raised for
            /// change notices is therefore "SpCurMinute".
            /// </summary>
            public const string SpCurMin = nameof(SpindleControlViewModel.SpCurMinute);
            public const string SpCurPercent = nameof(SpindleControlViewModel.SpCurPercent);
            public const string SpHigh = nameof(SpindleControlViewModel.SpHigh);
            public const string SpLow = nameof(SpindleControlViewModel.SpLow);
            public const string SpNormal = nameof(SpindleControlViewModel.SpNormal);
            /// <summary>
            /// Refers to a derived property with no control ID. It is raised only through the
            /// SpCurPercent entry of the observable map.
            /// </summary>
            public const string SpindleIsOverriden = nameof(SpindleControlViewModel.SpindleIsOverriden);
            public const string SpindleSpeedFromGcode = nameof(SpindleControlViewModel.SpindleSpeedFromGcode);
        }
    }
}
