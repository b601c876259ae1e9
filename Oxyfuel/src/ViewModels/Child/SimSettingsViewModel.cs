/*
 * View model for a simulation settings dialog. It shows height, feed and button states read from a
 * shared PmControls store and never writes that store itself. Setters and commands only publish
 * ControlAction events through MainCore. The shown values change only when MainCore reports the
 * matching control IDs as updated, which raises PropertyChanged for the bound properties. The
 * constructor registers with MainCore last, so the command set, store, property map and handler
 * all exist by then.
 */
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ui.Abstract;
using Ui.Core;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace Oxyfuel.ViewModels.Child
{
    public class SimSettingsViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber, IDialogRequestClose
    {
        /// <summary>
        /// Resolved from the SimpleIoc container in the constructor. Every getter reads through it
        /// on each access, so no value is cached in this class.
        /// </summary>
        private readonly PmControls PmControls;
        /// <summary>
        /// Links each control ID to the property names that depend on it. One ID can drive several
        /// properties: a button ID refreshes both its Enabled and Checked properties.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> PropertyNamesByControlId;

        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;
        private void OnRequestClose(bool result) => CloseRequested?.Invoke(this, new DialogCloseRequestedEventArgs(result));
        
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;
        private void OnControlActionDone(ControlAction controlAction) => ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(controlAction));

        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; }
        /// <summary>
        /// Walks the map and raises PropertyChanged for every property whose ID is in the updated
        /// set. IDs without a map entry are ignored. For example, a set holding only
        /// BtnSetSimulationMarking raises BtnMarkingEnabled and BtnMarkingChecked.
        /// </summary>
        private void HandleControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> args)
        {
            var compoundIds = args.Data;

            foreach (var propertyNamesByControlId in PropertyNamesByControlId)
            {
                if (compoundIds.Contains(propertyNamesByControlId.Key))
                {
                    foreach (var propertyName in propertyNamesByControlId.Value)
                        RaisePropertyChanged(propertyName);
                }
            }
        }


        public double Height
        {
            get => PmControls.GetValue(PMID.ThcSimulationHeight);
            // The setter stores nothing. If the new value is approximately equal to the current
            // store value it does nothing; otherwise it publishes an action. The getter keeps
            // returning the old value until MainCore reports ThcSimulationHeight as updated. Feed
            // and FeedAlternate follow the same pattern.
            set { if (Height.IsApproximatelyEqual(value)) return; OnControlActionDone(new ControlAction(PMID.ThcSimulationHeight, value)); }
        }
        public double Feed
        {
            get => PmControls.GetValue(PMID.ThcSimulationFeed);
            set { if (Feed.IsApproximatelyEqual(value)) return; OnControlActionDone(new ControlAction(PMID.ThcSimulationFeed, value)); }
        }
        public double FeedAlternate
        {
            get => PmControls.GetValue(PMID.ThcSimulationFeedAlternate);
            set { if (FeedAlternate.IsApproximatelyEqual(value)) return; OnControlActionDone(new ControlAction(PMID.ThcSimulationFeedAlternate, value)); }
        }

        /// <summary>
        /// Each button exposes an Enabled and a Checked property, both read live from the store by
        /// the button's ID.
        /// </summary>
        public bool BtnUseSimulationFeedPrimaryEnabled => PmControls.IsEnabled(PMID.BtnUseSimulationFeedPrimary);
        public bool BtnUseSimulationFeedPrimaryChecked => PmControls.IsActive(PMID.BtnUseSimulationFeedPrimary);

        public bool BtnUseSimulationFeedAlternateEnabled => PmControls.IsEnabled(PMID.BtnUseSimulationFeedAlternate);
        public bool BtnUseSimulationFeedAlternateChecked => PmControls.IsActive(PMID.BtnUseSimulationFeedAlternate);

        public bool BtnMarkingEnabled => PmControls.IsEnabled(PMID.BtnSetSimulationMarking);
        public bool BtnMarkingChecked => PmControls.IsActive(PMID.BtnSetSimulationMarking);

        public ICommand MarkingCommand { get; }
        public ICommand UsePrimaryFeedCommand { get; }
        public ICommand UseAlternateFeedCommand { get; }

        public SimSettingsViewModel()
        {
            // Each command checks its button's enabled state when it runs, not through CanExecute.
            // A command invoked while its button is disabled runs but publishes nothing.
            MarkingCommand = new RelayCommand(() => { if (!BtnMarkingEnabled) return; OnControlActionDone(new ControlAction(PMID.BtnSetSimulationMarking, 1)); });
            UsePrimaryFeedCommand = new RelayCommand(() => { if (!BtnUseSimulationFeedPrimaryEnabled) return; OnControlActionDone(new ControlAction(PMID.BtnUseSimulationFeedPrimary, 1)); });
            UseAlternateFeedCommand = new RelayCommand(() => { if (!BtnUseSimulationFeedAlternateEnabled) return; OnControlActionDone(new ControlAction(PMID.BtnUseSimulationFeedAlternate, 1)); });

            // Registers the three commands with KeyboardManager under the same IDs as their
            // buttons, so keyboard input goes through the same enabled checks.
            SimpleIoc.Default.GetInstance<KeyboardManager>().RegisterAllCommands(new Dictionary<CompositeID, System.Windows.Input.ICommand> { { PMID.BtnSetSimulationMarking, MarkingCommand }, { PMID.BtnUseSimulationFeedPrimary, UsePrimaryFeedCommand }, { PMID.BtnUseSimulationFeedAlternate, UseAlternateFeedCommand } });

            PmControls = SimpleIoc.Default.GetInstance<PmControls>();

            PropertyNamesByControlId = new Dictionary<CompositeID, string[]>
            {
                { PMID.ThcSimulationHeight, new[] { nameof(SimSettingsViewModel.Height) }},
                { PMID.ThcSimulationFeed, new[] { nameof(SimSettingsViewModel.Feed) }},
                { PMID.ThcSimulationFeedAlternate, new[] { nameof(SimSettingsViewModel.FeedAlternate) }},
                { PMID.BtnUseSimulationFeedPrimary, new[] { nameof(SimSettingsViewModel.BtnUseSimulationFeedPrimaryEnabled), nameof(SimSettingsViewModel.BtnUseSimulationFeedPrimaryChecked) }},
                { PMID.BtnUseSimulationFeedAlternate, new[] { nameof(SimSettingsViewModel.BtnUseSimulationFeedAlternateEnabled), nameof(SimSettingsViewModel.BtnUseSimulationFeedAlternateChecked) }},
                { PMID.BtnSetSimulationMarking, new[] { nameof(SimSettingsViewModel.BtnMarkingEnabled), nameof(SimSettingsViewModel.BtnMarkingChecked) }}
            };
            // Assigned before the MainCore registration below, so the handler is not null when
            // this instance is registered as a subscriber.
            ControlsUpdatedEventHandler = HandleControlsUpdated;
            MainCore.Instance.RegisterControlActionEventPublisher(this);
            MainCore.Instance.RegisterControlsUpdatedEventSubscriber(this);
        }

        /// <summary>
        /// Removes this instance from both MainCore registrations when the garbage collector
        /// finalizes the object.
        /// </summary>
        ~SimSettingsViewModel()
        {
            MainCore.Instance.UnregisterControlActionEventPublisher(this);
            MainCore.Instance.UnregisterControlsUpdatedEventSubscriber(this);
        }
    }
}
