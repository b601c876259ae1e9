using Shared.Models;
using System.ComponentModel;
using Ui.Enumerations;

namespace Ui.Models
{
  /// <summary>
  /// Class represent the entry of a loaded plug-in
  /// </summary>
  public class PluginInfo : PluginContext, INotifyPropertyChanged
  {
    #region Fields

    /// <summary>
    /// Get or set if the plug-in is currently active in this system
    /// </summary>
    private bool _isActive;

    /// <summary>
    /// Get or set the plug-in state
    /// </summary>
    private PluginActualState _state;

    /// <summary>
    /// Is the plug-in really in an activated or executed state.
    /// </summary>
    private bool _isReallyActive;

    /// <summary>
    /// Event informing listeners that a property of this instance has changed
    /// and its value has been updated - makes this class UI-bindable
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion

    #region Properties

    /// <summary>
    /// Get or set if the plug-in is currently active in this system
    /// </summary>
    public bool IsActive
    {
      // Raises PropertyChanged only when the value actually changes, so reassigning the same value
      // causes no UI refresh.
      get { return _isActive; }
      set
      {
        if (_isActive != value)
        {
          _isActive = value;
          OnPropertyChanged("IsActive");
        }
      }
    }

    /// <summary>
    /// Gets a flag indicating whether the associated plugin is executable and really active.
    /// </summary>
    public bool CanExecute
    {
      // Depends on IsExecutable, which raises no notice here; bindings to CanExecute update only
      // when IsReallyActive changes or UpdateProperties names it.
      get { return IsExecutable && IsReallyActive; }
    }

    /// <summary>
    /// Get or set the plug-in state
    /// </summary>
    public PluginActualState ActualState
    {
      get
      {
        return _state;
      }
      set
      {
        if (_state != value)
        {
          _state = value;
          OnPropertyChanged("ActualState");
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether the associated plugin is further processed.
    /// </summary>
    public bool IsEnabled
    {
      // Derived from ActualState without its own notice; views bound to IsEnabled must be
      // refreshed through UpdateProperties("IsEnabled").
      get { return (ActualState == PluginActualState.Activated) || (ActualState == PluginActualState.Executed) || (ActualState == PluginActualState.Deactivated); }
    }

    /// <summary>
    /// Is the plug-in really in an activated or executed state.
    /// </summary>
    public bool IsReallyActive
    {
      get { return _isReallyActive; }
      set
      {
        if (_isReallyActive != value)
        {
          _isReallyActive = value;
          OnPropertyChanged("IsReallyActive");
        }
      }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Default ctor
    /// </summary>
    public PluginInfo()
    {
      // Passing null produces PropertyChangedEventArgs with a null name, which WPF treats as all
      // properties changed; here no handler is attached yet, so nothing is raised.
      UpdateProperties(null);
    }

    /// <summary>
    /// Ctor accepting parent argument
    /// </summary>
    /// <param name="parent">Parent instance containing the information about the plugin.</param>
    public PluginInfo(Shared.Abstract.IPluginContext parent)
    {
      // Runs before the copies below and before any listener can subscribe, so these assignments
      // raise no change notices.
      UpdateProperties(null);
      this.UniqueID = parent.UniqueID;
      this.Version = parent.Version;
      this.Name = parent.Name;
      this.FilePath = parent.FilePath;
      this.Description = parent.Description;
      this.IsExecutable = parent.IsExecutable;
      // A copied plug-in always starts inactive, whatever the parent's state; the call goes
      // through the setter, which raises nothing because the field is already false.
      IsActive = false;
      this.UserFriendlyName = parent.UserFriendlyName;
      this.UserFriendlyDescription = parent.UserFriendlyDescription;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Method called when one or more properties of this instance have changed 
    /// and the value of any of them requires to be updated
    /// </summary>
    public void UpdateProperties(string propertyName)
    {
      // Lets callers refresh derived values such as IsEnabled or CanExecute; a null or empty name
      // refreshes every binding.
      OnPropertyChanged(propertyName);
    }

    /// <summary>
    /// Method called to update the information in the UI when property values
    /// e.g. State or IsActive or IsReallyActive, have changed.
    /// </summary>
    /// <param name="property"></param>
    private void OnPropertyChanged(string property)
    {
      // Skips raising when no view has subscribed, avoiding a null delegate call.
      if (PropertyChanged != null)
      {
        this.PropertyChanged(this, new PropertyChangedEventArgs(property));
      }
    }
    #endregion
  }
}
