/*
 * Backs the user macro panel. It keeps an editable list of user macros, UserMacroList, filled from
 * the configuration view model's local settings copy, and lets the user add (stopping at 20),
 * remove and reorder macros. Choosing or hotkeying a macro sends its action text, with
 * PMConstants.UserMacroPostfix appended, as a ControlAction for PMID.GCodeToEnterId to
 * ControlActionDone listeners. The twenty hotkey commands read the macro list in
 * _pmControls.ClientSettings by position, not UserMacroList, and only while
 * GCodeExecutionAvailable holds. Add, remove and reorder steps keep SelectedUserMacro on a list
 * item and raise notifications named after the panel's button IDs; autocomplete helpers offer
 * macro names taken from the settings manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Models;

namespace Ui.ViewModels
{
    public class UserMacroControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Set to OnControlsUpdated in Initialize. This class never attaches it to an event itself,
        /// so it runs only where some other code attaches it.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

        /// <summary>
        /// Raised only through OnControlActionDone, which GoToGCode and ExecuteUserMacro call.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        protected void OnControlActionDone(ControlAction action)
        {
            // Reading the event into a local once means the delegate that is null-checked is the
            // same one that is invoked.
            var handler = ControlActionDone;
            handler?.Invoke(this, new EventArgs<ControlAction>(action));
        }

        private readonly ConfigurationDataViewModel _configurationDataViewModel;
        /// <summary>
        /// Hotkeys and GCodeExecutionAvailable read _pmControls.ClientSettings, while UserMacroList
        /// is filled from _configurationDataViewModel.ClientSettingsLocalCopy.
        /// </summary>
        private readonly PmControls _pmControls;
        private readonly KeyboardManager _keyboardManager;
        private readonly ClientVisualState _clientVisualState;
        private readonly AccessControlViewModel _accessControlViewModel;
        private readonly MacrosSettingsViewModel _macrosSettingsViewModel;

        /// <summary>
        /// Null until the first UpdateMacroList event, then replaced by a new view on each later
        /// one.
        /// </summary>
        public ICollectionView WrapperList { get; private set; }

        /// <summary>
        /// Takes the shared controls, keyboard manager, visual state, access control and the
        /// settings view models whose macro lists it follows.
        /// </summary>
        public UserMacroControlViewModel(PmControls pmControls, KeyboardManager keyboardManager, ClientVisualState clientVisualState, AccessControlViewModel accessControlViewModel, ConfigurationDataViewModel configurationDataViewModel, MacrosSettingsViewModel macrosSettingsViewModel)
        {
            _pmControls = pmControls;
            _keyboardManager = keyboardManager;
            _clientVisualState = clientVisualState;
            _accessControlViewModel = accessControlViewModel;
            _configurationDataViewModel = configurationDataViewModel;
            _macrosSettingsViewModel = macrosSettingsViewModel;
            Initialize();
        }

        private void Initialize()
        {
            AddKeyboardCommands();
            ControlsUpdatedEventHandler = OnControlsUpdated;

            // The edited list follows the settings' local copy, now and whenever it is reloaded;
            // the macro names for the autocomplete follow the controller's macro list.
            UserMacroList = new RangeEnabledObservableCollection<UserMacro>();
            _configurationDataViewModel.MacrosUpdated += _configurationDataViewModel_GettingClientSettings;
            _macrosSettingsViewModel.UpdateMacroList += _macroSettingsViewModel_MacrosCollected;
            // UserMacroList must exist before this call, because it becomes the source of the
            // header view and is cleared and refilled there.
            ApplyClientConfigToViewModel(_configurationDataViewModel.ClientSettingsLocalCopy);
        }

        private void AddKeyboardCommands()
        {
            // Reading each command property here creates and caches it, so the keyboard manager
            // holds the same instance as any binding. BtnExecuteMacroNN maps to macro index NN-1;
            // for example, BtnExecuteMacro03 runs index 2.
            var commands = new Dictionary<CompositeID, ICommand>
            {
                { PMID.BtnExecuteMacro01, ExecuteUserMacro01Command },
                { PMID.BtnExecuteMacro02, ExecuteUserMacro02Command },
                { PMID.BtnExecuteMacro03, ExecuteUserMacro03Command },
                { PMID.BtnExecuteMacro04, ExecuteUserMacro04Command },
                { PMID.BtnExecuteMacro05, ExecuteUserMacro05Command },
                { PMID.BtnExecuteMacro06, ExecuteUserMacro06Command },
                { PMID.BtnExecuteMacro07, ExecuteUserMacro07Command },
                { PMID.BtnExecuteMacro08, ExecuteUserMacro08Command },
                { PMID.BtnExecuteMacro09, ExecuteUserMacro09Command },
                { PMID.BtnExecuteMacro10, ExecuteUserMacro10Command },
                { PMID.BtnExecuteMacro11, ExecuteUserMacro11Command },
                { PMID.BtnExecuteMacro12, ExecuteUserMacro12Command },
                { PMID.BtnExecuteMacro13, ExecuteUserMacro13Command },
                { PMID.BtnExecuteMacro14, ExecuteUserMacro14Command },
                { PMID.BtnExecuteMacro15, ExecuteUserMacro15Command },
                { PMID.BtnExecuteMacro16, ExecuteUserMacro16Command },
                { PMID.BtnExecuteMacro17, ExecuteUserMacro17Command },
                { PMID.BtnExecuteMacro18, ExecuteUserMacro18Command },
                { PMID.BtnExecuteMacro19, ExecuteUserMacro19Command },
                { PMID.BtnExecuteMacro20, ExecuteUserMacro20Command }
            };

            _keyboardManager.RegisterAllCommands(commands);
        }

        /// <summary>
        /// Ignores which IDs changed and only re-raises the notification named after
        /// BtnAddUserMacro.
        /// </summary>
        private void OnControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            RaisePropertyChanged(PMID.BtnAddUserMacro.ToString());
        }

        /// <summary>
        /// Sends whatever macro the command passes in, skipping only a null macro or one with blank
        /// action text. For example, an action "G28" is sent as "G28" followed by
        /// PMConstants.UserMacroPostfix.
        /// </summary>
        private void GoToGCode(UserMacro um)
        {
            if (um == null || string.IsNullOrWhiteSpace(um.Action))
                return;

            OnControlActionDone(new ControlAction(
                PMID.GCodeToEnterId,
                um.Action + PMConstants.UserMacroPostfix
            ));
        }

        /// <summary>
        /// Looks the macro up by position in _pmControls.ClientSettings, so edits in UserMacroList
        /// have no effect here until they reach that list. Calls are dropped when execution is
        /// unavailable, when the index is past the end (index 4 with 4 macros) or when the action
        /// is blank.
        /// </summary>
        private void ExecuteUserMacro(int index)
        {
            if (!GCodeExecutionAvailable)
                return;

            if (_pmControls.ClientSettings.Macros.UserMacros.Count <= index)
                return;

            var um = _pmControls.ClientSettings.Macros.UserMacros[index];

            if (string.IsNullOrWhiteSpace(um.Action))
                return;

            OnControlActionDone(new ControlAction(
                PMID.GCodeToEnterId,
                um.Action + PMConstants.UserMacroPostfix
            ));
        }

        /// <summary>
        /// The int argument supplied by the command is ignored; only the fixed index in each
        /// wrapper decides which macro runs.
        /// </summary>
        private void ExecuteUserMacro01(int obj) { ExecuteUserMacro(0); }
        private void ExecuteUserMacro02(int obj) { ExecuteUserMacro(1); }
        private void ExecuteUserMacro03(int obj) { ExecuteUserMacro(2); }
        private void ExecuteUserMacro04(int obj) { ExecuteUserMacro(3); }
        private void ExecuteUserMacro05(int obj) { ExecuteUserMacro(4); }
        private void ExecuteUserMacro06(int obj) { ExecuteUserMacro(5); }
        private void ExecuteUserMacro07(int obj) { ExecuteUserMacro(6); }
        private void ExecuteUserMacro08(int obj) { ExecuteUserMacro(7); }
        private void ExecuteUserMacro09(int obj) { ExecuteUserMacro(8); }
        private void ExecuteUserMacro10(int obj) { ExecuteUserMacro(9); }
        private void ExecuteUserMacro11(int obj) { ExecuteUserMacro(10); }
        private void ExecuteUserMacro12(int obj) { ExecuteUserMacro(11); }
        private void ExecuteUserMacro13(int obj) { ExecuteUserMacro(12); }
        private void ExecuteUserMacro14(int obj) { ExecuteUserMacro(13); }
        private void ExecuteUserMacro15(int obj) { ExecuteUserMacro(14); }
        private void ExecuteUserMacro16(int obj) { ExecuteUserMacro(15); }
        private void ExecuteUserMacro17(int obj) { ExecuteUserMacro(16); }
        private void ExecuteUserMacro18(int obj) { ExecuteUserMacro(17); }
        private void ExecuteUserMacro19(int obj) { ExecuteUserMacro(18); }
        private void ExecuteUserMacro20(int obj) { ExecuteUserMacro(19); }

        /// <summary>
        /// Used as the header view's filter. It admits items at positions 0 to 3 of UserMacroList,
        /// so the header shows at most four macros.
        /// </summary>
        private bool CanMoveDown(object obj)
        {
            var item = (UserMacro) obj;
            return UserMacroList.IndexOf(item) < 4;
        }

        private void DoUpUserMacro()
        {
            int idx;
            if (SelectedUserMacro != null && UserMacroList != null)
                idx = UserMacroList.IndexOf(SelectedUserMacro);
            else
                return;

            // At the top, newIdx equals idx, so Swap receives the same index twice. Selection
            // moves and the notification is raised only when Swap returns true. For example, idx 3
            // swaps with 2, and the moved macro, now at 2, stays selected.
            var newIdx = idx > 0 ? idx - 1 : idx;
            if (HelperMethods.Swap(UserMacroList, idx, newIdx))
            {
                SelectedUserMacro = UserMacroList[newIdx];
                RaisePropertyChanged(PMID.BtnAddUserMacro.ToString());
            }
        }

        private void DoDownUserMacro()
        {
            int idx;
            if (SelectedUserMacro != null && UserMacroList != null)
                idx = UserMacroList.IndexOf(SelectedUserMacro);
            else
                return;

            // At the bottom, newIdx equals idx; otherwise the selected macro trades places with
            // the next one and selection follows it.
            var newIdx = idx < UserMacroList.Count - 1 ? idx + 1 : idx;
            if (HelperMethods.Swap(UserMacroList, idx, newIdx))
                SelectedUserMacro = UserMacroList[newIdx];
        }

        private void DoAddUserMacro()
        {
            // A fixed cap of 20, matching the twenty hotkey commands.
            if (UserMacroList.Count >= 20)
                return;

            int pos = -1;
            int id = 0;

            if (UserMacroList.Count > 0)
            {
                // With no gap found, the new macro takes the largest existing ID plus one and is
                // appended at the end.
                id = UserMacroList.Max(x => x.Id) + 1;

                // The first index that no macro holds as its ID is a gap, whatever the order. IDs
                // 0,1,3 give ID 2, inserted at position 2.
                for (int i = 0; i < UserMacroList.Count; i++)
                {
                    // The first index from 0 that no macro holds as its ID is used both as the new
                    // ID and as the insert position. For example, IDs 2,5 give ID 0 inserted at
                    // position 0; IDs 0,1,2 have no gap, so the new macro gets ID 3 and is
                    // appended.
                    if (UserMacroList.Any(x => x.Id == i))
                        continue;

                    id = i;
                    pos = i;
                    break;
                }
            }

            if (pos < 0)
                pos = UserMacroList.Count;

            // The caption is the "Macro" resource string followed by ID+1, so ID 2 gets the suffix
            // 3.
            var caption = (Application.Current.FindResource("Macro") as string) + (id + 1);

            UserMacroList.Insert(pos, new UserMacro(id, caption, string.Empty));

            // The setter ignores values equal to the current one, so selecting the new macro
            // always notifies unless the current selection equals it.
            SelectedUserMacro = UserMacroList[pos];
        }

        private void DoRemoveUserMacro()
        {
            int idx;
            if (SelectedUserMacro != null && UserMacroList != null)
                idx = UserMacroList.IndexOf(SelectedUserMacro);
            else
                return;

            if (idx > -1)
            {
                UserMacroList.Remove(SelectedUserMacro);

                if (UserMacroList.Count > 0)
                {
                    // After removal, the item before the removed one is selected. From [a,b,c,d],
                    // removing c selects b; removing a selects the new first item, b.
                    SelectedUserMacro = idx > 0 ? UserMacroList[idx - 1] : UserMacroList[idx];
                }
                else
                {
                    // The backing field is set directly because the SelectedUserMacro setter
                    // ignores null; the remove button is then notified by hand.
                    _selectedUserMacro = null;
                    RaisePropertyChanged(PMID.BtnRemoveUserMacro.ToString());
                }
            }

            // These run even when the selected macro was not found in the list.
            RaisePropertyChanged(PMID.BtnUpUserMacro.ToString());
            RaisePropertyChanged(PMID.BtnAddUserMacro.ToString());
        }

        private void _configurationDataViewModel_GettingClientSettings(object sender, EventArgs e)
        {
            ApplyClientConfigToViewModel(_configurationDataViewModel.ClientSettingsLocalCopy);
        }

        private void ApplyClientConfigToViewModel(ClientConfig clientSettingsLocalCopy)
        {
            // A null copy leaves the current list and selection unchanged.
            if (clientSettingsLocalCopy == null)
                return;
            
            // Runs through HelperMethods.RunInDispatcherThread because the collection and view are
            // bound to the UI.
            HelperMethods.RunInDispatcherThread(() => {
                // The header view is created only on the first apply; later applies refill the
                // same collection, so the view stays attached to it.
                if (_userMacroList == null)
                {
                    _userMacroList = new CollectionViewSource
                    {
                        Source = UserMacroList
                    };
                    _userMacroList.View.Filter = CanMoveDown;
                    _userMacroList.View.Refresh();
                }
                // The list is cleared before refilling, so an empty macro list in the copy leaves
                // UserMacroList empty, and no add-button notification is raised for that case.
                UserMacroList.Clear();
                if (clientSettingsLocalCopy.Macros.UserMacros.Count > 0)
                {
                    UserMacroList.AddRange(clientSettingsLocalCopy.Macros.UserMacros);
                    RaisePropertyChanged(PMID.BtnAddUserMacro.ToString());
                    SelectedUserMacro = _selectedUserMacro;
                }
            }, null);
        }

        private void _macroSettingsViewModel_MacrosCollected(object sender, EventArgs e)
        {
            // Rebuilds the name list in the manager's order and wraps it in a fresh view on each
            // event.
            _stringMacroList = new List<string>();
            foreach (var entry in _macrosSettingsViewModel.Manager.MacrosList)
            {
                _stringMacroList.Add(entry.Name);
            }

            WrapperList = new ListCollectionView(_stringMacroList);
            WrapperList.Refresh();
        }

        private List<string> _stringMacroList;

        #region UserMacro controls

        private CollectionViewSource _userMacroList;
        /// <summary>
        /// A null assignment is ignored, so once the header view exists it cannot be cleared
        /// through this property.
        /// </summary>
        public CollectionViewSource UserMacro4HeaderList
        {
            get { return _userMacroList; }
            set
            {
                if (value == null)
                    return;

                _userMacroList = value;
                RaisePropertyChanged(PMID.BtnAddUserMacro.ToString());
            }
        }

        /// <summary>
        /// These four properties are computed on each read and raise no notification of their own;
        /// they are re-read only when the button-named notifications fire.
        /// </summary>
        public bool UserMacroCanMoveUp => (UserMacroList != null) && (SelectedUserMacro != null) && (UserMacroList.Count > 0) && (UserMacroList.IndexOf(SelectedUserMacro) > 0);

        public bool UserMacroCanMoveDown => (UserMacroList != null) && (SelectedUserMacro != null) && (UserMacroList.Count > 0) && (UserMacroList.IndexOf(SelectedUserMacro) < UserMacroList.Count - 1);

        /// <summary>
        /// Uses PMConstants.MaxUserMacroCount, while DoAddUserMacro checks the literal 20.
        /// </summary>
        public bool UserMacroCanBeAdded => (UserMacroList != null) && UserMacroList.Count < PMConstants.MaxUserMacroCount;

        public bool UserMacroCanBeRemoved => (SelectedUserMacro != null) && (UserMacroList != null) && UserMacroList.Count > 0;

        /// <summary>
        /// The checks run in order and the first failing one returns false; execution is allowed
        /// only if the server is available, the device is active, the server is not busy, demo mode
        /// is off, the client is not read-only, and the settings show user macros.
        /// </summary>
        public bool GCodeExecutionAvailable
        {
            get
            {
                if (!_clientVisualState.ServerAvailable)
                    return false;

                if (!_clientVisualState.DeviceIsActive)
                    return false;

                if (_clientVisualState.ServerIsBusy)
                    return false;

                if (_clientVisualState.IsDemoMode)
                    return false;

                if (_accessControlViewModel.ClientReadonly)
                    return false;

                return _pmControls.ClientSettings.Macros.ShowUserMacros;
            }
        }
        UserMacro _selectedUserMacro;
        
        public UserMacro SelectedUserMacro { 
            get  {
                return _selectedUserMacro;
            }
            set {
                // Null and unchanged values are ignored, so only a real change raises the four
                // button notifications.
                if (value == null || Equals(_selectedUserMacro, value))
                    return;

                _selectedUserMacro = value;

                RaisePropertyChanged(PMID.BtnRemoveUserMacro.ToString());
                RaisePropertyChanged(PMID.BtnUpUserMacro.ToString());
                RaisePropertyChanged(PMID.BtnDownUserMacro.ToString());
                RaisePropertyChanged(PMID.BtnAddUserMacro.ToString());
            }
        }

        private RangeEnabledObservableCollection<UserMacro> _userMacroCollection;
        public RangeEnabledObservableCollection<UserMacro> UserMacroList
        {
            get { return _userMacroCollection; }
            set
            {
                // Replacing the collection does not rebind the header view, which keeps the
                // collection it was created with.
                _userMacroCollection = value;
                RaisePropertyChanged(PMID.BtnAddUserMacro.ToString());
            }
        }

        #endregion UserMacro controls

        #region Commands
        /// <summary>
        /// Each command is created on first read and cached, so every binding and the keyboard
        /// manager share one instance.
        /// </summary>
        private ICommand _userMacroLineUpCommand;
        public ICommand UserMacroLineUpCommand => _userMacroLineUpCommand ?? (_userMacroLineUpCommand = new RelayCommand(DoUpUserMacro));

        private ICommand _userMacroLineDownCommand;
        public ICommand UserMacroLineDownCommand => _userMacroLineDownCommand ?? (_userMacroLineDownCommand = new RelayCommand(DoDownUserMacro));

        private ICommand _addUserMacroCommand;
        public ICommand AddUserMacroCommand => _addUserMacroCommand ?? (_addUserMacroCommand = new RelayCommand(DoAddUserMacro));

        private ICommand _removeUserMacroCommand;
        public ICommand RemoveUserMacroCommand => _removeUserMacroCommand ?? (_removeUserMacroCommand = new RelayCommand(DoRemoveUserMacro));

        private ICommand _executeUserMacro01Command;
        public ICommand ExecuteUserMacro01Command => _executeUserMacro01Command ?? (_executeUserMacro01Command = new RelayCommand<int>(ExecuteUserMacro01));

		private ICommand _executeUserMacro02Command;
		public ICommand ExecuteUserMacro02Command => _executeUserMacro02Command ?? (_executeUserMacro02Command = new RelayCommand<int>(ExecuteUserMacro02));

		private ICommand _executeUserMacro03Command;
		public ICommand ExecuteUserMacro03Command => _executeUserMacro03Command ?? (_executeUserMacro03Command = new RelayCommand<int>(ExecuteUserMacro03));

		private ICommand _executeUserMacro04Command;
		public ICommand ExecuteUserMacro04Command => _executeUserMacro04Command ?? (_executeUserMacro04Command = new RelayCommand<int>(ExecuteUserMacro04));

		private ICommand _executeUserMacro05Command;
		public ICommand ExecuteUserMacro05Command => _executeUserMacro05Command ?? (_executeUserMacro05Command = new RelayCommand<int>(ExecuteUserMacro05));

		private ICommand _executeUserMacro06Command;
		public ICommand ExecuteUserMacro06Command => _executeUserMacro06Command ?? (_executeUserMacro06Command = new RelayCommand<int>(ExecuteUserMacro06));

        private ICommand _executeUserMacro07Command;
		public ICommand ExecuteUserMacro07Command => _executeUserMacro07Command ?? (_executeUserMacro07Command = new RelayCommand<int>(ExecuteUserMacro07));

		private ICommand _executeUserMacro08Command;
		public ICommand ExecuteUserMacro08Command => _executeUserMacro08Command ?? (_executeUserMacro08Command = new RelayCommand<int>(ExecuteUserMacro08));

		private ICommand _executeUserMacro09Command;
		public ICommand ExecuteUserMacro09Command => _executeUserMacro09Command ?? (_executeUserMacro09Command = new RelayCommand<int>(ExecuteUserMacro09));

        private ICommand _executeUserMacro10Command;
		public ICommand ExecuteUserMacro10Command => _executeUserMacro10Command ?? (_executeUserMacro10Command = new RelayCommand<int>(ExecuteUserMacro10));

		private ICommand _executeUserMacro11Command;
		public ICommand ExecuteUserMacro11Command => _executeUserMacro11Command ?? (_executeUserMacro11Command = new RelayCommand<int>(ExecuteUserMacro11));

		private ICommand _executeUserMacro12Command;
		public ICommand ExecuteUserMacro12Command => _executeUserMacro12Command ?? (_executeUserMacro12Command = new RelayCommand<int>(ExecuteUserMacro12));

		private ICommand _executeUserMacro13Command;
		public ICommand ExecuteUserMacro13Command => _executeUserMacro13Command ?? (_executeUserMacro13Command = new RelayCommand<int>(ExecuteUserMacro13));

		private ICommand _executeUserMacro14Command;
		public ICommand ExecuteUserMacro14Command => _executeUserMacro14Command ?? (_executeUserMacro14Command = new RelayCommand<int>(ExecuteUserMacro14));

        private ICommand _executeUserMacro15Command;
		public ICommand ExecuteUserMacro15Command => _executeUserMacro15Command ?? (_executeUserMacro15Command = new RelayCommand<int>(ExecuteUserMacro15));
		
		private ICommand _executeUserMacro16Command;
		public ICommand ExecuteUserMacro16Command => _executeUserMacro16Command ?? (_executeUserMacro16Command = new RelayCommand<int>(ExecuteUserMacro16));

		private ICommand _executeUserMacro17Command;
		public ICommand ExecuteUserMacro17Command => _executeUserMacro17Command ?? (_executeUserMacro17Command = new RelayCommand<int>(ExecuteUserMacro17));

		private ICommand _executeUserMacro18Command;
		public ICommand ExecuteUserMacro18Command => _executeUserMacro18Command ?? (_executeUserMacro18Command = new RelayCommand<int>(ExecuteUserMacro18));

		private ICommand _executeUserMacro19Command;
		public ICommand ExecuteUserMacro19Command => _executeUserMacro19Command ?? (_executeUserMacro19Command = new RelayCommand<int>(ExecuteUserMacro19));

		private ICommand _executeUserMacro20Command;
		public ICommand ExecuteUserMacro20Command => _executeUserMacro20Command ?? (_executeUserMacro20Command = new RelayCommand<int>(ExecuteUserMacro20));

		private ICommand _executeUserMacroCommand;
		/// <summary>
		/// Takes the macro itself as the command parameter and sends it through GoToGCode.
		/// </summary>
		public ICommand ExecuteUserMacroCommand => _executeUserMacroCommand ?? (_executeUserMacroCommand = new RelayCommand<UserMacro>(GoToGCode));
        #endregion Commands

        /// <summary>
        /// For each caption that is longer than textEntry and starts with it, that prefix is
        /// replaced by the "Macro" resource string. For example, with textEntry "Makro", the
        /// caption "Makro7" becomes the resource string followed by "7". Captions equal to or
        /// shorter than textEntry are left as they are. textEntry must not be null, because its
        /// Length is read.
        /// </summary>
        internal void TrygettingUserMacros(string textEntry)
        {
            int txLength;
            foreach(var item in UserMacroList)
            {
                txLength = textEntry.Length;
                if (item.Caption.Length <= txLength)
                    continue;

                var temptxt = item.Caption.Substring(txLength);
                if (item.Caption.Equals(textEntry + temptxt))
                {
                    item.Caption = (Application.Current.FindResource("Macro") as string) + temptxt;
                }
            }
        }

        private ICommand _macroBoxGotFocusCommand;
        /// <summary>
        /// The three focus and text commands expect the routed event arguments of an
        /// AutoCompleteBox as their parameter.
        /// </summary>
        public ICommand MacroBoxGotFocusCommand => _macroBoxGotFocusCommand ?? (_macroBoxGotFocusCommand = new RelayCommand<RoutedEventArgs>(MacroBoxGotFocus));

        private ICommand _macroBoxLostFocusCommand;
        public ICommand MacroBoxLostFocusCommand => _macroBoxLostFocusCommand ?? (_macroBoxLostFocusCommand = new RelayCommand<RoutedEventArgs>(MacroBoxLostFocus));

        private ICommand _macroBoxTextChangedCommand;
        public ICommand MacroBoxTextChangedCommand => _macroBoxTextChangedCommand ?? (_macroBoxTextChangedCommand = new RelayCommand<RoutedEventArgs>(MacroBoxTextChanged));

        private static void MacroBoxGotFocus(object obj)
        {
            // The cast throws if the event source is not an AutoCompleteBox. An empty box opens
            // its drop-down so the names can be picked without typing.
            var autoBox = (AutoCompleteBox)((RoutedEventArgs)obj).Source;
            if (string.IsNullOrEmpty(autoBox.Text)) autoBox.IsDropDownOpen = true;
        }

        private void MacroBoxLostFocus(RoutedEventArgs obj)
        {
            var autoBox = ((RoutedEventArgs)obj).Source as AutoCompleteBox;
            if (autoBox != null)
            {
                // When the Text binding holds a validation error, the selected macro's action is
                // cleared. This assumes a macro is selected, because SelectedUserMacro is read
                // without a null check.
                var bindingExpression = autoBox.GetBindingExpression(AutoCompleteBox.TextProperty);
                if (bindingExpression != null && bindingExpression.HasError)
                {
                    SelectedUserMacro.Action = string.Empty;
                }
            }
        }
        public void MacroBoxTextChanged(RoutedEventArgs obj)
        {
            ((AutoCompleteBox)obj.Source).GetBindingExpression(AutoCompleteBox.TextProperty);
        }
    }

}
