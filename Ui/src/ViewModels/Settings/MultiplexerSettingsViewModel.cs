/*
 * Edits the multiplexer pin assignments stored in the configuration view model's server-settings
 * local copy, and lists the demultiplexed input and output signals with their diagnostics
 * visibility. The constructor builds one filtered hardware-pin view per multiplexer signal key,
 * then builds the two demultiplexed collections, and only then subscribes to two update events.
 * Each event handler rebuilds the collections through the dispatcher helper. It then refreshes
 * every pin view and raises change notifications for all seventeen signal properties. Each signal
 * property reads and writes straight through to the local copy's InputPins or OutputPins
 * dictionary, so no signal state is cached here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Common.Collections;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Ui.IO;
using Ui.Models;
using Ui.XmlConfiguration.Models;

namespace Ui.ViewModels.Settings
{
    public class MultiplexerSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the delegate instance that the constructor attaches to SettingsUpdated.
        /// SettingsUpdatedEventHandler returns this same instance.
        /// </summary>
        private readonly EventHandler<SettingsUpdatedEventArgs> _settingsUpdatedEventHandler;
        /// <summary>
        /// Supplies the local settings copy, the hardware pin list and both pin filters, and is
        /// read on every property access. The constructor dereferences it directly while building
        /// the signal dictionary, so a null argument throws NullReferenceException there.
        /// </summary>
        private readonly ConfigurationDataViewModel _configurationDataViewModel;
        /// <summary>
        /// Both demultiplexed views are replaced with new objects on every update rather than
        /// changed in place; see UpdateCollections.
        /// </summary>
        private ICollectionView _demultiplexedInputsCollection;
        private ICollectionView _demultiplexedOutputsCollection;
        /// <summary>
        /// Maps each multiplexer signal key to its own filtered view of the hardware pins. It is
        /// built once in the constructor, and its View values are refreshed on every settings
        /// update.
        /// </summary>
        private Dictionary<string, CollectionViewEntity> _multiplexerSignalsDictionary;
        /// <summary>
        /// Each command is created once in the constructor. It toggles HideInDiagnosticsTab on the
        /// filtered items of one demultiplexed view.
        /// </summary>
        private readonly ICommand _showAllInputsCommand;
        private readonly ICommand _hideAllInputsCommand;
        private readonly ICommand _showAllOutputsCommand;
        private readonly ICommand _hideAllOutputsCommand;

        /// <summary>
        /// Follows the settings of the given configuration view model: its pin selectors, its
        /// demultiplexed lines and its updates.
        /// </summary>
        public MultiplexerSettingsViewModel(ConfigurationDataViewModel configurationDataViewModel)
        {
            _configurationDataViewModel = configurationDataViewModel;
            _settingsUpdatedEventHandler = ConfigurationDataViewModelOnSettingsUpdated;
            _showAllInputsCommand = new RelayCommand(DoShowAllInputs);
            _hideAllInputsCommand = new RelayCommand(DoHideAllInputs);
            _showAllOutputsCommand = new RelayCommand(DoShowAllOutputs);
            _hideAllOutputsCommand = new RelayCommand(DoHideAllOutputs);

            // Must come first, because it reads HardwarePins and the two pin filters from the
            // configuration view model at this moment. If those objects are replaced later, the
            // entries keep the ones captured here.
            InitializeMultiplexerSignalsDictionary();
            // Builds the two views from whatever local copy exists now; a missing copy gives two
            // empty views instead of an exception.
            UpdateCollections();

            // Subscribing after the dictionary and collections exist means neither handler can run
            // before RefreshCollections and the pin-view loop have something to work on.
            _configurationDataViewModel.SettingsUpdated += _settingsUpdatedEventHandler;
            _configurationDataViewModel.ServerSettingsLocalCopyUpdated += ConfigurationDataViewModelOnServerSettingsLocalCopyUpdated;
        }

        /// <summary>
        /// Returns the instance attached to SettingsUpdated, so an owner can detach this view model
        /// with SettingsUpdated -= SettingsUpdatedEventHandler.
        /// </summary>
        public EventHandler<SettingsUpdatedEventArgs> SettingsUpdatedEventHandler => _settingsUpdatedEventHandler;

        public Dictionary<string, CollectionViewEntity> MultiplexerSignalsDictionary
        {
            get => _multiplexerSignalsDictionary;

            // Raises no PropertyChanged, so a dictionary assigned after bindings have attached
            // would not reach them; the only assignment is at the end of
            // InitializeMultiplexerSignalsDictionary.
            private set
            {
                _multiplexerSignalsDictionary = value;
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged because UpdateCollections swaps in a new view object
        /// on every update, and bindings must move to the new instance.
        /// </summary>
        public ICollectionView DemultiplexedInputsCollection
        {
            get => _demultiplexedInputsCollection;
            private set
            {
                _demultiplexedInputsCollection = value;
                RaisePropertyChanged(nameof(DemultiplexedInputsCollection));
            }
        }
        
        /// <summary>
        /// Same as DemultiplexedInputsCollection, holding the view filtered by OutputSignalFilter.
        /// </summary>
        public ICollectionView DemultiplexedOutputsCollection
        {
            get => _demultiplexedOutputsCollection;
            private set
            {
                _demultiplexedOutputsCollection = value;
                RaisePropertyChanged(nameof(DemultiplexedOutputsCollection));
            }
        }
        /// <summary>
        /// All seventeen signal properties below follow one pattern. The getter looks up a fixed
        /// key with a null-conditional chain and falls back to a new descriptor for that key, and
        /// the setter writes through the dictionary indexer.
        /// </summary>
        public SignalDescriptor MultiplexerWriteSignal
        {
            get
            {
                SignalDescriptor signal = null;
                // If ServerSettingsLocalCopy, Device or OutputPins is null, the whole call is
                // skipped and signal stays null. If the key is absent, TryGetValue sets it to null
                // as well.
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxWriteSignalKey, out signal);
                // The fallback is created anew on each read and is never put into OutputPins, so
                // two reads of a missing key return two distinct objects; only the setter places a
                // descriptor into the settings.
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxWriteSignalKey));
            }
            // Unlike the getter, this has no null checks: the local copy, its Device and
            // OutputPins must all exist, or the assignment throws NullReferenceException. The
            // indexer adds the key when it is missing and replaces the value when it is present.
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxWriteSignalKey] = value;
        }

        /// <summary>
        /// Same lookup, fallback and setter precondition as MultiplexerWriteSignal, under
        /// MuxResetSignalKey.
        /// </summary>
        public SignalDescriptor MultiplexerResetSignal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxResetSignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxResetSignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxResetSignalKey] = value;
        }
        
        /// <summary>
        /// The three address-line properties use MuxAddr0, MuxAddr1 and MuxAddr2 keys in
        /// OutputPins, and ValidateMultiplexerSignals checks them against Output pins.
        /// </summary>
        public SignalDescriptor MultiplexerAdd0Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxAddr0SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxAddr0SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxAddr0SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexerAdd1Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxAddr1SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxAddr1SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxAddr1SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexerAdd2Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxAddr2SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxAddr2SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxAddr2SignalKey] = value;
        }
        
        /// <summary>
        /// The two X properties map to the MuxOutTransit keys, not to keys named after X, and are
        /// stored among the output pins.
        /// </summary>
        public SignalDescriptor MultiplexerX0Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxOutTransit0SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxOutTransit0SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxOutTransit0SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexerX1Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxOutTransit1SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxOutTransit1SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxOutTransit1SignalKey] = value;
        }
        
        /// <summary>
        /// The five multiplexed outputs are also kept in OutputPins and validated against
        /// PinType.Output.
        /// </summary>
        public SignalDescriptor MultiplexedOutput0Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxOut0SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxOut0SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxOut0SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexedOutput1Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxOut1SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxOut1SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxOut1SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexedOutput2Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxOut2SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxOut2SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxOut2SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexedOutput3Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxOut3SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxOut3SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxOut3SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexedOutput4Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.OutputPins?.TryGetValue(SignalConstants.MuxOut4SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxOut4SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.OutputPins[SignalConstants.MuxOut4SignalKey] = value;
        }
        
        /// <summary>
        /// The five multiplexed inputs read from and write to InputPins instead of OutputPins.
        /// Their setters therefore require InputPins, rather than OutputPins, to be non-null.
        /// </summary>
        public SignalDescriptor MultiplexedInput0Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.InputPins?.TryGetValue(SignalConstants.MuxInp0SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxInp0SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.InputPins[SignalConstants.MuxInp0SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexedInput1Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.InputPins?.TryGetValue(SignalConstants.MuxInp1SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxInp1SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.InputPins[SignalConstants.MuxInp1SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexedInput2Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.InputPins?.TryGetValue(SignalConstants.MuxInp2SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxInp2SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.InputPins[SignalConstants.MuxInp2SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexedInput3Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.InputPins?.TryGetValue(SignalConstants.MuxInp3SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxInp3SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.InputPins[SignalConstants.MuxInp3SignalKey] = value;
        }
        
        public SignalDescriptor MultiplexedInput4Signal
        {
            get
            {
                SignalDescriptor signal = null;
                _configurationDataViewModel.ServerSettingsLocalCopy?.Device?.InputPins?.TryGetValue(SignalConstants.MuxInp4SignalKey, out signal);
                return signal ?? new SignalDescriptor(new IO.Models.Periph(SignalConstants.MuxInp4SignalKey));
            }
            set => _configurationDataViewModel.ServerSettingsLocalCopy.Device.InputPins[SignalConstants.MuxInp4SignalKey] = value;
        }
        
        /// <summary>
        /// RelayCommand is built here without a canExecute delegate, so all four commands are
        /// always enabled.
        /// </summary>
        public ICommand ShowAllInputsCommand => _showAllInputsCommand;
        public ICommand HideAllInputsCommand => _hideAllInputsCommand;
        public ICommand ShowAllOutputsCommand => _showAllOutputsCommand;
        public ICommand HideAllOutputsCommand => _hideAllOutputsCommand;

        /// <summary>
        /// The collections are rebuilt on the dispatcher before the property refresh is queued, so
        /// the property refresh that follows reads the new settings.
        /// </summary>
        private void ConfigurationDataViewModelOnServerSettingsLocalCopyUpdated(object sender, EventArgs e)
        {
            // The first call replaces both demultiplexed views and queues their filter refresh.
            // The second refreshes the pin views and re-raises all signal properties, so bindings
            // read the new local copy.
            HelperMethods.RunInDispatcherThread(UpdateCollections);
            HelperMethods.RunInDispatcherThread(OnPropertyChanged);
        }

        /// <summary>
        /// Copies the pin dictionaries' Values with ToList. Pins added to or removed from the
        /// dictionaries later appear only after the next rebuild. The SignalDescriptor objects
        /// themselves are shared, so changes to their fields, such as HideInDiagnosticsTab, go
        /// straight into the settings.
        /// </summary>
        private void UpdateCollections()
        {
            // Every step is null-conditional, so with no controller, no local copy or no device
            // both views end up empty instead of throwing.
            var deviceSettings = _configurationDataViewModel?.ServerSettingsLocalCopy?.Device;
            
            // Both views start with every pin of their dictionary; which pins count as
            // demultiplexed is decided only by the filters set below.
            DemultiplexedInputsCollection = new ListCollectionView(deviceSettings?.InputPins?.Values.ToList() ?? new List<SignalDescriptor>());

            DemultiplexedOutputsCollection = new ListCollectionView(deviceSettings?.OutputPins?.Values.ToList() ?? new List<SignalDescriptor>());

            // Keeps a descriptor only when its PeriphInfo.ConfigName is listed in
            // SignalConstants.DemuxInputs. A descriptor whose name appears only in DemuxOutputs is
            // therefore left out of this view.
            DemultiplexedInputsCollection.Filter = InputSignalFilter;

            DemultiplexedOutputsCollection.Filter = OutputSignalFilter;

            // Queued through the dispatcher helper because these views are bound to UI elements;
            // the refresh runs both filters again over the new lists.
            HelperMethods.RunInDispatcherThread(RefreshCollections);
        }

        /// <summary>
        /// Builds one CollectionViewEntity for each of the seventeen multiplexer signal keys. Each
        /// entry gets its own CollectionViewSource over the shared HardwarePins collection, so each
        /// key has its own view rather than sharing one. The five multiplexed inputs are paired
        /// with InputHardwarePinsFilter, and every other key is paired with
        /// OutputHardwarePinsFilter.
        /// </summary>
        private void InitializeMultiplexerSignalsDictionary()
        {
            // Filled locally and assigned only at the end, so MultiplexerSignalsDictionary never
            // holds a partly built map. Dictionary.Add throws ArgumentException if two
            // SignalConstants keys are equal, so all seventeen keys must be distinct.
            var newDictionary = new Dictionary<string, CollectionViewEntity>();
            
            //Multiplexer inputs
            newDictionary.Add(SignalConstants.MuxInp0SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.InputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxInp1SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.InputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxInp2SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.InputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxInp3SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.InputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxInp4SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.InputHardwarePinsFilter));
            
            //Multiplexer write signal
            newDictionary.Add(SignalConstants.MuxWriteSignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            //Multiplexer reset signal
            newDictionary.Add(SignalConstants.MuxResetSignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            // The address, transit and multiplexed-output keys below are all looked up in
            // OutputPins by their properties, so like write and reset they use the output filter.
            newDictionary.Add(SignalConstants.MuxAddr0SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxAddr1SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxAddr2SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxOutTransit0SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxOutTransit1SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            //Multiplexer outputs
            newDictionary.Add(SignalConstants.MuxOut0SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxOut1SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxOut2SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxOut3SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            newDictionary.Add(SignalConstants.MuxOut4SignalKey, new CollectionViewEntity(
                new CollectionViewSource
                {
                    Source = _configurationDataViewModel.HardwarePins,
                },
                _configurationDataViewModel.OutputHardwarePinsFilter));
            
            // The setter raises no notification, so this assignment must happen before bindings
            // read the property, as it does when called from the constructor.
            MultiplexerSignalsDictionary = newDictionary;
        }

        /// <summary>
        /// Keeps a signal's Index only if HardwarePins holds a pin with that Id and the expected
        /// type, and sets any other value except -1 to -1. Write, reset, address, transit and
        /// multiplexed outputs require PinType.Output. The five multiplexed inputs require
        /// PinType.Input. Each property getter is evaluated again for the test, inside the lambda
        /// and for the assignment.
        /// </summary>
        private void ValidateMultiplexerSignals()
        {
            //Check if all of the IO signals are present in the hw description
            var hwPins = _configurationDataViewModel.HardwarePins;

            // Without a hardware description nothing can be compared, so every index is left as it
            // is.
            if (hwPins == null)
                return;
            
            // Example: the write signal has Index 7, and HardwarePins holds pin 7 only as
            // PinType.Input. No pin matches both the Id and Output, so Index becomes -1. An Index
            // already at -1 stops at the first test and is never searched for.
            if (MultiplexerWriteSignal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexerWriteSignal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexerWriteSignal.Index = -1;
            
            if (MultiplexerResetSignal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexerResetSignal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexerResetSignal.Index = -1;
            
            if (MultiplexerAdd0Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexerAdd0Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexerAdd0Signal.Index = -1;
            
            if (MultiplexerAdd1Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexerAdd1Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexerAdd1Signal.Index = -1;
            
            if (MultiplexerAdd2Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexerAdd2Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexerAdd2Signal.Index = -1;
            
            if (MultiplexerX0Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexerX0Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexerX0Signal.Index = -1;
            
            if (MultiplexerX1Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexerX1Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexerX1Signal.Index = -1;
            
            if (MultiplexedOutput0Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedOutput0Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexedOutput0Signal.Index = -1;
            
            if (MultiplexedOutput1Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedOutput1Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexedOutput1Signal.Index = -1;
            
            if (MultiplexedOutput2Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedOutput2Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexedOutput2Signal.Index = -1;
            
            if (MultiplexedOutput3Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedOutput3Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexedOutput3Signal.Index = -1;
            
            if (MultiplexedOutput4Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedOutput4Signal.Index && pin.PType == HardwarePin.PinType.Output))
                MultiplexedOutput4Signal.Index = -1;
            
            // From here the expected type is Input, matching the InputPins lookup that these five
            // properties use.
            if (MultiplexedInput0Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedInput0Signal.Index && pin.PType == HardwarePin.PinType.Input))
                MultiplexedInput0Signal.Index = -1;
            
            if (MultiplexedInput1Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedInput1Signal.Index && pin.PType == HardwarePin.PinType.Input))
                MultiplexedInput1Signal.Index = -1;
            
            if (MultiplexedInput2Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedInput2Signal.Index && pin.PType == HardwarePin.PinType.Input))
                MultiplexedInput2Signal.Index = -1;
            
            if (MultiplexedInput3Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedInput3Signal.Index && pin.PType == HardwarePin.PinType.Input))
                MultiplexedInput3Signal.Index = -1;
            
            if (MultiplexedInput4Signal.Index != -1 && !hwPins.Any(pin => pin.Id == MultiplexedInput4Signal.Index && pin.PType == HardwarePin.PinType.Input))
                MultiplexedInput4Signal.Index = -1;
        }
        
        /// <summary>
        /// Serves as the Filter predicate of DemultiplexedInputsCollection. The direct cast needs
        /// each item to be a SignalDescriptor, which holds because UpdateCollections builds the
        /// view from a List of SignalDescriptor. PeriphInfo must be non-null, or the lookup throws
        /// NullReferenceException.
        /// </summary>
        private static bool InputSignalFilter(object item)
        {
            var signal = (SignalDescriptor) item;

            // Membership depends on ConfigName alone; the descriptor's key and index play no part.
            return SignalConstants.DemuxInputs.Contains(signal.PeriphInfo.ConfigName);
        }
        
        /// <summary>
        /// Same as InputSignalFilter, but checks SignalConstants.DemuxOutputs and serves
        /// DemultiplexedOutputsCollection.
        /// </summary>
        private static bool OutputSignalFilter(object item)
        {
            var signal = (SignalDescriptor) item;

            return SignalConstants.DemuxOutputs.Contains(signal.PeriphInfo.ConfigName);
        }

        /// <summary>
        /// Does the same work as the local-copy handler. Both paths rebuild the collections
        /// and then notify every signal property on the UI thread.
        /// </summary>
        private void ConfigurationDataViewModelOnSettingsUpdated(object sender, SettingsUpdatedEventArgs e)
        {
            // Same two-step sequence as the local-copy handler: UpdateCollections first, then a
            // full notification pass. The event arguments are never read.
            HelperMethods.RunInDispatcherThread(UpdateCollections);
            HelperMethods.RunInDispatcherThread(BackgroundUpdateOnUiThread);
        }

        /// <summary>
        /// Enumerating an ICollectionView yields only the items that pass its filter, so only
        /// demultiplexed inputs are shown again. Descriptors outside the view keep their flag. The
        /// property is read at call time, so after a rebuild the command acts on the new view.
        /// </summary>
        private void DoShowAllInputs()
        {
            foreach (var signalDescriptor in DemultiplexedInputsCollection)
            {
                ((SignalDescriptor)signalDescriptor).HideInDiagnosticsTab = false;
            }
        }
        
        /// <summary>
        /// Mirror of DoShowAllInputs: sets HideInDiagnosticsTab to true on every input that passes
        /// InputSignalFilter.
        /// </summary>
        private void DoHideAllInputs()
        {
            foreach (var signalDescriptor in DemultiplexedInputsCollection)
            {
                ((SignalDescriptor)signalDescriptor).HideInDiagnosticsTab = true;
            }
        }
        
        /// <summary>
        /// Works on DemultiplexedOutputsCollection, so only descriptors that pass
        /// OutputSignalFilter are shown again.
        /// </summary>
        private void DoShowAllOutputs()
        {
            foreach (var signalDescriptor in DemultiplexedOutputsCollection)
            {
                ((SignalDescriptor)signalDescriptor).HideInDiagnosticsTab = false;
            }
        }
        
        /// <summary>
        /// Hides every output in the filtered output view; as with the other commands, the flag is
        /// written onto the shared descriptors in the settings.
        /// </summary>
        private void DoHideAllOutputs()
        {
            foreach (var signalDescriptor in DemultiplexedOutputsCollection)
            {
                ((SignalDescriptor)signalDescriptor).HideInDiagnosticsTab = true;
            }
        }

        /// <summary>
        /// Runs both filters again. Both views must exist, or Refresh throws
        /// NullReferenceException; the constructor creates them before either handler is attached.
        /// </summary>
        private void RefreshCollections()
        {
            DemultiplexedInputsCollection.Refresh();
            DemultiplexedOutputsCollection.Refresh();
        }
        
        /// <summary>
        /// Refreshes every pin view so each applies its filter again to HardwarePins. It then
        /// raises PropertyChanged for each of the seventeen signal properties, so bindings call the
        /// getters again and get descriptors from the updated local copy.
        /// </summary>
        private void BackgroundUpdateOnUiThread()
        {
            // This null check covers only the refresh loop; the notifications below are raised
            // either way.
            if (MultiplexerSignalsDictionary != null)
            {
                foreach (var signalDictionaryEntry in MultiplexerSignalsDictionary)
                {
                    // The views are refreshed rather than rebuilt, so the CollectionViewSource
                    // objects created in the constructor stay in place.
                    signalDictionaryEntry.Value.View.Refresh();
                }
            }
            // Names come from nameof, so renaming a property keeps these in step. A new signal
            // property needs a line here and one in OnPropertyChanged.
            RaisePropertyChanged(nameof(MultiplexerWriteSignal));
            RaisePropertyChanged(nameof(MultiplexerResetSignal));
            RaisePropertyChanged(nameof(MultiplexerAdd0Signal));
            RaisePropertyChanged(nameof(MultiplexerAdd1Signal));
            RaisePropertyChanged(nameof(MultiplexerAdd2Signal));
            RaisePropertyChanged(nameof(MultiplexerX0Signal));
            RaisePropertyChanged(nameof(MultiplexerX1Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput0Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput1Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput2Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput3Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput4Signal));
            RaisePropertyChanged(nameof(MultiplexedInput0Signal));
            RaisePropertyChanged(nameof(MultiplexedInput1Signal));
            RaisePropertyChanged(nameof(MultiplexedInput2Signal));
            RaisePropertyChanged(nameof(MultiplexedInput3Signal));
            RaisePropertyChanged(nameof(MultiplexedInput4Signal));
        }
        /// <summary>
        /// Same body as BackgroundUpdateOnUiThread, but serves the ServerSettingsLocalCopyUpdated
        /// path while the other serves SettingsUpdated. Changes to the refreshed views or to the
        /// notified properties must be made in both methods.
        /// </summary>
        private void OnPropertyChanged()
        {
            if (MultiplexerSignalsDictionary != null)
            {
                foreach (var signalDictionaryEntry in MultiplexerSignalsDictionary)
                {
                    signalDictionaryEntry.Value.View.Refresh();
                }
            }
            // Raised even when the dictionary is null, so bound selectors still re-read each
            // signal's descriptor, including the fallback for a key missing from the local copy.
            RaisePropertyChanged(nameof(MultiplexerWriteSignal));
            RaisePropertyChanged(nameof(MultiplexerResetSignal));
            RaisePropertyChanged(nameof(MultiplexerAdd0Signal));
            RaisePropertyChanged(nameof(MultiplexerAdd1Signal));
            RaisePropertyChanged(nameof(MultiplexerAdd2Signal));
            RaisePropertyChanged(nameof(MultiplexerX0Signal));
            RaisePropertyChanged(nameof(MultiplexerX1Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput0Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput1Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput2Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput3Signal));
            RaisePropertyChanged(nameof(MultiplexedOutput4Signal));
            RaisePropertyChanged(nameof(MultiplexedInput0Signal));
            RaisePropertyChanged(nameof(MultiplexedInput1Signal));
            RaisePropertyChanged(nameof(MultiplexedInput2Signal));
            RaisePropertyChanged(nameof(MultiplexedInput3Signal));
            RaisePropertyChanged(nameof(MultiplexedInput4Signal));
        }
    }
}
