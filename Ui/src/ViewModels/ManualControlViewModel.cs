/*
 * Shows the jog panel of a controls model to a bound view. Every bool and double property reads
 * its value live from the shared PmControls instance by control id, and none stores state of its
 * own. User input goes the other way as ControlAction values, an id plus a number such as 1 for
 * press or select and 0 for release, published through ControlActionDone; only the zero and jog
 * rate button commands also write to PmControls themselves. When the controls model reports a set
 * of changed ids, UpdateBindings looks each one up in a fixed id-to-property-name table and raises
 * PropertyChanged so bindings re-read. Jog step cycling also reads and writes the increment list
 * and selection held by ConfigurationDataViewModel.
 */
namespace Ui.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
    using System.Windows.Input;
    using Abstract;
    using Common.Constants;
    using Common.EventArgs;
    using Common.Helpers.Methods;
    using Core;
    using Models;
    using Shared.Models;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

	/// <summary>
	/// Works both ways: it publishes ControlActionDone as an IControlActionEventPublisher and hands
	/// out UpdateBindings as its IControlsUpdatedEventSubscriber handler. Both must be wired for
	/// clicks to reach the controls model and for its changes to reach the view.
	/// </summary>
	public class ManualControlViewModel : ViewModelBase, IControlActionEventPublisher,
        IControlsUpdatedEventSubscriber
	{
        /// <summary>
        /// Source of every displayed state, enabled flag and value. Getters query it on each read,
        /// so a property returns whatever the controls model holds at the moment a binding asks.
        /// </summary>
        private readonly PmControls pmControls;
        /// <summary>
        /// Supplies the jog increment list and the selected increment. CycleJogStepCommand both
        /// reads and overwrites that selection, and BtnCycleJogStepEnabled depends on the list
        /// being non-empty.
        /// </summary>
        private readonly ConfigurationDataViewModel _configurationDataViewModel;
       
        /// <summary>
        /// Backing fields for the lazily built commands. Each stays null until its public property
        /// is first read, then holds that one RelayCommand for the life of the view model. The
        /// constructor reads JogRatePlusCommand and JogRateMinusCommand, so those two exist from
        /// construction on.
        /// </summary>
        ICommand jogZeroCommand, jogRateMinusCommand, jogRatePlusCommand, jogXPlusPressedCommand, jogXPlusReleasedCommand, jogXMinusPressedCommand, jogXMinusReleasedCommand,
		jogYPlusPressedCommand, jogYPlusReleasedCommand, jogYMinusPressedCommand, jogYMinusReleasedCommand, jogZPlusPressedCommand, jogZPlusReleasedCommand, jogZMinusPressedCommand, jogZMinusReleasedCommand,
		jogAPlusPressedCommand, jogAPlusReleasedCommand, jogAMinusPressedCommand, jogAMinusReleasedCommand, jogBPlusPressedCommand, jogBPlusReleasedCommand, jogBMinusPressedCommand, jogBMinusReleasedCommand, jogCPlusPressedCommand,
		jogCPlusReleasedCommand, jogCMinusPressedCommand, jogCMinusReleasedCommand, jogUPlusPressedCommand, jogUPlusReleasedCommand, jogUMinusPressedCommand, jogUMinusReleasedCommand, jogVPlusPressedCommand, jogVPlusReleasedCommand,
		jogVMinusPressedCommand, jogVMinusReleasedCommand, jogWPlusPressedCommand, jogWPlusReleasedCommand, jogWMinusPressedCommand, jogWMinusReleasedCommand, jogModeIncCommand, jogModeContCommand, switchJogRateUnitsCommand,
		cycleJogStepCommand, setJogRateValueCommand, setJogRateValue25Command, setJogRateValue50Command, setJogRateValue75Command, setJogRateValue100Command, jogModeMpgCommand, jogLockXCommand, jogLockYCommand,
		jogLockZCommand, jogLockACommand, jogLockBCommand, jogLockCCommand, jogLockUCommand, jogLockVCommand, jogLockWCommand, jogAnalogInvertXCommand, jogAnalogInvertYCommand, jogAnalogInvertZCommand,
		jogAnalogInvertACommand, jogAnalogInvertBCommand, jogAnalogInvertCCommand, jogAnalogInvertUCommand, jogAnalogInvertVCommand, jogAnalogInvertWCommand;

        /// <summary>
        /// Maps a control id to the names of the properties whose getters read it, so one id change
        /// can refresh several bindings, usually a state and an enabled flag. A property that reads
        /// an id but has no entry here is never refreshed by UpdateBindings.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _quickAccessPropertiesMapping;

        /// <summary>
        /// Reads the jog controls from the given controls and the jog increments from the
        /// configuration; each control id refreshes the properties that read it.
        /// </summary>
        public ManualControlViewModel(PmControls pmControls, ConfigurationDataViewModel configurationDataViewModel)
        {
            this.pmControls = pmControls;
            _configurationDataViewModel = configurationDataViewModel;
            // JogRate and JogRateInUnitsId both map to JogRate because its getter reads one or the
            // other depending on the units mode. BtnJogModeStepId feeds the Inc-named properties.
            // BtnJogUnitsModeId refreshes only the units button, not JogRate, although the JogRate
            // getter switches on that button's state.
            _quickAccessPropertiesMapping = new Dictionary<CompositeID, string[]>
            {
                { PMID.JogRateInUnitsId, new[] { nameof(JogRate) } },
                { PMID.JogRate, new[] { nameof(JogRate) } },
                { PMID.JogStepId, new[] { nameof(JogStep) } },
                { PMID.JogRateMinId, new[] { nameof(JogRateMin) } },
                { PMID.JogRateMaxId, new[] { nameof(JogRateMax) } },
                { PMID.BtnJogZeroId, new[] { nameof(BtnJogZeroState), nameof(BtnJogZeroEnabled) } },
                { PMID.BtnJogXMinusId, new[] { nameof(BtnJogXMinusState), nameof(BtnJogXMinusEnabled) } },
                { PMID.BtnJogXPlusId, new[] { nameof(BtnJogXPlusState), nameof(BtnJogXPlusEnabled) } },
                { PMID.BtnJogYMinusId, new[] { nameof(BtnJogYMinusState), nameof(BtnJogYMinusEnabled) } },
                { PMID.BtnJogYPlusId, new[] { nameof(BtnJogYPlusState), nameof(BtnJogYPlusEnabled) } },
                { PMID.BtnJogZMinusId, new[] { nameof(BtnJogZMinusState), nameof(BtnJogZMinusEnabled) } },
                { PMID.BtnJogZPlusId, new[] { nameof(BtnJogZPlusState), nameof(BtnJogZPlusEnabled) } },
                { PMID.BtnJogAMinusId, new[] { nameof(BtnJogAMinusState), nameof(BtnJogAMinusEnabled) } },
                { PMID.BtnJogAPlusId, new[] { nameof(BtnJogAPlusState), nameof(BtnJogAPlusEnabled) } },
                { PMID.BtnJogBMinusId, new[] { nameof(BtnJogBMinusState), nameof(BtnJogBMinusEnabled) } },
                { PMID.BtnJogBPlusId, new[] { nameof(BtnJogBPlusState), nameof(BtnJogBPlusEnabled) } },
                { PMID.BtnJogCMinusId, new[] { nameof(BtnJogCMinusState), nameof(BtnJogCMinusEnabled) } },
                { PMID.BtnJogCPlusId, new[] { nameof(BtnJogCPlusState), nameof(BtnJogCPlusEnabled) } },
                { PMID.BtnJogUMinusId, new[] { nameof(BtnJogUMinusState), nameof(BtnJogUMinusEnabled) } },
                { PMID.BtnJogUPlusId, new[] { nameof(BtnJogUPlusState), nameof(BtnJogUPlusEnabled) } },
                { PMID.BtnJogVMinusId, new[] { nameof(BtnJogVMinusState), nameof(BtnJogVMinusEnabled) } },
                { PMID.BtnJogVPlusId, new[] { nameof(BtnJogVPlusState), nameof(BtnJogVPlusEnabled) } },
                { PMID.BtnJogWMinusId, new[] { nameof(BtnJogWMinusState), nameof(BtnJogWMinusEnabled) } },
                { PMID.BtnJogWPlusId, new[] { nameof(BtnJogWPlusState), nameof(BtnJogWPlusEnabled) } },
                { PMID.BtnJrPlusId, new[] { nameof(BtnJrPlusState), nameof(BtnJrPlusEnabled) } },
                { PMID.BtnJrMinusId, new[] { nameof(BtnJrMinusState), nameof(BtnJrMinusEnabled) } },
                { PMID.BtnJogUnitsModeId, new[] { nameof(BtnJogUnitsModeEnabled), nameof(BtnJogUnitsModeState) } },
                { PMID.BtnJogModeStepId, new[] { nameof(BtnJogModeIncState), nameof(BtnJogModeIncEnabled) } },
                { PMID.BtnJogModeContId, new[] { nameof(BtnJogModeContState), nameof(BtnJogModeContEnabled) } },
                { PMID.BtnJogModeMpgId, new[] { nameof(BtnJogModeMpgEnabled), nameof(BtnJogModeMpgState) } },
                { PMID.LedMdiExecutionAvailable, new[] { nameof(MdiExecutionAvailable) } },
                { PMID.BtnJogLockX, new[] { nameof(BtnJogLockXIsEnabled), nameof(BtnJogLockXIsChecked) } },
                { PMID.BtnJogLockY, new[] { nameof(BtnJogLockYIsEnabled), nameof(BtnJogLockYIsChecked) } },
                { PMID.BtnJogLockZ, new[] { nameof(BtnJogLockZIsEnabled), nameof(BtnJogLockZIsChecked) } },
                { PMID.BtnJogLockA, new[] { nameof(BtnJogLockAIsEnabled), nameof(BtnJogLockAIsChecked) } },
                { PMID.BtnJogLockB, new[] { nameof(BtnJogLockBIsEnabled), nameof(BtnJogLockBIsChecked) } },
                { PMID.BtnJogLockC, new[] { nameof(BtnJogLockCIsEnabled), nameof(BtnJogLockCIsChecked) } },
                { PMID.BtnJogLockU, new[] { nameof(BtnJogLockUIsEnabled), nameof(BtnJogLockUIsChecked) } },
                { PMID.BtnJogLockV, new[] { nameof(BtnJogLockVIsEnabled), nameof(BtnJogLockVIsChecked) } },
                { PMID.BtnJogLockW, new[] { nameof(BtnJogLockWIsEnabled), nameof(BtnJogLockWIsChecked) } },
                { PMID.BtnInvertedAnalogJogX, new[] { nameof(CanInvertAnalogJogX), nameof(InvertedAnalogJogX) } },
                { PMID.BtnInvertedAnalogJogY, new[] { nameof(CanInvertAnalogJogY), nameof(InvertedAnalogJogY) } },
                { PMID.BtnInvertedAnalogJogZ, new[] { nameof(CanInvertAnalogJogZ), nameof(InvertedAnalogJogZ) } },
                { PMID.BtnInvertedAnalogJogA, new[] { nameof(CanInvertAnalogJogA), nameof(InvertedAnalogJogA) } },
                { PMID.BtnInvertedAnalogJogB, new[] { nameof(CanInvertAnalogJogB), nameof(InvertedAnalogJogB) } },
                { PMID.BtnInvertedAnalogJogC, new[] { nameof(CanInvertAnalogJogC), nameof(InvertedAnalogJogC) } },
                { PMID.BtnInvertedAnalogJogU, new[] { nameof(CanInvertAnalogJogU), nameof(InvertedAnalogJogU) } },
                { PMID.BtnInvertedAnalogJogV, new[] { nameof(CanInvertAnalogJogV), nameof(InvertedAnalogJogV) } },
                { PMID.BtnInvertedAnalogJogW, new[] { nameof(CanInvertAnalogJogW), nameof(InvertedAnalogJogW) } }
            };
            // The jog rate buttons answer the keyboard shortcuts under their ids, as a click does.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<KeyboardManager>().RegisterAllCommands(new Dictionary<CompositeID, ICommand>
            {
                { PMID.BtnJrPlusId, JogRatePlusCommand },
                { PMID.BtnJrMinusId, JogRateMinusCommand }
            });
        }

        /// <summary>
        /// Raised for each user action this panel produces. The ControlAction payload carries the
        /// control id and the value to apply. Some commands raise it through OnControlActionDone
        /// and others through the Raise helper, both with this view model as sender.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// The null-conditional invoke makes a raise with no subscribers do nothing. Because the
        /// method is virtual, an override sees only the lock and invert actions, which are the only
        /// ones routed through here; the other commands call Raise directly and bypass it.
        /// </summary>
        protected virtual void OnControlActionDone(ControlAction action) => ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(action));

        /// <summary>
        /// Returns a new delegate bound to UpdateBindings on each read. Delegates with the same
        /// target and method compare equal, so subscribing with one read and unsubscribing with
        /// another still works.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => UpdateBindings;

        /// <summary>
        /// Walks the mapping rather than the update set, so ids in the set that no entry names are
        /// ignored. Example: an update carrying JogStepId, BtnJogLockX and an unmapped id raises
        /// JogStep, BtnJogLockXIsEnabled and BtnJogLockXIsChecked, and nothing for the third id.
        /// When JogRate and JogRateInUnitsId arrive together, JogRate is raised twice, once per
        /// key.
        /// </summary>
        private void UpdateBindings(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (var id in _quickAccessPropertiesMapping.Keys)
            {
                if (!e.Data.Contains(id)) continue;

                for (var i = 0; i < _quickAccessPropertiesMapping[id].Length; i++)
                {
                    RaisePropertyChanged(_quickAccessPropertiesMapping[id][i]);
                }
            }
        }

        /// <summary>
        /// Refreshes the view properties mapped to one control, as UpdateBindings does for an update.
        /// </summary>
        private void RaisePropertyChanged(CompositeID id)
        {
            // Ids absent from the mapping return silently, so a setter that passes an unmapped id
            // raises no notification at all.
            if (!_quickAccessPropertiesMapping.TryGetValue(id, out var names)) return;

            foreach (var name in names)
            {
                RaisePropertyChanged(name);
            }
        }

        #region Jog commands

        /// <summary>
        /// True only when the current jog rate is within the shared tolerance of zero and the
        /// controls model reports itself available. A rate of 0 with Available false gives false.
        /// No mapping entry names this property, so UpdateBindings never raises a change for it.
        /// </summary>
        public bool JogRateIsZero => Math.Abs(JogRate) < CommonSharedConstants.DoubleValueDifference && pmControls.Available;


        /// <summary>
        /// Reads the rate in whichever unit the units-mode button selects: the in-units id while
        /// that button is active, otherwise the plain JogRate id. The setter sends the new value
        /// under the same id the getter would read, so once the controls model applies it, reading
        /// back returns what was set.
        /// </summary>
        public double JogRate
        {
            get => BtnJogUnitsModeState
	            ? this.pmControls.GetValue(PMID.JogRateInUnitsId)
	            : this.pmControls.GetValue(PMID.JogRate);
            set
            {
                // Values within tolerance of the current rate are dropped. This also keeps a
                // binding that writes the displayed value back from producing a redundant action.
                if(Math.Abs(JogRate - value) < CommonSharedConstants.DoubleValueDifference) return;

                // The id is chosen at set time from the live units-mode state. If that state
                // changed since the value was displayed, the value goes out under the newer id.
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(
                    new ControlAction(
                        BtnJogUnitsModeState
                        ? PMID.JogRateInUnitsId
                        : PMID.JogRate, value)));

                // This class writes nothing to the controls model here, so the refreshed getter
                // shows whatever the model holds once the action's handlers have run. If they have
                // not applied the value yet, the view shows the old rate again until an update
                // carrying the new one arrives.
                RaisePropertyChanged(PMID.JogRate);
            }
        }

        /// <summary>
        /// Unlike JogRate, the setter raises no property change. The view learns of a new step only
        /// when an update carrying JogStepId reaches UpdateBindings. CycleJogStepCommand writes
        /// through this setter, so its changes follow the same path.
        /// </summary>
        public double JogStep
        {
            get => pmControls.GetValue(PMID.JogStepId);
            set
            {

                // Compares against the live stored step, so assigning the value already held,
                // within tolerance, sends nothing.
                if(Math.Abs(pmControls.GetValue(PMID.JogStepId) - value) < CommonSharedConstants.DoubleValueDifference) return;

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(
                    new ControlAction(
                        PMID.JogStepId, value)));

            }
        }

        /// <summary>
        /// Read-only in effect: the setter discards its value, so the bound minimum changes only
        /// when the controls model changes JogRateMinId and an update refreshes it. JogRateMax
        /// below follows the same rule.
        /// </summary>
        public double JogRateMin
        {
            get => pmControls.GetValue(PMID.JogRateMinId);
            set // NOOP
            { }
        }

        public double JogRateMax
        {
            get => pmControls.GetValue(PMID.JogRateMaxId);
            set // NOOP
            { }
        }

        /// <summary>
        /// Each State and Enabled pair below reads the active and enabled flags of one button id.
        /// The State setter ignores the assigned value and only re-raises the mapped properties. A
        /// view that writes a toggled state back is therefore re-read at once, and the button shows
        /// what the model holds rather than the click.
        /// </summary>
        public bool BtnJogZeroState
        {
            get { return pmControls.IsActive(PMID.BtnJogZeroId); }
            set { RaisePropertyChanged(PMID.BtnJogZeroId); }
        }
        public bool BtnJogZeroEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogZeroId); }
        }

        public bool BtnJogXMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJogXMinusId); }
            set { RaisePropertyChanged(PMID.BtnJogXMinusId); }
        }
        public bool BtnJogXMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogXMinusId); }
        }

        public bool BtnJogXPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJogXPlusId); }
            set { RaisePropertyChanged(PMID.BtnJogXPlusId); }
        }
        public bool BtnJogXPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogXPlusId); }
        }

        public bool BtnJogYMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJogYMinusId); }
            set { RaisePropertyChanged(PMID.BtnJogYMinusId); }
        }
        public bool BtnJogYMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogYMinusId); }
        }

        public bool BtnJogYPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJogYPlusId); }
            set { RaisePropertyChanged(PMID.BtnJogYPlusId); }
        }
        public bool BtnJogYPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogYPlusId); }
        }


        public bool BtnJogZMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJogZMinusId); }
            set { RaisePropertyChanged(PMID.BtnJogZMinusId); }
        }

        public bool BtnJogZMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogZMinusId); }
        }

        public bool BtnJogZPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJogZPlusId); }
            set { RaisePropertyChanged(PMID.BtnJogZPlusId); }
        }

        public bool BtnJogZPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogZPlusId); }
        }

        public bool BtnJogAMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJogAMinusId); }
            set { RaisePropertyChanged(PMID.BtnJogAMinusId); }
        }

        public bool BtnJogAMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogAMinusId); }
        }

        public bool BtnJogAPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJogAPlusId); }
            set { RaisePropertyChanged(PMID.BtnJogAPlusId); }
        }

        public bool BtnJogAPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogAPlusId); }
        }

        public bool BtnJogBMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJogBMinusId); }
            set { RaisePropertyChanged(PMID.BtnJogBMinusId); }
        }


        public bool BtnJogBMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogBMinusId); }
        }

        public bool BtnJogBPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJogBPlusId); }
            set { RaisePropertyChanged(PMID.BtnJogBPlusId); }
        }

        public bool BtnJogBPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogBPlusId); }
        }

        public bool BtnJogCMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJogCMinusId); }
            set { RaisePropertyChanged(PMID.BtnJogCMinusId); }
        }

        public bool BtnJogCMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogCMinusId); }
        }

        public bool BtnJogCPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJogCPlusId); }
            set { RaisePropertyChanged(PMID.BtnJogCPlusId); }
        }

        public bool BtnJogCPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogCPlusId); }
        }

        public bool BtnJogUMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJogUMinusId); }
            set { RaisePropertyChanged(PMID.BtnJogUMinusId); }
        }

        public bool BtnJogUMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogUMinusId); }
        }

        public bool BtnJogUPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJogUPlusId); }
            set { RaisePropertyChanged(PMID.BtnJogUPlusId); }
        }

        public bool BtnJogUPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogUPlusId); }
        }

        public bool BtnJogVMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJogVMinusId); }
            set { RaisePropertyChanged(PMID.BtnJogVMinusId); }
        }

        public bool BtnJogVMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogVMinusId); }
        }

        public bool BtnJogVPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJogVPlusId); }
            set { RaisePropertyChanged(PMID.BtnJogVPlusId); }
        }

        public bool BtnJogVPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogVPlusId); }
        }

        public bool BtnJogWMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJogWMinusId); }
            set { RaisePropertyChanged(PMID.BtnJogWMinusId); }
        }

        public bool BtnJogWMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogWMinusId); }
        }

        public bool BtnJogWPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJogWPlusId); }
            set { RaisePropertyChanged(PMID.BtnJogWPlusId); }
        }

        public bool BtnJogWPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogWPlusId); }
        }

        /// <summary>
        /// The jog rate plus and minus buttons use the same pattern. The constructor also binds
        /// their commands to keyboard shortcuts.
        /// </summary>
        public bool BtnJrPlusState
        {
            get { return pmControls.IsActive(PMID.BtnJrPlusId); }
            set { RaisePropertyChanged(PMID.BtnJrPlusId); }
        }
        public bool BtnJrPlusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJrPlusId); }
        }
        public bool BtnJrMinusState
        {
            get { return pmControls.IsActive(PMID.BtnJrMinusId); }
            set { RaisePropertyChanged(PMID.BtnJrMinusId); }
        }
        public bool BtnJrMinusEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJrMinusId); }
        }

		public bool BtnJogUnitsModeEnabled => this.pmControls.IsEnabled(PMID.BtnJogUnitsModeId);

		/// <summary>
		/// Besides its own display, this decides which id JogRate reads and writes. Its setter does
		/// nothing, not even a refresh, so a written value is dropped and the view re-reads it only
		/// when an update carries BtnJogUnitsModeId.
		/// </summary>
		public bool BtnJogUnitsModeState
        {
			get => this.pmControls.IsActive(PMID.BtnJogUnitsModeId);
            set { }
        }


		/// <summary>
		/// Backed by BtnJogModeStepId, the step-mode id. JogModeInc sends its actions under that
		/// same id.
		/// </summary>
		public bool BtnJogModeIncState
        {
            get { return pmControls.IsActive(PMID.BtnJogModeStepId); }
            set { RaisePropertyChanged(PMID.BtnJogModeStepId); }
        }
        public bool BtnJogModeIncEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogModeStepId); }
        }

        public bool BtnJogModeContState
        {
            get { return pmControls.IsActive(PMID.BtnJogModeContId); }
            set { RaisePropertyChanged(PMID.BtnJogModeContId); }
        }
        public bool BtnJogModeContEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogModeContId); }
        }

        /// <summary>
        /// Enabled when the configuration has at least one increment and either the step or the
        /// continuous mode button is enabled. With an empty list it is false whatever the buttons
        /// say. It has no mapping entry, so UpdateBindings does not raise a change for it.
        /// </summary>
        public bool BtnCycleJogStepEnabled => this._configurationDataViewModel.JogIncrementsList.Any() && (BtnJogModeIncEnabled || BtnJogModeContEnabled);


        public bool BtnJogModeMpgEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnJogModeMpgId); }
        }

        public bool BtnJogModeMpgState
        {
            get { return pmControls.IsActive(PMID.BtnJogModeMpgId); }
            set { RaisePropertyChanged(PMID.BtnJogModeMpgId); }
        }

        /// <summary>
        /// Reflects the active flag of LedMdiExecutionAvailable and is refreshed through its
        /// mapping entry. Nothing in this class writes it.
        /// </summary>
        public bool MdiExecutionAvailable => pmControls.IsActive(PMID.LedMdiExecutionAvailable);

        /// <summary>
        /// Enabled flags for the nine axis lock buttons. Each JogLock command checks its own flag
        /// before acting.
        /// </summary>
        public bool BtnJogLockXIsEnabled => pmControls.IsEnabled(PMID.BtnJogLockX);
        public bool BtnJogLockYIsEnabled => pmControls.IsEnabled(PMID.BtnJogLockY);
        public bool BtnJogLockZIsEnabled => pmControls.IsEnabled(PMID.BtnJogLockZ);
        public bool BtnJogLockAIsEnabled => pmControls.IsEnabled(PMID.BtnJogLockA);
        public bool BtnJogLockBIsEnabled => pmControls.IsEnabled(PMID.BtnJogLockB);
        public bool BtnJogLockCIsEnabled => pmControls.IsEnabled(PMID.BtnJogLockC);
        public bool BtnJogLockUIsEnabled => pmControls.IsEnabled(PMID.BtnJogLockU);
        public bool BtnJogLockVIsEnabled => pmControls.IsEnabled(PMID.BtnJogLockV);
        public bool BtnJogLockWIsEnabled => pmControls.IsEnabled(PMID.BtnJogLockW);

        /// <summary>
        /// The checked state is the lock id's active flag. The setter works like the button State
        /// setters: it discards the value and re-raises, so a toggle in the view shows the model's
        /// state until an update changes it.
        /// </summary>
        public bool BtnJogLockXIsChecked
        {
            get => pmControls.IsActive(PMID.BtnJogLockX);
            set => RaisePropertyChanged(PMID.BtnJogLockX);
        }
        public bool BtnJogLockYIsChecked
        {
            get => pmControls.IsActive(PMID.BtnJogLockY);
            set => RaisePropertyChanged(PMID.BtnJogLockY);
        }
        public bool BtnJogLockZIsChecked
        {
            get => pmControls.IsActive(PMID.BtnJogLockZ);
            set => RaisePropertyChanged(PMID.BtnJogLockZ);
        }
        public bool BtnJogLockAIsChecked
        {
            get => pmControls.IsActive(PMID.BtnJogLockA);
            set => RaisePropertyChanged(PMID.BtnJogLockA);
        }
        public bool BtnJogLockBIsChecked
        {
            get => pmControls.IsActive(PMID.BtnJogLockB);
            set => RaisePropertyChanged(PMID.BtnJogLockB);
        }
        public bool BtnJogLockCIsChecked
        {
            get => pmControls.IsActive(PMID.BtnJogLockC);
            set => RaisePropertyChanged(PMID.BtnJogLockC);
        }
        public bool BtnJogLockUIsChecked
        {
            get => pmControls.IsActive(PMID.BtnJogLockU);
            set => RaisePropertyChanged(PMID.BtnJogLockU);
        }
        public bool BtnJogLockVIsChecked
        {
            get => pmControls.IsActive(PMID.BtnJogLockV);
            set => RaisePropertyChanged(PMID.BtnJogLockV);
        }
        public bool BtnJogLockWIsChecked
        {
            get => pmControls.IsActive(PMID.BtnJogLockW);
            set => RaisePropertyChanged(PMID.BtnJogLockW);
        }

        /// <summary>
        /// CanInvert reads the enabled flag and InvertedAnalogJog reads the active flag of the same
        /// id. Both share one mapping entry, so one update refreshes the pair.
        /// </summary>
        public bool CanInvertAnalogJogX => pmControls.IsEnabled(PMID.BtnInvertedAnalogJogX);
        public bool CanInvertAnalogJogY => pmControls.IsEnabled(PMID.BtnInvertedAnalogJogY);
        public bool CanInvertAnalogJogZ => pmControls.IsEnabled(PMID.BtnInvertedAnalogJogZ);
        public bool CanInvertAnalogJogA => pmControls.IsEnabled(PMID.BtnInvertedAnalogJogA);
        public bool CanInvertAnalogJogB => pmControls.IsEnabled(PMID.BtnInvertedAnalogJogB);
        public bool CanInvertAnalogJogC => pmControls.IsEnabled(PMID.BtnInvertedAnalogJogC);
        public bool CanInvertAnalogJogU => pmControls.IsEnabled(PMID.BtnInvertedAnalogJogU);
        public bool CanInvertAnalogJogV => pmControls.IsEnabled(PMID.BtnInvertedAnalogJogV);
        public bool CanInvertAnalogJogW => pmControls.IsEnabled(PMID.BtnInvertedAnalogJogW);

        public bool InvertedAnalogJogX => pmControls.IsActive(PMID.BtnInvertedAnalogJogX);
        public bool InvertedAnalogJogY => pmControls.IsActive(PMID.BtnInvertedAnalogJogY);
        public bool InvertedAnalogJogZ => pmControls.IsActive(PMID.BtnInvertedAnalogJogZ);
        public bool InvertedAnalogJogA => pmControls.IsActive(PMID.BtnInvertedAnalogJogA);
        public bool InvertedAnalogJogB => pmControls.IsActive(PMID.BtnInvertedAnalogJogB);
        public bool InvertedAnalogJogC => pmControls.IsActive(PMID.BtnInvertedAnalogJogC);
        public bool InvertedAnalogJogU => pmControls.IsActive(PMID.BtnInvertedAnalogJogU);
        public bool InvertedAnalogJogV => pmControls.IsActive(PMID.BtnInvertedAnalogJogV);
        public bool InvertedAnalogJogW => pmControls.IsActive(PMID.BtnInvertedAnalogJogW);

        /// <summary>
        /// Each invert command does nothing while its axis's invert button is disabled. Otherwise
        /// it publishes value 1 under that id through OnControlActionDone. It does not send the
        /// wanted inverted state; the shown state comes back from the controls model through
        /// InvertedAnalogJogX after an update.
        /// </summary>
        public ICommand JogAnalogInvertXCommand => jogAnalogInvertXCommand ?? (jogAnalogInvertXCommand = new RelayCommand(() =>
        {
	        if (!CanInvertAnalogJogX) return;
	        OnControlActionDone(new ControlAction(PMID.BtnInvertedAnalogJogX, 1));
        }));
        
        public ICommand JogAnalogInvertYCommand => jogAnalogInvertYCommand ?? (jogAnalogInvertYCommand = new RelayCommand(() =>
        {
	        if (!CanInvertAnalogJogY) return;
	        OnControlActionDone(new ControlAction(PMID.BtnInvertedAnalogJogY, 1));
        }));
        
        public ICommand JogAnalogInvertZCommand => jogAnalogInvertZCommand ?? (jogAnalogInvertZCommand = new RelayCommand(() =>
        {
	        if (!CanInvertAnalogJogZ) return;
	        OnControlActionDone(new ControlAction(PMID.BtnInvertedAnalogJogZ, 1));
        }));
        
        public ICommand JogAnalogInvertACommand => jogAnalogInvertACommand ?? (jogAnalogInvertACommand = new RelayCommand(() =>
        {
	        if (!CanInvertAnalogJogA) return;
	        OnControlActionDone(new ControlAction(PMID.BtnInvertedAnalogJogA, 1));
        }));
        
        public ICommand JogAnalogInvertBCommand => jogAnalogInvertBCommand ?? (jogAnalogInvertBCommand = new RelayCommand(() =>
        {
	        if (!CanInvertAnalogJogB) return;
	        OnControlActionDone(new ControlAction(PMID.BtnInvertedAnalogJogB, 1));
        }));
        
        public ICommand JogAnalogInvertCCommand => jogAnalogInvertCCommand ?? (jogAnalogInvertCCommand = new RelayCommand(() =>
        {
	        if (!CanInvertAnalogJogC) return;
	        OnControlActionDone(new ControlAction(PMID.BtnInvertedAnalogJogC, 1));
        }));
        
        public ICommand JogAnalogInvertUCommand => jogAnalogInvertUCommand ?? (jogAnalogInvertUCommand = new RelayCommand(() =>
        {
	        if (!CanInvertAnalogJogU) return;
	        OnControlActionDone(new ControlAction(PMID.BtnInvertedAnalogJogU, 1));
        }));
        
        public ICommand JogAnalogInvertVCommand => jogAnalogInvertVCommand ?? (jogAnalogInvertVCommand = new RelayCommand(() =>
        {
	        if (!CanInvertAnalogJogV) return;
	        OnControlActionDone(new ControlAction(PMID.BtnInvertedAnalogJogV, 1));
        }));
        
        public ICommand JogAnalogInvertWCommand => jogAnalogInvertWCommand ?? (jogAnalogInvertWCommand = new RelayCommand(() =>
        {
	        if (!CanInvertAnalogJogW) return;
	        OnControlActionDone(new ControlAction(PMID.BtnInvertedAnalogJogW, 1));
        }));

        
        #endregion


        #region Commands
			/// <summary>
			/// Lock commands follow the invert pattern: nothing while the lock button is disabled,
			/// otherwise value 1 under the lock id, with the checked state left to the controls
			/// model.
			/// </summary>
			public ICommand JogLockXCommand => jogLockXCommand ?? (jogLockXCommand = new RelayCommand(() =>
			{
				if (!BtnJogLockXIsEnabled)
					return;
				
				OnControlActionDone(new ControlAction(PMID.BtnJogLockX, 1));
			}));

			public ICommand JogLockYCommand => jogLockYCommand ?? (jogLockYCommand = new RelayCommand(() =>
			{
				if (!BtnJogLockYIsEnabled)
					return;
				
				OnControlActionDone(new ControlAction(PMID.BtnJogLockY, 1));
			}));

			public ICommand JogLockZCommand => jogLockZCommand ?? (jogLockZCommand = new RelayCommand(() =>
			{
				if (!BtnJogLockZIsEnabled)
					return;

				OnControlActionDone(new ControlAction(PMID.BtnJogLockZ, 1));
			}));
			public ICommand JogLockACommand => jogLockACommand ?? (jogLockACommand = new RelayCommand(() =>
			{
				if (!BtnJogLockAIsEnabled)
					return;

				OnControlActionDone(new ControlAction(PMID.BtnJogLockA, 1));
			}));
			public ICommand JogLockBCommand => jogLockBCommand ?? (jogLockBCommand = new RelayCommand(() =>
			{
				if (!BtnJogLockBIsEnabled)
					return;
					
				OnControlActionDone(new ControlAction(PMID.BtnJogLockB, 1));
			}));
			public ICommand JogLockCCommand => jogLockCCommand ?? (jogLockCCommand = new RelayCommand(() =>
			{
				if (!BtnJogLockCIsEnabled)
					return;
					
				OnControlActionDone(new ControlAction(PMID.BtnJogLockC, 1));
			}));
			public ICommand JogLockUCommand => jogLockUCommand ?? (jogLockUCommand = new RelayCommand(() =>
			{
				if (!BtnJogLockUIsEnabled)
					return;
					
				OnControlActionDone(new ControlAction(PMID.BtnJogLockU, 1));
			}));
			public ICommand JogLockVCommand => jogLockVCommand ?? (jogLockVCommand = new RelayCommand(() =>
			{
				if (!BtnJogLockVIsEnabled)
					return;
					
				OnControlActionDone(new ControlAction(PMID.BtnJogLockV, 1));
			}));
			public ICommand JogLockWCommand => jogLockWCommand ?? (jogLockWCommand = new RelayCommand(() =>
			{
				if (!BtnJogLockWIsEnabled)
					return;
					
				OnControlActionDone(new ControlAction(PMID.BtnJogLockW, 1));
			}));

			/// <summary>
			/// Unlike the jog axis commands, the zero and jog rate button commands write to the
			/// controls model themselves before publishing.
			/// </summary>
			public ICommand JogZeroCommand => jogZeroCommand ?? (jogZeroCommand = new RelayCommand(() =>
			{
				if (!BtnJogZeroEnabled)
					return;

				// Storing 1 under the button id first means the refresh on the next line reads the
				// model after this write rather than before it.
				pmControls.SetValue(PMID.BtnJogZeroId, 1);

				RaisePropertyChanged(PMID.BtnJogZeroId);

				// Published last, after the local write and refresh, so subscribers run after this
				// id has already been written locally.
				ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogZeroId, 1)));
			}));

			/// <summary>
			/// The same three steps apply to the jog rate minus button. The constructor binds this
			/// command to a keyboard shortcut, and the enabled check applies to a key press as it
			/// does to a click.
			/// </summary>
			public ICommand JogRateMinusCommand => jogRateMinusCommand ?? (jogRateMinusCommand = new RelayCommand(() =>
			{
				if (!BtnJrMinusEnabled)
					return;
				
				pmControls.SetValue(PMID.BtnJrMinusId, 1);

				RaisePropertyChanged(PMID.BtnJrMinusId);

				ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJrMinusId, 1)));
			}));

			public ICommand JogRatePlusCommand => jogRatePlusCommand ?? (jogRatePlusCommand = new RelayCommand(() =>
			{
				if (!BtnJrPlusEnabled)
					return;

				pmControls.SetValue(PMID.BtnJrPlusId, 1);

				RaisePropertyChanged(PMID.BtnJrPlusId);

				ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJrPlusId, 1)));
			}));

		/// <summary>
		/// Pressed and released commands form a pair for each axis and direction: pressed publishes
		/// 1 and released publishes 0 under the same button id. A press is dropped while the button
		/// is disabled. These RelayCommands are built without a can-execute predicate, so the check
		/// inside the action is the only gate.
		/// </summary>
		public ICommand JogXPlusPressedCommand => jogXPlusPressedCommand ?? (jogXPlusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogXPlusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogXPlusId, 1)));
		}));

		/// <summary>
		/// Release has no enabled check. A 0 is published even if the button became disabled while
		/// held, and also for a release that had no accepted press before it.
		/// </summary>
		public ICommand JogXPlusReleasedCommand => jogXPlusReleasedCommand ?? (jogXPlusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogXPlusId, 0)));
		}));

		public ICommand JogXMinusPressedCommand => jogXMinusPressedCommand ?? (jogXMinusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogXMinusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogXMinusId, 1)));
		}));

		public ICommand JogXMinusReleasedCommand => jogXMinusReleasedCommand ?? (jogXMinusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogXMinusId, 0)));
		}));

		public ICommand JogYPlusPressedCommand => jogYPlusPressedCommand ?? (jogYPlusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogYPlusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogYPlusId, 1)));
		}));

		public ICommand JogYPlusReleasedCommand => jogYPlusReleasedCommand ?? (jogYPlusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogYPlusId, 0)));
		}));

		public ICommand JogYMinusPressedCommand => jogYMinusPressedCommand ?? (jogYMinusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogYMinusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogYMinusId, 1)));
		}));

		public ICommand JogYMinusReleasedCommand => jogYMinusReleasedCommand ?? (jogYMinusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogYMinusId, 0)));
		}));

		public ICommand JogZPlusPressedCommand => jogZPlusPressedCommand ?? (jogZPlusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogZPlusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogZPlusId, 1)));
		}));

		public ICommand JogZPlusReleasedCommand => jogZPlusReleasedCommand ?? (jogZPlusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogZPlusId, 0)));
		}));

		public ICommand JogZMinusPressedCommand => jogZMinusPressedCommand ?? (jogZMinusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogZMinusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogZMinusId, 1)));
		}));

		public ICommand JogZMinusReleasedCommand => jogZMinusReleasedCommand ?? (jogZMinusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogZMinusId, 0)));
		}));


		/// <summary>
		/// The A, B, C, U, V and W axes below repeat the X pattern with their own ids and enabled
		/// flags.
		/// </summary>
		public ICommand JogAPlusPressedCommand => jogAPlusPressedCommand ?? (jogAPlusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogAPlusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogAPlusId, 1)));
		}));

		public ICommand JogAPlusReleasedCommand => jogAPlusReleasedCommand ?? (jogAPlusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogAPlusId, 0)));
		}));

		public ICommand JogAMinusPressedCommand => jogAMinusPressedCommand ?? (jogAMinusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogAMinusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogAMinusId, 1)));
		}));

		public ICommand JogAMinusReleasedCommand => jogAMinusReleasedCommand ?? (jogAMinusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogAMinusId, 0)));
		}));

		public ICommand JogBPlusPressedCommand => jogBPlusPressedCommand ?? (jogBPlusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogBPlusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogBPlusId, 1)));
		}));

		public ICommand JogBPlusReleasedCommand => jogBPlusReleasedCommand ?? (jogBPlusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogBPlusId, 0)));
		}));

		public ICommand JogBMinusPressedCommand => jogBMinusPressedCommand ?? (jogBMinusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogBMinusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogBMinusId, 1)));
		}));

		public ICommand JogBMinusReleasedCommand => jogBMinusReleasedCommand ?? (jogBMinusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogBMinusId, 0)));
		}));

		public ICommand JogCPlusPressedCommand => jogCPlusPressedCommand ?? (jogCPlusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogCPlusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogCPlusId, 1)));
		}));

		public ICommand JogCPlusReleasedCommand => jogCPlusReleasedCommand ?? (jogCPlusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogCPlusId, 0)));
		}));

		public ICommand JogCMinusPressedCommand => jogCMinusPressedCommand ?? (jogCMinusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogCMinusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogCMinusId, 1)));
		}));

		public ICommand JogCMinusReleasedCommand => jogCMinusReleasedCommand ?? (jogCMinusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogCMinusId, 0)));
		}));

		public ICommand JogUPlusPressedCommand => jogUPlusPressedCommand ?? (jogUPlusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogUPlusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogUPlusId, 1)));
		}));

		public ICommand JogUPlusReleasedCommand => jogUPlusReleasedCommand ?? (jogUPlusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogUPlusId, 0)));
		}));

		public ICommand JogUMinusPressedCommand => jogUMinusPressedCommand ?? (jogUMinusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogUMinusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogUMinusId, 1)));
		}));

		public ICommand JogUMinusReleasedCommand => jogUMinusReleasedCommand ?? (jogUMinusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogUMinusId, 0)));
		}));

		public ICommand JogVPlusPressedCommand => jogVPlusPressedCommand ?? (jogVPlusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogVPlusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogVPlusId, 1)));
		}));

		public ICommand JogVPlusReleasedCommand => jogVPlusReleasedCommand ?? (jogVPlusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogVPlusId, 0)));
		}));

		public ICommand JogVMinusPressedCommand => jogVMinusPressedCommand ?? (jogVMinusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogVMinusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogVMinusId, 1)));
		}));

		public ICommand JogVMinusReleasedCommand => jogVMinusReleasedCommand ?? (jogVMinusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogVMinusId, 0)));
		}));

		public ICommand JogWPlusPressedCommand => jogWPlusPressedCommand ?? (jogWPlusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogWPlusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogWPlusId, 1)));
		}));

		public ICommand JogWPlusReleasedCommand => jogWPlusReleasedCommand ?? (jogWPlusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogWPlusId, 0)));
		}));

		public ICommand JogWMinusPressedCommand => jogWMinusPressedCommand ?? (jogWMinusPressedCommand = new RelayCommand(() =>
		{
			if (!BtnJogWMinusEnabled)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogWMinusId, 1)));
		}));

		public ICommand JogWMinusReleasedCommand => jogWMinusReleasedCommand ?? (jogWMinusReleasedCommand = new RelayCommand(() =>
		{
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogWMinusId, 0)));
		}));

		/// <summary>
		/// CycleJogStepCommand calls the same private methods directly, so the enabled and
		/// already-active checks apply there too.
		/// </summary>
		public ICommand JogModeIncCommand => jogModeIncCommand ?? (jogModeIncCommand = new RelayCommand(JogModeInc));

		public ICommand JogModeContCommand => jogModeContCommand ?? (jogModeContCommand = new RelayCommand(JogModeCont));

		private void JogModeInc()
		{
			// Sends the step-mode selection only when its button is enabled and step mode is not
			// already active. Selecting the active mode again publishes nothing.
			if (!BtnJogModeIncEnabled || BtnJogModeIncState) return;

			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogModeStepId, 1)));
		}

		/// <summary>
		/// Same rule for continuous mode: nothing is sent while its button is disabled or while
		/// continuous mode is already active.
		/// </summary>
		private void JogModeCont()
		{
			if (!BtnJogModeContEnabled || BtnJogModeContState) return;

			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogModeContId, 1)));
		}

		/// <summary>
		/// Like the other mode buttons, MPG mode that is already active is not selected again. The
		/// check is written as a positive condition but has the same effect as the early returns
		/// above.
		/// </summary>
		public ICommand JogModeMpgCommand => jogModeMpgCommand ?? (jogModeMpgCommand = new RelayCommand(() =>
		{
			if (BtnJogModeMpgEnabled && !BtnJogModeMpgState)
			{
				ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogModeMpgId, 1)));
			}
		}));

		/// <summary>
		/// Publishes 1 under the units-mode id whenever its button is enabled, with no check of the
		/// current mode. The resulting mode, and so the id JogRate uses, comes back through
		/// BtnJogUnitsModeState.
		/// </summary>
		public ICommand SwitchJogRateUnitsCommand => switchJogRateUnitsCommand ?? (switchJogRateUnitsCommand = new RelayCommand(() =>
		{
			if (!BtnJogUnitsModeEnabled) return;

			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnJogUnitsModeId, 1)));
		}));

		/// <summary>
		/// Moves the jog step through the configured increments on each press. A continuous entry
		/// is never stored as a step: reaching one switches to continuous mode, and the next press
		/// from continuous mode returns to step mode without moving. Example with increments 0.01,
		/// 0.1, 1 and a continuous entry, starting at 0.1: the first press gives 1. The second
		/// meets the continuous entry, asks for continuous mode and presets 0.01 by wrapping. The
		/// third, if continuous mode is active by then, asks for step mode and keeps 0.01.
		/// </summary>
		public ICommand CycleJogStepCommand => cycleJogStepCommand ?? (cycleJogStepCommand = new RelayCommand(() =>
		{
			// The command checks BtnCycleJogStepEnabled itself because the RelayCommand has no
			// can-execute predicate to disable it.
			if(!this.BtnCycleJogStepEnabled) return;

			var jogIncrements = this._configurationDataViewModel.JogIncrementsList;
			// Guards the First calls below, which throw on an empty sequence.
			if (!jogIncrements.Any()) return;

			// In continuous mode the press only switches back to step mode and leaves the step and
			// selection as they are. JogModeInc still requires the step button to be enabled and
			// does nothing otherwise.
			if (BtnJogModeContState)
			{
				JogModeInc();

				return;
			}

			// With nothing selected yet, the cycle starts at the first increment instead of
			// advancing, and that value is sent as the new step.
			if (this._configurationDataViewModel.SelectedJogIncrementValue == null)
			{
				_configurationDataViewModel.SelectedJogIncrementValue = jogIncrements.First();
				JogStep = _configurationDataViewModel.SelectedJogIncrementValue.Value;

				return;
			}

			// Finds the current position by the step the controls model holds, not by the
			// selection alone. The selection is kept when its value equals the live step within
			// tolerance; otherwise the first list entry with that value is taken. Example: if the
			// selection is 0.1 but the model's step is 1, the entry for 1 becomes the starting
			// point.
			var stepItemMatching = Math.Abs(this._configurationDataViewModel.SelectedJogIncrementValue.Value - JogStep) < CommonSharedConstants.DoubleValueDifference
				? this._configurationDataViewModel.SelectedJogIncrementValue
				: jogIncrements.FirstOrDefault(
					s => Math.Abs(s.Value - JogStep) < CommonSharedConstants.DoubleValueDifference);

			// A live step that matches no entry restarts the cycle at the first increment rather
			// than choosing a neighbour.
			if (stepItemMatching == null) {
				_configurationDataViewModel.SelectedJogIncrementValue = jogIncrements.First();
				JogStep = _configurationDataViewModel.SelectedJogIncrementValue.Value;
				return;
			}

			// If the matched item is not an element of the list, IndexOf returns -1 and the code
			// below moves to index 0.
			var index = jogIncrements.IndexOf(stepItemMatching);

			// Wraps to the first increment after the last one. Example: with 3 entries and index
			// 2, index + 1 is 3, which is not below 3, so the first entry is next.
			var nextStep = index + 1 < jogIncrements.Count
				? jogIncrements[index + 1]
				: jogIncrements.First();

			// A continuous entry is not used as a step value here. Continuous mode is requested
			// instead, and the step is preset to the entry after it, so the next return to step
			// mode starts from there.
			if (nextStep.IsContinuous)
			{
				JogModeCont();

				// Skips one position past the continuous entry and wraps to the first entry when
				// index + 2 reaches the end. Example: with the continuous entry last in a 4-entry
				// list, index 2 gives index + 2 = 4, so the first entry is chosen.
				nextStep = index + 2 < jogIncrements.Count
					? jogIncrements[index + 2]
					: jogIncrements.First();
			}

			// The step is published before the selection is stored. The step goes out as an action
			// through the JogStep setter, which drops it if it equals the live step; the selection
			// is written straight into the configuration view model.
			JogStep = nextStep.Value;

			_configurationDataViewModel.SelectedJogIncrementValue = nextStep;
		}));

		/// <summary>
		/// Sets the plain jog rate from a command parameter. It does nothing while units mode is
		/// active, because in that mode JogRate reads and writes the in-units id, and this command
		/// only ever sends the plain id. It also does nothing when the value already matches the
		/// stored plain rate within tolerance.
		/// </summary>
		public ICommand SetJogRateValueCommand => setJogRateValueCommand ?? (setJogRateValueCommand = new RelayCommand<double>(val =>
		{
			if (BtnJogUnitsModeState)
				return;

			if (Math.Abs(pmControls.GetValue(PMID.JogRate) - val) < CommonSharedConstants.DoubleValueDifference)
				return;

			ControlActionDone.Raise(
				this,
				new EventArgs<ControlAction>(
					new ControlAction(PMID.JogRate, val)));
		}));

		/// <summary>
		/// The preset commands pass fixed values through SetJogRateValueCommand, so its units-mode
		/// and equality checks apply to each preset as well.
		/// </summary>
		public ICommand SetJogRateValue25Command => setJogRateValue25Command ?? (setJogRateValue25Command = new RelayCommand(() =>
		{
			SetJogRateValueCommand.Execute(25.0);
		}));

		public ICommand SetJogRateValue50Command => setJogRateValue50Command ?? (setJogRateValue50Command = new RelayCommand(() =>
		{
			SetJogRateValueCommand.Execute(50.0);
		}));

		public ICommand SetJogRateValue75Command => setJogRateValue75Command ?? (setJogRateValue75Command = new RelayCommand(() =>
		{
			SetJogRateValueCommand.Execute(75.0);
		}));

		public ICommand SetJogRateValue100Command => setJogRateValue100Command ?? (setJogRateValue100Command = new RelayCommand(() =>
		{
			SetJogRateValueCommand.Execute(100.0);
		}));

		#endregion Commands
	}
}
