using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Shared.Core;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ui.Abstract;
using Ui.Core;
using Ui.Models;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace Ui.ViewModels
{
    /// <summary>
    /// Backs the restore dialog. It lists the backup configurations the core reports, sends the
    /// chosen one back, imports the returned database file, and then closes itself.
    /// </summary>
    public class RecoveryConfigViewModel : ViewModelBase, IDialogRequestClose, IControlsUpdatedEventSubscriber, IControlActionEventPublisher
    {
        #region private fields

        readonly EventHandler<EventArgs<HashSet<CompositeID>>> _controlsUpdatedEventHandler;
        EventHandler<EventArgs<ControlAction>> _controlActionEventHandler;
        EventHandler<DialogCloseRequestedEventArgs> _closeRequestedEventHandler;
        PmControls _controls;
        string _listBackUp;
        string[] RecoverylStr;
        readonly SettingsViewModel _settingsViewModel;

        #endregion private fields

        /// <summary>
        /// The recovery list is read from the controller's backup configuration string; the dialog
        /// itself is shown by the caller's dialog service.
        /// </summary>
        public RecoveryConfigViewModel(IDialogService dialogService)
        {
            _controls = SimpleIoc.Default.GetInstance<PmControls>();
            _settingsViewModel = SimpleIoc.Default.GetInstance<SettingsViewModel>();
            RecoveryData = new List<RecoveryConfig>();
            _controlsUpdatedEventHandler = MainCore_ControlsUpdatedEventHandler;
            _showSelectedIndexCommand = new RelayCommand(SendSelectedIndex);
            _recoveryConfigurationCommand = new RelayCommand(CancelCommandButton);
        }

        #region public properties
        /// <summary>
        /// RecoveryConfig objects list
        /// </summary>
        public List<RecoveryConfig> RecoveryData { get; }

        private RecoveryConfig _recoveryConfig;
        private int _selectedIndex;
        private string _databaseFilePath;

        /// <summary>
        /// Indicates index of selected RecoveryConifg instance
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { Set(() => SelectedIndex, ref _selectedIndex, value); }
        }

          
        #endregion

        #region RelayCommands
        readonly ICommand _showSelectedIndexCommand;

        /// <summary>
        /// Command executes when user selects Select button
        /// Sends Index of selected Recovery Object instance 
        /// </summary>
        public ICommand ShowSelectedIndex
        {
            get { return _showSelectedIndexCommand; }
        }

        readonly ICommand _recoveryConfigurationCommand;
        /// <summary>
        /// Command executes when user selects cancel button
        /// </summary>

        public ICommand CancelRecoveryCommand
        {
            get { return _recoveryConfigurationCommand; }
        }

        #endregion RelayCommands

        #region private methods

        /// <summary>
        /// Separate the server string 
        /// </summary>
        public void SeparateServerString()
        {
            var index = 0;
            // The list is cleared first, so an empty or missing backup string leaves no stale
            // entries behind.
            RecoveryData.Clear();
            _listBackUp = _controls.GetStringValue(PMID.StrListBackupConfig);
            if (string.IsNullOrEmpty(_listBackUp))
            {
                Logger.LogInfo("");
                return;
            }
            // Split keeps empty segments, so "a||b" yields three entries, including one for the
            // empty middle part.
            RecoverylStr = _listBackUp.Split('|');
            foreach (var tempStr in RecoverylStr)
            {
                index++;
                _recoveryConfig = new RecoveryConfig();
                // The position passed in is 1-based. For example, "a|b" parses "a" with 1 and "b"
                // with 2.
                _recoveryConfig = _recoveryConfig.Parsing(tempStr, index);
                RecoveryData.Add(_recoveryConfig);
            }
        }

        /// <summary>
        ///for controlsUpdatedEventHandler handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainCore_ControlsUpdatedEventHandler(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            if (e.Data.Contains(PMID.StrListBackupConfig))
            {
                // Parsing runs on the dispatcher thread, and bindings are notified once it is done.
                HelperMethods.RunInDispatcherThread(new Action(() =>
                {
                    SeparateServerString();
                    // An empty property name tells bindings that every property may have changed.
                    RaisePropertyChanged("");
                }));
            }
            if (e.Data.Contains(PMID.StrSelectedBackupConfig))
            {
                // The core answered the selection, so the import and close run off the caller's
                // thread.
                HelperMethods.StartNewTask(LoadSelectedRecoveryPath);
            }
        }
        /// <summary>
        /// Event Thrower code
        /// </summary>
        /// <param name="a"></param>
        private void OnControlActionDone(ControlAction a)
        {
            // Null-conditional, so raising the event with no subscribers does nothing.
            _controlActionEventHandler?.Invoke(this, new EventArgs<ControlAction>(a));
        }

        /// <summary>
        /// DialogParam Event
        /// </summary>
        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested
        {
            add { _closeRequestedEventHandler += value; }
            remove { _closeRequestedEventHandler -= value; }
        }

        /// <summary>
        /// Invokes DialogParam delegates
        /// </summary>
        /// <param name="a"></param>
        private void OnCloseRequested(bool? a)
        {
            // Passing true requests a positive dialog result, and both cancel and normal
            // completion use it.
            _closeRequestedEventHandler?.Invoke(this, new DialogCloseRequestedEventArgs(a));
        }
        /// <summary>
        ///event handler for controlActionDone event
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone
        {
            add { _controlActionEventHandler += value; }
            remove { _controlActionEventHandler -= value; }
        }

        /// <summary>
        /// Handler for EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => _controlsUpdatedEventHandler;

        

        /// <summary>
        /// Send Index of selected Recovery object
        /// </summary>
        private void SendSelectedIndex()
        {
            // Sends the raw segment rather than the parsed object. RecoverylStr and RecoveryData
            // are filled in the same order, so SelectedIndex must be a valid position in both.
            OnControlActionDone(new ControlAction(PMID.StrSelectedBackupConfig, RecoverylStr[SelectedIndex]));
        }

        /// <summary>
        /// closes dialog view
        /// </summary>
        private void CancelCommandButton()
        {
            OnCloseRequested(true);
        }

        /// <summary>
        /// Invokes the method to load path of the selected Recovery object.
        /// </summary>
        private void LoadSelectedRecoveryPath()
        {
            // -1 means nothing is selected. In that case no import happens, but the dialog still
            // closes below.
            if (SelectedIndex != -1)
            {
                _databaseFilePath = _controls.GetStringValue(PMID.StrSelectedBackupConfig);
                if (!string.IsNullOrWhiteSpace(_databaseFilePath))
                {
                    var strArray = _databaseFilePath.Split('|');
                    // A single segment is used whole; otherwise the second segment is the path.
                    // For example, "x|C:\db" gives "C:\db".
                    _databaseFilePath = strArray.Length == 1 ? strArray[0] : strArray[1];
                    _settingsViewModel.CreateTempFileDoImport(_databaseFilePath);
                }
            }
            // Closing goes through the dispatcher because this method runs on a background task.
            Common.Helpers.Methods.HelperMethods.RunInDispatcherThread(new Action(CloseDialog));
            // Runs after the close request so that no further control updates reach this dialog.
            UnregisterViewModel();
        }

        /// <summary>
        /// unregister viewmodels from the message sender list
        /// </summary>
        private void UnregisterViewModel()
        {
            MainCore.Instance.UnregisterControlsUpdatedEventSubscriber(this);
            // Removes this view model from the container so a later dialog does not reuse this
            // instance.
            SimpleIoc.Default.Unregister<RecoveryConfigViewModel>();
        }
        
        /// <summary>
        /// closes dialog view
        /// </summary>
        private void CloseDialog() 
        {
            OnCloseRequested(true);
        }
        #endregion
    }
}
