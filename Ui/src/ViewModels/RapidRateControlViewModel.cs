using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;

namespace Ui.ViewModels
{
    public partial class RapidRateControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region CONTROL ACTION EVENT PUBLISHING

            #region FIELDS

            public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

            #endregion FIELDS

            #region METHODS

            private void NotifyControlActionDone(ControlAction act)
            {
                // Returns when nothing is subscribed, so actions raised before wiring are lost
                // rather than queued.
                if (ControlActionDone == null) return;
                ControlActionDone(this, new EventArgs<ControlAction>(act));
            }

            #endregion METHODS

        #endregion CONTROL ACTION ACTION EVENT PUBLISHING

        #region CONTROL UPDATED EVENT SUBSCRIBING
            #region FIELDS
            
            /// <summary>
            /// Handler given to the publisher of control updates; its private setter means it is
            /// assigned inside this class only.
            /// </summary>
            public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

            #endregion FIELDS

            #region METHODS

            private void OnControlsUpdatedEvent(object sender, EventArgs<HashSet<CompositeID>> e)
            {
                // Refreshes the bound properties of the ids that changed.
                FireUiUpdateEvents(e.Data);
            }

            /// <summary>
            /// Raises the bound property names of each changed id; ids with no binding are ignored.
            /// </summary>
            private void FireUiUpdateEvents(HashSet<CompositeID> ids)
            {
                foreach (var id in ids)
                {
                    if (!_uiUpdateEventBindings.TryGetValue(id, out var names)) continue;

                    foreach (var name in names)
                    {
                        RaisePropertyChanged(name);
                    }
                }
            }

            #endregion METHODS
        #endregion CONTROL UPDATED EVENT SUBSCRIBING

        #region FIELDS

            /// <summary>
            /// A dictionary of RelayCommands that run in response to the controls being clicked in the GUI.
            /// </summary>
            private readonly Dictionary<CompositeID, ICommand> _commands;
            /// <summary>
            /// A dictionary of properties that need to raise the property changed event when the composite ids are signalled.
            /// </summary>
            private readonly Dictionary<CompositeID, string[]> _uiUpdateEventBindings;
             //direct references to controls
            private readonly PmControls _pmControls;

            #region COMMANDS

            private ICommand _rapidRatePlusCommand;
            private ICommand _rapidRateMinusCommand;
            private ICommand _rapidRateMinCommand;
            private ICommand _rapidRateMaxCommand;
            private ICommand _sliderValueChangedCommand;

            #endregion COMMANDS

        #endregion FIELDS

        #region CONSTRUCTOR

            /// <summary>
            /// Reads the rapid-rate controls from the given controls and registers the rapid-rate
            /// buttons for the keyboard shortcuts.
            /// </summary>
            public RapidRateControlViewModel(PmControls pmControls, KeyboardManager keyboardManager)
            {
                _pmControls = pmControls;
                _commands = InitRequestHandlers();
                _uiUpdateEventBindings = InitUiUpdateEventBindings();
                ControlsUpdatedEventHandler = OnControlsUpdatedEvent;
                keyboardManager.RegisterAllCommands(_commands);
            }

        #endregion CONSTRUCTOR

        #region PROPERTIES

        #region COMMANDS

            public ICommand RapidRatePlusCommand
            {
                // Created on first access and then reused, so a binding always gets the same
                // command instance.
                get { return _rapidRatePlusCommand ?? (_rapidRatePlusCommand = new RelayCommand(DoRapidRatePlusCommand)); }
            }

            public ICommand RapidRateMinusCommand
            {
                get { return _rapidRateMinusCommand ?? (_rapidRateMinusCommand = new RelayCommand(DoRapidRateMinusCommand)); }
            }

            public ICommand RapidRateMinCommand
            {
                get { return _rapidRateMinCommand ?? (_rapidRateMinCommand = new RelayCommand(DoRapidRateMinCommand)); }
            }

            public ICommand RapidRateMaxCommand
            {
                get { return _rapidRateMaxCommand ?? (_rapidRateMaxCommand = new RelayCommand(DoRapidRateMaxCommand)); }
            }

            public ICommand SliderValueChangedCommand
            {
                // Generic RelayCommand receives the slider's old and new values from the event
                // binding.
                get { return _sliderValueChangedCommand ?? (_sliderValueChangedCommand = new RelayCommand<System.Windows.RoutedPropertyChangedEventArgs<double>>(OnSliderValueChanged)); }
            }

        #endregion COMMANDS

            #region versions of the cur_val_percent that take the CRs into account

            public bool RapidIsOverriden
            {
                // True whenever the current percent differs from the normal value, so it must be
                // refreshed together with RapidRateCurrentPercent, as the RrCurPercent binding
                // does.
                get { return (RapidRateCurrentPercent.DifferentFrom(RapidRateNormalValue)); }
            }

            #endregion versions of the cur_val_percent that take the CRs into account

            #region public access to the value of controls

                public double RapidRateCurrentPercent
                {
                    get { return _pmControls.GetValue(PMID.RrCurPercent); }
                    set
                    {
                        // if the line has changed because of a reflex (was directly issued by Bridge), do not issue a response ControlAction, which would echo the request to Bridge
                        if (_pmControls.GetValue(PMID.RrCurPercent).IsApproximatelyEqual(value)) return;
                        // The stored value is not written here; the getter keeps returning the
                        // controller's value until an update arrives and the bindings for
                        // RrCurPercent refresh it.
                        NotifyControlActionDone(new ControlAction(PMID.RrCurPercent, value));

                        RaisePropertyChanged("RapidRateCurrentPercent");
                    }
                }
                public double RapidRateCurrentMinute
                {
                    get { return _pmControls.GetValue(PMID.RrCurMinuteId); }
                }
                public double RapidRateCurrentRev
                {
                    get { return _pmControls.GetValue(PMID.RrCurRevId); }
                }
                public double RapidRateMinValue
                {
                    get { return _pmControls.GetValue(PMID.RrMinId); }
                }
                public double RapidRateNormalValue
                {
                    get { return _pmControls.GetValue(PMID.RrNormalId); }
                }
                public double RapidRateMaxValue
                {
                    get { return _pmControls.GetValue(PMID.RrMaxId); }
                }
                
                public bool BtnRapidRatePlusState
                {
                    get { return _pmControls.IsActive(PMID.BtnRrPlus); }
                    // The setter ignores the value and only raises the change, so the view
                    // re-reads the state from the controls.
                    set { RaisePropertyChanged("BtnRapidRatePlusState"); }
                }

                public bool BtnRapidRatePlusEnabled
                {
                    get { return _pmControls.IsEnabled(PMID.BtnRrPlus); }
                }

                public bool BtnRapidRateMinusState
                {
                    get { return _pmControls.IsActive(PMID.BtnRrMinus); }
                    set { RaisePropertyChanged("BtnRapidRateMinusState"); }
                }

                public bool BtnRapidRateMinusEnabled
                {
                    get { return _pmControls.IsEnabled(PMID.BtnRrMinus); }
                }

                public bool BtnRapidRateMinState
                {
                    get { return _pmControls.IsActive(PMID.BtnRrMin); }
                    set { RaisePropertyChanged("BtnRapidRateMinState"); }
                }

                public bool BtnRapidRateMinEnabled
                {
                    get { return _pmControls.IsEnabled(PMID.BtnRrMin); }
                }

                public bool BtnRapidRateMaxState
                {
                    get { return _pmControls.IsActive(PMID.BtnRrMax); }
                    set { RaisePropertyChanged("BtnRapidRateMaxState"); }
                }

                public bool BtnRapidRateMaxEnabled
                {
                    get { return _pmControls.IsEnabled(PMID.BtnRrMax); }
                }

            #endregion public access to the value of controls

        #endregion PROPERTIES

        #region METHODS

        #region CLICK EVENT HANDLERS

            /// <summary>
            /// Command bound to the Rapid Rate + button click event. Is triggered using GUI binding.
            /// </summary>
            private void DoRapidRatePlusCommand()
            {
                // A disabled button sends nothing; the check reads the control's current enabled
                // flag, not the WPF command state, since RelayCommand is created without a
                // CanExecute.
                if (!BtnRapidRatePlusEnabled) return;
                // Asks the view to re-read the active state; the state itself changes only when
                // the controller reports the button.
                RaisePropertyChanged("BtnRapidRatePlusState");
                // The value 1 is sent for every press; the controller reads the button id, not an
                // amount.
                NotifyControlActionDone(new ControlAction(PMID.BtnRrPlus, 1));
            }

            /// <summary>
            /// Command bound to the Rapid Rate - button click event. Is triggered using GUI binding.
            /// </summary>
            private void DoRapidRateMinusCommand()
            {
                // Same rule as the plus button: a press on a disabled button is ignored.
                if (!BtnRapidRateMinusEnabled) return;
                RaisePropertyChanged("BtnRapidRateMinusState");
                NotifyControlActionDone(new ControlAction(PMID.BtnRrMinus, 1));
            }

            /// <summary>
            /// Command bound to the Rapid Rate Min button click event. Is triggered using GUI binding.
            /// </summary>
            private void DoRapidRateMinCommand()
            {
                // Same rule as the plus button: a press on a disabled button is ignored.
                if (!BtnRapidRateMinEnabled) return;
                RaisePropertyChanged("BtnRapidRateMinState");
                NotifyControlActionDone(new ControlAction(PMID.BtnRrMin, 1));
            }

            /// <summary>
            /// Command bound to the Rapid Rate Max button click event. Is triggered using GUI binding.
            /// </summary>
            private void DoRapidRateMaxCommand()
            {
                // Same rule as the plus button: a press on a disabled button is ignored.
                if (!BtnRapidRateMaxEnabled) return;
                RaisePropertyChanged("BtnRapidRateMaxState");
                NotifyControlActionDone(new ControlAction(PMID.BtnRrMax, 1));

            }
            /// <summary>
            /// Command bound to the Rapid Rate Slider value changed CurrentPercent. Is triggered using GUI binding.
            /// </summary>
            /// <param name="e">RoutedPropertyChangedEventArgs</param>
            private void OnSliderValueChanged(System.Windows.RoutedPropertyChangedEventArgs<double> e)
            {
                // Slider moves caused by a binding refresh arrive with the value already held, so
                // they are dropped; only a user move that differs from the stored percent is sent.
                if (e.NewValue.IsApproximatelyEqual(RapidRateCurrentPercent)) return;   // dont notify reflecting the change back to BRIDGE
                // The action carries the raw slider value; limiting it to the min and max values
                // is not done here.
                NotifyControlActionDone(new ControlAction(PMID.RrCurPercent, e.NewValue));
            }

            #endregion CLICK EVENT HANDLERS

            #region INITIALIZATION

                /// <summary>
                /// Initializes and returns the dictionary with the event handlers that are triggered by ControlAction requests.
                /// </summary>
                /// <returns>Dictionary of CompositeId s and event handlers</returns>
                private Dictionary<CompositeID, ICommand> InitRequestHandlers()
                {
                    // Returns the existing dictionary when one is already set, so repeated calls
                    // do not build a second set of commands.
                    if(_commands!=null)return _commands;

                    //dictionary will throw an argument exception if two keys with the sam composite ids are added
                    return new Dictionary<CompositeID, ICommand>
                    {
                        { PMID.BtnRrPlus, RapidRatePlusCommand },
                        { PMID.BtnRrMinus, RapidRateMinusCommand },
                        { PMID.BtnRrMin, RapidRateMinCommand },
                        { PMID.BtnRrMax, RapidRateMaxCommand }
                    };
                }

                /// <summary>
                /// Initializes and returns the dictionary with the controls and the properties of corresponding VMs  whose update events they fire..
                /// </summary>
                /// <returns>Dictionary of CompositeId s and Property names</returns>
                private Dictionary<CompositeID, string[]> InitUiUpdateEventBindings()
                {
                    // Returns the existing bindings when already set; otherwise a new dictionary
                    // is built on each call.
                    if(_uiUpdateEventBindings!=null)return _uiUpdateEventBindings;

                    var d = new Dictionary<CompositeID, string[]>();
                    // Each id lists every property whose getter reads it; a property missing from
                    // the list will not refresh on screen when that control changes.
                    d.Add(PMID.RrCurPercent, new[] { "RapidRateCurrentPercent", "RapidIsOverriden" });
                    d.Add(PMID.RrCurMinuteId, new[] { "RapidRateCurrentMinute"});
                    d.Add(PMID.RrCurRevId, new[] { "RapidRateCurrentRev"});
                    d.Add(PMID.RrMinId, new[] { "RapidRateMinValue"});
                    d.Add(PMID.RrNormalId, new[] { "RapidRateNormalValue"});
                    d.Add(PMID.RrMaxId, new[] { "RapidRateMaxValue"});
                    // Button ids refresh both the active state and the enabled flag, because the
                    // click handlers read the enabled flag before sending.
                    d.Add(PMID.BtnRrPlus, new[] { "BtnRapidRatePlusState", "BtnRapidRatePlusEnabled" });
                    d.Add(PMID.BtnRrMinus, new[] { "BtnRapidRateMinusState", "BtnRapidRateMinusEnabled" });
                    d.Add(PMID.BtnRrMin, new[] { "BtnRapidRateMinState", "BtnRapidRateMinEnabled" });
                    d.Add(PMID.BtnRrMax, new[] { "BtnRapidRateMaxState", "BtnRapidRateMaxEnabled" });
                    return d;
                }

            #endregion INITIALIZATION
        #endregion METHODS
    }
}
