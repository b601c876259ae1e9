/*
 * Backs the pendant plugin's main settings window. It keeps an editable deep copy of the plugin
 * settings and lists the devices the core reports, with a "no device" stub first. It also shows
 * the stored profiles that match the selected device and the loaded module, with a "no profile"
 * stub first. Core events come in through CoreEventsHandler and update the device list, subscribed
 * control values and device state. User actions go back out through UserEventFired as typed
 * contexts: device rediscovery, device type changes, plugin settings and device settings.
 * Selecting a device rebuilds the profile list, which picks a profile (the module's last used one
 * when found) and passes it to a controller view model resolved from SimpleIoc under the device
 * type's name. Apply hands a clone of the local copy to the shared PendantControls, and Ok applies
 * and then closes the main window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Plugins.Pendant.Persistence;
using Plugins.Pendant.Views;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;

namespace Plugins.Pendant.ViewModels
{
    /// <summary>
    /// Publishes user events through UserEventFired and takes core events through the
    /// CoreEventsHandler delegate, which the constructor sets to HandleCoreEvents.
    /// </summary>
    public class PendantMainViewModel: ViewModelBase, IUserEventsPublisher, ICoreEventsSubscriber
    {
        #region Private fields

        /// <summary>
        /// Maps control ids to property names. When one of these ids arrives in
        /// UpdateSubscribedControls, PropertyChanged is raised for the mapped name so bindings
        /// re-read FeedRateMin or FeedRateMax from the host controls.
        /// </summary>
        private readonly Dictionary<CompositeID, string> _subscribedControlsProps;
        /// <summary>
        /// Debounces window resizing: every SizeChanged restarts it, so the window visual state is
        /// updated only after the size has stayed unchanged for the interval.
        /// </summary>
        private readonly DispatcherTimer _resizeTimer;
        private Window _mainWindow;
        /// <summary>
        /// Fallback focus target after Enter commits a text box, used when no ancestor names its
        /// own FocusedElementOnEnter target. It is read from the main window's attached property on
        /// load.
        /// </summary>
        private FrameworkElement _defaultFocusedElement;
        private bool _isChanged;
        /// <summary>
        /// Set only by RequestSupportedDevices, so only a device list that answers an explicit
        /// request clears the busy flag in UpdateConnectedDevices.
        /// </summary>
        private bool _updateRequested;
        private bool? _dialogResult;
        private readonly PendantControls _controls;
        private readonly PendantVisualState _visualState;
        private readonly PendantProfileFactory _profileFactory;
        private PendantDevice _selectedDevice;
        private PendantProfile _selectedProfile;
        /// <summary>
        /// Controller view model for the current profile's device type. It stays null until a
        /// profile of a type with a registered controller is selected, and UpdateSubscribedControls
        /// drops updates while it is null.
        /// </summary>
        private IPendantControllerViewModel _controllerVm;
        /// <summary>
        /// Static lock shared by every instance. It guards rebuilding AvailableProfiles together
        /// with detaching and reattaching the CurrentChanged handler.
        /// </summary>
        private static readonly object LockerProfiles = new object();
        private bool _forgetThisDeviceIsHighlighted;

        #endregion

        #region Public events

        /// <summary>
        /// A delegate property rather than an event. It is assigned once in the constructor and
        /// stays null in design mode, because the constructor returns early there.
        /// </summary>
        public EventHandler<EventArgs<CoreEventContext>> CoreEventsHandler { get; }
        public event EventHandler<EventArgs<UserEventContext>> UserEventFired;

        #endregion
        
        #region Private commands

        private ICommand _mainWindowLoadedCommand;
        private ICommand _settingsOkCommand;
        private ICommand _settingsCancelCommand;
        private ICommand _settingsApplyCommand;
        private ICommand _selectedProfileChangedCommand;
        private ICommand _textBoxChangedCommand;
        private ICommand _controlLostFocusCommand;
        private ICommand _textBoxValueEnteredCommand;
        private ICommand _rediscoverSupportedDevicesCommand;
        private ICommand _changeDeviceSettingsCommand;
        private ICommand _addNewProfileCommand;
        private ICommand _removeSelectedProfileCommand;
        private ICommand _dataGridBindingTargetUpdatedCommand;
        private ICommand _forgetThisDeviceCommand;


        #endregion

        #region Public properties

        /// <summary>
        /// Reads the host control value on each get, so the shown value is always current. Writes
        /// are discarded, and the view refreshes it through UpdateSubscribedControls or
        /// UpdateMinMaxValues.
        /// </summary>
        public double FeedRateMin
        {
            get => _controls.GetHostControlValue(PMID.FrMinId);
            set
            {
            }
        }

        public double FeedRateMax
        {
            get => _controls.GetHostControlValue(PMID.FrMaxId);
            set
            {
            }
        }

        /// <summary>
        /// Device settings are offered only for a selected device of type PlPendant.
        /// </summary>
        public bool SettingsAvailable => _selectedDevice != null && _selectedDevice.Type == PendantInputType.PlPendant;

        /// <summary>
        /// True for a device whose id the helper recognises as the WHB04B kind but which currently
        /// has a different type. Forgetting it sets the type back to Whb04BPendant, which turns
        /// this property false again.
        /// </summary>
        public bool ForgetThisDeviceAvailable =>
            _selectedDevice != null &&
            PendantHelpers.IsWhb04BDevice(_selectedDevice.DeviceID) &&
            _selectedDevice.Type != PendantInputType.Whb04BPendant;

        public bool ForgetThisDeviceIsHighlighted
        {
            get => _forgetThisDeviceIsHighlighted;
            set => Set(nameof(ForgetThisDeviceIsHighlighted), ref _forgetThisDeviceIsHighlighted, value);
        }

        /// <summary>
        /// Two inputs combined with Or; TextBoxChanged drives input 0 from text box validation. A
        /// true Output makes CanApply false.
        /// </summary>
        public BooleanOperator HasValidationError { get; } = new BooleanOperator(2, BooleanOperator.Operations.Or);

        /// <summary>
        /// Collection of actions that can be assigned to control.
        /// </summary>
        public ObservableCollection<ControlActionData> AvailableActions => _controls.ActionsAvailable;

        /// <summary>
        /// Collection of all available profiles that can be applied to the currently selected device type.
        /// </summary>
        public ObservableCollection<PendantProfile> AvailableProfiles { get; } = new ObservableCollection<PendantProfile>();

        /// <summary>
        /// Collection of all devices that were discovered by the core.
        /// </summary>
        public ObservableCollection<PendantDevice> ConnectedDevices { get; } = new ObservableCollection<PendantDevice>();

        /// <summary>
        /// Main profile view that can react on selection changed event.
        /// </summary>
        public ICollectionView AvailableProfilesMainView { get; private set; }

        /// <summary>
        /// Currently selected device in UI.
        /// </summary>
        public PendantDevice SelectedDevice
        {
            get { return _selectedDevice; }
            set
            {
                // Stored without an equality check, so assigning the same device again still
                // records it as last known, marks settings changed and rebuilds the profile list.
                _selectedDevice = value;
                if (PendantSettingsLocalCopy != null && value != null)
                {
                    // Remembered so that UpdateSelectedDevice can pick this device again by
                    // interface path after the next discovery.
                    PendantSettingsLocalCopy.System.LastKnownDevice = value;
                    IsChanged = true;
                }
                // Runs before the notifications, so the filtered profiles and the selected profile
                // already match the new device when bound views re-read.
                UpdateAvailableProfiles(_selectedDevice);
                RaisePropertyChanged(nameof(SelectedDevice));
                RaisePropertyChanged(nameof(SettingsAvailable));
                RaisePropertyChanged(nameof(CanApply));
                RaisePropertyChanged(nameof(ForgetThisDeviceAvailable));
            }
        }

        /// <summary>
        /// Currently selected profile in UI.
        /// </summary>
        public PendantProfile SelectedProfile
        {
            get { return _selectedProfile; }
            set
            {
                // Ignores null, and also any value while the field is still null; the field is
                // first set directly by UpdateSelectedProfile, not through this setter.
                if (value == null || _selectedProfile == null) return;
                _selectedProfile = value;
                if (PendantSettingsLocalCopy != null)
                {
                    // The last used profile is stored per general module type, and only for
                    // modules that already have a key; this setter never adds keys.
                    var wantedModule = PendantHelpers.GetGeneralModuleType(_visualState.LoadedModule);
                    if (PendantSettingsLocalCopy.System.LastUsedProfiles.ContainsKey(wantedModule))
                    {
                        PendantSettingsLocalCopy.System.LastUsedProfiles[wantedModule] = _selectedProfile.Id;
                        IsChanged = true;
                    }
                }
                RaisePropertyChanged(nameof(SelectedProfile));
                RaisePropertyChanged(nameof(CanApply));
                RaisePropertyChanged(nameof(ForgetThisDeviceAvailable));
            }
        }

        /// <summary>
        /// Represents a result of Ok, Cancel or Apply settings window buttons. Also can be used for the dirty way of
        /// closing the view.
        /// </summary>
        public bool? DialogResult
        {
            get => _dialogResult;
            set
            {
                if (_dialogResult == value) return;
                _dialogResult = value;
                RaisePropertyChanged(nameof(DialogResult));
            }
        }

        /// <summary>
        /// Indicates that some value in plugin part of settings was changed.
        /// </summary>
        public bool IsChanged
        {
            get => _isChanged;
            set
            {
                if (_isChanged == value) return;
                _isChanged = value;
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Core settings copy.
        /// </summary>
        public PendantConfig PendantSettingsLocalCopy { get; set; }

        /// <summary>
        /// Returns false if validation HasValidationError is true or if the current device is Whb04BPendant.
        /// </summary>
        public bool CanApply
        {
            // With no selected device Apply stays enabled. Otherwise it needs no validation error
            // and a device type other than Whb04BPendant.
            get
            {
                if (_selectedDevice == null)
                {
                    return true;
                }
                return HasValidationError.Output == false && !_selectedDevice.Type.Equals(PendantInputType.Whb04BPendant);
            }
        }

        #endregion

        #region Public commands

        /// <summary>
        /// Each command is created on first get and cached in its backing field, so bindings always
        /// get the same instance.
        /// </summary>
        public ICommand MainWindowLoadedCommand => _mainWindowLoadedCommand
            ?? (_mainWindowLoadedCommand = new RelayCommand<RoutedEventArgs>(MainWindowLoaded));

        public ICommand SettingsOkCommand => _settingsOkCommand
            ?? (_settingsOkCommand = new RelayCommand(SettingsOk));

        public ICommand SettingsCancelCommand => _settingsCancelCommand
            ?? (_settingsCancelCommand = new RelayCommand(SettingsCancel));

        public ICommand SelectedProfileChangedCommand => _selectedProfileChangedCommand
            ?? (_selectedProfileChangedCommand = new RelayCommand(SelectedProfileChanged));

        public ICommand SettingsApplyCommand => _settingsApplyCommand
            ?? (_settingsApplyCommand = new RelayCommand(SettingsApply));

        public ICommand TextBoxChangedCommand => _textBoxChangedCommand
            ?? (_textBoxChangedCommand = new RelayCommand<RoutedEventArgs>(TextBoxChanged));

        public ICommand ControlLostFocusCommand => _controlLostFocusCommand
            ?? (_controlLostFocusCommand = new RelayCommand<RoutedEventArgs>(ControlLostFocus));

        public ICommand TextBoxValueEnteredCommand => _textBoxValueEnteredCommand
            ?? (_textBoxValueEnteredCommand = new RelayCommand<TextBox>(TextBoxValueEntered));

        public ICommand RediscoverSupportedDevicesCommand => _rediscoverSupportedDevicesCommand
            ?? (_rediscoverSupportedDevicesCommand = new RelayCommand(RequestSupportedDevices));

        public ICommand ChangeDeviceSettingsCommand => _changeDeviceSettingsCommand
            ?? (_changeDeviceSettingsCommand = new RelayCommand(ChangeDeviceSettings));

        public ICommand AddNewProfileCommand => _addNewProfileCommand
            ?? (_addNewProfileCommand = new RelayCommand(AddNewProfile));

        public ICommand RemoveSelectedProfileCommand => _removeSelectedProfileCommand
            ?? (_removeSelectedProfileCommand = new RelayCommand(RemoveSelectedProfile));

        public ICommand DataGridBindingTargetUpdatedCommand => _dataGridBindingTargetUpdatedCommand
            ?? (_dataGridBindingTargetUpdatedCommand = new RelayCommand<DataGrid>(DataGridBindingTargetUpdated));

        public ICommand ForgetThisDeviceCommand => _forgetThisDeviceCommand
            ?? (_forgetThisDeviceCommand = new RelayCommand(ForgetThisDevice));

        #endregion

        #region Ctor

        public PendantMainViewModel()
        {
            // In the designer construction stops here, leaving the services, the lookup table, the
            // timer and the profile view unset.
            if (IsInDesignModeStatic) return;

            _subscribedControlsProps = new Dictionary<CompositeID, string>
            {
                {PMID.FrMinId, nameof(FeedRateMin)},
                {PMID.FrMaxId, nameof(FeedRateMax)}
            };
            // The 150 ms interval sets how long the window size must stay unchanged before
            // HandleMainWindowSizeChanged runs.
            _resizeTimer = new DispatcherTimer
            {
                Interval = new TimeSpan(0, 0, 0, 0, 150),
                IsEnabled = false
            };
            // Resolved without a key, so these are the container's shared instances that other
            // parts resolving the same types also get.
            _controls = SimpleIoc.Default.GetInstance<PendantControls>();
            _visualState = SimpleIoc.Default.GetInstance<PendantVisualState>();
            _profileFactory = SimpleIoc.Default.GetInstance<PendantProfileFactory>();
            // Registration is static and skips names already registered, so building this view
            // model again does not add duplicate factories.
            RegisterAllViewModels();

            // Seeds the shared action list with a "not selected" entry. The list lives in
            // PendantControls, so later constructions find Count > 0 and skip this.
            // TryFindResource gives null for a missing key, so the entry's texts may be null.
            if (_controls.ActionsAvailable.Count == 0)
            {
                var notSelected = Application.Current.TryFindResource("StrNotSelected") as string;
                var notSelectedTt = Application.Current.TryFindResource("StrNotSelectedTt") as string;
                _controls.ActionsAvailable.Add(new ControlActionData(notSelected, notSelectedTt, ControlActionFilter.NotDefined,
                    ModuleType.All, ShortcutActionType.Status));
            }
           
            // The handler is assigned and the local settings copy is made before any device or
            // profile is selected, because those paths read and write PendantSettingsLocalCopy.
            CoreEventsHandler = HandleCoreEvents;
            UpdateSettingsLocalCopy();
            InitializeConnectedDevices();
            
            // The collection view is built over AvailableProfiles, so the UI's current item and
            // the code's selection share one cursor. CurrentChanged is attached only after the
            // initial selection, so that selection does not pass through the SelectedProfile
            // setter.
            lock (LockerProfiles)
            {
                AvailableProfilesMainView = new CollectionViewSource
                {
                    Source = AvailableProfiles
                }.View;
                InitializeAvailableProfiles();
                // Initial mode moves to position 0, the "no profile" stub. SelectedProfileChanged
                // then does nothing, because the stub's type is Unknown.
                UpdateSelectedProfile(true);
                AvailableProfilesMainView.CurrentChanged += CurrentProfileChanged;
            }
        }

        #endregion

        #region Internal methods

        internal void UnselectDevice()
        {
            // Resets the current device to the Whb04BPendant type, then selects index 0, which is
            // always the "no device" stub because every list rebuild starts with
            // InitializeConnectedDevices. Finally it asks the core to rediscover devices.
            Logger.LogMessage("UnselectDevice requested", Logger.Level.Info, PluginConstants.PluginLabel);
           RequestChangeDeviceType(PendantInputType.Whb04BPendant);
           SelectedDevice = ConnectedDevices.FirstOrDefault();
           RequestSupportedDevices();
        }

        internal void RequestChangeDeviceType(PendantInputType newType)
        {
            Logger.LogMessage("Change device type requested", Logger.Level.Info, PluginConstants.PluginLabel);
            // The same object as _selectedDevice, so the type changes in place and any list
            // holding this device sees the new type too.
            var newDevice = _selectedDevice;
            newDevice.Type = newType;
            SelectedDevice = newDevice; // call setter to update unsaved settings and visual state
            UpdateAvailableProfiles(_selectedDevice); // update next item in available profiles
            // Tells the core the new type along with the device's interface path.
            UserEventFired.Raise(this, 
                new EventArgs<UserEventContext>(new UserEventContext(UserEventType.ChangeDeviceType,
                    new ChangeDeviceTypeEventArgs(newType, _selectedDevice.InterfacePath))));
        }

        #endregion

        #region Private methods

        #region Controllers VM handling methods

        /// <summary>
        /// Registers one controller view model factory per PendantInputType value, keyed by the
        /// enum name. SelectedProfileChanged resolves with the same key.
        /// </summary>
        private static void RegisterAllViewModels()
        {
            var types = HelperMethods.GetAllValuesOfEnum<PendantInputType>();
            foreach (var type in types)
            {
                RegisterViewModel(type);
            }
        }

        /// <summary>
        /// Types without a controller view model return without registering. Any enum value not
        /// listed throws, so a new PendantInputType must be added here or construction fails in
        /// RegisterAllViewModels.
        /// </summary>
        private static void RegisterViewModel(PendantInputType type)
        {
            var registryName = type.ToString();
            if (SimpleIoc.Default.IsRegistered<IPendantControllerViewModel>(registryName)) return;
            switch (type)
            {
                case PendantInputType.XInput:
                    SimpleIoc.Default.Register<IPendantControllerViewModel>(() => new XInputViewModel(), registryName);
                    break;
                case PendantInputType.PlPendant:
                    SimpleIoc.Default.Register<IPendantControllerViewModel>(() => new PlcmR1ViewModel(), registryName);
                    break;
                case PendantInputType.Whb04LPendant:
                    SimpleIoc.Default.Register<IPendantControllerViewModel>(() => new Whb04LViewModel(), registryName);
                    break;
                case PendantInputType.Whb04BGray:
                    SimpleIoc.Default.Register<IPendantControllerViewModel>(() => new Whb04BGrayViewModel(), registryName);
                    break;
                case PendantInputType.Whb04BOrange:
                    SimpleIoc.Default.Register<IPendantControllerViewModel>(() => new Whb04BOrangeViewModel(), registryName);
                    break;
                case PendantInputType.RawInput:
                case PendantInputType.GenericHid:
                case PendantInputType.Unknown:
                case PendantInputType.Whb04BPendant:
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private void UnregisterAllViewModels()
        {
            SimpleIoc.Default.Unregister<IPendantControllerViewModel>();
        }

        /// <summary>
        /// Removes a single keyed registration, only if it is present.
        /// </summary>
        private void UnregisterViewModel(PendantInputType type)
        {
            var registryName = type.ToString();
            if (SimpleIoc.Default.IsRegistered<IPendantControllerViewModel>(registryName))
            {
                SimpleIoc.Default.Unregister<IPendantControllerViewModel>(registryName);
            }
        }

        #endregion

        /// <summary>
        /// Forgetting sets the Whb04BPendant type, which through CanApply also disables Apply for
        /// this device.
        /// </summary>
        private void ForgetThisDevice()
        {
            RequestChangeDeviceType(PendantInputType.Whb04BPendant);
        }

        /// <summary>
        /// Marks the request pending and shows busy. UpdateConnectedDevices clears both when the
        /// core answers with SupportedDevices.
        /// </summary>
        private void RequestSupportedDevices()
        {
            _updateRequested = true;
            _visualState.IsBusy = true;
            UserEventFired.Raise(this, new EventArgs<UserEventContext>(new UserEventContext(UserEventType.SupportedDevicesRequested)));
        }

        private void MainWindowLoaded(RoutedEventArgs args)
        {
            // Detaches the resize handler from any previously tracked window before taking the new
            // source.
            if (_mainWindow != null)
            {
                _mainWindow.SizeChanged -= StartResizeTimer;
            }
            // Only a Window source is accepted; any other source leaves no window tracked and ends
            // the method.
            _mainWindow = args.Source as Window;
            
            if (_mainWindow == null) return;
            _mainWindow.SizeChanged += StartResizeTimer;
            _resizeTimer.Tick += HandleMainWindowSizeChanged;
            // The window's DefaultFocusedElement attached property supplies the fallback focus
            // target used after Enter.
            var element = _mainWindow.GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;
            _defaultFocusedElement = element;

        }

        private void SettingsOk()
        {
            // Applies before closing, so the core gets the settings while this view model is still
            // live.
            SettingsApply();
            Application.Current.MainWindow?.Close();
        }

        private void SettingsCancel()
        {
            // Cancel applies nothing: it only clears IsChanged, leaves the local copy as it is,
            // and closes the main window.
            IsChanged = false; // force update settings
            Application.Current.MainWindow?.Close();
        }

        private void SettingsApply()
        {
            // A clone of the local copy is handed over, so later edits in this view do not
            // change the applied settings.
            if (PendantSettingsLocalCopy != null)
                _controls.PendantSettings = PendantSettingsLocalCopy.DeepClone();
            // Raised even when there is no local copy; the core is then told to apply whatever
            // PendantControls already holds.
            UserEventFired.Raise(this,
                new EventArgs<UserEventContext>(new UserEventContext(UserEventType.ApplyPluginSettings)));
            IsChanged = false;
        }

        private void SelectedProfileChanged()
        {
            // Resolves the controller view model registered under the profile's device type name
            // and hands it the profile. The Unknown stub does nothing, and any other type without
            // a controller is only reported on the console.
            if (_selectedProfile == null) return;
            switch (_selectedProfile.DeviceType)
            {
                case PendantInputType.PlPendant:
                case PendantInputType.Whb04LPendant:
                case PendantInputType.Whb04BGray:
                case PendantInputType.Whb04BOrange:
                case PendantInputType.XInput:
                    var controllerName = _selectedProfile.DeviceType.ToString();
                    _controllerVm = SimpleIoc.Default.GetInstance<IPendantControllerViewModel>(controllerName);
                    _controllerVm.HandleCurrentProfileChanged(_selectedProfile);
                    break;
                case PendantInputType.Unknown:
                    break;
                default:
                    Console.WriteLine(string.Format("Unable to handle profile changed event for {0} device",
                        _selectedProfile.DeviceType));
                    break;
            }
        }

        private void TextBoxChanged(RoutedEventArgs args)
        {
            // The hard cast requires the event source to be a TextBox. The text is validated
            // without being pushed to the source, so typing shows errors and updates
            // HasValidationError input 0, while the bound value changes only on Enter or focus
            // loss.
            var tb = (TextBox) args.Source;
            var bindingExpression = tb.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression == null) return;
            bindingExpression.ValidateWithoutUpdate();
            HasValidationError.Inputs[0].IsSet = bindingExpression.HasError;
        }

        private void ControlLostFocus(RoutedEventArgs args)
        {
            // On focus loss a valid value is committed. An invalid one is discarded by reloading
            // the text from the binding source.
            var tb = (TextBox) args.Source;
            var updated = UpdateTextBox(tb);
            if (updated) return;
            var be = tb.GetBindingExpression(TextBox.TextProperty);
            be?.UpdateTarget();
        }

        private void TextBoxValueEntered(TextBox source)
        {
            // Enter commits a valid value and moves focus to the nearest ancestor's
            // FocusedElementOnEnter target, or else to the window's default element. An invalid
            // value stays in the box.
            var updated = UpdateTextBox(source);
            if (updated)
            {
                bool focused;
                FocusParentElementForEnterKey(source, out focused);
                if (focused) return;
                _defaultFocusedElement?.Focus();
            }
            else
            {
                // SelectAll is queued on the dispatcher rather than called inline, so it runs
                // after the current event handling returns and the invalid text ends up selected
                // for retyping.
                Application.Current.Dispatcher.BeginInvoke(new Action(source.SelectAll));
            }
        }

        private void AddNewProfile()
        {
            // Flags a child window as shown until the modal dialog returns.
            _visualState.ChildWindowIsShown = true;
            var newProfileViewModel = new AddNewProfileViewModel()
            {
                ProfileName = CreateDefaultProfileName()
            }; 
            var addNewProfileView = new AddNewProfileView
            {
                ResizeMode = ResizeMode.NoResize,
                DataContext = newProfileViewModel,
                Owner = Application.Current.MainWindow,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.Manual
            };
            // The dialog's size is the main window size times the small-child multipliers and the
            // DPI scale; min and max are equal, so the size is fixed.
            var windowInfo = Application.Current.MainWindow.GetWindowInfo();
            var xDpiScale = _visualState.DpiScaleX;
            var yDpiScale = _visualState.DpiScaleY;
            addNewProfileView.MinHeight = windowInfo.rcWindow.Height * PluginConstants.SmallChildWindowHeightMultiplier * yDpiScale;
            addNewProfileView.MaxHeight = windowInfo.rcWindow.Height * PluginConstants.SmallChildWindowHeightMultiplier * yDpiScale;
            addNewProfileView.MinWidth = windowInfo.rcWindow.Width * PluginConstants.SmallChildWindowWidthMultiplier * xDpiScale;
            addNewProfileView.MaxWidth = windowInfo.rcWindow.Width * PluginConstants.SmallChildWindowWidthMultiplier * xDpiScale;
            // Left is the window's left plus a quarter of its width, scaled by DPI. For example,
            // left 100 and width 800 at scale 1 give 100 + 800 * 0.5 / 2 = 300.
            addNewProfileView.Left = (windowInfo.rcWindow.Left + (windowInfo.rcWindow.Width * 0.5f) / 2f) * xDpiScale;
            // Top is the window's top plus a fifth of its height, scaled by DPI. For example, top
            // 50 and height 600 at scale 1 give 50 + 600 * 0.4 / 2 = 170.
            addNewProfileView.Top = (windowInfo.rcWindow.Top + (windowInfo.rcWindow.Height) * 0.4f / 2f) * yDpiScale;
            addNewProfileView.ShowDialog();
            if (addNewProfileView.DialogResult == true)
            {
                PendantProfile cloneProfile = null;
                // Position 0 in the dialog's list means no source profile, so the factory builds a
                // fresh profile instead of a clone.
                if (newProfileViewModel.AvailableProfilesView.CurrentPosition != 0)
                {
                    cloneProfile = newProfileViewModel.AvailableProfilesView.CurrentItem as PendantProfile;
                }
                CreateNewProfile(newProfileViewModel.ProfileName, SelectedDevice, cloneProfile);
            }
            _visualState.ChildWindowIsShown = false;
        }

        private void RemoveSelectedProfile()
        {
            // The Unknown stub cannot be removed. Removal needs the user's Yes and changes only
            // the local copy, so the core sees it after Apply.
            if (_selectedProfile == null || _selectedProfile.DeviceType == PendantInputType.Unknown) return;
            if (PendantSettingsLocalCopy == null) return;
            var text = string.Format(Application.Current.TryFindResource("StrProfileDeleteText") as string, _selectedProfile.Name);
            var caption = Application.Current.TryFindResource("StrProfileDeleteCaption") as string;
            var result = HelperMethods.ShowMessageDialog(text, caption, MessageButtons.YesNo, MessageBoxImage.Warning);
            if (!result) return;
            PendantSettingsLocalCopy.Input.Profiles.Remove(_selectedProfile);
            // The rebuild selects again and falls back to the first entry when the removed id was
            // the module's last used one.
            UpdateAvailableProfiles(_selectedDevice);
        }

        private void DataGridBindingTargetUpdated(DataGrid source)
        {
            // Copies IsBindingUpdating of the grid's ItemsSource binding into the visual state,
            // and forces a layout pass only once it reports false.
            var bindingExpression = BindingOperations.GetBindingExpression(source, ItemsControl.ItemsSourceProperty);
            _visualState.DataGridIsUpdating = bindingExpression.IsBindingUpdating();
            if (!_visualState.DataGridIsUpdating) source.UpdateLayout();
        }

        /// <summary>
        /// Each opening gets a fresh PendantSettingsViewModel. It is registered if absent, wired to
        /// core events and to HandleSettingToApply, and unregistered when the window closes, so the
        /// next opening starts a new instance.
        /// </summary>
        private void ChangeDeviceSettings()
        {
            var core = SimpleIoc.Default.GetInstance<PendantCore>();
            _visualState.ChildWindowIsShown = true;
            var owner = Application.Current.MainWindow;
            if (!SimpleIoc.Default.IsRegistered<PendantSettingsViewModel>())
            {
                SimpleIoc.Default.Register<PendantSettingsViewModel>();
            }
            var viewModel = SimpleIoc.Default.GetInstance<PendantSettingsViewModel>();
            viewModel.SettingsToApplyReady += HandleSettingToApply;
            core.CoreEventFired += viewModel.CoreEventsHandler;
            viewModel.CloseTrigger = false;
            var view = new PendantSettingsView
            {
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                SizeToContent = SizeToContent.WidthAndHeight,
                DataContext = viewModel,
                Owner = owner,
                ShowInTaskbar = false
            };
            // Undoes every subscription made above. Without this the core's event would keep the
            // closed dialog's view model referenced, and it would go on receiving core events.
            view.Closed += (sender, args) =>
            {
                viewModel.SettingsToApplyReady -= HandleSettingToApply;
                core.CoreEventFired -= viewModel.CoreEventsHandler;
                view.DataContext = null;
                _visualState.ChildWindowIsShown = false;
                SimpleIoc.Default.Unregister<PendantSettingsViewModel>();
            };
            view.ShowDialog();
        }

        /// <summary>
        /// Moves the view's cursor and sets the field directly, bypassing the SelectedProfile
        /// setter, so selection by code neither writes LastUsedProfiles nor sets IsChanged. Initial
        /// mode takes the first entry; otherwise the module's last used profile is preferred, with
        /// the first entry as fallback.
        /// </summary>
        private void UpdateSelectedProfile(bool initialize)
        {
            // AvailableProfiles normally holds at least the stub, so this only returns on an empty
            // list.
            if (AvailableProfiles == null || AvailableProfiles.Count <= 0) return;

            if (initialize)
            {
                AvailableProfilesMainView.MoveCurrentToFirst();
                _selectedProfile = (PendantProfile) AvailableProfilesMainView.CurrentItem;
            }
            else
            {
                // Non-initial mode requires SelectedDevice to be non-null, since its Type is read
                // without a check.
                if (SelectedDevice.Type.Equals(PendantInputType.Whb04BPendant))
                {
                    // B port devices do not have profiles to chose
                    // Position 1 is the first real profile after the "no profile" stub at position
                    // 0. If no matching profile was added, this moves past the end and CurrentItem
                    // becomes null.
                    AvailableProfilesMainView.MoveCurrentToPosition(1);
                    _selectedProfile = (PendantProfile) AvailableProfilesMainView.CurrentItem;
                    Logger.LogMessage("Whb04B profile was selected an automatically", Logger.Level.Info, PluginConstants.PluginLabel);
                    return;
                }
                var profileWasFound = false;
                if (PendantSettingsLocalCopy != null)
                {
                    var wantedModule = PendantHelpers.GetGeneralModuleType(_visualState.LoadedModule);
                    // An id below 0, such as the stub's -1, means no remembered profile. For
                    // example, with the module mapped to 3 and listed ids -1, 2, 3, the cursor
                    // goes to id 3; with 5 it falls back to the first entry.
                    if (PendantSettingsLocalCopy.System.LastUsedProfiles.TryGetValue(wantedModule, out var lastUsedProfileId) && lastUsedProfileId > -1)
                    {
                        foreach (var view in AvailableProfilesMainView)
                        {
                            var profileView = (PendantProfile) view;
                            if (profileView.Id.Equals(lastUsedProfileId))
                            {
                                AvailableProfilesMainView.MoveCurrentTo(profileView);
                                _selectedProfile = (PendantProfile)AvailableProfilesMainView.CurrentItem;
                                profileWasFound = true;
                                break;
                            }
                        }
                    }
                }
                if (!profileWasFound)
                {
                    AvailableProfilesMainView.MoveCurrentToFirst();
                    _selectedProfile = (PendantProfile) AvailableProfilesMainView.CurrentItem;
                }
            }
            // Because the setter was bypassed, both the bound views and the controller view model
            // are told about the new profile here.
            HelperMethods.RunInDispatcherThread(() =>
            {
                // change profile... do not await...		
                RaisePropertyChanged(nameof(SelectedProfile));
                SelectedProfileChanged();		
            });
        }

        private void InitializeConnectedDevices()
        {
            // The stub keeps index 0 occupied, so the device list is never empty and
            // UpdateSelectedDevice always has a fallback.
            ConnectedDevices.Clear();
            ConnectedDevices.Add(new PendantDevice(PluginConstants.NoDataLabel, PendantInputType.Unknown,
                Application.Current.TryFindResource("StrNoDevice") as string, default(DeviceId), null)); // no devices stub
        }

        private void InitializeAvailableProfiles()
        {
            // The stub's Unknown type keeps it out of SelectedProfileChanged and
            // RemoveSelectedProfile, and its -1 id is treated as no remembered profile.
            var profNotSelected = new GenericProfile(-1, ModuleType.All, PendantInputType.Unknown)
            {
                Name = Application.Current.TryFindResource("StrNoProfile") as string
            };
            AvailableProfiles.Clear();
            AvailableProfiles.Add(profNotSelected); // no profile stub
        }

        private void UpdateSettingsLocalCopy()
        {
            // Copies only when settings exist; otherwise the previous copy stays, which is null on
            // the first call.
            if (_controls.PendantSettings != null)
                PendantSettingsLocalCopy = _controls.PendantSettings.DeepClone();
        }
        
        private void HandleCoreEvents(object sender, EventArgs<CoreEventContext> args)
        {
            // The whole switch is wrapped in RunInDispatcherThread, because each branch updates
            // observable collections or properties bound to the view.
            HelperMethods.RunInDispatcherThread(() =>
            {
                switch (args.Data.EventType)
                {
                    case CoreEventType.SupportedDevices:
                        UpdateConnectedDevices(args.Data.Payload as List<PendantDevice>);
                        break;
                    case CoreEventType.VisualStateUpdated:
                        HandleHostVisualStateUpdated((HostParameter)args.Data.Payload);
                        break;
                    case CoreEventType.SubscribedControlsUpdated:
                        UpdateSubscribedControls(args.Data.Payload as ControlStatePackage);
                        break;
                    case CoreEventType.AvailableControlsUpdated:
                        _controllerVm?.HandleAvailableControlsUpdated();
                        break;
                    case CoreEventType.DeviceStateUpdated:
                        HandleDeviceStateUpdated((PendantConnectionState) args.Data.Payload);
                        break;
                    // Handled without action; event types not listed fall through the switch
                    // unhandled.
                    case CoreEventType.PluginSettingsUpdated:
                        break; 
                }
            });
        }
        
        private void HandleHostVisualStateUpdated(HostParameter param)
        {
            // A module change alters which profiles fit through SupportedModules, and which
            // last-used entry applies, so the list is rebuilt.
            if (param.HasFlag(HostParameter.LoadedModule))
            {
                UpdateAvailableProfiles(_selectedDevice);
            }
        }

        private void HandleDeviceStateUpdated(PendantConnectionState state)
        {
            _visualState.DeviceState = state;
        }

        private void UpdateSubscribedControls(ControlStatePackage updatedControls)
        {
            // Without a controller view model the update is dropped entirely, including the
            // FeedRate notifications.
            if (updatedControls == null) return;
            if (_controllerVm == null) return;
           
            if (updatedControls.ControlsData != null)
            {
                foreach (var control in updatedControls.ControlsData)
                {
                    // Only ids present in _subscribedControlsProps raise a property change; the
                    // whole package still goes to the controller view model.
                    if (_subscribedControlsProps.TryGetValue(control.ID, out var propName))
                    {
                        RaisePropertyChanged(propName);
                    }
                }
            }

            if (updatedControls.StringsData != null)
            {
                foreach (var control in updatedControls.StringsData)
                {
                    if (_subscribedControlsProps.TryGetValue(control.ID, out var propName))
                    {
                        RaisePropertyChanged(propName);
                    }
                }
            }
           
            _controllerVm.HandleSubscribedControlsUpdated(updatedControls);
        }

        private void UpdateConnectedDevices(List<PendantDevice> devices)
        {
            // Rebuilds from scratch: the stub first, then the core's devices in the order given,
            // then selects again.
            InitializeConnectedDevices();
            foreach (var device in devices)
            {
                ConnectedDevices.Add(device);
            }
            
            UpdateSelectedDevice();
            if (_updateRequested)
            {
                _updateRequested = false;
                _visualState.IsBusy = false;
            }
        }

        /// <summary>
        /// Fills the filtered profiles according to the selected device.
        /// </summary>
        /// <param name="device">Current selected device.</param>
        private void UpdateAvailableProfiles(PendantDevice device)
        {
            lock (LockerProfiles)
            {
                AvailableProfilesMainView.CurrentChanged -= CurrentProfileChanged; // avoid the double fire event
                if (device == null) return;
                InitializeAvailableProfiles();
                if (PendantSettingsLocalCopy != null)
                {
                    foreach (var prof in PendantSettingsLocalCopy.Input.Profiles)
                    {
                        if (ProfileIsSuitableForThisDevice(prof, device))
                        {
                            // Keeps each profile in the list only once.
                            if (!AvailableProfiles.Contains(prof))
                                AvailableProfiles.Add(prof);
                        }
                    }
                }
                // Selection runs before CurrentChanged is reattached, so moving the cursor does
                // not loop back through the SelectedProfile setter and mark settings changed.
                UpdateSelectedProfile(false);
                AvailableProfilesMainView.CurrentChanged += CurrentProfileChanged;
            }
        }

        /// <summary>
        /// Single place of changing the current profile in UI. Used only for setting main collectionView, not saving profile settings.
        /// </summary>
        private void CurrentProfileChanged(object sender, System.EventArgs e)
        {
            SelectedProfile = (PendantProfile)AvailableProfilesMainView.CurrentItem;
        }

        /// <summary>
        /// A profile fits when its type equals the device's, its SupportedModules include the
        /// current general module, and it passes the per-type check. XInput profiles must list the
        /// device id; the other types only need the matching profile class.
        /// </summary>
        private bool ProfileIsSuitableForThisDevice(PendantProfile prof, PendantDevice device)
        {
            // filter generic profiles
            if (!device.Type.Equals(prof.DeviceType)) return false;

            // filter by loaded module
            var moduleFilter = prof.SupportedModules;
            var curModule = PendantHelpers.GetGeneralModuleType(_visualState.LoadedModule);
            // HasFlag requires every bit of the current module to be set in the profile's flags.
            if (!moduleFilter.HasFlag(curModule)) return false;
            
            // check device hardware ID filter
            switch (prof.DeviceType)
            {
                case PendantInputType.XInput:
                    var xinputProfile = prof as XInputProfile;
                    if (xinputProfile == null) return false;
                    if (xinputProfile.DevicesSupported.Contains(device.DeviceID) && 
                        xinputProfile.DeviceType.Equals(device.Type))
                    {
                            return true;
                    }
                    break;

                case PendantInputType.PlPendant: return prof is PlcmR1PendantProfile;
                case PendantInputType.Whb04LPendant: return prof is Whb04LPendantProfile;
                case PendantInputType.Whb04BGray: return prof is Whb04BPendantProfile;
                case PendantInputType.Whb04BOrange: return prof is Whb04BPendantProfile;
                case PendantInputType.Whb04BPendant: return prof is Whb04BPendantProfile;
            }
            // Types with no case here, including Unknown, and XInput profiles that do not list the
            // device, are rejected.
            return false;
        }

        /// <summary>
        /// Select required device type in available properties depending on settings file
        /// </summary>
        private void UpdateSelectedDevice()
        {
            // The field is set directly, bypassing the setter, so discovery neither overwrites
            // LastKnownDevice nor marks settings changed.
            _selectedDevice = null;
            if (ConnectedDevices != null && ConnectedDevices.Count > 0)
            {
                if (PendantSettingsLocalCopy != null &&
                    !string.IsNullOrEmpty(PendantSettingsLocalCopy.System.LastKnownDevice.InterfacePath))
                {
                    foreach (var device in ConnectedDevices)
                    {
                        if (device.InterfacePath.Equals(PendantSettingsLocalCopy.System.LastKnownDevice.InterfacePath))
                        {
                            _selectedDevice = device;
                            break;
                        }
                    }
                }
                if (_selectedDevice == null)
                {
                    _selectedDevice = ConnectedDevices[0];
                }
            }
            UpdateAvailableProfiles(_selectedDevice);
            RaisePropertyChanged(nameof(SelectedDevice));
            RaisePropertyChanged(nameof(SettingsAvailable));
            RaisePropertyChanged(nameof(ForgetThisDeviceAvailable));
        }

        private void HandleMainWindowSizeChanged(object sender, System.EventArgs e)
        {
            // Stops the timer, so the visual state update runs once per burst of resizes.
            _resizeTimer.Stop();
            _visualState.UpdateWindowVisualState(_mainWindow);
        }

        public void StartResizeTimer(object sender, SizeChangedEventArgs e)
        {
            // Restarting moves the tick 150 ms past the latest resize. For example, resizes at 0,
            // 100 and 200 ms give a single tick at about 350 ms.
            _resizeTimer.Stop();
            _resizeTimer.Start();
        }

        private string CreateSettingsFilterString()
        {
            // Joins the settings filter resource and the all-files filter resource with '|' into
            // one file dialog filter string.
            var sb = new StringBuilder(Application.Current.TryFindResource("FileDialogSettingsFilter") as string);
            sb.Append("|");
            sb.Append(Application.Current.TryFindResource("FileDialogAllFilesFilter") as string);
            return sb.ToString();
        }

        /// <summary>
        /// Returns false without writing when there is no Text binding or it has a validation
        /// error. Otherwise it pushes the text to the source and marks settings changed.
        /// </summary>
        private bool UpdateTextBox(FrameworkElement tb)
        {
            var curr = tb.GetBindingExpression(TextBox.TextProperty);
            if (curr == null) return false;
            if (curr.HasError) return false;
            curr.UpdateSource();
            IsChanged = true;
            return true;
        }

        /// <summary>
        /// Walks up through ContentControl ancestors, starting from the source, and focuses the
        /// first FocusedElementOnEnter target found. It reports false when no ancestor defines one.
        /// </summary>
        private static void FocusParentElementForEnterKey(object originalSource, out bool focused)
        {
            while (true)
            {
                var contentControl = HelperMethods.FindVisualParent<ContentControl>(originalSource as DependencyObject);
                if (contentControl == null) break;
                var fe = contentControl.GetValue(AttachedProperties.FocusedElementOnEnterProperty) as FrameworkElement;
                if (fe != null)
                {
                    fe.Focus();
                    focused = true;
                    return;
                }
                originalSource = contentControl;
            }
            focused = false;
        }

        /// <summary>
        /// Builds the profile for the current module and adds it to the local copy. When the module
        /// has an entry, it becomes the last used profile, so the rebuild that follows can select
        /// it.
        /// </summary>
        private void CreateNewProfile(string name, PendantDevice sourceDevice, PendantProfile profileToCopy)
        {
            var wantedModule = PendantHelpers.GetGeneralModuleType(_visualState.LoadedModule);
            // New ids are one above the current maximum, for example ids 0, 3, 7 give 8. Max
            // An empty profile list gives 0, and a null PendantSettingsLocalCopy throws here.
            var newId = PendantSettingsLocalCopy.Input.Profiles.Select(x => x.Id).DefaultIfEmpty(-1).Max() + 1;
            // A clone keeps the source profile's settings under the new id; otherwise the factory
            // builds a default profile for the device type and the module.
            var newProfile = profileToCopy != null ?
                profileToCopy.DeepCloneWithNewId(newId) : 
                _profileFactory.CreateProfile(sourceDevice.Type, wantedModule, newId);
            newProfile.Name = name;

            PendantSettingsLocalCopy.Input.Profiles.Add(newProfile);
            if (PendantSettingsLocalCopy.System.LastUsedProfiles.ContainsKey(wantedModule))
            {
                // attach new profile simultaneously to module
                PendantSettingsLocalCopy.System.LastUsedProfiles[wantedModule] = newProfile.Id;
            }

            UpdateAvailableProfiles(sourceDevice);
        }

        /// <summary>
        /// Tries template numbers 1, 2, 3 and so on until the name is free; with 1 and 2 taken it
        /// returns the name built from 3. Returns null when the device has no interface path, or
        /// when the template resource is missing or empty.
        /// </summary>
        private string CreateDefaultProfileName()
        {
            string newName = null;
            if (!string.IsNullOrEmpty(SelectedDevice.InterfacePath))
            {
                var i = 0;
                var templateText = Application.Current.TryFindResource("StrProfileNameTemplate") as string;
                if (!string.IsNullOrEmpty(templateText))
                {
                    do
                    {
                        i += 1;
                        newName = string.Format(templateText, i, SelectedDevice.Name);
                    } while (ProfileNameExists(newName));
                }
            }
            return newName;
        }

        /// <summary>
        /// Exact, case-sensitive comparison against every profile in the local copy, not just the
        /// filtered list.
        /// </summary>
        private bool ProfileNameExists(string name)
        {
            foreach (var profile in PendantSettingsLocalCopy.Input.Profiles)
            {
                if (profile.Name.Equals(name)) return true;
            }

            return false;
        }

        /// <summary>
        /// An empty property name tells bindings that every property changed, so FeedRateMin,
        /// FeedRateMax and all the others are read again.
        /// </summary>
        internal void UpdateMinMaxValues()
        {
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// Forwards the settings dialog's payload to the core as an ApplyDeviceSettings user event.
        /// </summary>
        private void HandleSettingToApply(object sender, EventArgs<object> e)
        {
            UserEventFired.Raise(this,
                new EventArgs<UserEventContext>(new UserEventContext(UserEventType.ApplyDeviceSettings, e.Data)));
        }

        #endregion

    }

}
