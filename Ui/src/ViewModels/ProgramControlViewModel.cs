/*
 * Exposes the machine-control buttons (start, stop, enable, hold-to-run forward and reverse) to
 * the view, and turns their commands into control actions for other components. The Enabled and
 * Checked flags are read live from the shared PmControls table, and change notifications are
 * raised only when a controls-updated event names one of the five button IDs. Each command method
 * checks its button's Enabled flag and then raises ControlActionDone with the button ID and a
 * pressed or released value. Starting goes through StartConfirmation, which sets a static flag and
 * runs Start as a task. Start then works through up to four confirmation dialogs before it sends
 * the start press. The static flag and the static token sources are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using EvlaRix.Model;
using Ui.Abstract;
using Shared.Models;
using System.Threading;
using Ui.Core;
using Common.Collections;
using Ui.Models;
using Common.EventArgs;
using GalaSoft.MvvmLight.Ioc;
using Common.Constants;
using System.Windows;
using EvlaRix.ViewModel;
using Common.Helpers.Methods;

namespace Ui.ViewModels
{
    /// <summary>
    /// Publishes control actions to subscribers and receives the set of changed control IDs, so the
    /// button bindings refresh whenever the controls table changes.
    /// </summary>
    public class ProgramControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Raised with a ControlAction holding a button ID and a value. Because every raise uses
        /// ?.Invoke, an action with no subscriber is dropped silently.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;
        /// <summary>
        /// Set once in the constructor to ControlsUpdatedEventHandlerMethod and never replaced
        /// afterwards.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; }

        #region Checkbox buttons

        #region Enabling property

        /// <summary>
        /// Each getter asks the controls table on every read and caches nothing, so the view only
        /// sees a new state after PropertyChanged is raised for that name.
        /// </summary>
        public bool BtnMachineStartEnabled => _controlsHashTable.IsEnabled(PMID.BtnMachineStartId);
        public bool BtnMachineStopEnabled => _controlsHashTable.IsEnabled(PMID.BtnMachineStopId);
        public bool BtnMachineEnableEnabled => _controlsHashTable.IsEnabled(PMID.BtnMachineEnableId);
        public bool BtnHoldRunForwardEnabled => _controlsHashTable.IsEnabled(PMID.BtnHoldRunForward);
        public bool BtnHoldRunReverseEnabled => _controlsHashTable.IsEnabled(PMID.BtnHoldRunReverse);

        #endregion

        #region Checked property

        /// <summary>
        /// Checked mirrors the button's active state in the table. The view cannot set it, because
        /// the property has no setter.
        /// </summary>
        public bool BtnMachineStartChecked => _controlsHashTable.IsActive(PMID.BtnMachineStartId);
        public bool BtnMachineStopChecked => _controlsHashTable.IsActive(PMID.BtnMachineStopId);
        public bool BtnMachineEnableChecked => _controlsHashTable.IsActive(PMID.BtnMachineEnableId);
        public bool BtnHoldRunForwardChecked => _controlsHashTable.IsActive(PMID.BtnHoldRunForward);
        public bool BtnHoldRunReverseChecked => _controlsHashTable.IsActive(PMID.BtnHoldRunReverse);

        #endregion

        #endregion
        #region Buttons

        private ICommand InternalCommand1 => _internalCommand1;
        private ICommand InternalCommand2 => _internalCommand2;
        private ICommand InternalCommand3 => _internalCommand3;
        private ICommand InternalCommand4 => _internalCommand4;

        /// <summary>
        /// Public commands for the view to bind. The hold-to-run buttons have separate press and
        /// release commands, so a held button sends Pressed and letting go sends Released.
        /// </summary>
        public ICommand MachineStartCommand => _machineStart;
        public ICommand MachineStartConfirmationCommand => _machineStartConfirmation;
        public ICommand MachineStopCommand => _machineStop;
        public ICommand MachineEnableCommand => _machineEnable;
        public ICommand HoldRunForwardPressCommand => _holdRunForwardPress;
        public ICommand HoldRunForwardReleaseCommand => _holdRunForwardRelease;
        public ICommand HoldRunReversePressCommand => _holdRunReversePress;
        public ICommand HoldRunReverseReleaseCommand => _holdRunReverseRelease;

        #endregion

        #region private fields

        private readonly PreviewControlViewModel _preview;
        /// <summary>
        /// Maps each button ID to the names of its Enabled and Checked properties.
        /// ControlsUpdatedEventHandlerMethod raises both names, in that order, when the ID changes.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _viewModelProperties;
        private readonly Dictionary<CompositeID, ICommand> _viewModelIDCommands;
        /// <summary>
        /// Shared control-state table resolved from SimpleIoc.Default. Every Enabled and Checked
        /// getter and the start checks read from it.
        /// </summary>
        private readonly PmControls _controlsHashTable;

        /// <summary>
        /// Records which start dialog is currently open. Start sets it before showing each dialog
        /// and resets it to Unknown once the sequence finishes.
        /// </summary>
        private StartCheckState _startCheckState;

        private readonly ICommand _internalCommand1;
        private readonly ICommand _internalCommand2;
        private readonly ICommand _internalCommand3;
        private readonly ICommand _internalCommand4;
        private readonly ICommand _machineStart;
        private readonly ICommand _machineStartConfirmation;
        private readonly ICommand _machineStop;
        private readonly ICommand _machineEnable;
        private readonly ICommand _holdRunForwardPress;
        private readonly ICommand _holdRunForwardRelease;
        private readonly ICommand _holdRunReversePress;
        private readonly ICommand _holdRunReverseRelease;
        #endregion

        public ProgramControlViewModel()
        {
            /*
                * for every property, for which we want to be alerted where some sensor changes we need to
                * assign them to the ViewModelProperties
                */
            _viewModelProperties = new Dictionary<CompositeID, string[]>
            {
                {PMID.BtnMachineStartId, new[] {nameof(BtnMachineStartEnabled), nameof(BtnMachineStartChecked)}},
                {PMID.BtnMachineStopId, new[] {nameof(BtnMachineStopEnabled), nameof(BtnMachineStopChecked)}},
                {PMID.BtnMachineEnableId, new[] {nameof(BtnMachineEnableEnabled), nameof(BtnMachineEnableChecked)}},
                {PMID.BtnHoldRunForward, new[] {nameof(BtnHoldRunForwardEnabled), nameof(BtnHoldRunForwardChecked)}},
                {PMID.BtnHoldRunReverse, new[] {nameof(BtnHoldRunReverseEnabled), nameof(BtnHoldRunReverseChecked)}},
            };

            // RelayCommand is built with no canExecute delegate, so CanExecute is always true. The
            // Enabled checks inside the methods are therefore the only gate on an action.
            _machineStart = new RelayCommand(Start);
            _machineStartConfirmation = new RelayCommand(StartConfirmation);
            _machineStop = new RelayCommand(Stop);
            _machineEnable = new RelayCommand(Enable);
            _holdRunForwardPress = new RelayCommand(HoldRunForwardPress);
            _holdRunForwardRelease = new RelayCommand(HoldRunForwardRelease);
            _holdRunReversePress = new RelayCommand(HoldRunReversePress);
            _holdRunReverseRelease = new RelayCommand(HoldRunReverseRelease);

            // The buttons' commands by control id. Each command checks its Enabled state itself
            // before raising an action.
            _viewModelIDCommands = new Dictionary<CompositeID, ICommand>
            {
                {PMID.BtnMachineStartId, _machineStart},
                {PMID.BtnMachineStopId, _machineStop},
                {PMID.BtnMachineEnableId, _machineEnable},
                {PMID.BtnHoldRunForward, _holdRunForwardPress},
                {PMID.BtnHoldRunReverse, _holdRunReversePress},
            };

            ControlsUpdatedEventHandler = ControlsUpdatedEventHandlerMethod;

            // SimpleIoc.Default returns its registered default instance, so this view model shares
            // the same table as the rest of the application.
            _controlsHashTable = SimpleIoc.Default.GetInstance<PmControls>();
            _preview = SimpleIoc.Default.GetInstance<PreviewControlViewModel>();

            // The cycle-start shortcut starts as the start button does, through its confirmation.
            SimpleIoc.Default.GetInstance<KeyboardManager>().RegisterAllCommands(new Dictionary<CompositeID, ICommand> { { PMID.BtnMachineStartId, _machineStartConfirmation } });
        }

        #region Underlying functions

        /// <summary>
        /// Pressed is sent only while the forward button is enabled. The matching release is
        /// checked again on its own when the button is let go.
        /// </summary>
        private void HoldRunForwardPress()
        {
            if (!BtnHoldRunForwardEnabled) return;
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHoldRunForward,
                HardCodedControlValues.Pressed)));
        }

        /// <summary>
        /// A Released value is raised only if the button is still enabled at the moment of release.
        /// </summary>
        private void HoldRunForwardRelease()
        {
            if (!BtnHoldRunForwardEnabled) return;
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHoldRunForward,
                HardCodedControlValues.Released)));
        }

        /// <summary>
        /// Reverse hold-to-run mirrors the forward pair and uses the BtnHoldRunReverse ID.
        /// </summary>
        private void HoldRunReversePress()
        {
            if (!BtnHoldRunReverseEnabled) return;
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHoldRunReverse,
                HardCodedControlValues.Pressed)));
        }

        private void HoldRunReverseRelease()
        {
            if (!BtnHoldRunReverseEnabled) return;
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHoldRunReverse,
                HardCodedControlValues.Released)));
        }

        /// <summary>
        /// Static, so all instances share it. A new source is created just before each start dialog
        /// and is passed to that dialog. It is set back to null on every exit from Start.
        /// </summary>
        private static CancellationTokenSource _confirmationTokenSource;
        private static CancellationTokenSource _cancelStartTokenSource;

        private static void StopPreviousCheckTask()
        {
            _confirmationTokenSource?.Cancel();
        }

        private static void StopPreviousCancellationTokenSource()
        {
            _cancelStartTokenSource?.Cancel();
        }

        private void LookForFeedRateChange()
        {
            if (_startCheckState == StartCheckState.WaitingForFeedRate &&
                _controlsHashTable.GetValue(PMID.FrCurPercent) > 0)
                _cancelStartTokenSource?.Cancel();
        }

        private void LookForRapidRateChange()
        {
            if (_startCheckState == StartCheckState.WaitingForRapidRate &&
                _controlsHashTable.GetValue(PMID.RrCurPercent) > 0)
                _cancelStartTokenSource?.Cancel();
        }

        private void LookForSoftLimitsButtonPress()
        {
            if (_startCheckState == StartCheckState.WaitingForSoftLimits &&
                !_controlsHashTable.IsActive(PMID.BtnSoftLimitsId))
                _cancelStartTokenSource?.Cancel();
        }

        //Starting the machine involves multiple confirmation steps.
        //We dont want multiple tasks to exist and to mess up the logic of one another, that's why 
        //we use the lock statement and the flag to ensure only one Task is running at a time
        private static readonly object LockObject = new object();
        /// <summary>
        /// Set to true in StartConfirmation and set back to false on every return path of Start,
        /// that is, each of the four abort branches and the normal end. While it is true,
        /// StartConfirmation returns at once.
        /// </summary>
        private static bool _blockNotAccesedTask;

        /// <summary>
        /// Entry point for the keyboard shortcut and for the confirmation command. A disabled start
        /// button or a start sequence already in progress makes this do nothing.
        /// </summary>
        private void StartConfirmation()
        {
            if (BtnMachineStartEnabled == false) return;
            if (_blockNotAccesedTask) return;
            lock (LockObject)
            {
                _blockNotAccesedTask = true;
                // The state is cleared before the new sequence begins, so a leftover value from an
                // earlier run does not carry over.
                _startCheckState = StartCheckState.Unknown;
                // Start is handed to HelperMethods.StartNewTask rather than called here. The flag
                // stays true until Start reaches one of its exits.
                HelperMethods.StartNewTask(Start, null);
            }
        }

        /// <summary>
        /// Runs four checks in a fixed order: simulator, soft limits, feed rate, rapid rate. Each
        /// one that applies shows a dialog. A negative answer on any of them clears the tokens and
        /// the flag and ends the sequence without sending anything. Only when all the shown dialogs
        /// are accepted does it raise the start press.
        /// </summary>
        private void Start()
        {
            // When the current device is not a physical one, a Yes/No dialog asks the user to
            // confirm the start. This is the only abort branch that also raises a property change.
            if (!_controlsHashTable.CurrentDevice.IsPhysicalDevice)
            {
                _confirmationTokenSource = new CancellationTokenSource();
                _cancelStartTokenSource = new CancellationTokenSource();
                _startCheckState = StartCheckState.Simulator;
                if (!HelperMethods.ShowMessageDialog(
                    (string)Application.Current.FindResource(StringResources.StrID150386),
                    (string)Application.Current.FindResource(StringResources.StrID115384), MessageButtons.YesNo,
                    MessageBoxImage.Information, _confirmationTokenSource.Token, _cancelStartTokenSource.Token))
                {
                    _confirmationTokenSource = null;
                    _cancelStartTokenSource = null;
                    _blockNotAccesedTask = false;
                    RaisePropertyChanged(StringResources.StrID149890);
                    return;
                }
            }

            // The soft-limit state is read from PreviewControlViewModel rather than from the
            // controls table.
            if (_preview.AreSoftLimitsExceeded)
            {
                _confirmationTokenSource = new CancellationTokenSource();
                _cancelStartTokenSource = new CancellationTokenSource();
                _startCheckState = StartCheckState.WaitingForSoftLimits;
                if (!HelperMethods.ShowMessageDialog(
                    (string)Application.Current.FindResource(StringResources.StrID150434),
                    (string)Application.Current.FindResource(StringResources.StrID150496), MessageButtons.OKCancel,
                    MessageBoxImage.Warning, _confirmationTokenSource.Token, _cancelStartTokenSource.Token))
                {
                    _confirmationTokenSource = null;
                    _cancelStartTokenSource = null;
                    _blockNotAccesedTask = false;
                    return;
                }
            }

            // The feed rate counts as zero when its magnitude is below the shared tolerance. For
            // example, a reading of 0 gives Math.Abs 0, which is below any positive tolerance, so
            // the warning dialog opens. Math.Abs also catches small negative readings.
            if (Math.Abs(_controlsHashTable.GetValue(PMID.FrCurPercent)) < CommonSharedConstants.DoubleValueDifference)
            {
                _confirmationTokenSource = new CancellationTokenSource();
                _cancelStartTokenSource = new CancellationTokenSource();
                _startCheckState = StartCheckState.WaitingForFeedRate;
                if (!HelperMethods.ShowMessageDialog(
                    (string)Application.Current.FindResource(StringResources.StrID150564),
                    (string)Application.Current.FindResource(StringResources.StrID150624), MessageButtons.OKCancel,
                    MessageBoxImage.Warning, _confirmationTokenSource.Token, _cancelStartTokenSource.Token))
                {
                    _confirmationTokenSource = null;
                    _cancelStartTokenSource = null;
                    _blockNotAccesedTask = false;
                    return;
                }
            }

            // The same near-zero test is applied to the rapid rate, and this dialog comes after
            // the feed-rate one.
            if (Math.Abs(_controlsHashTable.GetValue(PMID.RrCurPercent)) < CommonSharedConstants.DoubleValueDifference)
            {
                _confirmationTokenSource = new CancellationTokenSource();
                _cancelStartTokenSource = new CancellationTokenSource();
                _startCheckState = StartCheckState.WaitingForRapidRate;
                if (!HelperMethods.ShowMessageDialog(
                    (string)Application.Current.FindResource(StringResources.StrID150690),
                    (string)Application.Current.FindResource(StringResources.StrID150752), MessageButtons.OKCancel,
                    MessageBoxImage.Warning, _confirmationTokenSource.Token, _cancelStartTokenSource.Token))
                {
                    _confirmationTokenSource = null;
                    _cancelStartTokenSource = null;
                    _blockNotAccesedTask = false;
                    return;
                }
            }

            // Sent only once every applicable dialog has been accepted. No Released value follows
            // for start.
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnMachineStartId, HardCodedControlValues.Pressed)));

            // Optional machine notices are shown through RunInDispatcherThread after the press has
            // been sent. They carry default tokens, so nothing here cancels them.
            if (MachineMessages.Instance.StartWarning != null)
                HelperMethods.RunInDispatcherThread(() => HelperMethods.ShowMessageDialog(
                    MachineMessages.Instance.StartWarning,
                    (string)Application.Current.TryFindResource(StringResources.StrID190792), MessageButtons.OK,
                    MessageBoxImage.Warning, default(CancellationToken), default(CancellationToken)), null);

            if (MachineMessages.Instance.StartNotice != null)
                HelperMethods.RunInDispatcherThread(() => HelperMethods.ShowMessageDialog(
                    MachineMessages.Instance.StartNotice,
                    (string)Application.Current.TryFindResource(StringResources.StrID190792), MessageButtons.OK,
                    MessageBoxImage.Warning, default(CancellationToken), default(CancellationToken)), null);

            // Normal end of the sequence: the tokens and the state are reset and the flag is
            // cleared, so the next start request is accepted.
            _confirmationTokenSource = null;
            _cancelStartTokenSource = null;
            _startCheckState = StartCheckState.Unknown;
            _blockNotAccesedTask = false;
        }


        /// <summary>
        /// Stop sends a single Pressed value with no confirmation. It is ignored while the stop
        /// button is disabled.
        /// </summary>
        private void Stop()
        {
            if (!BtnMachineStopEnabled) return;

            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(new ControlAction(
                PMID.BtnMachineStopId, HardCodedControlValues.Pressed)));

        }

        private void Enable()
        {
            SimpleIoc.Default.GetInstance<LicManagerViewModel>();
            if (!BtnMachineEnableEnabled) return;
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(
                new ControlAction(PMID.BtnMachineEnableId, HardCodedControlValues.Pressed)));

            // When a notice exists, it goes both to the server log window and to the notifications
            // list, through RunInDispatcherThread. This happens only after the enable press has
            // been raised.
            if (MachineMessages.Instance.EnableNotice == null) return;
            HelperMethods.RunInDispatcherThread(() =>
            {
                SimpleIoc.Default.GetInstance<MainWindowViewModel>().AddRecordToServerLogWindow(
                    new StrValAction { Value = MachineMessages.Instance.EnableNotice });
                SimpleIoc.Default.GetInstance<NotificationsViewModel>().AddNotification(
                    new Notification { Message = MachineMessages.Instance.EnableNotice });
            }, null);
        }

        /// <summary>
        /// Raises change notifications for the Enabled and Checked properties of every changed ID
        /// listed in _viewModelProperties. A reported state only updates the display; it presses
        /// no button.
        /// </summary>
        private void ControlsUpdatedEventHandlerMethod(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // The loop runs over the five known button IDs rather than over e.Data, so changed IDs
            // that are not in the dictionary are ignored. For example, if e.Data holds
            // BtnMachineStopId, BtnMachineStopEnabled and then BtnMachineStopChecked are raised.
            foreach (var element in _viewModelProperties.Keys)
            {
                if (!e.Data.Contains(element)) continue;
                for (var i = 0; i < _viewModelProperties[element].Length; i++)
                    RaisePropertyChanged(_viewModelProperties[element][i]);
            }
        }

        #endregion

        /// <summary>
        /// The values that _startCheckState takes, one for each start dialog plus Unknown for no
        /// dialog open.
        /// </summary>
        private enum StartCheckState
        {
            Unknown = 0,
            WaitingForSoftLimits = 1,
            WaitingForFeedRate = 2,
            WaitingForRapidRate = 3,
            Simulator = 4,
        }

        /// <summary>
        /// Values a button sends: 1 while pressed, 0 when released, as the jog buttons do.
        /// </summary>
        private static class HardCodedControlValues
        {
            public const double Pressed = 1;

            public const double Released = 0;
        }

        /// <summary>
        /// Notices the machine attaches to starting and enabling; null while there is none.
        /// </summary>
        private sealed class MachineMessages
        {
            /// <summary>
            /// A single shared instance created by the static initializer. Start and Enable read
            /// its properties each time they run, so a value set on it applies to the next start or
            /// enable.
            /// </summary>
            public static MachineMessages Instance { get; } = new MachineMessages();

            public string StartWarning { get; set; }

            public string StartNotice { get; set; }

            public string EnableNotice { get; set; }
        }
    }
}
