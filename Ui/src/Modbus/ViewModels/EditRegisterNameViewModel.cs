/*
 * Backs a dialog for renaming a register. NewName starts at the original name and binds two-way,
 * and AllNames exposes the existing names to the view. Apply sets NewNameApplied to true and
 * raises CloseRequested with result true. Cancel sets it to false and raises it with false.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace Ui.Modbus.ViewModels
{
    public class EditRegisterNameViewModel : ViewModelBase, IDialogRequestClose
    {
        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        /// <summary>
        /// Raises CloseRequested with the given dialog result; if nothing has subscribed, no event
        /// is raised.
        /// </summary>
        private void UpdateUI(bool? x)
        {
            CloseRequested?.Invoke(this, new DialogCloseRequestedEventArgs(x));
        }

        private string _newName;
        private bool _newNameApplied;
        private readonly string _originalName;
        private readonly IEnumerable<string> _allNames;
        private ICommand _ApplyNameCommand;
        private ICommand _CancelCommand;

        public string NewName
        {
            get => _newName;
            // The false argument stops MvvmLight from also broadcasting a PropertyChangedMessage
            // through the Messenger; PropertyChanged is still raised.
            set => Set(nameof(NewName), ref _newName, value, false);
        }

        public bool NewNameApplied
        {
            get => _newNameApplied;
            private set => _newNameApplied = value;
        }

        public string OriginalName => _originalName;

        public IEnumerable<string> AllNames => _allNames;

        /// <summary>
        /// The command is created on first access and reused afterwards, so every binding gets the
        /// same instance.
        /// </summary>
        public ICommand ApplyNameCommand => _ApplyNameCommand ?? (_ApplyNameCommand = new RelayCommand(OnApplyName));

        public ICommand CancelCommand => _CancelCommand ?? (_CancelCommand = new RelayCommand(OnCancel));

        public EditRegisterNameViewModel(string originalName, IEnumerable<string> allNames)
        {
            // In the designer the constructor stops here, leaving both names and NewName null.
            if (ViewModelBase.IsInDesignModeStatic)
            {
                return;
            }
            _originalName = originalName;
            _allNames = allNames;
            this.NewName = originalName;
            this.NewNameApplied = false;
        }

        private void OnApplyName()
        {
            // The flag is set before the close request, so a CloseRequested handler, which runs
            // synchronously, already sees it.
            NewNameApplied = true;
            UpdateUI(true);
        }

        private void OnCancel()
        {
            NewNameApplied = false;
            UpdateUI(false);
        }
    }
}
