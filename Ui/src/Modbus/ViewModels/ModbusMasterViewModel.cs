/*
 * A view model for a dialog that adds or edits a Modbus master on a serial port. The constructor
 * takes serial settings from the master being edited, or else from the first entry of each
 * constant list. It then fills the port list and subscribes to a messenger token so that later
 * port lists rebuild it. Add builds a new master from the current settings, sends it with the
 * original over the same token, and closes the dialog with true. Cancel closes it with false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO.Ports;
using System.Windows.Input;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Ui.Core;
using Ui.Modbus.Constants;
using Ui.Modbus.Messages;
using Ui.Modbus.Models;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace Ui.Modbus.ViewModels
{
    public class ModbusMasterViewModel : ViewModelBase, IDialogRequestClose
    {
        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;
        /// <summary>
        /// Raises CloseRequested with the dialog result. The handler is copied to a local first so
        /// an unsubscribe between the null check and the call cannot cause a null invocation.
        /// </summary>
        private void OnRequestClose(bool? dialogResult)
        {
            var handler = CloseRequested;
            handler?.Invoke(this, new DialogCloseRequestedEventArgs(dialogResult));
        }
        /// <summary>
        /// Created once when the class is initialized. The messenger only pairs registrations and
        /// sends that use an equal token, so other code must use this field to reach this view
        /// model.
        /// </summary>
        internal static readonly Guid RefreshComboboxMessage = Guid.NewGuid();

        private ICommand _addCommand;
        private ICommand _cancelCommand;
        private Parity _parity;
        private StopBits _stopBits;
        private int _baudrate;
        private int _dataBits;
        private ComPortInfo _selectedPort;
        private readonly IEnumerable<Parity> _parityValues;
        private readonly IEnumerable<ComPortInfo> _usedPorts;
        private readonly ModbusMaster _originalMaster;
        private readonly ObservableCollection<ComPortInfo> _availablePorts;

        /// <summary>
        /// Each command is created on first access and the same instance is returned afterwards.
        /// </summary>
        public ICommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddExecute));
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelExecute));
        public IEnumerable<Parity> ParityValues => _parityValues;
        public IEnumerable<ComPortInfo> UsedPorts => _usedPorts;
        public IEnumerable<string> UserPortNames => UsedPorts.Select(p => p.Name);
        public ModbusMaster OriginalMaster => _originalMaster;

        public ObservableCollection<ComPortInfo> AvailablePorts => _availablePorts;
        public int Baudrate
        {
            get => _baudrate;
            set => Set(() => Baudrate, ref _baudrate, value);
        }
        public int DataBits
        {
            get => _dataBits;
            set => Set(() => DataBits, ref _dataBits, value);
        }
        public Parity Parity
        {
            get => _parity;
            set => Set(() => Parity, ref _parity, value);
        }
        public StopBits StopBits
        {
            get => _stopBits;
            set => Set(() => StopBits, ref _stopBits, value);
        }

        public ComPortInfo SelectedPort
        {
            get => _selectedPort;
            set => Set(() => SelectedPort, ref _selectedPort, value);
        }

        public ModbusMasterViewModel(ModbusMaster masterToEdit, 
            IEnumerable<ComPortInfo> usedPorts, List<ComPortInfo> availablePorts)
        {
            _parityValues = HelperMethods.GetAllValuesOfEnum<Parity>();
            // In design mode only the parity list is set. The other settings keep their defaults,
            // and no messenger registration happens.
            if (IsInDesignModeStatic)
            {
                return;
            }

            SimpleIoc.Default.GetInstance<PmControls>();
            _originalMaster = masterToEdit;
            _usedPorts = usedPorts;
            if (masterToEdit != null)
            {
                _selectedPort = masterToEdit.Port;
                _baudrate = masterToEdit.Baudrate;
                _dataBits = masterToEdit.DataBits;
                _stopBits = masterToEdit.StopBits;
                _parity = masterToEdit.Parity;
            }
            else
            {
                // A new master starts with the first baud rate, data bits and stop bits entry in
                // the constant tables, and the first parity value in enum order.
                _baudrate = ModbusConstants.Baudrates.First();
                _dataBits = ModbusConstants.DataBits.First();
                _stopBits = ModbusConstants.StopBitsToDisplayStringMapping.Keys.First();
                _parity = ParityValues.First();
            }


            _availablePorts = new ObservableCollection<ComPortInfo>();
            RefreshPorts(availablePorts);

            // Every later list sent with this token and message type rebuilds AvailablePorts
            // through the same path as the initial fill.
            MessengerInstance.Register<GenericMessage<List<ComPortInfo>>>(this,
                RefreshComboboxMessage, e => { RefreshPorts(e.Content);});
        }

        private void AddExecute()
        {
            // Needs a selected port; SelectedPort can be null after a refresh, and then nothing
            // is added.
            if (SelectedPort == null)
            {
                return;
            }
            ModbusMaster addedMaster = new ModbusMaster(SelectedPort.Name)
            {
                Baudrate = Baudrate,
                DataBits = DataBits,
                StopBits = StopBits,
                Parity = Parity
            };

            // OldMaster is null when the dialog was opened without a master to edit, which lets
            // receivers tell an add from an edit.
            MessengerInstance.Send(new ModbusMasterChangedMessage { OldMaster = OriginalMaster, NewMaster = addedMaster },
                RefreshComboboxMessage);
            OnRequestClose(true);
        }

        private void CancelExecute()
        {
            OnRequestClose(false);
        }

        private void RefreshPorts(List<ComPortInfo> a)
        {
            HelperMethods.RunInDispatcherThreadAsync(() =>
            {
                // Captured before Clear so the selection can be restored once the list is rebuilt.
                ComPortInfo lastSelected = _selectedPort;
                AvailablePorts.Clear();
                // Used ports missing from the new list are listed first, then every port of the
                // new list. For example, used {COM1, COM3} and new {COM3, COM4} gives COM1, COM3,
                // COM4.
                foreach (var p in UsedPorts)
                {
                    if (a.Contains(p))
                    {
                        continue;
                    }
                    AvailablePorts.Add(p);
                }

                foreach (var pp in a)
                {
                    AvailablePorts.Add(pp); // since the list is now updated, we always have to add all
                }

                if (lastSelected != null)
                {
                    // This uses ==, so it finds the previous port only if that same instance is in
                    // the rebuilt list.
                    SelectedPort = AvailablePorts.FirstOrDefault(p => p == lastSelected);
                }
                
                // A port kept only because it is in use, such as COM1 in the example above, gets
                // IsDetected false.
                if (SelectedPort != null)
                {
                    SelectedPort.IsDetected = a.Contains(_selectedPort);
                }
            });
        }
    }
}
