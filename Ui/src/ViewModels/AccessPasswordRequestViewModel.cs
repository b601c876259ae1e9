/*
 * Supplies the commands for a password-request dialog that closes through the CloseRequested event
 * of IDialogRequestClose. Both commands are created lazily on first read and cached in their
 * backing fields. The close command reports a true result. The key command acts only on Enter: it
 * first calls SetReadonlyImpl on the AccessControlViewModel resolved from SimpleIoc.Default, then
 * reports true.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Wpf.DialogService.Abstract;
using EventArgs = Wpf.DialogService.EventArgs.DialogCloseRequestedEventArgs;

namespace Ui.ViewModels
{
    public class AccessPasswordRequestViewModel: ViewModelBase, IDialogRequestClose
    {
        #region Contructors
        #endregion
        #region Events
        public event System.EventHandler<EventArgs> CloseRequested;
        /// <summary>
        /// Wraps the nullable result in the dialog event args and raises the event only when a
        /// handler is attached.
        /// </summary>
        private void OnCloseRequested(System.Nullable<bool> result)
        {
            if (CloseRequested != null)
                CloseRequested(this, new EventArgs(result));
        }
        #endregion
        #region Properties
        public ICommand CloseCommand { get { return closeCommand ?? (closeCommand = new RelayCommand(() => ExecuteCloseCommand())); } }
        private void ExecuteCloseCommand()
        {
            OnCloseRequested(true);
        }
        #endregion
        #region Methods
        #endregion
        #region Fields
        private ICommand closeCommand;
        #endregion
        #region EventHandlers
        public ICommand InputPasswordToEnterKeyCommand { get { return inputPasswordToEnterKeyCommand ?? (inputPasswordToEnterKeyCommand = new RelayCommand<System.Windows.Input.KeyEventArgs>(ExecuteInputPasswordToEnterKeyCommand)); } }
        private void ExecuteInputPasswordToEnterKeyCommand(System.Windows.Input.KeyEventArgs e)
        {
            // Null arguments and all keys other than Enter are ignored, so the dialog stays open.
            if (e != null && e.Key == System.Windows.Input.Key.Enter)
            {
                SimpleIoc.Default.GetInstance<AccessControlViewModel>().SetReadonlyImpl();
                OnCloseRequested(true);
            }
        }
        private ICommand inputPasswordToEnterKeyCommand;
        #endregion

    }
}
