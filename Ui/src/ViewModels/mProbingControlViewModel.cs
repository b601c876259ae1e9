/*
 * Backs five probing buttons (X plus, X minus, Y plus, Y minus, Z) with properties that read their
 * active and enabled flags live from the shared PmControls object. Pressing a button, either
 * through a WPF binding or through a shortcut registered with the KeyboardManager, runs the same
 * command instance. The command writes 1.0 to the control, refreshes its state binding and
 * publishes a ControlAction. When the controls report a set of updated ids, the view model raises
 * change notifications for the properties mapped to those ids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Shared.Models;
using Common.EventArgs;
using ViewModelBase = GalaSoft.MvvmLight.ViewModelBase;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using ObservableObject = GalaSoft.MvvmLight.ObservableObject;
using Ui.Abstract;
using Ui.Core;

namespace Ui.ViewModels
{
    public class mProbingControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region --Fields--

        /// <summary>
        /// Holds the button state; the view model keeps no copy, so every getter reads it afresh.
        /// </summary>
        private PmControls _controls;
        /// <summary>
        /// Maps each control id to the property names to refresh; the strings must match the
        /// property names exactly, or bindings stay stale.
        /// </summary>
        private Dictionary<CompositeID, String[]> _commandBindings;
        private KeyboardManager _keyboardManager;

        #endregion --Fields--

        #region --Constructor--

        /// <summary>
        /// Binds the probing buttons to the given controls and registers their commands for the
        /// keyboard shortcuts.
        /// </summary>
        public mProbingControlViewModel(PmControls controls, KeyboardManager keyboardManager)
        {
            _controls = controls;
            _keyboardManager = keyboardManager;
            // The table has to exist before RegisterSelf fills it.
            _commandBindings = new Dictionary<CompositeID, String[]>();
            RegisterSelf();
            // Reading the command getters here creates the command instances, so the keyboard
            // shortcuts and later bindings get the same objects.
            RegisterCommands();
            // Assigned last because OnObjectsUpdated relies on the table that RegisterSelf has
            // just filled.
            ControlsUpdatedEventHandler = OnObjectsUpdated;
        }

        #endregion --Constructor--

        #region --Properties--

        /// <summary>
        /// Only the constructor assigns this, through the private setter.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        protected void OnControlActionDone(ControlAction action)
        {
            // Copies the delegate first so an unsubscribe between the null check and the call
            // cannot make the call fail.
            EventHandler<EventArgs<ControlAction>> handler = ControlActionDone;
            if (handler != null) handler(this, new EventArgs<ControlAction>(action));
        }

        //**Enabled property is to enable/disable the control at all
        public Boolean BtnProbeXPlusState
        {
            get { return _controls.IsActive(PMID.BtnProbeXPlus); }
            // The assigned value is ignored; any assignment only raises a change notification so
            // the binding re-reads the getter from _controls.
            set { RaisePropertyChanged("BtnProbeXPlusState"); }
        }
        public Boolean BtnProbeXPlusEnabled { get { return _controls.IsEnabled(PMID.BtnProbeXPlus); } }

        public Boolean BtnProbeXMinusState
        {
            get { return _controls.IsActive(PMID.BtnProbeXMinus); }
            set { RaisePropertyChanged("BtnProbeXMinusState"); }
        }
        public Boolean BtnProbeXMinusEnabled { get { return _controls.IsEnabled(PMID.BtnProbeXMinus); } }

        public Boolean BtnProbeYPlusState
        {
            get { return _controls.IsActive(PMID.BtnProbeYPlus); }
            set { RaisePropertyChanged("BtnProbeYPlusState"); }
        }
        public Boolean BtnProbeYPlusEnabled { get { return _controls.IsEnabled(PMID.BtnProbeYPlus); } }

        public Boolean BtnProbeYMinusState
        {
            get { return _controls.IsActive(PMID.BtnProbeYMinus); }
            set { RaisePropertyChanged("BtnProbeYMinusState"); }
        }
        public Boolean BtnProbeYMinusEnabled { get { return _controls.IsEnabled(PMID.BtnProbeYMinus); } }

        public Boolean BtnProbeZState
        {
            get { return _controls.IsActive(PMID.BtnProbeZ); }
            set { RaisePropertyChanged("BtnProbeZState"); }
        }
        public Boolean BtnProbeZEnabled { get { return _controls.IsEnabled(PMID.BtnProbeZ); } }
        #endregion

        #region --Commands--

        #region Probing commands

        private ICommand _probeXPlusPressedCommand;
        public ICommand ProbeXPlusPressedCommand
        {
            // Created on first access and then cached, so every caller gets one shared instance.
            get { return _probeXPlusPressedCommand ?? (_probeXPlusPressedCommand = new RelayCommand(ProbeXPlusPressedCommandExecute)); }
        }

        private ICommand _probeXMinusPressedCommand;
        public ICommand ProbeXMinusPressedCommand
        {
            get { return _probeXMinusPressedCommand ?? (_probeXMinusPressedCommand = new RelayCommand(ProbeXMinusPressedCommandExecute)); }
        }

        private ICommand _probeYPlusPressedCommand;
        public ICommand ProbeYPlusPressedCommand
        {
            get { return _probeYPlusPressedCommand ?? (_probeYPlusPressedCommand = new RelayCommand(ProbeYPlusPressedCommandExecute)); }
        }

        private ICommand _probeYMinusPressedCommand;
        public ICommand ProbeYMinusPressedCommand
        {
            get { return _probeYMinusPressedCommand ?? (_probeYMinusPressedCommand = new RelayCommand(ProbeYMinusPressedCommandExecute)); }
        }

        private ICommand _probeZPressedCommand;
        public ICommand ProbeZPressedCommand
        {
            get { return _probeZPressedCommand ?? (_probeZPressedCommand = new RelayCommand(ProbeZPressedCommandExecute)); }
        }

        #endregion Probing commands

        #endregion --Commands--

        #region --Methods--

        private void RegisterSelf()
        {
            // Dictionary.Add throws on a duplicate key, so each id may be listed only once.
            _commandBindings.Add(PMID.BtnProbeXPlus, new string[] { "BtnProbeXPlusState", "BtnProbeXPlusEnabled" });
            _commandBindings.Add(PMID.BtnProbeXMinus, new string[] { "BtnProbeXMinusState", "BtnProbeXMinusEnabled" });
            _commandBindings.Add(PMID.BtnProbeYPlus, new string[] { "BtnProbeYPlusState", "BtnProbeYPlusEnabled" });
            _commandBindings.Add(PMID.BtnProbeYMinus, new string[] { "BtnProbeYMinusState", "BtnProbeYMinusEnabled" });
            _commandBindings.Add(PMID.BtnProbeZ, new string[] { "BtnProbeZState", "BtnProbeZEnabled" });
        }

        private void RegisterCommands()
        {
            Dictionary<CompositeID, ICommand> dic = new Dictionary<CompositeID, ICommand>();
            dic.Add(PMID.BtnProbeXPlus, ProbeXPlusPressedCommand);
            dic.Add(PMID.BtnProbeXMinus, ProbeXMinusPressedCommand);
            dic.Add(PMID.BtnProbeYPlus, ProbeYPlusPressedCommand);
            dic.Add(PMID.BtnProbeYMinus, ProbeYMinusPressedCommand);
            dic.Add(PMID.BtnProbeZ, ProbeZPressedCommand);
            // Hands the id-to-command map to the keyboard manager so that shortcuts run these
            // commands.
            _keyboardManager.RegisterAllCommands(dic);
        }

        /// <summary>
        /// Walks the five known ids and checks each one against the update set. For example, if
        /// e.Data holds BtnProbeZ plus ids not in the table, only BtnProbeZState and
        /// BtnProbeZEnabled are raised, and the other ids are ignored.
        /// </summary>
        private void OnObjectsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (CompositeID cid in _commandBindings.Keys)
            {
                if (e.Data.Contains(cid))
                {
                    for (int i = 0; i < _commandBindings[cid].Length; ++i)
                    {
                        RaisePropertyChanged(_commandBindings[cid][i]);
                    }
                }
            }
        }

        private void ProbeXMinusPressedCommandExecute()
        {
            // A disabled button does nothing: no value is written, no notification is raised and
            // no event fires.
            if (BtnProbeXMinusEnabled)
            {
                _controls.SetValue(PMID.BtnProbeXMinus, 1.0);
                RaisePropertyChanged("BtnProbeXMinusState");
                // Fires only after the control holds the new value, so subscribers reading
                // _controls see 1.0.
                OnControlActionDone(new ControlAction(PMID.BtnProbeXMinus, 1.0));
            }
        }

        private void ProbeXPlusPressedCommandExecute()
        {
            // Same guard-write-notify-publish sequence as the X minus command, applied to the X
            // plus control.
            if (BtnProbeXPlusEnabled)
            {
                _controls.SetValue(PMID.BtnProbeXPlus, 1.0);
                RaisePropertyChanged("BtnProbeXPlusState");
                OnControlActionDone(new ControlAction(PMID.BtnProbeXPlus, 1.0));
            }
        }

        private void ProbeYMinusPressedCommandExecute()
        {
            if (BtnProbeYMinusEnabled)
            {
                _controls.SetValue(PMID.BtnProbeYMinus, 1.0);
                RaisePropertyChanged("BtnProbeYMinusState");
                OnControlActionDone(new ControlAction(PMID.BtnProbeYMinus, 1.0));
            }
        }

        private void ProbeYPlusPressedCommandExecute()
        {
            if (BtnProbeYPlusEnabled)
            {
                _controls.SetValue(PMID.BtnProbeYPlus, 1.0);
                RaisePropertyChanged("BtnProbeYPlusState");
                OnControlActionDone(new ControlAction(PMID.BtnProbeYPlus, 1.0));
            }
        }

        /// <summary>
        /// Z follows the same sequence; the value written is always 1.0, so nothing here clears the
        /// control back.
        /// </summary>
        private void ProbeZPressedCommandExecute()
        {
            if (BtnProbeZEnabled)
            {
                _controls.SetValue(PMID.BtnProbeZ, 1.0);
                RaisePropertyChanged("BtnProbeZState");
                OnControlActionDone(new ControlAction(PMID.BtnProbeZ, 1.0));
            }
        }
        #endregion --Methods--
    }
}
