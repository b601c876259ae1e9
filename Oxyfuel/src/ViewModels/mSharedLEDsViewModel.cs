// ReSharper disable InconsistentNaming

namespace Oxyfuel.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Timers;
    using System.Windows.Input;
    using Common.EventArgs;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Ioc;
    using Oxyfuel.Signals;
    using Shared.Models;
    using Timer = System.Timers.Timer;
    using Ui.Core;
    using Ui.IO;
    using Ui.Abstract;
    using Ui.Models;

    /// <summary>
    /// Exposes oxyfuel LED, button and pin states read live from a PmControls instance taken from
    /// the IoC container, and turns button press and release commands into ControlAction events
    /// carrying 1.0 or 0.0. No property holds a value of its own: every getter queries pmControls
    /// when it is read, and the setters discard what they are given. Bindings are refreshed in two
    /// ways. When ControlsUpdatedEventHandler is invoked with a set of changed control IDs,
    /// OnControlsUpdatedEvent maps each known ID to property names and raises PropertyChanged for
    /// them. Separately, a 100 ms timer refreshes the collision input and the Up/Down enabled
    /// flags, which have no entry in that map.
    /// </summary>
    public class mSharedLEDsViewModel :
        ViewModelBase,
        IControlsUpdatedEventSubscriber,
        IControlActionEventPublisher
    {
        /// <summary>
        /// Maps a control ID to the property names to notify when that ID appears in an update set.
        /// One ID can fan out to two names; for example, OxyBtnUpOutput refreshes both
        /// UpOutputSignalState and BtnUpState.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> controlsIDsAndPropertiesToUpdate;

        /// <summary>
        /// Assigned once in the constructor; every LED, button and pin property reads through it on
        /// each get.
        /// </summary>
        private readonly PmControls pmControls;
        /// <summary>
        /// Elapsed is raised on a thread-pool thread because no SynchronizingObject is set, so
        /// LocalTimer_Elapsed raises PropertyChanged from that thread.
        /// </summary>
        readonly Timer LocalTimer;

        /// <summary>
        /// Each field stays null until its command property is first read, and the command created
        /// then is reused afterwards.
        /// </summary>
        private ICommand torchUpPressedCommand;
        private ICommand torchUpReleasedCommand;
        private ICommand torchDownPressedCommand;
        private ICommand torchDownReleasedCommand;
        private ICommand regUpManualPressedCommand;
        private ICommand regUpManualReleasedCommand;
        private ICommand regDownManualPressedCommand;
        private ICommand regDownManualReleasedCommand;

        /// <summary>
        /// Raised with the control ID and value of each button action the Do handlers allow; this
        /// view model never applies the action to the controls itself.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// If no handler is attached, the action is dropped without any error.
        /// </summary>
        protected void OnControlActionDone(ControlAction action)
        {
            // Make sure someone is listening to event
            if (ControlActionDone != null) ControlActionDone(this, new EventArgs<ControlAction>(action));
        }

        #region IControlsUpdatedEventSubscriber

        /// <summary>
        /// Public event to expose UiEventSource: Listened and handled by the View.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

        #endregion IControlsUpdatedEventSubscriber

        /// <summary>
        /// Each LED flag is true when pmControls reports its PMID as active; these flags are
        /// refreshed only through the update dictionary.
        /// </summary>
        public bool LEDMoveEna { get { return pmControls.IsActive(PMID.OxyLedMoveEna); } }
        public bool LEDRegEna { get { return pmControls.IsActive(PMID.OxyLedRegEna); } }
        public bool LEDIgniterOn { get { return pmControls.IsActive(PMID.OxyLedIgniterOn); } }
        public bool LEDPreheatOn { get { return pmControls.IsActive(PMID.OxyLedPreheatOn); } }
        public bool LEDCuttingOn { get { return pmControls.IsActive(PMID.OxyLedCuttingOn); } }
        public bool LEDRegUpManualOn { get { return pmControls.IsActive(PMID.OxyLedUp); } }
        public bool LEDRegDownManualOn { get { return pmControls.IsActive(PMID.OxyLedDown); } }
        /// <summary>
        /// Takes the first pin whose configured name matches the signal key. A null pmControls or
        /// PinState, or no matching pin, yields false. This flag is refreshed by the timer, while
        /// the two output flags below are refreshed when OxyBtnUpOutput or OxyBtnDownOutput is in
        /// an update set.
        /// </summary>
        public bool CollisionInputSignalState { get { return pmControls?.PinState?.InputPins.FirstOrDefault(s => s.Descriptor.PeriphInfo.ConfigName == OxySignalKeys.InpCollisionSignalKey)?.IsActive ?? false; } }
        public bool UpOutputSignalState { get { return pmControls?.PinState?.OutputPins.FirstOrDefault(s => s.Descriptor.PeriphInfo.ConfigName == OxySignalKeys.OutOxyRegUpSignalKey)?.IsActive ?? false; } }
        public bool DownOutputSignalState { get { return pmControls?.PinState?.OutputPins.FirstOrDefault(s => s.Descriptor.PeriphInfo.ConfigName == OxySignalKeys.OutOxyRegDownSignalKey)?.IsActive ?? false; } }

        /// <summary>
        /// Button Up Enabled property
        /// </summary>
        public bool BtnUpEnabled
        {
            // Uses IsEnabled on the ID, whereas BtnUpState uses IsActive on the same ID.
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnUpOutput);
            }

            // The assigned value is discarded, so the getter keeps reflecting pmControls even if a
            // binding writes to this property.
            set
            {
                ;
            }
        }

        /// <summary>
        /// Button Down Enabled property
        /// </summary>
        public bool BtnDownEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnDownOutput);
            }

            set
            {
                ;
            }
        }

        /// <summary>
        /// Button RegUpManual Enabled property
        /// </summary>
        public bool BtnRegUpManualEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnRegUpManual);
            }

            set
            {
                ;
            }
        }

        /// <summary>
        /// Button RegDownManual Enabled property
        /// </summary>
        public bool BtnRegDownManualEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnRegDownManual);
            }

            set
            {
                ;
            }
        }

        /// <summary>
        /// Button Up State property
        /// </summary>
        public bool BtnUpState
        {
            // The release handlers read this so that they still send 0.0 while the output is
            // active, even when the button has been disabled.
            get
            {
                return pmControls.IsActive(PMID.OxyBtnUpOutput);
            }

            set
            {
                ;
            }
        }

        /// <summary>
        /// Button Down State property
        /// </summary>
        public bool BtnDownState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnDownOutput);
            }

            set
            {
                ;
            }
        }

        /// <summary>
        /// Button RegUpManual State property
        /// </summary>
        public bool BtnRegUpManualState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnRegUpManual);
            }

            set
            {
                ;
            }
        }

        /// <summary>
        /// Button RegDownManual State property
        /// </summary>
        public bool BtnRegDownManualState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnRegDownManual);
            }

            set
            {
                ;
            }
        }

        #region commands

        /// <summary>
        /// The up movement command.
        /// </summary>
        public ICommand TorchUpPressedCommand
        {
            get
            {
                // RelayCommand is built without a can-execute delegate, so the command can always
                // run; gating on enabled and state happens inside the Do handlers.
                return torchUpPressedCommand ?? (torchUpPressedCommand =
                           new RelayCommand(DoTorchUpPressedCommand));
            }
        }

        /// <summary>
        /// The up movement command.
        /// </summary>
        public ICommand TorchUpReleasedCommand
        {
            get
            {
                return torchUpReleasedCommand ?? (torchUpReleasedCommand =
                           new RelayCommand(DoTorchUpReleasedCommand));
            }
        }

        /// <summary>
        /// The down movement command.
        /// </summary>
        public ICommand TorchDownPressedCommand
        {
            get
            {
                return torchDownPressedCommand ?? (torchDownPressedCommand =
                           new RelayCommand(DoTorchDownPressedCommand));
            }
        }

        /// <summary>
        /// The down movement command.
        /// </summary>
        public ICommand TorchDownReleasedCommand
        {
            get
            {
                return torchDownReleasedCommand ?? (torchDownReleasedCommand =
                           new RelayCommand(DoTorchDownReleasedCommand));
            }
        }

        /// <summary>
        /// Gets RegulatorUpManualPressedCommand.
        /// </summary>
        public ICommand RegUpManualPressedCommand
        {
            // The regulator commands use the same lazy creation and leave their gating to the
            // handlers.
            get
            {
                return regUpManualPressedCommand ?? (regUpManualPressedCommand =
                           new RelayCommand(DoRegUpManualPressedCommand));
            }
        }

        /// <summary>
        /// Gets RegulatorUpManualReleasedCommand.
        /// </summary>
        public ICommand RegUpManualReleasedCommand
        {
            get
            {
                return regUpManualReleasedCommand ?? (regUpManualReleasedCommand =
                           new RelayCommand(DoRegUpManualReleasedCommand));
            }
        }

        /// <summary>
        /// Gets RegulatorDownManualPressedCommand.
        /// </summary>
        public ICommand RegDownManualPressedCommand
        {
            get
            {
                return regDownManualPressedCommand ?? (regDownManualPressedCommand =
                           new RelayCommand(DoRegDownManualPressedCommand));
            }
        }

        /// <summary>
        /// Gets RegulatorDownManualReleasedCommand.
        /// </summary>
        public ICommand RegDownManualReleasedCommand
        {
            get
            {
                return regDownManualReleasedCommand ?? (regDownManualReleasedCommand =
                           new RelayCommand(DoRegDownManualReleasedCommand));
            }
        }
        #endregion

#pragma warning disable CS1591, S1118 // Missing XML comment for publicly visible type or member
        [MethodImpl(MethodImplOptions.NoInlining)]
        public mSharedLEDsViewModel()
        {
            pmControls = SimpleIoc.Default.GetInstance<PmControls>();
            // An interval of 100 ms gives ten refreshes per second of the timer-driven properties.
            LocalTimer = new Timer(100.0D);
            // The handler is attached before Start so that no tick is missed.
            LocalTimer.Elapsed += LocalTimer_Elapsed;
            LocalTimer.Start();
            // Whenever this handler is invoked with a set of changed IDs, the set is passed to
            // OnControlsUpdatedEvent. That method reads controlsIDsAndPropertiesToUpdate, which is
            // assigned later in this constructor.
            ControlsUpdatedEventHandler += OnControlsUpdatedEvent;

            // Dictionnary for OnControlsUpdatedEvent()
            controlsIDsAndPropertiesToUpdate = new Dictionary<CompositeID, string[]>
            {
                { PMID.OxyLedMoveEna, new[] { nameof(LEDMoveEna) } },
                { PMID.OxyLedRegEna, new[] { nameof(LEDRegEna) } },
                { PMID.OxyLedIgniterOn, new[] { nameof(LEDIgniterOn) } },
                { PMID.OxyLedPreheatOn, new[] { nameof(LEDPreheatOn) } },
                { PMID.OxyLedCuttingOn, new[] { nameof(LEDCuttingOn) } },
                { PMID.OxyLedUp, new[] { nameof(LEDRegUpManualOn) } },
                { PMID.OxyLedDown, new[] { nameof(LEDRegDownManualOn) } },
                { PMID.OxyBtnUpOutput, new[] { nameof(UpOutputSignalState), nameof(BtnUpState) } },
                { PMID.OxyBtnDownOutput, new[] { nameof(DownOutputSignalState), nameof(BtnDownState) } },
                { PMID.OxyBtnRegUpManual, new[] { nameof(BtnRegUpManualEnabled), nameof(BtnRegUpManualState) } },
                { PMID.OxyBtnRegDownManual, new[] { nameof(BtnRegDownManualEnabled), nameof(BtnRegDownManualState) } },
            };
            // Keyboard registration runs last, after the timer and dictionary are in place.
            SetupKeyboard();
        }

        private static void SetupKeyboard()
        {
            // Passes an empty map of control IDs to commands to the shared KeyboardManager, so
            // this view model supplies no key bindings.
            SimpleIoc.Default.GetInstance<KeyboardManager>().RegisterAllCommands(new Dictionary<CompositeID, ICommand>());
        }

        /// <summary>
        /// Pressed sends 1.0 and released sends 0.0. A press is skipped while the button is disabled;
        /// a release is still sent while the output is active.
        /// </summary>
        private void DoTorchUpPressedCommand()
        {
            // Enabled is read from pmControls at the moment of the press, so a disabled button
            // raises nothing.
            if (BtnUpEnabled)
            {
                OnControlActionDone(new ControlAction(PMID.OxyBtnUpOutput, 1.0D));
            }
        }

        /// <summary>
        /// If the button is disabled between press and release, the 0.0 action is still raised
        /// while the output is active.
        /// </summary>
        private void DoTorchUpReleasedCommand()
        {
            // Traced cases: enabled and inactive sends 0.0; disabled while held (enabled false,
            // state true) still sends 0.0; disabled and inactive raises nothing.
            if (BtnUpEnabled || BtnUpState)
            {
                OnControlActionDone(new ControlAction(PMID.OxyBtnUpOutput, 0.0D));
            }
        }

        /// <summary>
        /// Mirrors the torch-up press on OxyBtnDownOutput.
        /// </summary>
        private void DoTorchDownPressedCommand()
        {
            if (BtnDownEnabled)
            {
                OnControlActionDone(new ControlAction(PMID.OxyBtnDownOutput, 1.0D));
            }
        }

        private void DoTorchDownReleasedCommand()
        {
            // Same rule as the up release: the output's active state alone is enough to send 0.0.
            if (BtnDownEnabled || BtnDownState)
            {
                OnControlActionDone(new ControlAction(PMID.OxyBtnDownOutput, 0.0D));
            }
        }

        /// <summary>
        /// The regulator buttons follow the same press 1.0 / release 0.0 rule, gated by their own
        /// enabled and state flags.
        /// </summary>
        private void DoRegUpManualPressedCommand()
        {
            // Reads BtnRegUpManualEnabled, which is also refreshed when OxyBtnRegUpManual appears
            // in an update set.
            if (BtnRegUpManualEnabled)
            {
                OnControlActionDone(new ControlAction(PMID.OxyBtnRegUpManual, 1.0D));
            }
        }

        private void DoRegUpManualReleasedCommand()
        {
            // A release still sends 0.0 while OxyBtnRegUpManual is active, even after the button
            // is disabled.
            if (BtnRegUpManualEnabled || BtnRegUpManualState)
            {
                OnControlActionDone(new ControlAction(PMID.OxyBtnRegUpManual, 0.0D));
            }
        }

        private void DoRegDownManualPressedCommand()
        {
            // Mirrors the regulator-up press on OxyBtnRegDownManual.
            if (BtnRegDownManualEnabled)
            {
                OnControlActionDone(new ControlAction(PMID.OxyBtnRegDownManual, 1.0D));
            }
        }

        private void DoRegDownManualReleasedCommand()
        {
            // Mirrors the regulator-up release rule for the down button.
            if (BtnRegDownManualEnabled || BtnRegDownManualState)
            {
                OnControlActionDone(new ControlAction(PMID.OxyBtnRegDownManual, 0.0D));
            }
        }

        private void OnControlsUpdatedEvent(object sender, EventArgs<HashSet<CompositeID>> eventArgs)
        {
            // Iterates the 11 dictionary keys rather than the incoming set, so IDs in the set
            // without a mapping are ignored.
            foreach (var index in controlsIDsAndPropertiesToUpdate.Keys)
            {
                if (eventArgs.Data.Contains(index))
                {
                    for (var i = 0; i < controlsIDsAndPropertiesToUpdate[index].Length; i++)
                    {
                        // Example: a set holding OxyLedUp and OxyBtnUpOutput raises
                        // LEDRegUpManualOn, then UpOutputSignalState and BtnUpState, in the order
                        // in which the dictionary yields the keys.
                        RaisePropertyChanged(controlsIDsAndPropertiesToUpdate[index][i]);
                    }
                }
            }
        }

        private void LocalTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // These three properties have no entry in the update dictionary, so polling here is
            // the only way their bindings are refreshed.
            RaisePropertyChanged(nameof(CollisionInputSignalState));
            RaisePropertyChanged(nameof(BtnUpEnabled));
            RaisePropertyChanged(nameof(BtnDownEnabled));
        }

#pragma warning restore CS1591, S1118 // Missing XML comment for publicly visible type or member

    }
}
