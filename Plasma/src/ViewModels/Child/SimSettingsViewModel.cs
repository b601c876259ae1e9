using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Common.EventArgs;
using Common.Helpers.Methods;
using Shared.Models;
using UiAbstract = Ui.Abstract;
using Core = Ui.Core;
using GalaSoft.MvvmLight.Ioc;
using Wpf.DialogService.EventArgs;

namespace Plasma.ViewModels.Child
{
    /// <remarks>
    /// Naming the VM SimSettingsViewModel, considering:
    /// No lower case file names, and
    /// No capitalization on acronyms of more than 2 chars
    /// </remarks>
    public class SimSettingsViewModel : ViewModelBase, 
        UiAbstract.IControlActionEventPublisher, UiAbstract.IControlsUpdatedEventSubscriber,
        Wpf.DialogService.Abstract.IDialogRequestClose
    {
        /// <summary>
        /// Event notifying that a control action has been validated in the view model
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Attribute of type EventHandler<EventArgs<HashSet<CompositeID>>>
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

        /// <summary>
        /// Attribute of type PMControls holding the collection of controls of the Pm
        /// </summary>
        private readonly Core.PmControls _pmControls;
        private readonly Dictionary<CompositeID, string[]> _notifyMap;
        private readonly ICommand _markingCommand;
        private readonly ICommand _usePrimaryFeedCommand;
        private readonly ICommand _useAlternateFeedCommand;
        /// <summary>
        /// Constructor: Creates a new SimSettingsViewModel
        /// </summary>
        public SimSettingsViewModel()
        {
            _markingCommand = new RelayCommand(ProcessMarkingCommand);
            _usePrimaryFeedCommand = new RelayCommand(ProcessSimUsePrimaryFeedCommand);
            _useAlternateFeedCommand = new RelayCommand(ProcessSimUseAlternateFeedCommand);

            // The command fields must already be assigned here, because the dictionary reads them
            // through the public properties; moving this call above the three assignments would
            // register null commands for the shortcuts.
            SimpleIoc.
                Default.
                GetInstance<Core.KeyboardManager>().
                RegisterAllCommands(new Dictionary<CompositeID, ICommand>
                    {
                        { PMID.BtnSetSimulationMarking, MarkingCommand },
                        { PMID.BtnUseSimulationFeedPrimary, UsePrimaryFeedCommand },
                        { PMID.BtnUseSimulationFeedAlternate, UseAlternateFeedCommand },
                    });

            _pmControls = SimpleIoc.Default.GetInstance<Core.PmControls>();

            // Maps each machine control to the bound property names that depend on it. A control
            // that changes but has no entry here never refreshes the view, so a new bound property
            // needs its name added to the matching entry.
            _notifyMap = new Dictionary<CompositeID, string[]>
            {
                {PMID.ThcSimulationHeight, new[] {"Height"}},
                {PMID.ThcSimulationFeed, new[] {"Feed"}},
                {PMID.ThcSimulationFeedAlternate, new[] {"FeedAlternate"}},
                {PMID.BtnUseSimulationFeedPrimary, new[] {"BtnUseSimulationFeedPrimaryEnabled", "BtnUseSimulationFeedPrimaryChecked"}},
                {PMID.BtnUseSimulationFeedAlternate, new[] {"BtnUseSimulationFeedAlternateEnabled", "BtnUseSimulationFeedAlternateChecked"}},
                {PMID.BtnSetSimulationMarking, new[] {"BtnMarkingEnabled", "BtnMarkingChecked"}},
            };

            // Assigned before registering as a subscriber, so the core already finds the handler
            // when the subscription is made.
            ControlsUpdatedEventHandler = this.OnControlsUpdateRequest;
            Core.MainCore.Instance.RegisterControlActionEventPublisher(this);
            Core.MainCore.Instance.RegisterControlsUpdatedEventSubscriber(this);
        }

        /// <summary>
        /// Occurs when the close button is called.
        /// </summary>
        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        private void Close(bool dialogResult)
        {
            // The close request is only raised when the dialog service has subscribed; without a
            // listener nothing happens.
            if (CloseRequested != null)
            {
                CloseRequested(this, new DialogCloseRequestedEventArgs(dialogResult));
            }
        }

        /// <summary>
        /// Event handler to raise the event ControlActionDone
        /// </summary>
        private void OnControlActionDone(ControlAction cmd)
        {
            // With no subscriber the action is dropped silently, so setters and commands do
            // nothing until MainCore has registered this publisher.
            if (ControlActionDone != null)
            {
                ControlActionDone(this, new EventArgs<ControlAction>(cmd));
            }
        }

        /// <summary>
        /// Event handler of the ControlsUpdatedEvent
        /// </summary>
        private void OnControlsUpdateRequest(object o, EventArgs<HashSet<CompositeID>> e)
        {
            var ids = e.Data;
            // Walks the map rather than the incoming set, so IDs this screen does not show are
            // ignored. An update naming BtnUseSimulationFeedPrimary raises both its Enabled and
            // Checked properties.
            foreach (var keyValuePair in _notifyMap)
                if (ids.Contains(keyValuePair.Key))
                    foreach (var value in keyValuePair.Value)
                        RaisePropertyChanged(value);
        }

        /// <summary>
        /// Gets or sets the simulated height.
        /// </summary>
        public double Height
        {
            get { return _pmControls.GetValue(PMID.ThcSimulationHeight); }
            set
            {
                // The setter never writes a value itself; it only publishes a control action, so
                // Height changes only when the machine reports the new value and
                // OnControlsUpdateRequest raises PropertyChanged. Values within tolerance of the
                // current one are dropped so a rebinding does not resend the same height.
                if (Height.IsApproximatelyEqual(value))
                    return;
                OnControlActionDone(new ControlAction(PMID.ThcSimulationHeight, value));
            }
        }

        /// <summary>
        /// Gets or sets the simulated feed.
        /// </summary>
        public double Feed
        {
            get { return _pmControls.GetValue(PMID.ThcSimulationFeed); }
            set
            {
                // Same rule as Height: only a change beyond the tolerance sends an action, and the
                // displayed value follows the machine's report.
                if (Feed.IsApproximatelyEqual(value))
                    return;
                OnControlActionDone(new ControlAction(PMID.ThcSimulationFeed, value));
            }
        }

        /// <summary>
        /// Gets or sets the alternate simulated feed.
        /// </summary>
        public double FeedAlternate
        {
            get { return _pmControls.GetValue(PMID.ThcSimulationFeedAlternate); }
            set
            {
                // Same rule as Height for the alternate feed.
                if (FeedAlternate.IsApproximatelyEqual(value))
                    return;
                OnControlActionDone(new ControlAction(PMID.ThcSimulationFeedAlternate, value));
            }
        }

        /// <summary>
        /// Returns true if the use primary feed control is enabled.
        /// </summary>
        public bool BtnUseSimulationFeedPrimaryEnabled
        {
            get
            {
                return _pmControls.IsEnabled(PMID.BtnUseSimulationFeedPrimary);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this control is checked.
        /// </summary>
        public bool BtnUseSimulationFeedPrimaryChecked
        {
            get
            {
                return _pmControls.IsActive(PMID.BtnUseSimulationFeedPrimary);
            }
        }

        /// <summary>
        /// Returns true if the use alternate feed control is enabled.
        /// </summary>
        public bool BtnUseSimulationFeedAlternateEnabled
        {
            get
            {
                return _pmControls.IsEnabled(PMID.BtnUseSimulationFeedAlternate);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this control is checked.
        /// </summary>
        public bool BtnUseSimulationFeedAlternateChecked
        {
            get
            {
                return _pmControls.IsActive(PMID.BtnUseSimulationFeedAlternate);
            }
        }

        /// <summary>
        /// Returns true if the marking control is enabled.
        /// </summary>
        public bool BtnMarkingEnabled
        {
            get
            {
                return _pmControls.IsEnabled(PMID.BtnSetSimulationMarking);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this control is checked.
        /// </summary>
        public bool BtnMarkingChecked
        {
            get
            {
                return _pmControls.IsActive(PMID.BtnSetSimulationMarking);
            }
        }

        /// <summary>
        /// Gets the Marking command.
        /// </summary>
        public ICommand MarkingCommand
        {
            get { return _markingCommand; }
        }

        /// <summary>
        /// Gets the Use Primary Feed command.
        /// </summary>
        public ICommand UsePrimaryFeedCommand
        {
            get { return _usePrimaryFeedCommand; }
        }

        /// <summary>
        /// Gets the Use Alternate Feed command.
        /// </summary>
        public ICommand UseAlternateFeedCommand
        {
            get { return _useAlternateFeedCommand; }
        }

        void ProcessMarkingCommand()
        {
            // A keyboard shortcut reaches this command even when the button is greyed out, so the
            // enabled state is checked again here; a disabled control sends no action.
            if (false == BtnMarkingEnabled) return;
            // The value 1 acts as a press of the button; the resulting marking state comes back
            // through the controls update, not from this call.
            OnControlActionDone(new ControlAction(PMID.BtnSetSimulationMarking, 1));
        }

        void ProcessSimUsePrimaryFeedCommand()
        {
            // Checked again for shortcuts, as for marking.
            if (false == BtnUseSimulationFeedPrimaryEnabled) return;
            OnControlActionDone(new ControlAction(PMID.BtnUseSimulationFeedPrimary, 1));
        }

        void ProcessSimUseAlternateFeedCommand()
        {
            // Checked again for shortcuts, as for marking.
            if (false == BtnUseSimulationFeedAlternateEnabled) return;
            OnControlActionDone(new ControlAction(PMID.BtnUseSimulationFeedAlternate, 1));
        }
    }
}
