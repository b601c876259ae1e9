/*
 * Exposes the manual-ignition state to bound UI elements and turns the igniter buttons into
 * control writes. Every bound getter re-reads the shared PmControls instance taken from SimpleIoc,
 * so the view model keeps no copy of that state. Two paths refresh the UI: a 100 ms timer raises
 * change notifications for the gas valve and spark outputs, and HandleControlsUpdatedEvent looks
 * up updated control IDs in _controlBindings to find property names to notify. Each command writes
 * 1 to its control only while that control is enabled, notifies its state property and then
 * publishes ControlActionDone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows.Input;
using Common.EventArgs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Oxyfuel.Signals;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Models;
using Timer = System.Timers.Timer;

namespace Oxyfuel.ViewModels
{
    /// <summary>
    /// Implementation of the command view model for manual ignitions.
    /// </summary>
    public class mIgnitionViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Maps each control ID to the names of the bound properties that must be notified when it
        /// changes. The names are plain strings, so renaming a property without updating this map
        /// stops its refresh.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _controlBindings;
        private readonly PmControls _controls;

        /// <summary>
        /// The System.Timers.Timer raises Elapsed on a thread-pool thread unless a synchronizing
        /// object is set, so the notifications it triggers do not come from the UI thread.
        /// </summary>
        private readonly Timer _periodicTimer;

        #region Notify property changed

        /// <summary>
        /// Held as a property rather than an event so the publisher of control updates can pick up
        /// this handler. The constructor assigns it to HandleControlsUpdatedEvent.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        protected void OnControlActionDone(ControlAction action)
        {
            // Copying to a local means a subscriber that detaches between the null check and the
            // call cannot cause a null invocation.
            var handler = ControlActionDone;
            if (handler != null) handler(this, new EventArgs<ControlAction>(action));
        }

        #endregion

        #region Data bindings

        /// <summary>
        /// This getter returns gas valve commuted state.
        /// </summary>
        public bool GasValveState => _controls?.PinState?.OutputPins.FirstOrDefault(s => s.Descriptor.PeriphInfo.ConfigName == OxySignalKeys.OutFiringGasSignalKey)?.IsActive ?? false;

        /// <summary>
        /// This getter returns spark switch signal commuted state.
        /// </summary>
        public bool SparkOutputState => _controls?.PinState?.OutputPins.FirstOrDefault(s => s.Descriptor.PeriphInfo.ConfigName == OxySignalKeys.OutFiringSparkSignalKey)?.IsActive ?? false;


        /// <summary>
        /// The empty setter throws away any value written by a binding. The getter always reads the
        /// live control state.
        /// </summary>
        public bool BtnLedSetIgniterChg
        {
            get { return _controls.IsActive(PMID.OxyLedIgniterChg); }
            set { }
        }

        public bool BtnSetIgniterEnabled
        {
            get { return _controls.IsEnabled(PMID.OxyBtnSetIgniter); }
            set { }
        }

        public bool BtnSetKeepIgniterEnabled
        {
            get { return _controls.IsEnabled(PMID.OxyBtnSetKeepIgniter); }
            set { }
        }

        public bool BtnSetIgniterState
        {
            get { return _controls.IsActive(PMID.OxyBtnSetIgniter); }
            set { }
        }

        public bool BtnSetKeepIgniterState
        {
            get { return _controls.IsActive(PMID.OxyBtnSetKeepIgniter); }
            set { }
        }

        #endregion

        #region Commands

        private ICommand _setIgniterCommand;
        /// <summary>
        /// The command is created lazily and then reused. RegisterControlEventHandlers reads it in
        /// the constructor, so the keyboard and the UI share the same instance.
        /// </summary>
        public ICommand SetIgniterCommand => _setIgniterCommand ?? (_setIgniterCommand = new RelayCommand(SetIgniter));

        private ICommand _setKeepIgniterCommand;
        public ICommand SetKeepIgniterCommand => _setKeepIgniterCommand ?? (_setKeepIgniterCommand = new RelayCommand(SetKeepIgniter));
        #endregion

        public mIgnitionViewModel()
        {
            ControlsUpdatedEventHandler = HandleControlsUpdatedEvent;

            // The interval is in milliseconds, so the polled outputs refresh about ten times a
            // second.
            _periodicTimer = new Timer(100);
            _periodicTimer.Elapsed += OnPeriodicTimerTriggered;

            _controls = SimpleIoc.Default.GetInstance<PmControls>();

            // OxyLedIgniterChg is mapped to SparkOutputState, so an update of that control
            // refreshes the spark output binding.
            _controlBindings = new Dictionary<CompositeID, string[]>()
            {
                { PMID.OxyLedIgniterChg,     new string[] {"SparkOutputState"} },
                { PMID.OxyBtnSetIgniter,     new string[] {       "BtnSetIgniterEnabled",     "BtnSetIgniterState"} },
                { PMID.OxyBtnSetKeepIgniter, new string[] {"BtnSetKeepIgniterEnabled", "BtnSetKeepIgniterState"} },
            };

            RegisterControlEventHandlers();

            // The timer starts only after _controls and the bindings are assigned, so the first
            // tick reads a populated control set.
            _periodicTimer.Start();
        }

        private void RegisterControlEventHandlers()
        {
            var keyboardManager = SimpleIoc.Default.GetInstance<KeyboardManager>();
            // Only the set-igniter command is registered with the keyboard. The keep-igniter
            // action is reachable only through SetKeepIgniterCommand.
            var ownedControls = new Dictionary<CompositeID, ICommand>
            {
                { PMID.OxyBtnSetIgniter, SetIgniterCommand },
            };

            keyboardManager.RegisterAllCommands(ownedControls);
        }

        private void SetIgniter()
        {
            // The enabled state is read fresh at the moment of the call. When the button is
            // disabled, nothing is written and no ControlActionDone event is raised.
            if (BtnSetIgniterEnabled)
            {
                _controls.SetValue(PMID.OxyBtnSetIgniter, 1);
                RaisePropertyChanged("BtnSetIgniterState");
                OnControlActionDone(new ControlAction(PMID.OxyBtnSetIgniter, 1));
            }
        }

        private void SetKeepIgniter()
        {
            if (BtnSetKeepIgniterEnabled)
            {
                _controls.SetValue(PMID.OxyBtnSetKeepIgniter, 1);
                RaisePropertyChanged("BtnSetKeepIgniterState");
                OnControlActionDone(new ControlAction(PMID.OxyBtnSetKeepIgniter, 1));
            }
        }

        /// <summary>
        /// Event handler invoked when a Control has been updated by the event manager.
        /// This mecanism ensures the UI is updated upon Control changes.
        /// </summary>
        /// <param name="sender">The Control event manager publishing the event</param>
        /// <param name="eventArgs">The event arguments containing the IDs of the updated controls</param>
        private void HandleControlsUpdatedEvent(object sender, EventArgs<HashSet<CompositeID>> eventArgs)
        {
            // For example, Data = {OxyBtnSetIgniter} raises BtnSetIgniterEnabled and then
            // BtnSetIgniterState. IDs that are not in the map are ignored.
            foreach (var id in _controlBindings.Keys)
            {
                if (eventArgs.Data.Contains(id))
                {
                    for (var i = 0; i < _controlBindings[id].Length; ++i)
                    {
                        RaisePropertyChanged(_controlBindings[id][i]);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler invoked on every period of the timer.
        /// This is used to periodically update the UI state.
        /// </summary>
        /// <param name="sender">The timer the event originated from</param>
        /// <param name="eventArgs">The event arguments associated to the elapsed event</param>
        private void OnPeriodicTimerTriggered(object sender, ElapsedEventArgs eventArgs)
        {
            // These two properties are notified on every tick whether or not the pins changed,
            // because they are not refreshed through control update events.
            RaisePropertyChanged("GasValveState");
            RaisePropertyChanged("SparkOutputState");
        }
    }
}
