/*
 * A password-gate view model for a settings window. It compares the MD5 hash of a typed password
 * with the hash stored in the shared PmControls, and closes its dialog through CloseRequested when
 * they match. It also lets the user set, change or clear that password. A new hash is not written
 * here; it goes out as a ControlAction through ControlActionDone, and a subscriber applies it.
 * PasswordNotSet and BtnSetPasswordEnabled are computed each time they are read, so the setters
 * raise change notifications to keep the bindings current.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using Ui.Abstract;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;
using Common.EventArgs;
using System.Security.Cryptography;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Ui.Core;
using Common.Collections;
using Common.Helpers.Methods;
using Shared.Models;

namespace Ui.ViewModels
{
    public class PasswordViewModel : ViewModelBase, IDialogRequestClose, IControlActionEventPublisher
    {
        #region Private Fields

        private readonly IDialogService _dlgService;
        /// <summary>
        /// Resolved from the SimpleIoc default container rather than injected, so a PmControls
        /// instance must be registered before this view model is built.
        /// </summary>
        private readonly PmControls _pmControlsConf;

        private string _enteredPassword;
        private string _oldPassword;
        private string _newPassword;
        private string _repeatPassword;

        private bool _isSettingsWindowReadOnly;
        private bool _restrictAccess;

        private readonly ICommand _sendNewPasswordCommand;
        private readonly ICommand _passwordWindowOkCommand;
        private readonly ICommand _openSettingsReadOnlyCommand;
        private readonly ICommand _passwordWindowCloseCommand;
        #endregion

        /// <summary>
        /// The password dialogs go through the given dialog service; the stored password hash is
        /// read from the controller's controls.
        /// </summary>
        public PasswordViewModel(IDialogService dialogService)
        {
            _dlgService = dialogService;
            // The constructor throws if the container has no PmControls registration.
            _pmControlsConf = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PmControls>();
            _sendNewPasswordCommand = new RelayCommand(SetPassword);
            _passwordWindowOkCommand = new RelayCommand(CheckEnteredPassword);
            _openSettingsReadOnlyCommand = new RelayCommand(ShowReadOnlySettingsWindow);
            _passwordWindowCloseCommand = new RelayCommand(ClosePasswordWindow);
        }

        #region Public Properties

        public bool RestrictAccess
        {
            get { return _restrictAccess; }
            set
            {
                Set(nameof(RestrictAccess), ref _restrictAccess, value);
                // Also notifies PasswordToSettingUi so that anything bound to it re-reads its
                // value.
                RaisePropertyChanged("PasswordToSettingUi");
            }
        }

        public string EnteredPassword
        {
            get { return _enteredPassword; }
            set { Set(nameof(EnteredPassword), ref _enteredPassword, value); }
        }

        public string OldPassword
        {
            get { return _oldPassword; }
            set
            {
                Set(nameof(OldPassword), ref _oldPassword, value);
                // BtnSetPasswordEnabled depends on all three password fields, so each of their
                // setters must raise this notification.
                RaisePropertyChanged(nameof(BtnSetPasswordEnabled));
            }
        }

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                Set(nameof(NewPassword), ref _newPassword, value);
                RaisePropertyChanged(nameof(BtnSetPasswordEnabled));
            }
        }

        public string RepeatPassword
        {
            get { return _repeatPassword; }
            set
            {
                Set(nameof(RepeatPassword), ref _repeatPassword, value);
                RaisePropertyChanged(nameof(BtnSetPasswordEnabled));
            }
        }

        /// <summary>
        /// Reads the stored hash on every access, so it reflects a new password only after the
        /// controls have applied the ControlActionDone value.
        /// </summary>
        public bool PasswordNotSet => String.IsNullOrEmpty(_pmControlsConf.GetStringValue(PMID.ConfigurationPasswordHash));

        public bool BtnSetPasswordEnabled
        {
            get
            {
                // No password yet: any non-empty new password that matches its repeat, e.g.
                // New="ab", Repeat="ab" gives true. Existing password: the old password is
                // required.
                switch (PasswordNotSet)
                {
                    case true when String.IsNullOrEmpty(NewPassword):
                        return false;
                    case true:
                        return string.Equals(NewPassword, RepeatPassword);
                    default:
                    {
                        // With a password set, an empty New and an empty Repeat plus a non-empty
                        // Old gives true, which allows clearing the password; a single empty field
                        // gives false.
                        if (String.IsNullOrEmpty(NewPassword) || String.IsNullOrEmpty(RepeatPassword))
                            return !String.IsNullOrEmpty(OldPassword) && String.IsNullOrEmpty(NewPassword) && String.IsNullOrEmpty(RepeatPassword);

                        // Example: Old="x", New="ab", Repeat="ab" gives true; Repeat="ac" gives
                        // false.
                        return !String.IsNullOrEmpty(OldPassword) && string.Equals(NewPassword, RepeatPassword);
                    }
                }
            }
        }

        public bool IsSettingsWindowReadOnly
        {
            get { return _isSettingsWindowReadOnly; }
            // Set to true just before the dialog closes for read-only viewing, so whoever handles
            // the close can read the mode.
            set { Set(nameof(IsSettingsWindowReadOnly), ref _isSettingsWindowReadOnly, value); }
        }
        #endregion

        #region Commands

        public ICommand SendNewPasswordCommand => _sendNewPasswordCommand;

        public ICommand PasswordWindowOkCommand => _passwordWindowOkCommand;

        public ICommand OpenSettingsReadOnlyCommand => _openSettingsReadOnlyCommand;

        public ICommand PasswordWindowCloseCommand => _passwordWindowCloseCommand;

        #endregion

        #region Event Handlers

        /// <summary>
        /// The dialog host listens here; true means access granted (full or read-only) and false
        /// means cancelled.
        /// </summary>
        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        /// <summary>
        /// Carries the new hash out to whatever applies control values.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;
        #endregion

        #region Public Methods
        /// <summary>
        /// Locate resource definition for string in MVVM-style.
        /// </summary>
        /// <param name="appKey">Key from application resources dictionaries</param>
        /// <returns>String from resources dictionaries with specified key</returns>
        private object ResourceLocate(object appKey)
        {
            // WPF FindResource throws if the key is not found, so each key used below must exist
            // in the application resources.
            return Application.Current.FindResource(appKey);
        }

        /// <summary>
        /// Method to clear all properties values when closing the view
        /// </summary>
        public void ClearValues()
        {
            ClearValValues();
        }

        private void ClearValValues()
        {
            // Resets the fields for the next time the view opens, including the read-only flag, so
            // a later unlock opens the settings in full mode.
            EnteredPassword = null;
            NewPassword = null;
            RepeatPassword = null;
            IsSettingsWindowReadOnly = false;
        }
        #endregion

        #region Private Methods

        private void OnCloseRequested(bool? dialogResult)
        {
            // With no subscriber attached, nothing happens and the window stays open.
            CloseRequested?.Invoke(this, new DialogCloseRequestedEventArgs(dialogResult));
        }

        private void ShowReadOnlySettingsWindow()
        {
            // The flag is set before the close request so that handlers see true when they run.
            IsSettingsWindowReadOnly = true;
            OnCloseRequested(true);
        }

        private void CheckEnteredPassword()
        {
            // A match closes the dialog with a true result; a mismatch shows an error dialog and
            // leaves the window open for another try.
            switch (string.Equals(Helpers.UtilityMethods.GetStringMd5Hash(EnteredPassword), _pmControlsConf.GetStringValue(PMID.ConfigurationPasswordHash)))
            {
                case true:
                    OnCloseRequested(true);
                    break;

                default:
                    HelperMethods.ShowMessageDialog((string)ResourceLocate("Ui_Resources_vString95"), (string)ResourceLocate("Ui_Resources_vString0"), MessageButtons.Ok, MessageBoxImage.Error);

                    break;
            }
        }

        private void SetPassword()
        {
            // Both hashes are computed up front; the old-password hash is only compared when a
            // password already exists.
            var oldPasswordMd5 = Helpers.UtilityMethods.GetStringMd5Hash(OldPassword);
            var stringPasswordMd5 = Helpers.UtilityMethods.GetStringMd5Hash(NewPassword);

            //Password is already set, so the old one has to be confirmed
            if (!PasswordNotSet)
            {
                //Field old password is empty or doesn't match current password
                if (OldPassword == null || !string.Equals(oldPasswordMd5, _pmControlsConf.GetStringValue(PMID.ConfigurationPasswordHash)))
                {
                    // Returns without raising ControlActionDone, so the stored password stays
                    // unchanged.
                    HelperMethods.ShowMessageDialog((string)ResourceLocate("Ui_Resources_vString95"), (string)ResourceLocate("Ui_Resources_vString0"), MessageButtons.Ok, MessageBoxImage.Error);

                    return;
                }
            }

            // A null NewPassword sends an empty string, which makes PasswordNotSet true once it is
            // applied; otherwise the MD5 hash of the new password is sent.
            OnControlActionDone(NewPassword == null ? new ControlAction(PMID.ConfigurationPasswordHash, string.Empty) : new ControlAction(PMID.ConfigurationPasswordHash, stringPasswordMd5));
            HelperMethods.ShowMessageDialog((string)ResourceLocate("Ui_Resources_vString100"), (string)ResourceLocate("Ui_Resources_vString0"), MessageButtons.Ok, MessageBoxImage.Information);

            // The fields are cleared after the information dialog, which also refreshes
            // BtnSetPasswordEnabled through their setters.
            OldPassword = null;
            NewPassword = null;
            RepeatPassword = null;
            RaisePropertyChanged("PasswordToSettingUi");
        }

        private void ClosePasswordWindow()
        {
            // A false result tells the host that the window was closed without unlocking.
            OnCloseRequested(false);
        }

        protected virtual void OnControlActionDone(ControlAction action)
        {
            // Protected virtual so that a subclass can change or extend how the action is
            // published.
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(action));
        }
        #endregion
    }
}
