/*
 * Backs a motor settings screen: it lists the motors held in the controller's local settings copy
 * (owned by ConfigurationDataViewModel), adds and removes motors within license limits, and lets
 * the user sort each motor's enable, home and limit signals into configured and unconfigured lists
 * and bind them to hardware pins. The motor list is a view over Device.Motors, and its current
 * item is the selected motor; when that changes, UpdateSignalLists refills two plain lists whose
 * views are refreshed on the dispatcher. Selecting a signal re-filters the shared pin view by the
 * signal's direction. When the configuration data raises ServerSettingsLocalCopyUpdated,
 * PopulateDataSource rebuilds the motor view, the per-motor step and direction pin views and the
 * axis names on the UI thread. Cleanup detaches both event handlers.
 */
using EvlaRix.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Ui.Core;
using Ui.Helpers;
using Ui.Models;
using Ui.XmlConfiguration.Models;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Input;
using Shared.Models;
using System.ComponentModel;
using Ui.IO;
using Common.Collections;
using System.Collections.ObjectModel;
using Common.Helpers.Methods;
using System.Linq;
using System;
using System.Windows;

namespace Ui.ViewModels.Settings
{
  public sealed class MotorsSettingsViewModel : ViewModelBase
  {
    #region Fields
    /// <summary>
    /// Shared source of the local settings copy, the hardware pin list, the input and output pin
    /// filters and the axes; its update event drives every rebuild here.
    /// </summary>
    private readonly ConfigurationDataViewModel _configurationData;
    /// <summary>
    /// Resolved from the SimpleIoc container; MotorAdd checks its features to cap the motor count
    /// and passes its PeriphConfig to each new motor.
    /// </summary>
    private readonly PmControls _license;
    /// <summary>
    /// Not readonly because PopulateDataSource swaps in a new view whenever the settings copy is
    /// replaced.
    /// </summary>
    private ICollectionView _motorsView;
    private readonly ICollectionView _configuredSignals;
    private readonly ICollectionView _unconfiguredSignals;

    /// <summary>
    /// _motorSignalsView provides list of signals to configure single motor.
    /// </summary>
    private readonly CollectionViewEntity _motorSignalsView;

    /// <summary>
    /// Dictionary containing collection views with signals corresponding to motors
    /// </summary>
    private Dictionary<int, CollectionViewEntity> _motorsStepSignalsDictionary;

    /// <summary>
    /// Dictionary containing collection views with direction signals corresponding to motors
    /// </summary>
    private Dictionary<int, CollectionViewEntity> _motorsDirSignalsDictionary;

    private readonly ObservableCollection<AxisName> _axisNames;
    private SignalDescriptor _selectedSignal;
    private bool _btnUnconfiguredPinsState;
    /// <summary>
    /// Plain lists with no change notification, so the views wrapping them show changes only after
    /// RefreshSignalViews runs.
    /// </summary>
    private readonly List<SignalDescriptor> _configuredSigListInternal;
    private readonly List<SignalDescriptor> _unconfiguredSigListInternal;

    private readonly ICommand _addPropertyToMotorCommand;
    private readonly ICommand _deleteSignalFromMotorCommand;
    private readonly ICommand _motorAddCommand;
    private readonly ICommand _motorRemoveCommand;
    private readonly ICommand _bindPinToSignalCommand;

    #endregion

    public MotorsSettingsViewModel(ConfigurationDataViewModel configurationData)
    {
      _configurationData = configurationData;
      _license = SimpleIoc.Default.GetInstance<PmControls>();

      // The assignment inside the call stores the new list in the field and hands that same
      // instance to the view, so edits to the list are what the view shows.
      _unconfiguredSignals = new ListCollectionView(_unconfiguredSigListInternal = new List<SignalDescriptor>());

      _configuredSignals = new ListCollectionView(_configuredSigListInternal = new List<SignalDescriptor>());

      _motorsDirSignalsDictionary = new Dictionary<int, CollectionViewEntity>();

      //create signals dictionary for motors
      _motorsStepSignalsDictionary = new Dictionary<int, CollectionViewEntity>();

      //create signals view for motor details
      _motorSignalsView = new CollectionViewEntity(new CollectionViewSource { Source = _configurationData.HardwarePins }, _configurationData.OutputHardwarePinsFilter);

      _axisNames = new ObservableCollection<AxisName>();
      // With no settings yet, an empty placeholder collection keeps MotorsView non-null until
      // PopulateDataSource replaces it.
      _motorsView = new ListCollectionView(_configurationData.ServerSettingsLocalCopy?.Device.Motors ?? new ObservableCollection<ConfigMotor>());

      _addPropertyToMotorCommand = new RelayCommand<string>(AddPropertyToMotor);
      _deleteSignalFromMotorCommand = new RelayCommand<string>(DeleteSignalFromMotor);
      // Wrapped in a lambda so MotorAdd runs with its optional parameter at the default false.
      _motorAddCommand = new RelayCommand(() => MotorAdd());
      _motorRemoveCommand = new RelayCommand(MotorRemove);
      _bindPinToSignalCommand = new RelayCommand(BindPinToSignal);
      
      PopulateMotorSignalDictionaries();
      PopulateAxisNames();
      PopulateHardwarePinsDescription();

      // Paired with the unsubscription in Cleanup.
      _configurationData.ServerSettingsLocalCopyUpdated += ConfigurationDataOnServerSettingsLocalCopyUpdated;

      RefreshSignalViewsOnUiThread();
    }

    #region Properties

    public ICollectionView ConfuguredSignalList
    {
      get => _configuredSignals; 
    }

    public ICollectionView UnconfuguredSignalList
    {
      get => _unconfiguredSignals;
    }

    public CollectionViewEntity MotorSignalsView
    {
      get => _motorSignalsView;
    }

    public Dictionary<int, CollectionViewEntity> MotorsStepSignalsDictionary
    {
      get { return _motorsStepSignalsDictionary; }
      set { _motorsStepSignalsDictionary = value; }
    }

    public Dictionary<int, CollectionViewEntity> MotorsDirSignalsDictionary
    {
      get { return _motorsDirSignalsDictionary; }
      set { _motorsDirSignalsDictionary = value; }
    }

    #region MotorSettings
    public ConfigMotor SelectedMotor
    {
      get
      {
        // No backing field: the selection is whatever item the motor view is positioned on, and
        // null when its position is -1 or the list is empty.
        return MotorsView.CurrentItem as ConfigMotor;
      }
      private set
      {
        // Moving the view on the dispatcher keeps the move, and the CurrentChanged handling it
        // causes, on the UI thread.
        UtilityMethods.RunInDispatcherThread(() =>
        {
          MotorsView.MoveCurrentTo(value);
        });
      }
    }

    public bool NoMotorSelected
    {
      get { return SelectedMotor == null; }
    }

    public bool IsFixedMotors
    {
      // Precondition: ServerSettingsLocalCopy must already be set, since it is read here without a
      // null check.
      get { return _configurationData.ServerSettingsLocalCopy.Server.IsFixedMotors; }
    }

    /// <summary>
    /// Gets the MotorsView.
    /// </summary>
    public ICollectionView MotorsView
    {
      get { return _motorsView; }
      private set { Set(() => MotorsView, ref _motorsView, value); }
    }

    /// <summary>
    /// Gets the CanAddMotor visibility.
    /// </summary>
    public bool BtnMotorAddEnabled
    {
      get
      {        
        // No motor can be added before the controller's settings arrive.
        return _configurationData.ServerSettingsLocalCopy?.Device.CanAddMotor == true;
      }
    }

    /// <summary>
    /// Gets the BtnMotorRemoveEnabled visibility.
    /// </summary>
    public bool BtnMotorRemoveEnabled
    {
      get
      {
        return SelectedMotor != null;
      }      
    }
       
    public SignalDescriptor SelectedSignal
    {
      get
      {
        return _selectedSignal;
      }
      set
      {
        // MvvmLight's Set skips the notification when the value is unchanged, but the filter and
        // positioning below still run.
        Set(() => SelectedSignal, ref _selectedSignal, value);

        SignalDirection direction;

        if (value != null)
        {
          direction = value.PeriphInfo.Direction;

          // The pin list offered matches the signal's direction, so a home or limit input signal
          // sees only input pins; any other direction keeps whichever filter was set last.
          if (direction == SignalDirection.Input)
          {
            MotorSignalsView.Filter = _configurationData.InputHardwarePinsFilter;
          }
          else if (direction == SignalDirection.Output)
          {
            MotorSignalsView.Filter = _configurationData.OutputHardwarePinsFilter;
          }

          MotorSignalsView.View.Refresh();

          // A bound pin wins; otherwise the signal's Index is used as a position in the filtered
          // pin view.
          if (value.MappedPin != null)
          {            
            MotorSignalsView.View.MoveCurrentTo(value.MappedPin);
          }
          else
          {
            MotorSignalsView.View.MoveCurrentToPosition(value.Index);
          }

          // The description is updated only for a real selection, while visibility and homing
          // availability are re-raised on every set, including null.
          RaisePropertyChanged(() => SignalDescription);
        }

        RaisePropertyChanged(() => SignalInfoControlIsVisible);
        RaisePropertyChanged(() => HomingCorrectionAvailable);
      }
    }

    /// <summary>
    /// Gets the SignalNameControlVisibility.
    /// </summary>
    public bool SignalInfoControlIsVisible
    {
      get
      {
        return SelectedSignal != null;
      }
    }

    public bool BtnUncongiguredPinsState
    {
      get { return _btnUnconfiguredPinsState; }
      set { Set(() => BtnUncongiguredPinsState, ref _btnUnconfiguredPinsState, value); }
    }
    
    /// <summary>
    /// Gets the AxisNames collection.
    /// </summary>
    public ObservableCollection<AxisName> AxisNames
    {
      get { return _axisNames; }
    }

    public string SignalDescription
    { 
      get
      {
        // Starting from an empty name lets a null selection fall through to the default branch.
        var sigName = string.Empty;

        if (SelectedSignal != null)
        {
          sigName = SelectedSignal.PeriphInfo.ConfigName;
        }

        // Only these five config names have a description; any other name yields an empty string.
        // FindResource throws when a key is missing from the resources.
        switch (sigName)
        {
          case SignalConstants.MotorEnaSignalKey:
            return Application.Current.FindResource(ResourceIDs.SignalEnableDescription) as string;

          case SignalConstants.MotorDirSignalKey:
            return Application.Current.FindResource(ResourceIDs.MotorSignalDirDescription) as string;

          case SignalConstants.MotorLimHighSignalKey:
            return Application.Current.FindResource(ResourceIDs.MotorLimHighSiganlDescription) as string;

          case SignalConstants.MotorHomeSignalKey:
            return Application.Current.FindResource(ResourceIDs.MotorSignalHomeDescription) as string;

          case SignalConstants.MotorLimLowSignalKey:
            return Application.Current.FindResource(ResourceIDs.MotorLimiLowSiganlDescription) as string;

          default:
            return string.Empty;
        }
      }
    }

    public bool HomingCorrectionAvailable
    {
      get
      {
        bool available = false;

        if (SelectedMotor != null)
        {
          foreach (var axisInfo in _configurationData.AxesInfo)
          {
            // True only when the selected motor's axis drives more than one motor: for an axis
            // whose MotorsArray holds two motors this returns true, with one it stays false.
            if (axisInfo.Axis.Id == SelectedMotor.MappedToAxis && axisInfo.MotorsArray.Count > 1)
            {
              available = true;
              break;
            }
          }
        }

        return available;
      }      
    }
    
    #endregion

    #region Commands

    #region AddPropertyToMotorCommand

    /// <summary>
    /// Gets the AddPropertyToMotorCommand.
    /// </summary>
    public ICommand AddPropertyToMotorCommand
    {
      get { return _addPropertyToMotorCommand; }
    }

    #endregion

    #region DeleteSignalFromMotor

    /// <summary>
    /// Gets the DeleteSignalFromMotorCommand.
    /// </summary>
    public ICommand DeleteSignalFromMotorCommand { get { return _deleteSignalFromMotorCommand; } }

    #endregion

    #region MotorAddCommand

    /// <summary>
    /// Gets the MotorAddCommand.
    /// </summary>
    public ICommand MotorAddCommand
    {
      get { return _motorAddCommand; }
    }

    #endregion

    #region MotorRemoveCommand

    /// <summary>
    /// Gets the MotorRemoveCommand.
    /// </summary>
    public ICommand MotorRemoveCommand
    {
      get { return _motorRemoveCommand; }
    }

    #endregion

    #region BindPinToSignalCommand

    /// <summary>
    /// Gets the BindPinToSignalCommand.
    /// </summary>
    public ICommand BindPinToSignalCommand
    {
      get { return _bindPinToSignalCommand; }
    }

    #endregion

    #endregion

    #endregion

    #region Methods

    private void PopulateMotorSignalDictionaries()
    {
      // Fresh dictionaries on every call, so views built for an earlier settings copy are dropped.
      MotorsStepSignalsDictionary = new Dictionary<int, CollectionViewEntity>();
      MotorsDirSignalsDictionary = new Dictionary<int, CollectionViewEntity>();

      // With no settings from the controller yet, or no device in them, both dictionaries are
      // left empty, which MotorAdd then reads as zero motors.
      if (_configurationData.ServerSettingsLocalCopy?.Device == null)
        return;

      foreach (ConfigMotor motor in _configurationData.ServerSettingsLocalCopy.Device.Motors)
      {
        // Each motor gets its own CollectionViewSource over the shared pin list, so every motor's
        // step and direction views keep an independent current item. Dictionary.Add throws if two
        // motors share a MotorId.
        MotorsStepSignalsDictionary.Add(motor.MotorId, new CollectionViewEntity(new CollectionViewSource { Source = _configurationData.HardwarePins}, _configurationData.OutputHardwarePinsFilter));
        MotorsDirSignalsDictionary.Add(motor.MotorId, new CollectionViewEntity(new CollectionViewSource { Source = _configurationData.HardwarePins }, _configurationData.OutputHardwarePinsFilter));
      }
    }

    /// <summary>
    /// Maintains valid binding between IO list and signal list, especially for case
    /// when hardware configuration has changed, and some references become obsolete.
    /// </summary>
    private void PopulateHardwarePinsDescription()
    {

      // Takes the pin list once so every check below compares against the same collection.
      var pinCollection = _configurationData.HardwarePins;

      // With no pin list there is nothing to check against, so existing indices are left
      // unchanged; with no settings from the controller yet there is nothing to check.
      if (pinCollection == null || _configurationData.ServerSettingsLocalCopy == null)
        return;

      foreach (var motor in _configurationData.ServerSettingsLocalCopy.Device.Motors)
      {
        // Step, direction and enable indices must name an Output pin, the home and limit indices
        // an Input pin. For example, a StepSignal.Index of 5 is reset to -1 if pin 5 is missing or
        // is an input pin; -1 is left alone as already unbound. Device is assumed to be present
        // whenever the settings copy is.
        if (motor.StepSignal.Index != -1
            && !pinCollection.Any(item => item.Id == motor.StepSignal.Index && item.PType == HardwarePin.PinType.Output))
        {
          motor.StepSignal.Index = -1;
        }

        if (motor.DirSignal.Index != -1
            && !pinCollection.Any(item => item.Id == motor.DirSignal.Index && item.PType == HardwarePin.PinType.Output))
        {
          motor.DirSignal.Index = -1;
        }

        if (motor.EnableSignal.Index != -1
            && !pinCollection.Any(item => item.Id == motor.EnableSignal.Index && item.PType == HardwarePin.PinType.Output))
        {
          motor.EnableSignal.Index = -1;
        }

        if (motor.HomeSignal.Index != -1
            && !pinCollection.Any(item => item.Id == motor.HomeSignal.Index && item.PType == HardwarePin.PinType.Input))
        {
          motor.HomeSignal.Index = -1;
        }

        if (motor.LimitLowSignal.Index != -1
            && !pinCollection.Any(item => item.Id == motor.LimitLowSignal.Index && item.PType == HardwarePin.PinType.Input))
        {
          motor.LimitLowSignal.Index = -1;
        }

        if (motor.LimitMiddleSignal.Index != -1
            && !pinCollection.Any(item => item.Id == motor.LimitMiddleSignal.Index && item.PType == HardwarePin.PinType.Input))
        {
          motor.LimitMiddleSignal.Index = -1;
        }

        if (motor.LimitHighSignal.Index != -1
            && !pinCollection.Any(item => item.Id == motor.LimitHighSignal.Index && item.PType == HardwarePin.PinType.Input))
        {
          motor.LimitHighSignal.Index = -1;
        }
      }
    }

    private void PopulateAxisNames()
    {
      // Cleared and refilled rather than replaced, so anything bound to AxisNames keeps the same
      // collection instance.
      _axisNames.Clear();
      // The first entry, with id -1, stands for a motor not assigned to any axis and is always
      // present, even with no axes.
      _axisNames.Add(new AxisName(-1, Application.Current.FindResource(ResourceIDs.MotorNoAssignedToAnyAxis) as string));
      foreach (var axisInfo in _configurationData.AxesInfo)
      {
        _axisNames.Add(new AxisName(axisInfo.Axis.Id, axisInfo.Axis.AxisName));
      }
    }

    private void ConfigurationDataOnServerSettingsLocalCopyUpdated(object sender, EventArgs eventArgs)
    {
      // The rebuild replaces views bound to the UI, so it is marshalled onto the dispatcher.
      UpdateLocalServerSettingsCopyDataSource();
    }

    private void UpdateLocalServerSettingsCopyDataSource()
    {
      //Once local copy has changed on the configDataViewModel - refresh
      HelperMethods.RunInDispatcherThread(PopulateDataSource);
    }

    private void PopulateDataSource()
    {
      // Detached before the swap so the discarded view no longer calls into this view model.
      MotorsView.CurrentChanged -= MotorsView_CurrentChanged;
      MotorsView = new ListCollectionView(_configurationData.ServerSettingsLocalCopy.Device.Motors);
      MotorsView.CurrentChanged += MotorsView_CurrentChanged;
      MotorsView.Refresh();
      // Because the handler is already attached, moving off the default first item raises
      // CurrentChanged, which empties both signal lists and clears SelectedSignal.
      MotorsView.MoveCurrentToPosition(-1);

      if (MotorSignalsView != null)
      {
        MotorSignalsView.View.Refresh();
      }

      // Reset here, then rebuilt by PopulateMotorSignalDictionaries from the new Device.Motors.
      MotorsStepSignalsDictionary = null;
      MotorsDirSignalsDictionary = null;

      PopulateMotorSignalDictionaries();

      // Each motor's step view is refreshed and then positioned on that motor's mapped step pin;
      // if that pin is not in the filtered view, MoveCurrentTo leaves the view with no current
      // item.
      foreach (var motorsStepSignal in MotorsStepSignalsDictionary)
      {
        motorsStepSignal.Value.View.Refresh();

        foreach (var motor in _configurationData.ServerSettingsLocalCopy.Device.Motors)
        {
          if (motor.MotorId == motorsStepSignal.Key)
          {
            motorsStepSignal.Value.View.MoveCurrentTo(motor.StepSignal.MappedPin);
            break;
          }
        }
      }

      // Same positioning as above, using each motor's mapped direction pin.
      foreach (var motorDirSignal in MotorsDirSignalsDictionary)
      {
        motorDirSignal.Value.View.Refresh();

        foreach (var motor in _configurationData.ServerSettingsLocalCopy.Device.Motors)
        {
          if (motor.MotorId == motorDirSignal.Key)
          {
            motorDirSignal.Value.View.MoveCurrentTo(motor.DirSignal.MappedPin);
            break;
          }
        }
      }

      PopulateAxisNames();

      // Tells bindings that the selection, the add button state and the fixed-motors flag may have
      // changed with the new settings copy.
      RaisePropertyChanged(() => SelectedMotor);
      RaisePropertyChanged(() => SelectedSignal);
      RaisePropertyChanged(() => BtnMotorAddEnabled);
      RaisePropertyChanged(() => IsFixedMotors);
    }

    private void MotorsView_CurrentChanged(object sender, EventArgs e)
    {
      // The lists are rebuilt before the notifications so bindings read the new motor's signals.
      UpdateSignalLists();

      RaisePropertyChanged(() => SelectedMotor);
      RaisePropertyChanged(() => NoMotorSelected);
      RaisePropertyChanged(() => BtnMotorRemoveEnabled);
      
      //Motor is being changed - reset SelectedSignal to update MotorSignalsView.View.CurrentItem
      SelectedSignal = null;

      RaisePropertyChanged(() => SignalInfoControlIsVisible);
    }
    
    private void UpdateSignalLists()
    {

      // Cleared first, so with no motor selected both lists end up empty.
      _configuredSigListInternal.Clear();
      _unconfiguredSigListInternal.Clear();

      if (SelectedMotor == null)
      {
        RefreshSignalViewsOnUiThread();
        return;
      }

      // Five signals are sorted by IsConfigured. Step and direction signals never enter these
      // lists; they have their own per-motor pin views in the two dictionaries.
      if(SelectedMotor.EnableSignal.IsConfigured)
      { 
        _configuredSigListInternal.Add(SelectedMotor.EnableSignal);
      }
      else
      {
        _unconfiguredSigListInternal.Add(SelectedMotor.EnableSignal);
      }

      if (SelectedMotor.HomeSignal.IsConfigured)
      {
        _configuredSigListInternal.Add(SelectedMotor.HomeSignal);
      }
      else
      {
        _unconfiguredSigListInternal.Add(SelectedMotor.HomeSignal);
      }

      if(SelectedMotor.LimitLowSignal.IsConfigured)
      {
        _configuredSigListInternal.Add(SelectedMotor.LimitLowSignal);
      }
      else
      {
        _unconfiguredSigListInternal.Add(SelectedMotor.LimitLowSignal);
      }

      if (SelectedMotor.LimitMiddleSignal.IsConfigured)
      {
        _configuredSigListInternal.Add(SelectedMotor.LimitMiddleSignal);
      }
      else
      {
        _unconfiguredSigListInternal.Add(SelectedMotor.LimitMiddleSignal);
      }

      if (SelectedMotor.LimitHighSignal.IsConfigured)
      {
        _configuredSigListInternal.Add(SelectedMotor.LimitHighSignal);
      }
      else
      {
        _unconfiguredSigListInternal.Add(SelectedMotor.LimitHighSignal);
      }

      RefreshSignalViewsOnUiThread();
    }

    private void RefreshSignalViewsOnUiThread()
    {
      // Needed after every change to the internal lists, because plain List gives the views no
      // notification.
      UtilityMethods.RunInDispatcherThread(RefreshSignalViews);
    }

    private void RefreshSignalViews()
    {
      _configuredSignals.Refresh();
      _unconfiguredSignals.Refresh();
    }

    /// <summary>
    /// Moves signal from unconfigured to configured list
    /// </summary>
    /// <param name="signalName"></param>
    private void AddPropertyToMotor(string signalName)
    {
      // Matched by Name with no early break, so with duplicate names the last match wins; it stays
      // null when nothing matches.
      SignalDescriptor signalToAdd = null;

      foreach (var s in _unconfiguredSigListInternal)
      {
        if (s.Name.Equals(signalName))
        {
          signalToAdd = s;
        }
      }

      _unconfiguredSigListInternal.Remove(signalToAdd);
      _configuredSigListInternal.Add(signalToAdd);

      RefreshSignalViewsOnUiThread();

      // With no current item in the configured view, the method stops without selecting the new
      // signal or raising notifications.
      if (ConfuguredSignalList.CurrentPosition == -1)
      {
        return;
      }

      ConfuguredSignalList.MoveCurrentTo(signalToAdd);

      RaisePropertyChanged(() => ConfuguredSignalList);
      RaisePropertyChanged(() => SelectedSignal);
    }

    /// <summary>
    /// Deletes motor signal
    /// </summary>
    /// <param name="signalName"></param>
    private void DeleteSignalFromMotor(string signalName)
    {
      // Nothing changes unless the user confirms in the Yes/No dialog.
      if (HelperMethods.ShowMessageDialog(
            Application.Current.FindResource(ResourceIDs.SigRemoveFromMotorConfirmMsg) as string,
            Application.Current.FindResource(ResourceIDs.SigRemoveConfirmTitle) as string,
            MessageButtons.YesNo, MessageBoxImage.Question) == false)
      {
        return;
      }

      SignalDescriptor signalToRemove = null;

      // Same search as in AddPropertyToMotor: the last signal with a matching name is taken.
      foreach (var s in _configuredSigListInternal)
      {
        if (s.Name.Equals(signalName))
        {
          signalToRemove = s;
        }
      }

     // Unbinding resets the pin id to -1 and the index to -1, and clears inversion, but keeps the
     // pin type so the signal still has the same direction (none for a signal added and removed
     // before a pin was bound). The signal then goes back to the unconfigured list.
     _configuredSigListInternal.Remove(signalToRemove);

      if (signalToRemove != null)
      {
        signalToRemove.MappedPin = new HardwarePin(-1, signalToRemove.MappedPin?.PType ?? HardwarePin.PinType.None, "");
        signalToRemove.Inverted = false;
        signalToRemove.Index = -1;
      }

      // The reset signal goes back to the unconfigured list so it can be added again.
      _unconfiguredSigListInternal.Add(signalToRemove);

      RefreshSignalViewsOnUiThread();
    }

    /// <summary>
    /// Adds new motor to list
    /// </summary>
    /// <param name="mapToDefaultAxis"></param>
    private void MotorAdd(bool mapToDefaultAxis = false)
    {
      string maxAvailableError;
      string maxAvailableCaption;

      // With the service feature active, neither motor limit applies.
      if (!_license.FeatureIsActive(LicenseCode.LicFeatureService))
      {
        // The base limit is three motors: at exactly three, another is refused unless the
        // additional-motor or unlimited feature is active. The dictionary count is used as the
        // motor count, since it holds one entry per motor.
        if (MotorsStepSignalsDictionary.Count == 3
            && !_license.FeatureIsActive(LicenseCode.LicFeatureMotorAdditional)
            && !_license.FeatureIsActive(LicenseCode.LicFeatureMotorsUnlim))
        {
          maxAvailableCaption = Application.Current.TryFindResource(ResourceIDs.MaxMotorsReachedErrorTitle) as
            string;

          maxAvailableError = Application.Current.TryFindResource(ResourceIDs.MaxFixedMotorsReachedErrorMsg) as
            string;

          HelperMethods.ShowMessageDialog(maxAvailableError, maxAvailableCaption, MessageButtons.Ok, MessageBoxImage.Warning);
          return;
        }

        // With the additional-motor feature the cap is four: for example, three motors pass both
        // checks and a fourth is added, but at four this check refuses without the unlimited
        // feature.
        if (MotorsStepSignalsDictionary.Count >= 4
            && !_license.FeatureIsActive(LicenseCode.LicFeatureMotorsUnlim))
        {
          maxAvailableCaption = Application.Current.TryFindResource(ResourceIDs.MaxMotorsReachedErrorTitle) as
            string;

          maxAvailableError = Application.Current.TryFindResource(ResourceIDs.MaxMotorsReachedErrorMsg) as
            string;

          HelperMethods.ShowMessageDialog(maxAvailableError, maxAvailableCaption, MessageButtons.Ok, MessageBoxImage.Warning);
          return;
        }
      }

      // Precondition: the settings copy must be present; nothing here checks it for null.
      var settings = _configurationData.ServerSettingsLocalCopy.Device;

      int maxMotorId;
      // New ids continue past the highest existing one: with ids 0 and 2 the new motor gets 3, and
      // an empty list starts at 0.
      if (settings.Motors.Count > 0)
      {
        maxMotorId = settings.Motors.Max(m => m.MotorId) + 1;
      }
      else
      {
        maxMotorId = 0;
      }

      // The display number is the id plus one, so id 3 is named with the motor text followed by 4.
      var newMotor = new ConfigMotor(maxMotorId, _license.PeriphConfig)
      {
        MotorName = $"{Application.Current.FindResource(ResourceIDs.MotorText)} {maxMotorId + 1}"
      };

      if (mapToDefaultAxis)
      {
        newMotor.MappedToAxis = 9;
      }

      // Pin views are registered before the motor joins the collection, so they exist when the
      // selection moves to it.
      MotorsStepSignalsDictionary.Add(newMotor.MotorId, new CollectionViewEntity(new CollectionViewSource { Source = _configurationData.HardwarePins }, _configurationData.OutputHardwarePinsFilter));
      MotorsDirSignalsDictionary.Add(newMotor.MotorId, new CollectionViewEntity(new CollectionViewSource { Source = _configurationData.HardwarePins }, _configurationData.OutputHardwarePinsFilter));

      settings.Motors.Add(newMotor);

      MotorsView.Refresh();
      // Selecting the new motor raises CurrentChanged when the handler is attached, filling the
      // signal lists for it.
      MotorsView.MoveCurrentTo(newMotor);

      RaisePropertyChanged(() => BtnMotorAddEnabled);
    }

    /// <summary>
    /// Remove Motor from list
    /// </summary>
    private void MotorRemove()
    {
      if (HelperMethods.ShowMessageDialog(
            Application.Current.FindResource(ResourceIDs.MotorRemoveConfirmMsg) as string,
            Application.Current.FindResource(ResourceIDs.MotorRemoveConfirmTitle) as string,
            MessageButtons.YesNo, MessageBoxImage.Question) == false)
      {
        return;
      }

      var settings = _configurationData.ServerSettingsLocalCopy.Device;

      // The entries are removed while SelectedMotor still returns this motor; once it leaves
      // Motors, the view's current item changes.
      MotorsStepSignalsDictionary.Remove(SelectedMotor.MotorId);
      MotorsDirSignalsDictionary.Remove(SelectedMotor.MotorId);
      settings.Motors.Remove(SelectedMotor);

      MotorsView.Refresh();

      //Moves Current to last item in collection
      MotorsView.MoveCurrentToLast();
      
      // Removing a motor can make adding possible again, so the add button state is re-raised.
      RaisePropertyChanged(() => BtnMotorAddEnabled);
    }

    /// <summary>
    /// Binds io pin with device signal
    /// </summary>
    private void BindPinToSignal()
    {
      // Without a selected signal there is nothing to bind.
      if (SelectedSignal == null)
      {
        return;
      }

      // Only pins that pass the current direction filter are considered; the last one whose Id
      // equals the signal's Index is bound, and with no match MappedPin is left unchanged.
      foreach (HardwarePin pin in MotorSignalsView.View)
      {
        if (pin.Id == SelectedSignal.Index)
        {
          SelectedSignal.MappedPin = pin;
        }
      }
    }

    public override void Cleanup()
    {
      // Detaching both handlers stops the motor view and the configuration data from calling back
      // into this view model before the base MvvmLight cleanup runs.
      MotorsView.CurrentChanged -= MotorsView_CurrentChanged;
      _configurationData.ServerSettingsLocalCopyUpdated -= ConfigurationDataOnServerSettingsLocalCopyUpdated;
      base.Cleanup();
    }
    #endregion
  }
}
