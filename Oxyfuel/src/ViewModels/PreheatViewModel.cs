/*
 * Exposes the preheat controls as bindable properties and commands over a shared PmControls store
 * taken from the MVVM Light container. Getters read the store on every call. Delay edits and
 * button presses go out as ControlAction events through ControlActionDone. When the store reports
 * changed control IDs through ControlsUpdatedEventHandler, OnControlsUpdated looks each ID up in a
 * map of property names and raises PropertyChanged for each name, so the view reads the store
 * again. A 100 ms timer also refreshes the countdown text and the two valve lamps, and the button
 * commands are registered with a keyboard manager by control ID.
 */
using System;
using System.Linq;
using System.Timers;
using System.Windows.Input;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Oxyfuel.Signals;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Models;

namespace Oxyfuel.ViewModels
{
    /// <summary>
    /// Holds no copy of any control value, so what the view shows is only as current as the last
    /// PropertyChanged raised for that property.
    /// </summary>
    public class PreheatViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Carries each requested change, a control ID plus a value, to its listeners. Button
        /// presses are also written to the store first; delay edits are not.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;
        /// <summary>
        /// Is a public property so that the publisher of control updates can attach it. It is set
        /// once, at the end of the constructor, and points at OnControlsUpdated.
        /// </summary>
        public EventHandler<EventArgs<System.Collections.Generic.HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

        /// <summary>
        /// Maps a control ID to the names of the properties whose getters depend on it.
        /// OnControlsUpdated uses it to decide which notifications to raise.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<CompositeID, string[]> _pinPropertyMap;
        /// <summary>
        /// Maps button control IDs to their commands and is handed to the keyboard manager's
        /// RegisterAllCommands, so those commands run with the same enabled check as the on-screen
        /// buttons.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<CompositeID, ICommand> _commandPropertyMap;
        private readonly PmControls _controlStateCollection;
        private readonly Timer _secTimer;

        #region Commands

        private ICommand _setPreheatCommand;
        public ICommand SetPreheatCommand
        {
            // Created on first read and cached, so every read returns the same RelayCommand
            // instance. The other commands use the same pattern, and BuildCommandPropertyMap
            // creates the ones it lists by reading them.
            get { return _setPreheatCommand ?? (_setPreheatCommand = new RelayCommand(SetPreheat)); }
        }

        private ICommand _abortPreheatWithTrainingCommand;
        public ICommand AbortPreheatWithTrainingCommand
        {
            get { return _abortPreheatWithTrainingCommand ?? (_abortPreheatWithTrainingCommand = new RelayCommand(AbortPreheatWithTraining)); }
        }

        private ICommand _abortPreheatCommand;
        public ICommand AbortPreheatCommand
        {
            get { return _abortPreheatCommand ?? (_abortPreheatCommand = new RelayCommand(AbortPreheat)); }
        }

        private ICommand _setKeepPreheatCommand;
        public ICommand SetKeepPreheatCommand
        {
            get { return _setKeepPreheatCommand ?? (_setKeepPreheatCommand = new RelayCommand(SetKeepPreheat)); }
        }

        private ICommand _setManualPreheatModeCommand;
        public ICommand SetManualPreheatModeCommand
        {
            get { return _setManualPreheatModeCommand ?? (_setManualPreheatModeCommand = new RelayCommand(SetManualPreheatMode)); }
        }

        private ICommand _increasePreheatTimeCommand;
        public ICommand IncreasePreheatTimeCommand
        {
            get { return _increasePreheatTimeCommand ?? (_increasePreheatTimeCommand = new RelayCommand(IncreasePreheatTime)); }
        }

        #endregion

        #region PropertyAccessor

        public bool GasValveState
        {
            get
            {
                // A missing store reads as a closed valve rather than throwing.
                if (_controlStateCollection == null) return false;

                // The gas valve is found by the pin name the settings page maps it under. If the
                // name is missing or the pin state is not yet known, the valve reads as closed.
                if (_controlStateCollection.PinState?.OutputPins.FirstOrDefault(s => s.Descriptor.PeriphInfo.ConfigName == OxySignalKeys.OutPreheatGasSignalKey) is OutputSignalState pinState)
                {
                    return pinState.IsActive;
                }

                return false;
            }
        }

        public bool OxyValveState
        {
            get
            {
                // Does the same lookup as the gas valve, written with null-conditionals. A null
                // store, a null pin state or no pin carrying the oxygen key all end in false.
                var pinState = _controlStateCollection?.PinState?.OutputPins.FirstOrDefault(s => s.Descriptor.PeriphInfo.ConfigName == OxySignalKeys.OutPreheatOxySignalKey);

                return pinState?.IsActive ?? false;
            }
        }

        public bool BtnLedSetPreheatChg
        {
            // This getter and the other button and delay getters read the store without a null
            // check, so they rely on the container having supplied a PmControls instance.
            get { return _controlStateCollection.IsActive(PMID.OxyLedPreheatChg); }
            set { }
        }

        public bool BtnLedPreheatInProgress
        {
            get { return _controlStateCollection.IsActive(PMID.OxyLedPreheatInProgress); }
            set { }
        }


        public double PreheatDelay
        {
            get { return _controlStateCollection.GetValue(PMID.OxyPreheatDelay); }
            set
            {
                // Publishes only when the new value differs from the stored one by at least the
                // shared tolerance; with 5.0 stored, setting 5.0 again raises nothing. The store
                // is not written here. Its value changes when an update for this ID arrives, and
                // that update raises PreheatDelay again through the pin map.
                if (Math.Abs(_controlStateCollection.GetValue(PMID.OxyPreheatDelay) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyPreheatDelay, value)));
            }
        }

        public double PreheatDelayIncVal
        {
            get { return _controlStateCollection.GetValue(PMID.OxyPreheatDelayIncVal); }
            set
            {
                // Uses the same tolerance check and outbound-only write as PreheatDelay.
                if (Math.Abs(_controlStateCollection.GetValue(PMID.OxyPreheatDelayIncVal) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyPreheatDelayIncVal, value)));
            }
        }

        public double PreheatOffDelay
        {
            get { return _controlStateCollection.GetValue(PMID.OxyPreheatOffDelay); }
            set
            {
                // Uses the same tolerance check and outbound-only write as PreheatDelay.
                if (Math.Abs(_controlStateCollection.GetValue(PMID.OxyPreheatOffDelay) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyPreheatOffDelay, value)));
            }
        }

        public double PreheatOffDelayIncVal
        {
            get { return _controlStateCollection.GetValue(PMID.OxyPreheatOffDelayIncVal); }
            set
            {
                // Uses the same tolerance check and outbound-only write as PreheatDelay.
                if (Math.Abs(_controlStateCollection.GetValue(PMID.OxyPreheatOffDelayIncVal) - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyPreheatOffDelayIncVal, value)));
            }
        }

        public string PreheatTimeToComplete
        {
            get
            {
                // Shows blank text while no preheat is running, so old counter values are not
                // displayed.
                if (!BtnLedPreheatInProgress) return string.Empty;

                // The store holds seconds, so 3725 becomes 01:02:05. The hh specifier shows only
                // the hours part of the TimeSpan, so 90000 seconds (one day and one hour) displays
                // as 01:00:00.
                var t = TimeSpan.FromSeconds(_controlStateCollection.GetValue(PMID.OxyPreheatTimeToComplete));
                return t.ToString(@"hh\:mm\:ss");
            }
        }

        public string PreheatTimeElapsed
        {
            get
            {
                if (!BtnLedPreheatInProgress) return string.Empty;

                // Formatted the same way as PreheatTimeToComplete, so whole days are dropped here
                // too.
                var t = TimeSpan.FromSeconds(_controlStateCollection.GetValue(PMID.OxyPreheatTimeElapsed));
                return t.ToString(@"hh\:mm\:ss");
            }
        }

        public bool BtnSetPreheatEnabled
        {
            // The Enabled and State getters query the same IDs, through IsEnabled and IsActive
            // respectively. Each command method checks the Enabled form before doing anything.
            get { return _controlStateCollection.IsEnabled(PMID.OxyBtnSetPreheat); }
            set { }
        }

        public bool BtnAbortPreheatWithTrainingEnabled
        {
            get { return _controlStateCollection.IsEnabled(PMID.OxyBtnAbortPreheatWithTraining); }
            set { }
        }

        public bool BtnAbortPreheatEnabled
        {
            get { return _controlStateCollection.IsEnabled(PMID.OxyBtnAbortPreheat); }
            set { }
        }

        public bool BtnSetKeepPreheatEnabled
        {
            get { return _controlStateCollection.IsEnabled(PMID.OxyBtnSetKeepPreheat); }
            set { }
        }

        public bool BtnSetManualPreheatModeEnabled
        {
            get { return _controlStateCollection.IsEnabled(PMID.OxyBtnSetManualPreheatMode); }
            set { }
        }

        public bool BtnIncreasePreheatTimeEnabled
        {
            get { return _controlStateCollection.IsEnabled(PMID.OxyBtnIncreasePreheatTime); }
            set { }
        }

        public bool BtnSetPreheatState
        {
            get { return _controlStateCollection.IsActive(PMID.OxyBtnSetPreheat); }
            set { }
        }

        public bool BtnSetKeepPreheatState
        {
            get { return _controlStateCollection.IsActive(PMID.OxyBtnSetKeepPreheat); }
            set { }
        }

        public bool BtnAbortPreheatWithTrainingState
        {
            get { return _controlStateCollection.IsActive(PMID.OxyBtnAbortPreheatWithTraining); }
            set { }
        }

        public bool BtnAbortPreheatState
        {
            get { return _controlStateCollection.IsActive(PMID.OxyBtnAbortPreheat); }
            set { }
        }

        public bool BtnSetManualPreheatModeState
        {
            get { return _controlStateCollection.IsActive(PMID.OxyBtnSetManualPreheatMode); }
            set { }
        }

        public bool BtnIncreasePreheatTimeState
        {
            get { return _controlStateCollection.IsActive(PMID.OxyBtnIncreasePreheatTime); }
            set { }
        }

        #endregion

        #region Constructor

        public PreheatViewModel()
        {
            // Resolved from the container rather than created here, so PmControls must be
            // registered before this view model is constructed.
            _controlStateCollection = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PmControls>();

            // Built before ControlsUpdatedEventHandler is assigned, so OnControlsUpdated never
            // runs against a null map.
            _pinPropertyMap = BuildPinPropertyMap();

            // The timer fires every 100 ms on a thread-pool thread and re-reads both countdown
            // strings and both valve lamps, so the running time advances on screen even when no
            // control update for those values arrives, and the lamps follow their output pins.
            _secTimer = new Timer(100);
            // The handler only raises notifications; the getters it names do the store reads.
            _secTimer.Elapsed += OnElapsedTimeEvent;
            _secTimer.Start();

            // Building this map reads the command properties, which creates and caches their
            // RelayCommand instances.
            _commandPropertyMap = BuildCommandPropertyMap();

            var keyboardManager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<KeyboardManager>();
            // Registers the same cached command instances the view binds to, so a keyboard action
            // and a button click go through one guarded method.
            keyboardManager.RegisterAllCommands(_commandPropertyMap);

            // Assigned after both maps exist. A publisher can obtain the handler only from a
            // constructed object, so it never sees a half-built one.
            ControlsUpdatedEventHandler = new EventHandler<EventArgs<System.Collections.Generic.HashSet<CompositeID>>>(OnControlsUpdated);
        }
        #endregion

        #region Command Implementation

        /// <summary>
        /// Every command method follows the same order: return if the button is disabled, mark the
        /// button active in the store with 1, raise PropertyChanged, then publish the press with
        /// value 1. The store is written first, so the view and any listener reading the store
        /// already see the button as active.
        /// </summary>
        private void SetPreheat()
        {
            if (!BtnSetPreheatEnabled)
            {
                return;
            }

            _controlStateCollection.SetValue(PMID.OxyBtnSetPreheat, 1d);
            RaisePropertyChanged(nameof(BtnSetPreheatState));
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnSetPreheat, 1d)));
        }

        private void AbortPreheatWithTraining()
        {
            if (!BtnAbortPreheatWithTrainingEnabled)
            {
                return;
            }

            _controlStateCollection.SetValue(PMID.OxyBtnAbortPreheatWithTraining, 1d);
            // Raises the off delay, which this button affects, rather than the button's own state
            // property.
            RaisePropertyChanged("PreheatOffDelay");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnAbortPreheatWithTraining, 1d)));
        }

        private void AbortPreheat()
        {
            if (!BtnAbortPreheatEnabled)
            {
                return;
            }

            _controlStateCollection.SetValue(PMID.OxyBtnAbortPreheat, 1d);
            RaisePropertyChanged("PreheatOffDelay");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnAbortPreheat, 1d)));
        }

        private void SetKeepPreheat()
        {
            if (!BtnSetKeepPreheatEnabled)
            {
                return;
            }

            _controlStateCollection.SetValue(PMID.OxyBtnSetKeepPreheat, 1d);
            // The keep and increase buttons raise PreheatDelay instead, matching their pin-map
            // entries.
            RaisePropertyChanged("PreheatDelay");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnSetKeepPreheat, 1d)));
        }

        private void SetManualPreheatMode()
        {
            if (!BtnSetManualPreheatModeEnabled)
            {
                return;
            }

            _controlStateCollection.SetValue(PMID.OxyBtnSetManualPreheatMode, 1d);
            RaisePropertyChanged("PreheatOffDelay");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnSetManualPreheatMode, 1d)));
        }

        private void IncreasePreheatTime()
        {
            if (!BtnIncreasePreheatTimeEnabled)
            {
                return;
            }

            _controlStateCollection.SetValue(PMID.OxyBtnIncreasePreheatTime, 1d);
            RaisePropertyChanged("PreheatDelay");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyBtnIncreasePreheatTime, 1d)));
        }
        #endregion

        #region Maps

        private System.Collections.Generic.Dictionary<CompositeID, string[]> BuildPinPropertyMap()
        {
            // After construction the field is set, so any later call throws instead of returning a
            // second map.
            if (_pinPropertyMap != null)
            {
                throw new InvalidOperationException(string.Format("{0} is already initialized", "_pinPropertyMap"));
            }

            var map = new System.Collections.Generic.Dictionary<CompositeID, string[]>();

            map.Add(PMID.OxyLedPreheatChg, new[] { "BtnLedSetPreheatChg" });
            // The in-progress lamp also refreshes both time strings, because their getters return
            // empty text while it is off. When a preheat starts or ends, the strings appear or
            // clear with the lamp.
            map.Add(PMID.OxyLedPreheatInProgress, new[] { "BtnLedPreheatInProgress", "PreheatTimeToComplete", "PreheatTimeElapsed" });

            map.Add(PMID.OxyPreheatDelay, new[] {"PreheatDelay"});
            map.Add(PMID.OxyPreheatDelayIncVal, new[] { "PreheatDelayIncVal" });
            map.Add(PMID.OxyPreheatOffDelay, new[] { "PreheatOffDelay" });
            map.Add(PMID.OxyPreheatOffDelayIncVal, new[] { "PreheatOffDelayIncVal" });
            // An update to a time value refreshes only its own text. The timer also refreshes both
            // strings every tick.
            map.Add(PMID.OxyPreheatTimeToComplete, new[] { "PreheatTimeToComplete" });
            map.Add(PMID.OxyPreheatTimeElapsed, new[] { "PreheatTimeElapsed" });

            // Each button ID refreshes its own enabled and state properties and the delay it
            // affects, so a press or a lock reported by the machine updates all of them.
            map.Add(PMID.OxyBtnSetPreheat, new[] { "BtnSetPreheatEnabled", "BtnSetPreheatState", "PreheatDelay" });
            map.Add(PMID.OxyBtnAbortPreheatWithTraining, new[] { "BtnAbortPreheatWithTrainingEnabled", "BtnAbortPreheatWithTrainingState", "PreheatOffDelay" });
            map.Add(PMID.OxyBtnAbortPreheat, new[] { "BtnAbortPreheatEnabled", "BtnAbortPreheatState", "PreheatOffDelay" });
            map.Add(PMID.OxyBtnSetKeepPreheat, new[] { "BtnSetKeepPreheatEnabled", "BtnSetKeepPreheatState", "PreheatDelay" });
            map.Add(PMID.OxyBtnSetManualPreheatMode, new[] { "BtnSetManualPreheatModeEnabled", "BtnSetManualPreheatModeState", "PreheatOffDelay" });
            map.Add(PMID.OxyBtnIncreasePreheatTime, new[] { "BtnIncreasePreheatTimeEnabled", "BtnIncreasePreheatTimeState", "PreheatDelay" });


            return map;
        }

        private System.Collections.Generic.Dictionary<CompositeID, ICommand> BuildCommandPropertyMap()
        {
            // Uses the same guard as the pin map. After construction, any further call throws.
            if (_commandPropertyMap != null)
            {
                throw new InvalidOperationException(string.Format("{0} is already initialized", "_commandPropertyMap"));
            }

            // Lists five of the six commands. The keep-preheat command is reached only through
            // SetKeepPreheatCommand.
            return new System.Collections.Generic.Dictionary<CompositeID, ICommand>
                {
                    { PMID.OxyBtnSetPreheat, SetPreheatCommand },
                    { PMID.OxyBtnAbortPreheat, AbortPreheatCommand },
                    { PMID.OxyBtnAbortPreheatWithTraining, AbortPreheatWithTrainingCommand },
                    { PMID.OxyBtnSetManualPreheatMode, SetManualPreheatModeCommand },
                    { PMID.OxyBtnIncreasePreheatTime, IncreasePreheatTimeCommand }
                };
        }
        #endregion

        void OnControlsUpdated(object sender, EventArgs<System.Collections.Generic.HashSet<CompositeID>> e)
        {
            // controls were updated, lets fire our action notifiers
            foreach (var key in _pinPropertyMap.Keys)
            {
                // Map keys absent from the update set are skipped, and IDs in the set that are not
                // in the map are ignored. e.Data must be non-null. A set holding only the
                // in-progress lamp ID raises BtnLedPreheatInProgress, PreheatTimeToComplete and
                // PreheatTimeElapsed. A name listed under several IDs, such as PreheatDelay, is
                // raised once for each matching ID.
                if (!e.Data.Contains(key))
                    continue;

                for (var index = 0; index < _pinPropertyMap[key].Length; ++index)
                    RaisePropertyChanged(_pinPropertyMap[key][index]);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread, because the timer is given no
        /// synchronizing object. It raises notifications only; the bound getters do the actual
        /// store reads.
        /// </summary>
        private void OnElapsedTimeEvent(object source, ElapsedEventArgs e)
        {
            RaisePropertyChanged("PreheatTimeToComplete");
            RaisePropertyChanged("PreheatTimeElapsed");
            RaisePropertyChanged(nameof(GasValveState));
            RaisePropertyChanged(nameof(OxyValveState));
        }
    }
}
