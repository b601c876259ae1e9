/*
 * Backs an access-control dialog that toggles the machine's read-only state and changes its
 * password. Read-only and password-required state are read live from a PmControls instance taken
 * from the SimpleIoc container, while changes are sent through MainCore.Instance. Four password
 * fields are bound to the view; each setter raises its own notice, and three also refresh
 * BtnChangePwdIsEnabled. After a toggle or a password change all four are reset to empty.
 * UpdateAccessRights re-raises every notice so the view re-reads the state after it changes
 * elsewhere.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Ui.Core;
using Ui.Models;
using Ui.Views.ChildWindows.AccessControl;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace Ui.ViewModels
{
  public class AccessControlViewModel : ViewModelBase, IDialogRequestClose
  {
    private readonly IDialogService _dialogService;
    public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

    /// <summary>
    /// The delegate is copied to a local first, so a handler removed between the null check and the
    /// call cannot cause a null reference.
    /// </summary>
    private void OnCloseRequested(bool? diagResult)
    {
      var handler = CloseRequested;
      if (handler != null) 
        handler(this, new DialogCloseRequestedEventArgs(diagResult));
    }

    private PmControls _pmControls;
    private string _currentPwd;
    private string _oldPwd;
    private string _newPwd;
    private string _newPwdRepeat;
    private ICommand _setReadonlyCmd;
    private ICommand _changePasswordCmd;
    private ICommand _closeCommand;
    private ICommand _showPasswordWindowCmd;
    private ICommand _setReadonlyFromCmd;

    public string CurrentPwd
    {
      get { return _currentPwd; }
      set
      {
        if (_currentPwd == value)
          return;
        _currentPwd = value;
        RaisePropertyChanged("CurrentPwd");
      }
    }

    public string OldPwd
    {
      get { return _oldPwd; }
      set
      {
        if (_oldPwd == value)
          return;
        _oldPwd = value;
        RaisePropertyChanged("OldPwd");
        RaisePropertyChanged("BtnChangePwdIsEnabled");
      }
    }

    public string NewPwd
    {
      get { return _newPwd; }
      set
      {
        if (_newPwd == value)
          return;
        _newPwd = value;
        RaisePropertyChanged("NewPwd");
        RaisePropertyChanged("BtnChangePwdIsEnabled");
      }
    }

    public string NewPwdRepeat
    {
      get { return _newPwdRepeat; }
      set
      {
        //Password check
        if (_newPwdRepeat == value)
          return;
        _newPwdRepeat = value;
        RaisePropertyChanged("NewPwdRepeat");
        RaisePropertyChanged("BtnChangePwdIsEnabled");
      }
    }

    /// <summary>
    /// Nothing is cached: each read queries the machine flags, so the view sees a new value only
    /// when a notice for this property is raised.
    /// </summary>
    public bool ClientReadonly
    {
      get
      {
        return _pmControls.GetMachineFlags().HasFlag(ClientState.StateFlags.ReadOnly);
      }
    }

    public bool PassRequired
    {
      get
      {
        return _pmControls.GetMachineFlags().HasFlag(ClientState.StateFlags.PassRequired);
      }
    }

    /// <summary>
    /// Only OldPwd is checked for emptiness; NewPwd and NewPwdRepeat just have to match. For
    /// example, with PassRequired, OldPwd "a" and both new fields empty, this returns true.
    /// </summary>
    public bool BtnChangePwdIsEnabled 
    {
      get
      {
        if (PassRequired)
        {
          return !String.IsNullOrEmpty(OldPwd) && (NewPwd == NewPwdRepeat);
        }
        else
        {
          return (NewPwd == NewPwdRepeat);
        }
      }
    }

    /// <summary>
    /// The fields start as empty strings, so before any input NewPwd equals NewPwdRepeat and the
    /// button state turns only on OldPwd when a password is required.
    /// </summary>
    public AccessControlViewModel(IDialogService dialogService)
    {
      _dialogService = dialogService;
      _pmControls = SimpleIoc.Default.GetInstance<PmControls>();
      _currentPwd = string.Empty;
      _oldPwd = string.Empty;
      _newPwd = string.Empty;
      _newPwdRepeat = string.Empty;
    }

    public ICommand SetReadonlyCmd
    {
      get
      {
        // Each command is built on first read and then reused, so every binding gets the same
        // instance.
        return _setReadonlyCmd ?? (_setReadonlyCmd = new RelayCommand(SetReadonlyImpl));
      }
    }

    public ICommand SetReadonlyFromCmd
    {
      get
      {
        return _setReadonlyFromCmd ?? (_setReadonlyFromCmd = new RelayCommand(SetReadonlyFromImpl));
      }
    }

    public ICommand ChangePasswordCmd
    {
      get
      {
        return _changePasswordCmd ?? (_changePasswordCmd = new RelayCommand(ChangePasswordImpl));
      }
    }

    public ICommand CloseCommand
    {
      get { return _closeCommand ?? (_closeCommand = new RelayCommand(CloseImpl)); }
    }

    public ICommand ShowPasswordWindowCmd
    {
      get
      {
        return _showPasswordWindowCmd ?? (_showPasswordWindowCmd = new RelayCommand(ShowPasswordWindowImpl));
      }
    }

    /// <summary>
    /// When a password is required, the toggle waits for the password dialog. Otherwise it runs at
    /// once with CurrentPwd, which stays empty unless the view has set it.
    /// </summary>
    internal void SetReadonlyFromImpl()
    {
      if (PassRequired)
        ShowPasswordWindowImpl();
      else
        SetReadonlyImpl();
    }
    
    internal void SetReadonlyImpl()
    {
      // Passes the opposite of the current flag, so each call toggles it. The fields are then
      // cleared so no entered password stays bound to the view. ClientReadonly is raised again
      // because its getter reads the flags fresh.
      MainCore.Instance.SetReadonly(!ClientReadonly, CurrentPwd);
      CurrentPwd = string.Empty;
      OldPwd = string.Empty;
      NewPwd = string.Empty;
      NewPwdRepeat = string.Empty;
      RaisePropertyChanged("ClientReadonly");
    }

    private void ChangePasswordImpl()
    {
      // The command has no can-execute condition, so the match is checked again here. The fields
      // are cleared only when it holds.
      if (NewPwd == NewPwdRepeat)
      {
        MainCore.Instance.ChangePassword(OldPwd, NewPwd);
        CurrentPwd = string.Empty;
        OldPwd = string.Empty;
        NewPwd = string.Empty;
        NewPwdRepeat = string.Empty;
      }
    }

    private void CloseImpl()
    {
      // Raises CloseRequested with a true result through the dispatcher, so handlers run on the UI
      // thread.
      Common.Helpers.Methods.HelperMethods.RunInDispatcherThread(() => OnCloseRequested(true), null);
    }

    private void ShowPasswordWindowImpl()
    {
      // The view is registered only for the life of this dialog and unregistered once ShowDialog
      // returns, so each call registers again; a mapping left by a showing that threw is cleared
      // first.
      _dialogService.Unregister<AccessPasswordRequestViewModel>();
      _dialogService.Register<AccessPasswordRequestViewModel, AccessPasswordRequestWindow>();
      AccessPasswordRequestViewModel accessPasswordRequestViewModel = SimpleIoc.Default.GetInstance<AccessPasswordRequestViewModel>();
      // Blocks until the password window closes, with the application's main window as its owner.
      _dialogService.ShowDialog<AccessPasswordRequestViewModel>(accessPasswordRequestViewModel, Application.Current.MainWindow);
      _dialogService.Unregister<AccessPasswordRequestViewModel>();
    }

    /// <summary>
    /// Raises notices for every bound property, so ClientReadonly, PassRequired and the button
    /// state re-read the machine flags.
    /// </summary>
    internal void UpdateAccessRights()
    {
      RaisePropertyChanged("ClientReadonly");
      RaisePropertyChanged("CurrentPwd");
      RaisePropertyChanged("OldPwd");
      RaisePropertyChanged("NewPwd");
      RaisePropertyChanged("NewPwdRepeat");
      RaisePropertyChanged("PassRequired");
      RaisePropertyChanged("BtnChangePwdIsEnabled");
    } 
  }
}
