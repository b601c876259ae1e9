using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Common.Resources.Languages;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Ui.Abstract;
using Ui.Core;
using Ui.Models;
using Wpf.DialogService.Abstract;

namespace Ui.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
    {
        /// <summary>
        /// Creates the main window's view model; the main window must already be the
        /// application's main window, since its load, activation and deactivation are handled
        /// here.
        /// </summary>
        /// <param name="dialogService">The service that shows the dialogs of the main window.</param>
        public MainWindowViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            _pmControls = SimpleIoc.Default.GetInstance<PmControls>();
            _visualState = SimpleIoc.Default.GetInstance<ClientVisualState>();
            _keyboardManager = SimpleIoc.Default.GetInstance<KeyboardManager>();
            _pluginManager = SimpleIoc.Default.GetInstance<PluginManager>();
            _pluginInfo = new ObservableCollection<PluginInfo>();
            ServerLogs = new System.Collections.Generic.LinkedList<ServerLogItem>();
            _resizeTimer = new DispatcherTimer();

            _controlsUpdatedEventHandler = OnControlsUpdated;
            _updateAvailableEventHandler = UpdateInfo;
            _pinStateInfoUpdatedEventHandler = OptionsViewModelOnPinStateUpdated;
            _serverConnectedEventHandler = HandleAssetUpdated;
            _serverMessageEventHandler = HandleLogsServerLogsUpdated;
            _pluginManagerEventsHandler = PluginManager_PluginsChanged;
            _settingsUpdatedEventHandler = HandleSettingsUpdated;

            _showLicenceManagerCmd = new RelayCommand(ShowLicenseManager);
            _changeSettingsAccessCommand = new RelayCommand(ShowSettingsWithPassword);
            _closeServerLogsWindowCommand = new RelayCommand(CloseLogsWindow);
            _showRecoveryWindowCommand = new RelayCommand(ShowRecoveryWindow);
            _cncStatisticWindowOpen = new RelayCommand(OpenCncStatisticsWindow);

            DependencyContainerRegistration();
            DeclareWindowsRegistration();

            SimpleIoc.Default.GetInstance<LocalizationManager>().LanguageChanged += OnSessionLanguageChanged;
            // Calculate time (menu and module button) follows the licence features the controller reports.
            _pmControls.ActiveFeaturesChanged += (sender, e) => RaisePropertyChanged(nameof(BtnCalculateTimeEnabled));

            var window = MainWindow;
            if (window != null)
            {
                window.Loaded += OnWindowLoaded;
                window.Activated += MainWindow_Activated;
                window.Deactivated += MainWindow_Deactivated;
            }
        }

        /// <summary>
        /// Hands the active mark of every listed plug-in to the plug-in manager, which starts or
        /// stops the plug-in accordingly.
        /// </summary>
        private void changePluginStates()
        {
            foreach (var plugin in _pluginInfo.ToList())
            {
                _pluginManager.ChangePluginState(plugin);
            }
        }
    }
}
