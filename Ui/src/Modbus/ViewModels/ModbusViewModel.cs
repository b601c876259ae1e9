/*
 * Backs the Modbus settings dialog. It keeps working lists of masters and registers and fills them
 * from string values read from the shared PmControls store: the COM port list, the Modbus
 * configuration, and master and register status. It shows these lists through collection views.
 * When controls change, ControlsUpdated starts background tasks that re-read the store and
 * deserialize its XML under one lock, then attach status objects to the listed masters and
 * registers. Edits go through child dialogs that are registered in SimpleIoc and the dialog
 * service only while open. Apply writes the lists into ModbusConfig, serializes it and publishes
 * it as a control action, and Cancel rebuilds the lists from the last stored ModbusConfig.
 */
using Common.Collections;
using Common.Configurations;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Modbus.Messages;
using Ui.Modbus.Models;
using Ui.Modbus.Views;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Ui.Helpers;
using static Shared.Core.Logger;


namespace Ui.Modbus.ViewModels
{
    /// <summary>
    /// Implements IDialogRequestClose so its window can be closed through CloseRequested, publishes
    /// configuration changes through ControlActionDone, and exposes ControlsUpdatedEventHandler to
    /// whatever pushes control updates.
    /// </summary>
    public class ModbusViewModel : ViewModelBase, IDialogRequestClose, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// The collection views wrap the two private lists themselves, so the lists are changed in
        /// place and the views refreshed afterwards, never replaced. The messenger registration
        /// uses the RefreshComboboxMessage token, which is also the token under which the port list
        /// is sent. The four loads run synchronously: ports, configuration, master status, then
        /// register status. Both status loads come after the configuration so they attach to the
        /// masters and registers just loaded.
        /// </summary>
        public ModbusViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            _readFunctionCodes = HelperMethods.GetAllValuesOfEnum<ReadFunctionCode>();
            _mastersView = CollectionViewSource.GetDefaultView(_modbuses);
            _registersView = CollectionViewSource.GetDefaultView(_modbusRegisters);
            MessengerInstance.Register<ModbusMasterChangedMessage>(this, ModbusMasterViewModel.RefreshComboboxMessage, OnMasterChanged);
            LoadComPorts();
            LoadModbusConfig();
            LoadMastersStatus();
            LoadRegistersStatus();
        }

        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        /// <summary>
        /// Ok passes true and Cancel passes false.
        /// </summary>
        protected void OnCloseRequested(bool? dialogResult) => CloseRequested?.Invoke(this, new DialogCloseRequestedEventArgs(dialogResult));

        public event EventHandler<Common.EventArgs.EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Apply calls this with the serialized configuration under PMID.ModbusConfig; being
        /// virtual, a subclass can change how the action is raised.
        /// </summary>
        protected virtual void OnControlActionDone(ControlAction e) => ControlActionDone?.Invoke(this, new Common.EventArgs.EventArgs<ControlAction>(e));

        /// <summary>
        /// The set carries the IDs of controls whose values changed. Each relevant ID starts its
        /// own background task, so several updates from one event can run at once; the Update
        /// methods they call serialize on _lock.
        /// </summary>
        public EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => ControlsUpdated;
        private void ControlsUpdated(object _, Common.EventArgs.EventArgs<HashSet<CompositeID>> e)
        {
            if (e.Data.Contains(PMID.ComPortsList))
            {
                HelperMethods.StartNewTask(UpdateComPorts);
            }
            if (e.Data.Contains(PMID.ModbusConfig))
            {
                HelperMethods.StartNewTask(UpdateModbusConfig);
            }
            if (e.Data.Contains(PMID.ModbusMastersStatus))
            {
                HelperMethods.StartNewTask(UpdateMastersStatus);
            }
            if (e.Data.Contains(PMID.ModbusRegistersStatus))
            {
                HelperMethods.StartNewTask(UpdateRegistersStatus);
            }
        }

        /// <summary>
        /// Opens the master dialog with a null master; OnMasterChanged treats a message whose
        /// OldMaster is null as an addition.
        /// </summary>
        private void AddMaster() => EditMaster(null);
        /// <summary>
        /// Opens the rename dialog for the register named originalName. ChildModbusWindowOpened is
        /// set before showing and cleared only in the close callback.
        /// </summary>
        private void EditRegisterName(string originalName)
        {
            ChildModbusWindowOpened = true;
            try
            {
                // The IoC registration and the dialog registration are both undone in the close
                // callback, so the same type can be registered again the next time the dialog
                // opens; they are cleared first too, so a showing that threw or a dialog still open
                // leaves no registration behind that the ones below would clash with.
                SimpleIoc.Default.Unregister<EditRegisterNameViewModel>();
                _dialogService.Unregister<EditRegisterNameViewModel>();
                // The factory captures originalName and RegisterNames; RegisterNames is a lazy
                // query, so the dialog sees the list as it stands whenever it enumerates it.
                SimpleIoc.Default.Register(() => new EditRegisterNameViewModel(originalName, RegisterNames));
                _dialogService.Register<EditRegisterNameViewModel, EditNameWindow>();
                var vm = SimpleIoc.Default.GetInstance<EditRegisterNameViewModel>();
                // The dialog is parented to the window that the dialog service has tied to this
                // view model.
                var parentWindow = _dialogService.ParentService.GetRelatedView<ModbusViewModel>(this) as Window;
                _dialogService.Show(vm, parentWindow, () =>
                {
                    if (vm.NewNameApplied)
                    {
                        // Expects a register with exactly originalName to still be in the list;
                        // string.Equals here is case-sensitive.
                        var original = _modbusRegisters.First(r => r.Name.Equals(originalName));
                        // The renamed register is a clone: the old object is removed, and the
                        // clone is added through AddModbusRegister, which refreshes the view and
                        // selects the clone.
                        var modified = original.DeepCloneWithNewName(vm.NewName);
                        _modbusRegisters.Remove(original);
                        AddModbusRegister(modified);
                    }
                    else
                    {
                        UpdateRegistersView();
                    }

                    ChildModbusWindowOpened = false;
                    _dialogService.Unregister<EditRegisterNameViewModel>();
                    SimpleIoc.Default.Unregister<EditRegisterNameViewModel>();
                });
            }
            catch (Exception e)
            {
                Shared.Core.Logger.Log(e, Level.ERROR);
            }
        }
        /// <summary>
        /// Close is requested first; Apply then only starts a background task, so the window can
        /// close before the configuration is published.
        /// </summary>
        private void Ok()
        {
            OnCloseRequested(true);
            Apply();
        }
        /// <summary>
        /// Runs on a background task. Masters and Registers are emptied and refilled from the
        /// working lists, while other settings such as IsEnabled stay as they are.
        /// </summary>
        private void Apply() => HelperMethods.StartNewTask(() =>
        {
            ModbusConfig.Settings.Masters.Clear();
            ModbusConfig.Settings.Registers.Clear();
            ModbusConfig.Settings.Masters.AddRange(_modbuses);
            ModbusConfig.Settings.Registers.AddRange(_modbusRegisters);
            // Serialized before ModbusConfig is replaced, so the published string holds the lists
            // as they were at this moment.
            var config = SerializationOperations<ModbusConfig>.SerializeToXMLString(ModbusConfig, false);
            // The stored ModbusConfig becomes its DeepClone; Cancel later rebuilds the working
            // lists from this object.
            ModbusConfig = ModbusConfig.DeepClone();
            OnControlActionDone(new ControlAction(PMID.ModbusConfig, config));
        });
        /// <summary>
        /// Drops unapplied edits: after the close request, LoadWindowData rebuilds the lists from
        /// ModbusConfig on a background task.
        /// </summary>
        private void Cancel()
        {
            OnCloseRequested(false);
            HelperMethods.StartNewTask(LoadWindowData);
        }

        /// <summary>
        /// Entry point for a background task from ControlsUpdated; reads the current value from
        /// PmControls.
        /// </summary>
        private void UpdateModbusConfig()
        {
            var config = _pmControls.GetStringValue(PMID.ModbusConfig);
            UpdateModbusConfig(config);
        }

        /// <summary>
        /// Both lists are cleared before the blank check. An empty or whitespace value therefore
        /// leaves no masters or registers, while ModbusConfig keeps its previous value. A parse
        /// error is logged and also leaves the lists empty. The finally block refreshes both views
        /// in every case, including the early return.
        /// </summary>
        private void UpdateModbusConfig(string modbusConfig)
        {
            lock (_lock)
            {
                try
                {
                    _modbusRegisters.Clear();
                    _modbuses.Clear();
                    if (string.IsNullOrWhiteSpace(modbusConfig))
                    {
                        return;
                    }
                    var config = SerializationOperations<ModbusConfig>.DeserializeFromXMLString(modbusConfig);
                    _modbusRegisters.AddRange(config.Settings.Registers);
                    _modbuses.AddRange(config.Settings.Masters);
                    // Statuses are re-applied so each newly loaded master and register gets its
                    // stored status, or a new inactive one.
                    ApplyMastersStatus();
                    ApplyRegistersStatus();
                    // Stores a DeepClone of config rather than config itself, whose entries now
                    // sit in the working lists.
                    ModbusConfig = config.DeepClone();
                }
                catch (Exception e)
                {
                    Shared.Core.Logger.Log(e, Level.ERROR);
                }
                finally
                {
                    UpdateMastersView();
                    UpdateRegistersView();
                }
            }
        }
        private void RemoveMaster(ModbusMaster master) => RemoveModbusMaster(master);
        /// <summary>
        /// Adds a register under a name that no existing register has, ignoring case, and makes it
        /// the selected row.
        /// </summary>
        private void AddRegister()
        {
            string nextRegisterName = GenerateNextRegisterName();
            AddModbusRegister(new ModbusRegister(nextRegisterName));
        }

        /// <summary>
        /// Runs asynchronously on the dispatcher. The cursor moves to the next item before removal,
        /// so after Refresh the following register is selected. For example, removing the second of
        /// three selects the third. If the removed register was last, the cursor ends after the
        /// last item and MoveCurrentToLast brings it back.
        /// </summary>
        private void RemoveRegister(ModbusRegister register)
        {
            HelperMethods.RunInDispatcherThreadAsync(() =>
            {
                RegistersView.MoveCurrentToNext();
                _modbusRegisters.Remove(register);
                RegistersView.Refresh();
                if (RegistersView.IsCurrentBeforeFirst)
                {
                    RegistersView.MoveCurrentToFirst();
                }
                if (RegistersView.IsCurrentAfterLast)
                {
                    RegistersView.MoveCurrentToLast();
                }
            });
        }
        /// <summary>
        /// Lazy projection over the live list: each enumeration reflects the list at that moment.
        /// </summary>
        public IEnumerable<string> RegisterNames => _modbusRegisters.Select(r => r.Name);


        public IEnumerable<ReadFunctionCode> ReadFunctionCodes => _readFunctionCodes;
        /// <summary>
        /// Lazy, like RegisterNames; handed to the master dialog as the set of ports already taken,
        /// including the edited master's own port.
        /// </summary>
        public IEnumerable<ComPortInfo> UsedPorts => _modbuses.Select(m => m.Port);
        /// <summary>
        /// Null when the view has no current item or the item is of another type.
        /// </summary>
        public ModbusRegister SelectedRegister => RegistersView.CurrentItem as ModbusRegister;
        public ModbusMaster SelectedMaster => MastersView.CurrentItem as ModbusMaster;
        /// <summary>
        /// MvvmLight Set raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool ChildModbusWindowOpened { get => _childModbusWindowOpened; set => Set(() => ChildModbusWindowOpened, ref _childModbusWindowOpened, value); }
        /// <summary>
        /// Never returns null: the getter creates an empty config on first use, and the setter
        /// turns null into a new instance.
        /// </summary>
        public ModbusConfig ModbusConfig
        {
            get
            {
                if (_modbusConfig is null)
                {
                    _modbusConfig = new ModbusConfig();
                }
                return _modbusConfig;
            }
            private set => Set(() => ModbusConfig, ref _modbusConfig, value ?? new ModbusConfig());
        }

        /// <summary>
        /// Each command is created on first access and cached in its backing field, so bindings get
        /// the same instance.
        /// </summary>
        public ICommand AddMasterCommand => _addMasterCommand ?? (_addMasterCommand = new RelayCommand(AddMaster));
        public ICommand CheckLicenseCommand => _checkLicenseCommand ?? (_checkLicenseCommand = new RelayCommand(CheckLicense));

        public ICommand EditRegisterNameCommand => _editRegisterNameCommand ?? (_editRegisterNameCommand = new RelayCommand<string>(EditRegisterName));

        public ICommand OkCommand => _okCommand ?? (_okCommand = new RelayCommand(Ok));

        public ICommand ApplyCommand => _applyCommand ?? (_applyCommand = new RelayCommand(Apply));

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));

        public ICommand EditMasterCommand => _editMasterCommand ?? (_editMasterCommand = new RelayCommand<ModbusMaster>(EditMaster));

        /// <summary>
        /// CanRemoveMaster ignores its argument and depends only on the view's current item.
        /// </summary>
        public ICommand RemoveMasterCommand => _removeMasterCommand ?? (_removeMasterCommand = new RelayCommand<ModbusMaster>(RemoveMaster, CanRemoveMaster));

        public ICommand AddRegisterCommand => _addRegisterCommand ?? (_addRegisterCommand = new RelayCommand(AddRegister));

        public ICommand RemoveRegisterCommand => _removeRegisterCommand ?? (_removeRegisterCommand = new RelayCommand<ModbusRegister>(RemoveRegister, CanRemoveRegister));


        public ICollectionView MastersView => _mastersView;
        public ICollectionView RegistersView => _registersView;

        private ICommand _okCommand;
        private ICommand _cancelCommand;
        private ICommand _editMasterCommand;
        private ICommand _removeMasterCommand;
        private ICommand _addRegisterCommand;
        private ICommand _removeRegisterCommand;
        private ICommand _editRegisterNameCommand;
        private ICommand _addMasterCommand;
        private ICommand _applyCommand;
        private ICommand _checkLicenseCommand;

        /// <summary>
        /// Static, so it is shared by every instance of this view model. The Apply*Status methods
        /// take it again from inside the Update methods; this works because C# locks are reentrant
        /// on the same thread.
        /// </summary>
        private static readonly object _lock = new object();
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Working lists edited by the dialog; they differ from ModbusConfig until Apply copies
        /// them in.
        /// </summary>
        private readonly List<ModbusMaster> _modbuses = new List<ModbusMaster>();
        private readonly List<ModbusRegister> _modbusRegisters = new List<ModbusRegister>();
        /// <summary>
        /// Last deserialized status lists; the Apply*Status methods match them to masters and
        /// registers with ==.
        /// </summary>
        private readonly List<ModbusMasterStatus> _masterStatuses = new List<ModbusMasterStatus>();
        private readonly List<ModbusRegisterStatus> _registerStatuses = new List<ModbusRegisterStatus>();

        /// <summary>
        /// Resolved from SimpleIoc when the instance is constructed, so PmControls must already be
        /// registered.
        /// </summary>
        private readonly PmControls _pmControls = SimpleIoc.Default.GetInstance<PmControls>();
        private bool _childModbusWindowOpened;
        private ModbusConfig _modbusConfig;

        /// <summary>
        /// One list instance, changed in place; the same object goes to each master dialog and into
        /// the refresh message.
        /// </summary>
        private readonly List<ComPortInfo> _availablePorts = new List<ComPortInfo>();
        private readonly IEnumerable<ReadFunctionCode> _readFunctionCodes;
        private readonly ICollectionView _mastersView;
        private readonly ICollectionView _registersView;

        /// <summary>
        /// Handles a master change in three cases. OldMaster null means a new master, which is
        /// added and selected. NewMaster == OldMaster means an edit, so the values are copied onto
        /// the matching list entry. Otherwise the old master is removed and the new one added.
        /// Statuses are then re-applied so the new or changed master has one.
        /// </summary>
        private void OnMasterChanged(ModbusMasterChangedMessage msg)
        {
            if (msg.OldMaster == null)
            {
                AddMaster(msg.NewMaster);
            }
            else if (msg.NewMaster == msg.OldMaster)
            {
                // Finds the list entry equal to NewMaster by == and copies NewMaster's values onto
                // it.
                _modbuses.FirstOrDefault(m => m == msg.NewMaster).CopyFrom(msg.NewMaster);
            }
            else
            {
                RemoveModbusMaster(msg.OldMaster);
                AddMaster(msg.NewMaster);
            }
            ApplyMastersStatus();
        }

        private void UpdateComPorts()
        {
            var comPorts = _pmControls.GetStringValue(PMID.ComPortsList);
            UpdateSerialPorts(comPorts);
        }

        /// <summary>
        /// The port list is cleared first, so an empty value or a parse failure leaves no ports.
        /// The finally block also runs after the early return. It marks each master's port as
        /// detected only if List.Contains finds it in the new list. It then refreshes the masters
        /// view and sends the list to recipients registered for the RefreshComboboxMessage token.
        /// </summary>
        private void UpdateSerialPorts(string comPorts)
        {
            lock (_lock)
            {
                _availablePorts.Clear();
                try
                {
                    if (string.IsNullOrWhiteSpace(comPorts))
                    {
                        return;
                    }
                    var ports = SerializationOperations<ComPortsConfig>.DeserializeFromXMLString(comPorts);
                    _availablePorts.AddRange(ports.Ports);
                }
                catch (Exception e)
                {
                    Shared.Core.Logger.Log(e, Level.ERROR);
                }
                finally
                {
                    foreach (var modbus in _modbuses)
                    {
                        modbus.Port.IsDetected = _availablePorts.Contains(modbus.Port);
                    }
                    UpdateMastersView();
                    MessengerInstance.Send(new GenericMessage<List<ComPortInfo>>(_availablePorts), ModbusMasterViewModel.RefreshComboboxMessage);
                }
            }
        }

        /// <summary>
        /// Synchronous loads used by the constructor; the argument-less Update methods do the same
        /// work as background tasks started from ControlsUpdated.
        /// </summary>
        private void LoadComPorts() => UpdateSerialPorts(_pmControls.GetStringValue(PMID.ComPortsList));
        private void LoadModbusConfig() => UpdateModbusConfig(_pmControls.GetStringValue(PMID.ModbusConfig));
        private void LoadMastersStatus() => UpdateMastersStatus(_pmControls.GetStringValue(PMID.ModbusMastersStatus));
        private void LoadRegistersStatus() => UpdateRegistersStatus(_pmControls.GetStringValue(PMID.ModbusRegistersStatus));

        /// <summary>
        /// Rebuilds the working lists from a DeepClone of ModbusConfig, then re-applies statuses
        /// and refreshes both views.
        /// </summary>
        private void LoadWindowData()
        {
            _modbuses.Clear();
            _modbusRegisters.Clear();
            var config = ModbusConfig.DeepClone();
            _modbuses.AddRange(config.Settings.Masters);
            _modbusRegisters.AddRange(config.Settings.Registers);
            ApplyMastersStatus();
            ApplyRegistersStatus();
            UpdateMastersView();
            UpdateRegistersView();
        }

        /// <summary>
        /// Dispatched asynchronously because callers run on background tasks while the view belongs
        /// to the UI thread.
        /// </summary>
        private void UpdateMastersView()
        {
            HelperMethods.RunInDispatcherThreadAsync(() => MastersView.Refresh());
        }

        private void UpdateRegistersView()
        {
            HelperMethods.RunInDispatcherThreadAsync(() => RegistersView.Refresh());
        }

        /// <summary>
        /// Takes the base name from the NewRegister application resource and returns it as is if no
        /// register has it, ignoring case. Otherwise it appends a counter in parentheses, starting
        /// at 1, until the name is free. For example, with base "X" and registers "X" and "x(1)",
        /// the candidate "X(1)" matches ignoring case, so "X(2)" is returned.
        /// </summary>
        private string GenerateNextRegisterName()
        {
            var name = Application.Current.FindResource("NewRegister") as string;
            var savedNames = RegisterNames.ToList();
            var count = 1;
            if (!savedNames.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                return name;
            }
            string newName;
            do
            {
                newName = string.Format("{0}({1})", name, count++);
            }
            while (savedNames.Contains(newName, StringComparer.OrdinalIgnoreCase));
            return newName;
        }

        /// <summary>
        /// Both predicates ignore their argument; removal is allowed whenever the view has a
        /// current item.
        /// </summary>
        private bool CanRemoveMaster(ModbusMaster m) => MastersView.CurrentItem != null;
        private bool CanRemoveRegister(ModbusRegister r) => RegistersView.CurrentItem != null;

        /// <summary>
        /// Adds on the UI thread, refreshes the view so it includes the new entry, and makes that
        /// entry current so the new row is selected.
        /// </summary>
        private void AddModbusRegister(ModbusRegister register)
        {
            UtilityMethods.RunInDispatcherThread
            (
                delegate
                {
                    _modbusRegisters.Add(register);
                    RegistersView.Refresh();
                    RegistersView.MoveCurrentTo(register);
                }
            );
        }

        /// <summary>
        /// Same pattern as AddModbusRegister, for masters; OnMasterChanged uses it for added and
        /// replaced masters.
        /// </summary>
        private void AddMaster(ModbusMaster m)
        {
            UtilityMethods.RunInDispatcherThread
            (
                delegate
                {
                    _modbuses.Add(m);
                    MastersView.Refresh();
                    MastersView.MoveCurrentTo(m);
                }
            );
        }

        /// <summary>
        /// Moves the cursor back before removing, so the preceding master is selected. Removing the
        /// first master leaves the cursor before the first item, with no current item, and that
        /// disables RemoveMasterCommand.
        /// </summary>
        private void RemoveModbusMaster(ModbusMaster master)
        {
            HelperMethods.RunInDispatcherThreadAsync(() =>
            {
                MastersView.MoveCurrentToPrevious();
                _modbuses.Remove(master);
                MastersView.Refresh();
            });
        }

        /// <summary>
        /// m is null for a new master. It is made current, and the dialog view model receives it
        /// along with the ports used by all masters and the live list of available ports. SimpleIoc
        /// gets a factory that returns that same instance, so GetInstance yields it. The close
        /// callback only clears the flag and the registrations; the master list is not touched
        /// here.
        /// </summary>
        private void EditMaster(ModbusMaster m)
        {
            ChildModbusWindowOpened = true;
            MastersView.MoveCurrentTo(m);
            var modbusMasterViewModel = new ModbusMasterViewModel(m, UsedPorts, _availablePorts);
            // Cleared first, as for the rename dialog.
            SimpleIoc.Default.Unregister<ModbusMasterViewModel>();
            _dialogService.Unregister<ModbusMasterViewModel>();
            SimpleIoc.Default.Register(() => modbusMasterViewModel);
            _dialogService.Register<ModbusMasterViewModel, ModbusMasterWindow>();
            var modbusMasterVM = SimpleIoc.Default.GetInstance<ModbusMasterViewModel>();
            var parentWindow = _dialogService.ParentService.GetRelatedView<ModbusViewModel>(this) as Window;
            _dialogService.Show(modbusMasterVM, parentWindow, () =>
            {
                ChildModbusWindowOpened = false;
                _dialogService.Unregister<ModbusMasterViewModel>();
                SimpleIoc.Default.Unregister<ModbusMasterViewModel>();
            });
        }

        private void UpdateRegistersStatus() => UpdateRegistersStatus(_pmControls.GetStringValue(PMID.ModbusRegistersStatus));
        /// <summary>
        /// On a null or empty value the stored statuses are cleared and the method returns before
        /// the try, so registers keep their current Status objects and MainCore is not notified.
        /// Once parsing has started, the finally block notifies MainCore, even if parsing failed.
        /// </summary>
        private void UpdateRegistersStatus(string modbusRegistersStatus)
        {
            lock (_lock)
            {
                _registerStatuses.Clear();
                if (string.IsNullOrEmpty(modbusRegistersStatus))
                {
                    return;
                }
                try
                {
                    var statuses = SerializationOperations<ModbusRegisterStatusConfig>.DeserializeFromXMLString(modbusRegistersStatus);
                    _registerStatuses.AddRange(statuses.Statuses);
                    ApplyRegistersStatus();
                }
                catch (Exception e)
                {
                    Shared.Core.Logger.Log(e, Level.ERROR);
                }
                finally
                {
                    // The HashSet is a new collection, but its elements are the same register
                    // objects held in the working list.
                    MainCore.Instance.ModbusRegistersUpdatedEventHandler.Invoke(this, new Common.EventArgs.EventArgs<HashSet<ModbusRegister>>(new HashSet<ModbusRegister>(_modbusRegisters.AsReadOnly())));
                }
            }
        }
        /// <summary>
        /// Matches each register to a stored status with ==; a register with no match gets a new
        /// inactive status, so every register in the list ends up with a Status set.
        /// </summary>
        private void ApplyRegistersStatus()
        {
            lock (_lock)
            {
                foreach (var register in _modbusRegisters)
                {
                    var registerStatus = _registerStatuses.FirstOrDefault(s => s.Register == register);
                    if (registerStatus is null)
                    {
                        registerStatus = new ModbusRegisterStatus(register) { IsActive = false };
                    }
                    register.Status = registerStatus;
                }
            }
        }
        private void UpdateMastersStatus() => UpdateMastersStatus(_pmControls.GetStringValue(PMID.ModbusMastersStatus));
        /// <summary>
        /// Works like UpdateRegistersStatus, but on empty input it returns before re-applying, and
        /// it sends no notification afterwards.
        /// </summary>
        private void UpdateMastersStatus(string modbusMastersStatus)
        {
            lock (_lock)
            {
                _masterStatuses.Clear();
                if (string.IsNullOrEmpty(modbusMastersStatus))
                {
                    return;
                }
                try
                {
                    var statuses = SerializationOperations<ModbusMasterStatusConfig>.DeserializeFromXMLString(modbusMastersStatus);
                    _masterStatuses.AddRange(statuses.Statuses);
                    ApplyMastersStatus();
                }
                catch (Exception e)
                {
                    Shared.Core.Logger.Log(e, Level.ERROR);
                }
            }
        }

        private void ApplyMastersStatus()
        {
            lock (_lock)
            {
                foreach (var master in _modbuses)
                {
                    var masterStatus = _masterStatuses.FirstOrDefault(s => s.Master == master);
                    if (masterStatus is null)
                    {
                        masterStatus = new ModbusMasterStatus(master) { IsActive = false };
                    }
                    master.Status = masterStatus;
                }
            }
        }
        /// <summary>
        /// Re-evaluated on each read; the Service feature is checked only when the Modbus feature
        /// is inactive.
        /// </summary>
        public bool OkEnableBtn => _pmControls.FeatureIsActive(EvlaRix.Model.LicenseCode.LicFeatureModbus) ||
                                   _pmControls.FeatureIsActive(EvlaRix.Model.LicenseCode.LicFeatureService);
        /// <summary>
        /// Does nothing when Modbus is disabled in the current config or when either license
        /// feature is active. Otherwise it warns the user and sets IsEnabled to false in
        /// ModbusConfig only. That change reaches the store only through a later Apply, which keeps
        /// the settings other than the two lists.
        /// </summary>
        private void CheckLicense()
        {
            if (!ModbusConfig.Settings.IsEnabled)
            {
                return;
            }
            if (_pmControls.FeatureIsActive(EvlaRix.Model.LicenseCode.LicFeatureService) |
                _pmControls.FeatureIsActive(EvlaRix.Model.LicenseCode.LicFeatureModbus))
            {
                return;
            }
            // TryFindResource returns null for a missing key, and the cast keeps that null.
            var error = (string)Application.Current.TryFindResource("General_Common_LicenseError");
            var title = (string)Application.Current.TryFindResource("General_Common_Warning");
            Common.Helpers.Methods.HelperMethods.ShowMessageDialog(error, title, MessageButtons.Cancel, MessageBoxImage.Warning);
            ModbusConfig.Settings.IsEnabled = false;
        }
    }
}
