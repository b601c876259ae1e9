/*
 * Binds the oxyfuel cutting panel to a shared PmControls store. Each property reads a value, an
 * enabled flag or an active flag straight from the store, and each command or value setter turns a
 * user action into a ControlAction published through ControlActionDone. The constructor builds two
 * tables keyed by CompositeID: one maps control ids to the property names that depend on them, and
 * one maps button ids to commands, which it registers with the KeyboardManager. When the store
 * reports changed ids, OnControlsUpdated looks them up in the first table and raises
 * PropertyChanged for each mapped name. The oxygen valve state is not in that table, so a 100 ms
 * timer re-raises it instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.IO.Models;
using Ui.Models;
using Ui.ViewModels;
using Ui.XmlConfiguration.Models;
using Timer = System.Timers.Timer;
using Common.Constants;
using Oxyfuel.Signals;

namespace Oxyfuel.ViewModels {

    /// <summary>
    /// ViewModel для окна управления резкой
    /// </summary>
    public class CuttingViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber {
        #region Public data

        /// <summary>
        /// InitializeCommands
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CuttingViewModel() {
            // Runs while ControlIds is still null, so the guard inside LookUpControlIds passes;
            // the readonly field can only be assigned here in the constructor.
            ControlIds = LookUpControlIds();

            // Reading the command properties here creates and caches each RelayCommand, so the
            // instances registered with the keyboard manager are the same ones the view binds to
            // later. CopyDesiredFeedToJoggingFeedCommand has no entry in this table, so it gets no
            // keyboard registration.
            CommandsIdentity = CreateCommandsDictionary();
            SimpleIoc.Default.GetInstance<KeyboardManager>().RegisterAllCommands(CommandsIdentity);

            // Assigned after the command table, which works because building the commands only
            // captures the handler methods and does not read the store.
            _controls = SimpleIoc.Default.GetInstance<PmControls>();

            // Elapsed fires every 100 ms on a thread-pool thread, because no SynchronizingObject
            // is set, and its only job is to refresh OxyValveState.
            _timer = new Timer(100);
            _timer.Elapsed += OnTimer;
            _timer.Start();
            // Stored but not attached to any event here; it is handed out through
            // ControlsUpdatedEventHandler.
            _controlsUpdatedEventHandler = OnControlsUpdated;
        }

        /// <summary>
        /// RaiseCommand_TurnAllGasOutputs
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCommand_TurnAllGasOutputs() {
            // Returns without effect when the store reports the button disabled, so neither the
            // store nor any listener sees the press.
            if (!BtnTurnAllGasOutputsEnabled) {
                return;
            }

            // First writes 1 to the button id in the store, then refreshes the state property,
            // then publishes the same id and value as a ControlAction.
            _controls.SetValue(PMID.OxyBtnTurnAllGasOutputs, 1d);
            RaisePropertyChanged(nameof(BtnTurnAllGasOutputsState));
            _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnTurnAllGasOutputs, 1d)));
        }

        /// <summary>
        /// RaiseCommand_SetTorch
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCommand_SetTorch() {
            // Same guard, store write, state refresh and publish order as the gas outputs handler,
            // applied to OxyBtnSetTorch.
            if (!BtnSetTorchEnabled) {
                return;
            }

            _controls.SetValue(PMID.OxyBtnSetTorch, 1d);
            RaisePropertyChanged(nameof(BtnSetTorchState));
            _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnSetTorch, 1d)));
        }

        /// <summary>
        /// RaiseCommand_SetRegulationUsed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCommand_SetRegulationUsed() {
            // Same guard-write-notify-publish sequence, applied to OxyBtnSetRegUsed.
            if (!BtnSetRegulationUsedEnabled) {
                return;
            }

            _controls.SetValue(PMID.OxyBtnSetRegUsed, 1d);
            RaisePropertyChanged(nameof(BtnSetRegulationUsedState));
            _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnSetRegUsed, 1d)));
        }

        /// <summary>
        /// RaiseCommand_FeedRateDesiredMinus
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCommand_FeedRateDesiredMinus() {
            // Pressing minus writes 1 to the button id rather than computing a new feed; the store
            // side decides the resulting feed, which reaches FeedRateDesired through
            // OnControlsUpdated.
            if (!BtnFeedRateDesiredMinusEnabled) {
                return;
            }

            _controls.SetValue(PMID.OxyBtnCuttingFeedMinus, 1d);
            RaisePropertyChanged(nameof(BtnFeedRateDesiredMinusState));
            _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnCuttingFeedMinus, 1d)));
        }

        /// <summary>
        /// RaiseCommand_FeedRateDesiredPlus
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCommand_FeedRateDesiredPlus() {
            // Like the minus handler, this only signals the plus button with value 1;
            // FeedRateDesired is not touched here.
            if (!BtnFeedRateDesiredPlusEnabled) {
                return;
            }

            _controls.SetValue(PMID.OxyBtnCuttingFeedPlus, 1d);
            RaisePropertyChanged(nameof(BtnFeedRateDesiredPlusState));
            _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnCuttingFeedPlus, 1d)));
        }

        /// <summary>
        /// RaiseCommand_CopyDesiredFeedToJoggingFeed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCommand_CopyDesiredFeedToJoggingFeed() {
            // Resolved from the container on every call, so it uses the same instance the manual
            // control view holds.
            var manualControlViewModel = SimpleIoc.Default.GetInstance<ManualControlViewModel>();

            // Has no enabled-flag guard, unlike the other handlers. If the jog units mode flag is
            // off, it toggles the mode first, so the rate is assigned only after the mode has
            // switched.
            if (!manualControlViewModel.BtnJogUnitsModeState) {
                manualControlViewModel.SwitchJogRateUnitsCommand.Execute(null);
            }
            // Copies the raw value read from OxyCuttingFeed; no ControlAction is published by this
            // handler itself.
            manualControlViewModel.JogRate = FeedRateDesired;
        }

        /// <summary>
        /// RaiseCommand_SetActiveOutput
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCommand_SetActiveOutput() {
            if (!BtnSetActiveOutputEnabled) {
                return;
            }

            // Same guard-write-notify-publish sequence, applied to OxyBtnActiveOutput.
            _controls.SetValue(PMID.OxyBtnActiveOutput, 1d);
            RaisePropertyChanged(nameof(BtnSetActiveOutputState));
            _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnActiveOutput, 1d)));
        }

        /// <summary>
        /// LookUpControlIds
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<CompositeID, String[]> LookUpControlIds() {
            // A non-null table means this has already run, so the call throws
            // InvalidOperationException instead of replacing the existing table.
            if (ControlIds != null) {
                throw new InvalidOperationException($"{Common.Constants.UiCommonConstants.Message_CollectionAlreadyExists} {nameof(ControlIds)}");
            }

            // Each key lists the property names whose values come from that id, and one id can
            // refresh several of them. For example, an update to OxyBtnSetTorch raises both
            // BtnSetTorchEnabled and BtnSetTorchState. An id missing here, such as the oxygen
            // valve pin, is never refreshed by OnControlsUpdated.
            return new Dictionary<CompositeID, String[]> {
                { PMID.OxyLedCuttingChg , new[] { nameof(BtnLedSetTorchChg)              } },
                { PMID.OxyBurningDelay  , new[] { nameof(BurningDelay)                   } },
                { PMID.OxyCuttingPrepDelayIncVal, new[] { nameof(BurningDelayIncVal)            } },
                { PMID.OxyCutOffDelay   , new[] { nameof(CutOffDelay)                    } },
                { PMID.OxyCutOffDelayIncVal, new[] { nameof(CutOffDelayIncVal)                } },
                { PMID.OxyCuttingFeed   , new[] { nameof(FeedRateDesired)                } },
                { PMID.FrRrCurMinuteId  , new[] { nameof(FeedRateCurrent)                } },
                { PMID.OxyBtnSetTorch   , new[] { nameof(BtnSetTorchEnabled)   , nameof(BtnSetTorchState)   } },
                { PMID.OxyBtnSetRegUsed , new[] { nameof(BtnSetRegulationUsedEnabled)           , nameof(BtnSetRegulationUsedState) } },
                { PMID.OxyBtnCuttingFeedMinus, new[] { nameof(BtnFeedRateDesiredMinusEnabled)       , nameof(BtnFeedRateDesiredMinusState) } },
                { PMID.OxyBtnCuttingFeedPlus , new[] { nameof(BtnFeedRateDesiredPlusEnabled)        , nameof(BtnFeedRateDesiredPlusState)  } },
                { PMID.OxyBtnActiveOutput    , new[] { nameof(BtnSetActiveOutputEnabled)            , nameof(BtnSetActiveOutputState)       } },
                { PMID.OxyBtnTurnAllGasOutputs, new[] { nameof(BtnTurnAllGasOutputsEnabled)     , nameof(BtnTurnAllGasOutputsState) } },
            };
        }

        /// <summary>
        /// CreateCommandsDictionary
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<CompositeID, ICommand> CreateCommandsDictionary() {
            // Same one-time guard as LookUpControlIds, so a second build throws.
            if (CommandsIdentity != null) {
                throw new InvalidOperationException($"{Common.Constants.UiCommonConstants.Message_CollectionAlreadyExists} {nameof(CommandsIdentity)}");
            }

            // Keys reuse the button ids of the control table, so a keyboard shortcut and a click
            // run the same handler, including its enabled-flag guard.
            return new Dictionary<CompositeID, ICommand> {
                { PMID.OxyBtnSetTorch          , SetTorchCommand             },
                { PMID.OxyBtnSetRegUsed        , SetRegulationUsedCommand    },
                { PMID.OxyBtnCuttingFeedMinus  , FeedRateDesiredMinusCommand },
                { PMID.OxyBtnCuttingFeedPlus   , FeedRateDesiredPlusCommand  },
                { PMID.OxyBtnActiveOutput      , SetActiveOutputCommand      },
                { PMID.OxyBtnTurnAllGasOutputs , TurnAllGasOutputsCommand    },
            };
        }

        /// <summary>
        /// OnControlsUpdated
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnControlsUpdated(Object sender, EventArgs<HashSet<CompositeID>> e) {
            // Walks the local table rather than the update set, so ids this view does not map are
            // ignored; e.Data must be non-null. For example, an update holding OxyCuttingFeed and
            // an unmapped id raises only FeedRateDesired.
            foreach (var id in ControlIds.Keys) {
                if (!e.Data.Contains(id)) {
                    continue;
                }
                // Raises every name listed for the id, in the order given in the table.
                foreach (var propertyName in ControlIds[id]) {
                    RaisePropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// OnTimer
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimer(Object sender, System.Timers.ElapsedEventArgs e) {
            // Raised unconditionally on every tick, whether or not the pin changed.
            RaisePropertyChanged(nameof(OxyValveState));
        }

        /// <summary>
        /// OxyLedCuttingChg
        /// </summary>
        public Boolean BtnLedSetTorchChg {
            // Reads the active flag of OxyLedCuttingChg, not of the set-torch button.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.IsActive(PMID.OxyLedCuttingChg);
            // Assignments are discarded; the value always comes from the store.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// OxyBurningDelay
        /// </summary>
        public Double BurningDelay {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.GetValue(PMID.OxyBurningDelay);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Publishes only when the new value differs from the stored one by at least
                // CommonSharedConstants.DoubleValueDifference. The setter never writes the store,
                // so the getter keeps returning the old value until the store changes and
                // OnControlsUpdated raises BurningDelay. Example: with 2.0 stored, assigning 2.0
                // does nothing, and assigning 2.5 publishes ControlAction(OxyBurningDelay, 2.5).
                if (Math.Abs(_controls.GetValue(PMID.OxyBurningDelay) - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBurningDelay, value)));
            }
        }

        /// <summary>
        /// OxyCuttingPrepDelayIncVal
        /// </summary>
        public Double BurningDelayIncVal {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.GetValue(PMID.OxyCuttingPrepDelayIncVal);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Same tolerance check and publish-only behaviour as BurningDelay, against
                // OxyCuttingPrepDelayIncVal.
                if (Math.Abs(_controls.GetValue(PMID.OxyCuttingPrepDelayIncVal) - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyCuttingPrepDelayIncVal, value)));
            }
        }

        /// <summary>
        /// OxyCutOffDelay
        /// </summary>
        public Double CutOffDelay {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.GetValue(PMID.OxyCutOffDelay);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Same tolerance check and publish-only behaviour, against OxyCutOffDelay.
                if (Math.Abs(_controls.GetValue(PMID.OxyCutOffDelay) - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyCutOffDelay, value)));
            }
        }

        /// <summary>
        /// OxyCutOffDelayIncVal
        /// </summary>
        public Double CutOffDelayIncVal {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.GetValue(PMID.OxyCutOffDelayIncVal);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Same tolerance check and publish-only behaviour, against OxyCutOffDelayIncVal.
                if (Math.Abs(_controls.GetValue(PMID.OxyCutOffDelayIncVal) - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyCutOffDelayIncVal, value)));
            }
        }

        /// <summary>
        /// OxyCuttingFeed
        /// </summary>
        public Double FeedRateDesired {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.GetValue(PMID.OxyCuttingFeed);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Same tolerance check against OxyCuttingFeed. The value copied to the jog rate is
                // read from the store, not from whatever was last assigned here.
                if (Math.Abs(_controls.GetValue(PMID.OxyCuttingFeed) - value) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                _controlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyCuttingFeed, value)));
            }
        }

        /// <summary>
        /// FrRrCurMinuteId
        /// </summary>
        public Double FeedRateCurrent => _controls.GetValue(PMID.FrRrCurMinuteId);

        /// <summary>
        /// OxyBtnSetTorch
        /// </summary>
        public Boolean BtnSetTorchEnabled =>
            _controls.IsEnabled(PMID.OxyBtnSetTorch);

        /// <summary>
        /// OxyBtnSetRegUsed
        /// </summary>
        public Boolean BtnSetRegulationUsedEnabled =>
            _controls.IsEnabled(PMID.OxyBtnSetRegUsed);

        /// <summary>
        /// OxyBtnCuttingFeedMinus
        /// </summary>
        public Boolean BtnFeedRateDesiredMinusEnabled =>
            _controls.IsEnabled(PMID.OxyBtnCuttingFeedMinus);

        /// <summary>
        /// OxyBtnCuttingFeedPlus
        /// </summary>
        public Boolean BtnFeedRateDesiredPlusEnabled =>
            _controls.IsEnabled(PMID.OxyBtnCuttingFeedPlus);

        /// <summary>
        /// OxyBtnActiveOutput
        /// </summary>
        public Boolean BtnSetActiveOutputEnabled =>
            _controls.IsEnabled(PMID.OxyBtnActiveOutput);

        /// <summary>
        /// OxyBtnSetTorch
        /// </summary>
        public Boolean BtnSetTorchState {
            // Reflects the store's active flag for the button; the empty setter drops any
            // assignment.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.IsActive(PMID.OxyBtnSetTorch);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// OxyBtnSetRegUsed
        /// </summary>
        public Boolean BtnSetRegulationUsedState {
            // Active flag of OxyBtnSetRegUsed; assignments are ignored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.IsActive(PMID.OxyBtnSetRegUsed);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// OxyBtnCuttingFeedMinus
        /// </summary>
        public Boolean BtnFeedRateDesiredMinusState {
            // Active flag of the feed-minus button; assignments are ignored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.IsActive(PMID.OxyBtnCuttingFeedMinus);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// OxyBtnCuttingFeedPlus
        /// </summary>
        public Boolean BtnFeedRateDesiredPlusState {
            // Active flag of the feed-plus button; assignments are ignored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.IsActive(PMID.OxyBtnCuttingFeedPlus);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// OxyBtnActiveOutput
        /// </summary>
        public Boolean BtnSetActiveOutputState {
            // Active flag of OxyBtnActiveOutput; assignments are ignored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.IsActive(PMID.OxyBtnActiveOutput);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// OxyBtnTurnAllGasOutputs
        /// </summary>
        public Boolean BtnTurnAllGasOutputsEnabled =>
            _controls.IsEnabled(PMID.OxyBtnTurnAllGasOutputs);

        /// <summary>
        /// OxyBtnTurnAllGasOutputs
        /// </summary>
        public Boolean BtnTurnAllGasOutputsState {
            // Active flag of the gas outputs button, refreshed by its command handler and by
            // OnControlsUpdated.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controls.IsActive(PMID.OxyBtnTurnAllGasOutputs);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// The cutting oxygen valve, under the pin name the settings page maps it to.
        /// </summary>
        public Boolean OxyValveState =>
            _controls?.PinState?.OutputPins.FirstOrDefault(s => s.Descriptor.PeriphInfo.ConfigName == OxySignalKeys.OutCuttingOxySignalKey)?.IsActive ?? false;

        /// <summary>
        /// _turnAllGasOutputsCommand
        /// </summary>
        public ICommand TurnAllGasOutputsCommand => _turnAllGasOutputsCommand ?? (_turnAllGasOutputsCommand = new RelayCommand(RaiseCommand_TurnAllGasOutputs));

        /// <summary>
        /// _setTorchCommand
        /// </summary>
        public ICommand SetTorchCommand => _setTorchCommand ?? (_setTorchCommand = new RelayCommand(RaiseCommand_SetTorch));

        /// <summary>
        /// _setRegulationUsedCommand
        /// </summary>
        public ICommand SetRegulationUsedCommand => _setRegulationUsedCommand ?? (_setRegulationUsedCommand = new RelayCommand(RaiseCommand_SetRegulationUsed));

        /// <summary>
        /// _feedRateDesiredMinusCommand
        /// </summary>
        public ICommand FeedRateDesiredMinusCommand => _feedRateDesiredMinusCommand ?? (_feedRateDesiredMinusCommand = new RelayCommand(RaiseCommand_FeedRateDesiredMinus));

        /// <summary>
        /// _feedRateDesiredPlusCommand
        /// </summary>
        public ICommand FeedRateDesiredPlusCommand => _feedRateDesiredPlusCommand ?? (_feedRateDesiredPlusCommand = new RelayCommand(RaiseCommand_FeedRateDesiredPlus));

        /// <summary>
        /// _copyDesiredFeedToJoggingFeedCommand
        /// </summary>
        public ICommand CopyDesiredFeedToJoggingFeedCommand => _copyDesiredFeedToJoggingFeedCommand ?? (_copyDesiredFeedToJoggingFeedCommand = new RelayCommand(RaiseCommand_CopyDesiredFeedToJoggingFeed));

        /// <summary>
        /// _setActiveOutputCommand
        /// </summary>
        public ICommand SetActiveOutputCommand => _setActiveOutputCommand ?? (_setActiveOutputCommand = new RelayCommand(RaiseCommand_SetActiveOutput));

        #endregion // Public data

        #region Data
        /// <summary>
        /// Button id to command table, built once in the constructor and registered with the
        /// KeyboardManager.
        /// </summary>
        private readonly Dictionary<CompositeID, ICommand> CommandsIdentity;
        /// <summary>
        /// Shared control store resolved from SimpleIoc, which every property and handler reads or
        /// writes through.
        /// </summary>
        private readonly PmControls _controls;
        /// <summary>
        /// Control id to dependent property names, consulted by OnControlsUpdated on each store
        /// update.
        /// </summary>
        private readonly Dictionary<CompositeID, String[]> ControlIds;
        /// <summary>
        /// Refresh timer started in the constructor, driving OnTimer every 100 ms.
        /// </summary>
        private readonly Timer _timer;
        /// <summary>
        /// Backing delegate for ControlActionDone, raised by the command handlers and the value
        /// setters.
        /// </summary>
        private EventHandler<EventArgs<ControlAction>> _controlActionDone;
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                var handler = _controlActionDone;
                EventHandler<EventArgs<ControlAction>> previous;
                // Lock-free subscribe: combine the new handler with a snapshot and install the
                // result only if the field still holds that snapshot. Otherwise retry with the
                // value CompareExchange returned, so concurrent subscribers cannot overwrite each
                // other.
                do {
                    previous = handler;
                    var combined = (EventHandler<EventArgs<ControlAction>>)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _controlActionDone, combined, previous);
                } while (handler != previous);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                var handler = _controlActionDone;
                EventHandler<EventArgs<ControlAction>> previous;
                // Same compare-and-retry loop for removal; removing a handler that is not
                // subscribed leaves the delegate unchanged.
                do {
                    previous = handler;
                    var reduced = (EventHandler<EventArgs<ControlAction>>)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _controlActionDone, reduced, previous);
                } while (handler != previous);
            }
        }
        /// <summary>
        /// Delegate bound to OnControlsUpdated once in the constructor, so every reader of
        /// ControlsUpdatedEventHandler gets the same instance.
        /// </summary>
        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> _controlsUpdatedEventHandler;
        /// <summary>
        /// Lazily filled by the matching command properties; once set, each property keeps
        /// returning the same RelayCommand.
        /// </summary>
        private ICommand _feedRateDesiredMinusCommand;
        private ICommand _feedRateDesiredPlusCommand;
        private ICommand _setActiveOutputCommand;
        private ICommand _setRegulationUsedCommand;
        private ICommand _turnAllGasOutputsCommand;
        private ICommand _copyDesiredFeedToJoggingFeedCommand;
        private ICommand _setTorchCommand;
        /// <summary>
        /// Returns the stored delegate, so whoever subscribes it with a control store can later
        /// remove it with the same reference.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _controlsUpdatedEventHandler;
        }
            #endregion // Data
        }
}
