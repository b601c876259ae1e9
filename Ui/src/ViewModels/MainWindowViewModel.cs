#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Common.EventArgs;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Enumerations;
using Ui.Models;
using Ui.XmlConfiguration;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

#endregion

namespace Ui.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
    {
        #region Deklaracija

        #region Polja

        #region Readonly

        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> _controlsUpdatedEventHandler;
        private readonly EventHandler<EventArgs<SoftwareInfo>> _updateAvailableEventHandler;
        private readonly EventHandler<EventArgs<PinStateUpdated>> _pinStateInfoUpdatedEventHandler;
        private readonly EventHandler<EventArgs<bool>> _serverConnectedEventHandler;
        private readonly EventHandler<EventArgs<StrValAction>> _serverMessageEventHandler;
        private readonly EventHandler<EventArgs<PluginManagerEventContext>> _pluginManagerEventsHandler;
        private readonly EventHandler<SettingsUpdatedEventArgs> _settingsUpdatedEventHandler;

        /// <summary>
        /// Static lock object, shared by every instance of this view model rather than held per
        /// window.
        /// </summary>
        private static readonly object _syncRoot = new object();
        private static bool _syncFlag;

        readonly IDialogService _dialogService;
        readonly PmControls _pmControls;
        private readonly XmlConfig _xmlConfig = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<XmlConfig>();
        readonly ClientVisualState _visualState;
        readonly KeyboardManager _keyboardManager;
        readonly PluginManager _pluginManager;

        /// <summary>
        /// Slovar, ki vsebuje ovojnice pri katerih dogodkih je potrebno sporočiti spremembo konkretnemu 
        /// propertyju
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _propertiesByComposite = new Dictionary
            <CompositeID, string[]>
            {
                { PMID.TimeToCompleteId, new[] { nameof(TimeToComplete) } },
                { PMID.TimeElapsedId, new[] { nameof(TimeElapsed) } },
                { PMID.BtnCalculateTimeId, new[] { nameof(BtnCalculateTimeState), nameof(BtnCalculateTimeEnabled) } },
                { PMID.CurrentModuleTypeId, new[] { nameof(CurrentServerMode) } },
                { PMID.CurDeviceId, new[] { nameof(CurDeviceInfo) } },
                { PMID.FilePathId, new[] { nameof(MainWindowTitle) } },
                // Another design's dosing system: no such control id or properties here.
#if FOREIGN_DESIGN
                {
                    CompositeID.DosingSystem,
                    new[]
                    {
                        "SelectedDosingSystemIndex",
                        "SelectedDosingSystemConfig",
                        "IsDosingSystemReady",
                        "CanDosingSystemSwitchChange"
                    }
                }
#endif
                { PMID.CurModalStateId, new[] { "CurrentModalState" } },
            };

        #endregion

        #region Nastavitve

        private bool _isLogsWindowOpen;
        /// <summary>
        /// Linked list of server log items; the backing store for the server log shown in the UI.
        /// </summary>
        private LinkedList<ServerLogItem> _serverLogs = new LinkedList<ServerLogItem>();
        private FrameworkElement _serverLogView;
        private FrameworkElement _lastSelectedTextBox;
        private bool _warningsSuppressed;
        private bool loadingStartFiles;
        private bool _serverLogsAnchorState;
        private IInputElement _lastFocusedElement;
        private bool _isUpdateRequested;
        int _unreadMessageCount;

        /// <summary>
        /// Also static, so it is shared by every instance, separate from _syncRoot.
        /// </summary>
        private static readonly object _windowStyleSyncRoot = new object();
        private static bool _changingWindowStyle;
        private bool _isCalibrationWizardOpen;

        #endregion

        #region Ukazi

        private ICommand _calculateTimeCommand;
        private ICommand _showSettingsCommand;
        private ICommand _showToolTableCommand;
        private ICommand _clearServerLogsCommand;
        private ICommand _closeMainWindowCommand;
        private ICommand _showAboutViewCommand;
        private ICommand _showBugReportViewCommand;
        private ICommand _requestUpdateCommand;
        private ICommand _showPluginsCommand;
        private ICommand _executeSelectedPluginCommand;
        private ICommand _pluginWindowLoadedCommand;
        private ICommand _copyServerLogsItemCommand;
        private ICommand _showAccessControlCmd;
        private ICommand _showThemeSettingsCommand;
        private ICommand _showMacrosWindowCommand;
        private ICommand _showModbusControlCommand;
        private ICommand _showCalibrationWizardCommand;
        private ICommand _openUserManualCommand;
        private ICommand _showAspirationControlCommand;
        private ICommand _openServerLogWindowCommand;
        private readonly ICommand _showLicenceManagerCmd;
        private readonly ICommand _changeSettingsAccessCommand;
        private readonly ICommand _closeServerLogsWindowCommand;
        private readonly ICommand _showRecoveryWindowCommand;
        private readonly ICommand _cncStatisticWindowOpen;

        #endregion

        #region Zbirke

        private readonly ObservableCollection<PluginInfo> _pluginInfo;
        private ICollectionView _groupedInputSignals;
        private ICollectionView _groupedOutputSignals;
        private ICollectionView _diagnosticsMultiplexerInputSignals;
        private ICollectionView _diagnosticsMultiplexerOutputSignals;
        private ICollectionView _groupedAndSortedMotors;
        private ICollectionView _sixthCollectionView;
        /// <summary>
        /// Readonly, so the same timer instance is kept for the object's whole lifetime.
        /// </summary>
        private readonly DispatcherTimer _resizeTimer;
        /// <summary>
        /// Stored as a plain delegate field, which backs the close-request notification for
        /// IDialogRequestClose.
        /// </summary>
        private EventHandler<DialogCloseRequestedEventArgs> _closeRequested;

        #endregion

        #endregion

        #endregion

        #region Dogodki

        /// <summary>
        /// Exposes the handler instance, not an event, so publishers can subscribe and later
        /// unsubscribe this same delegate; the field is readonly, so the reference stays stable for
        /// the object's lifetime.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        {
            get { return _controlsUpdatedEventHandler; }
        }

        private void OnControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // To refresh another property after a control change, add its exact name to
            // _propertiesByComposite; a misspelled name raises a notification that no binding
            // picks up, with no error.
            foreach (CompositeID compositeId in _propertiesByComposite.Keys)
            {
                // e.Data is read without a null check, so publishers must always pass a set, even
                // an empty one.
                if (!e.Data.Contains(compositeId))
                    continue;

                // Only ids listed in _propertiesByComposite are checked; an id in the update set
                // with no entry here raises nothing, and an empty set raises nothing.
                string[] propertyNames = _propertiesByComposite[compositeId];
                for (int i = 0; i < propertyNames.Length; i++)
                {
                    RaisePropertyChanged(propertyNames[i]);
                }
            }
        }

        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        protected virtual void OnControlActionDone(ControlAction e)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var handler = ControlActionDone;
            if (handler != null)
                handler(this, new EventArgs<ControlAction>(e));
        }

        public EventHandler<EventArgs<SoftwareInfo>> UpdateAvailableEventHandler
        {
            get { return _updateAvailableEventHandler; }
        }

        public EventHandler<EventArgs<PinStateUpdated>> PinStateInfoUpdatedEventHandler
        {
            get { return _pinStateInfoUpdatedEventHandler; }
        }

        public EventHandler<EventArgs<bool>> ServerConnectedEventHandler
        {
            get { return _serverConnectedEventHandler; }
        }

        public EventHandler<EventArgs<StrValAction>> ServerMessageEventHandler
        {
            get { return _serverMessageEventHandler; }
        }

        public EventHandler<EventArgs<PluginManagerEventContext>> PluginManagerEventsHandler
        {
            get { return _pluginManagerEventsHandler; }
        }

        public EventHandler<SettingsUpdatedEventArgs> SettingsUpdatedEventHandler
        {
            get { return _settingsUpdatedEventHandler; }
        }

        public event EventHandler<EventArgs<bool>> UpdateRequested;

        protected void OnUpdateRequested(bool userRequested)
        {
            // Same local-copy pattern; with no subscribers the update request is dropped silently.
            var handler = UpdateRequested;
            if (handler != null)
                handler(this, new EventArgs<bool>(userRequested));
        }

        public event EventHandler<EventArgs<string>> UpdateConfirmed;

        protected void OnUpdateConfirmed(string startArg)
        {
            // With no subscribers the confirmation and its start argument are dropped silently.
            var handler = UpdateConfirmed;
            if (handler != null)
                handler(this, new EventArgs<string>(startArg));
        }

        public event EventHandler<EventArgs<ChildModuleWindow>> ChildModuleWindowRequested;

        protected virtual void OnChildModuleWindowRequested(ChildModuleWindow e)
        {
            // With no subscriber no child window opens and no error is raised.
            var handler = ChildModuleWindowRequested;
            if (handler != null)
                handler(this, new EventArgs<ChildModuleWindow>(e));
        }

        #endregion

        #region Lastnosti

        public ICommand OpenServerLogWindowCommand
        {
            // Created on first access and cached, so bindings always get the same command
            // instance; the parameter is the FrameworkElement passed from the view.
            get { return _openServerLogWindowCommand ?? (_openServerLogWindowCommand = new RelayCommand<FrameworkElement>(ShowWindow)); }
        }

        public ICommand ShowAspirationControlCommand
        {
            get { return _showAspirationControlCommand ?? (_showAspirationControlCommand = new RelayCommand(ShowAspirationConfig)); }
        }

        public ICommand OpenUserManualCommand
        {
            get { return _openUserManualCommand ?? (_openUserManualCommand = new RelayCommand(OpenUserManual)); }
        }

        public ICommand ShowCalibrationWizardCommand
        {
            get { return _showCalibrationWizardCommand ?? (_showCalibrationWizardCommand = new RelayCommand(ShowCalibrationWizard)); }
        }

        public ICommand ShowModbusControlCommand
        {
            get { return _showModbusControlCommand ?? (_showModbusControlCommand = new RelayCommand(ShowModbusWindow)); }
        }

        public ICommand ShowMacrosWindowCommand
        {
            get { return _showMacrosWindowCommand ?? (_showMacrosWindowCommand = new RelayCommand(ShowMacrosSettings)); }
        }

        /// <summary>
        /// Readonly and with no lazy fallback, so it returns null unless assigned in a constructor.
        /// </summary>
        public ICommand ShowLicenceManagerCmd
        {
            get { return _showLicenceManagerCmd; }
        }

        public ICommand ShowSettingsCommand
        {
            get { return _showSettingsCommand ?? (_showSettingsCommand = new RelayCommand(ShowSettings)); }
        }

        public ICommand ShowToolTableCommand
        {
            get { return _showToolTableCommand ?? (_showToolTableCommand = new RelayCommand(ShowToolTable)); }
        }

        public ICommand ShowAccessControlCmd
        {
            get { return _showAccessControlCmd ?? (_showAccessControlCmd = new RelayCommand(ShowAccessControlWindow)); }
        }

        public ICommand ClearServerLogsCommand
        {
            get { return _clearServerLogsCommand ?? (_clearServerLogsCommand = new RelayCommand(ClearServerLogs)); }
        }

        public ICommand CalculateTimeCommand
        {
            get { return _calculateTimeCommand ?? (_calculateTimeCommand = new RelayCommand(CalculateTime)); }
        }

        #endregion
    }
}
