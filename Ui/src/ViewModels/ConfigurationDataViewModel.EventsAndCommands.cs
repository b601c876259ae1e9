/*
 * Supplies the event plumbing, commands and derived properties that the configuration view binds
 * to. Two events keep their handler lists in private delegate fields that are updated without
 * locks and invoked through local copies. Command properties build their RelayCommand on first
 * read and cache it. The name properties write into the selected server or device, then announce
 * the change through ControlActionDone. Predicate methods filter hardware pins and gestures, and
 * the boolean properties tell the view whether jog-step and axis-order editing actions are
 * available from the current selection.
 */
namespace Ui.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    #region MVVM Light

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    #endregion

    using Common.EventArgs;
    using Common.Helpers.Methods;
    using Shared.Constants;
    using Shared.Enumerations;
    using Shared.Models;
    using Ui.Abstract;
    using Ui.Constants;
    using Ui.Core;
    using Ui.Enumerations;
    using Ui.Models;
    using Ui.XmlConfiguration.Models;
    using EventArgs = System.EventArgs;

    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        public event EventHandler MacrosUpdated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free add: build the combined list from a snapshot and publish it only if
                // the field still holds that snapshot. CompareExchange returns the value it found,
                // so if another thread changed the field in the meantime the loop retries with
                // that newer value.
                EventHandler current = this._macrosUpdatedHandler;
                EventHandler previous;

                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref this._macrosUpdatedHandler, combined, previous);
                }
                while (current != previous);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Same compare-and-swap retry as the add accessor, except that the handler is
                // removed from the snapshot before it is published.
                EventHandler current = this._macrosUpdatedHandler;
                EventHandler previous;

                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref this._macrosUpdatedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        public event EventHandler SettingsApplying
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Same lock-free combine loop as MacrosUpdated, but it works on the
                // SettingsApplying handler field.
                EventHandler current = this._settingsApplyingHandler;
                EventHandler previous;

                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref this._settingsApplyingHandler, combined, previous);
                }
                while (current != previous);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Removal follows the same retry pattern, so a concurrent add or remove on this
                // event can never be lost.
                EventHandler current = this._settingsApplyingHandler;
                EventHandler previous;

                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref this._settingsApplyingHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSettingsApplying()
        {
            // Invoke a local copy so that a handler removed on another thread after the null check
            // cannot make the call hit null.
            EventHandler settingsApplyingCopy = this._settingsApplyingHandler;

            if (settingsApplyingCopy == null)
            {
                return;
            }

            settingsApplyingCopy(this, EventArgs.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMacrosUpdated()
        {
            // Public so that code outside this class can trigger the notification. It reads the
            // field once, for the same reason as OnSettingsApplying.
            EventHandler macrosUpdatedCopy = this._macrosUpdatedHandler;

            if (macrosUpdatedCopy == null)
            {
                return;
            }

            macrosUpdatedCopy(this, EventArgs.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnServerDisconnected(object s, EventArgs e)
        {
            // Relays a disconnect to this class's own subscribers with this view model as sender,
            // passing the original event args through unchanged.
            EventHandler serverDisconnectedEventHandler = this.ServerDisconnectedEventHandler;

            if (serverDisconnectedEventHandler == null)
            {
                return;
            }

            serverDisconnectedEventHandler(this, e);
        }

        #region Commands

        public ICommand DeviceFactoryResetCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each command below is created on first read and stored, so every later binding
                // gets the same instance.
                return this._deviceFactoryResetCommand ??
                (this._deviceFactoryResetCommand = new RelayCommand(this.ResetDeviceToFactorySettings));
            }
        }

        public ICommand JogStepLineUpCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Moving up and moving down are two separate commands, each bound to its own
                // method.
                return this._jogStepLineUpCommand ?? (this._jogStepLineUpCommand = new RelayCommand(this.MoveSelectedJogStepUp));
            }
        }

        public ICommand JogStepLineDownCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._jogStepLineDownCommand ?? (this._jogStepLineDownCommand = new RelayCommand(this.MoveJogIncrementStepDown)); }
        }

        public ICommand JogStepAddCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._jogStepAddCommand ?? (this._jogStepAddCommand = new RelayCommand(this.AddIncrementJogStep)); }
        }

        public ICommand JogStepRemoveCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._jogStepRemoveCommand ?? (this._jogStepRemoveCommand = new RelayCommand(this.DeleteJogIncrementStep)); }
        }

        public ICommand RpmMaxChangedCommand
        {
            // The typed RelayCommand passes the RoutedEventArgs of the triggering event on to the
            // handler.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._rpmMaxChangedCommand ?? (this._rpmMaxChangedCommand = new RelayCommand<RoutedEventArgs>(this.OnSpindleRpmMaxChanged)); }
        }

        public ICommand RpmMinChangedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._rpmMinChangedCommand ?? (this._rpmMinChangedCommand = new RelayCommand<RoutedEventArgs>(this.OnSpindleRpmMinChanged)); }
        }

        public ICommand CheckRollgangLicCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._checkRollgangLicCommand ?? (this._checkRollgangLicCommand = new RelayCommand(this.CheckRollgangLicensing)); }
        }

        public ICommand GCodeInitStringChangedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This command and the distance-units command both call HandleGCodeCheckboxes with
                // the control that raised them, so both checkbox groups share one handler.
                return this._gCodeInitStringChangedCommand ??
                (this._gCodeInitStringChangedCommand = new RelayCommand<Control>(this.HandleGCodeCheckboxes));
            }
        }

        public ICommand GCodeInitStringDistanceUnitsChangedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._gCodeInitStringDistanceUnitsChangedCommand ??
                (this._gCodeInitStringDistanceUnitsChangedCommand = new RelayCommand<Control>(this.HandleGCodeCheckboxes));
            }
        }

        #endregion

        public ObservableCollection<ProbeSensorTypeInfo> ProbeSensorTypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the stored collection itself, so the view sees any items later added to
                // or removed from it.
                return this._probeSensorTypes;
            }
        }

        public double ClientsConnected
        {
            // Read fresh from _pmControls on every get. Nothing in this getter raises a change
            // notification, so the view updates only when it reads the property again.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._pmControls.GetValue(PMID.CurSrvClientsConnectedId); }
        }

        public string ServerName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With no server selected the view shows an empty string instead of null.
                if (this.SelectedServer == null)
                {
                    return string.Empty;
                }
                return this.SelectedServer.Name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Writes are dropped while no server is selected, so nothing is notified or
                // broadcast.
                if (this.SelectedServer == null)
                {
                    return;
                }

                // These checks skip notification and broadcast when the name does not change. null
                // to null returns early, while a non-null name set to null fails Equals and is
                // still applied.
                if (this.SelectedServer.Name == null)
                {
                    if (value == null)
                    {
                        return;
                    }
                }
                else if (this.SelectedServer.Name.Equals(value))
                {
                    return;
                }

                // The order matters: store, notify bindings, broadcast the action with the new
                // value, and only then rebuild the server list so it shows the new name.
                this.SelectedServer.Name = value;

                this.RaisePropertyChanged("ServerName");

                // Broadcasts the rename to the rest of the program as a control action keyed by
                // PMID.SrvNameId.
                this.ControlActionDone.Raise(
                    this,
                    new EventArgs<ControlAction>(new ControlAction(PMID.SrvNameId, value)));

                this.UpdateServerList();
            }
        }

        public string DeviceUserDefinedName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Mirrors ServerName, but for the selected device's user-defined name.
                if (SelectedDevice == null)
                {
                    return string.Empty;
                }
                return SelectedDevice.UserDefinedName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (SelectedDevice == null)
                {
                    return;
                }

                // Skips no-op assignments in the same way as ServerName, so an unchanged name
                // causes no broadcast.
                if (SelectedDevice.UserDefinedName == null)
                {
                    if (value == null)
                    {
                        return;
                    }
                }
                else if (SelectedDevice.UserDefinedName.Equals(value))
                {
                    return;
                }

                SelectedDevice.UserDefinedName = value;

                RaisePropertyChanged("DeviceUserDefinedName");

                // Broadcast under PMID.ChangeDeviceNameId; unlike ServerName no list refresh
                // follows.
                this.ControlActionDone.Raise(
                this,
                new EventArgs<ControlAction>(new ControlAction(PMID.ChangeDeviceNameId, value)));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OutputHardwarePinsFilter(object item)
        {
            // Items that are not HardwarePin instances are always excluded.
            HardwarePin hardwarePin = item as HardwarePin;

            if (hardwarePin == null)
            {
                return false;
            }

            // Keeps pins that can drive an output: Output, Bidirectional, Fixed, or a pin whose
            // type is still the enum's default value.
            return hardwarePin.PType == default(HardwarePin.PinType) ||
                   hardwarePin.PType == HardwarePin.PinType.Output ||
                   hardwarePin.PType == HardwarePin.PinType.Bidirectional ||
                   hardwarePin.PType == HardwarePin.PinType.Fixed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InputHardwarePinsFilter(object item)
        {
            HardwarePin hardwarePin = item as HardwarePin;

            if (hardwarePin == null)
            {
                return false;
            }

            // Input counterpart: Input, Bidirectional, Fixed or default-typed pins pass.
            // Bidirectional and Fixed pins therefore pass both filters.
            return hardwarePin.PType == default(HardwarePin.PinType) ||
                   hardwarePin.PType == HardwarePin.PinType.Input ||
                   hardwarePin.PType == HardwarePin.PinType.Bidirectional ||
                   hardwarePin.PType == HardwarePin.PinType.Fixed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LoadedModuleGestureFilter(object a)
        {
            // Expects each item to be a GestureInfo. A gesture marked ModuleType.All is always
            // kept; otherwise HasFlag keeps it only when every flag bit of the loaded module is
            // also set in ModuleRequired.
            GestureInfo gestureInfo = (GestureInfo)a;
            return gestureInfo.ModuleRequired == ModuleType.All || gestureInfo.ModuleRequired.HasFlag(this._clientVisualState.LoadedModule);
        }

        public bool JogIncrementCanMoveUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True only when a step is selected and sits after the first position. For
                // example, with steps [a, b, c] and b selected, IndexOf gives 1 and the result is
                // true.
                return this._jogStep != null &&
                       this._jogSteps.Count > 0 &&
                       this._jogSteps.IndexOf(this._jogStep) > 0;
            }
        }

        public bool JogIncrementCanMoveDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With [a, b, c] and c selected, IndexOf gives 2, which is not below Count - 1 =
                // 2, so the last step cannot move down.
                return this._jogStep != null &&
                       this._jogSteps.Count > 0 &&
                       this._jogSteps.IndexOf(this._jogStep) < this._jogSteps.Count - 1;
            }
        }
        public bool JogIncrementCanBeAdded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Adding stays possible until the list reaches PMConstants.MaxJogSteps entries.
                return this._jogSteps.Count < PMConstants.MaxJogSteps;
            }
        }
        public bool JogIncrementCanBeRemoved
        {
            // Removal needs a selected step and a non-empty list.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._jogStep != null && this._jogSteps.Count > 0; }
        }

        public bool JogIncrementContMarkIsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // At most one step may carry the continuous mark. With steps a (continuous) and b,
                // selecting a enables the mark so it can be cleared, while selecting b disables
                // it. With no continuous step, any selected step may take the mark.
                if (this._jogStep != null)
                {
                    return this._jogStep.IsContinuous ||
                           !this._jogSteps.Any(jogStep => jogStep.IsContinuous);
                }

                return false;
            }
        }

        public bool ShortcutGroupsExpanded
        {
            // Expanded whenever a shortcut group other than the enum default is current. The
            // setter ignores its value, so this state comes only from _currentShortcutGroup.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._currentShortcutGroup != default(ShortcutGroup); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            // ReSharper disable once ValueParameterNotUsed
            set
            {
            }
        }

        public bool AxisOrderCanMoveUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Depends on the stored selection index, not on looking up the axis in the list.
                // Index 0 or an empty list gives false.
                return AxisMoveOrder != null &&
                    AxisMoveOrder.Count > 0 &&
                    this._selectedAxisOrderIndex > 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning any value only raises the change notification, so bindings re-read the
                // getter. This setter and the one on AxisOrderCanMoveDown exist just to trigger
                // that refresh.
                RaisePropertyChanged("AxisOrderCanMoveUp");
            }
        }

        public bool AxisOrderCanMoveDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Compares by reference against the last entry. For example, with order [X, Y, Z]
                // and AxisToMove referring to Z itself, the result is false.
                return AxisMoveOrder != null &&
                    AxisMoveOrder.Count > 0 &&
                    !ReferenceEquals(this.AxisToMove, AxisMoveOrder[AxisMoveOrder.Count - 1]);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                RaisePropertyChanged("AxisOrderCanMoveDown");
            }
        }

        public Dictionary<ShortcutGroup, string> ShortcutGroupNames
        {
            // Returns the dictionary itself rather than a copy, so callers see and share the same
            // instance.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._shortcutGroupNames; }
        }
    }
}
