using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Wpf;
using Shared.Enumerations;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Enumerations;
using Ui.Models;
using Ui.Views;
using VisualizationControl;
using Wpf.DialogService.Abstract;

namespace Ui.ViewModels
{
    /// <summary>
    ///     ViewModel of MainWindow
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
    {
        #region Properties
        /// <summary>
        ///     Command to close MainWindow
        /// </summary>
        public ICommand CloseMainWindowCommand => _closeMainWindowCommand ?? (_closeMainWindowCommand = new RelayCommand(CloseMainWindow));

        /// <summary>
        /// Each command is created on first access and the same instance is returned afterwards.
        /// </summary>
        public ICommand ShowAboutViewCommand => _showAboutViewCommand ?? (_showAboutViewCommand = new RelayCommand(showAboutControl));

        public ICommand ShowBugReportViewCommand => _showBugReportViewCommand ?? (_showBugReportViewCommand = new RelayCommand(DisplayBugReportWindowIfUnexpectedExceptionOccured));

        public ICommand RequestUpdateCommand => _requestUpdateCommand ?? (_requestUpdateCommand = new RelayCommand(() => { IsUpdateRequested = true; OnUpdateRequested(true); }));

        public ICommand ShowPluginsCommand => _showPluginsCommand ?? (_showPluginsCommand = new RelayCommand(OpenPluginControlWindow));

        public ICommand ExecuteSelectedPluginCommand => _executeSelectedPluginCommand ?? (_executeSelectedPluginCommand = new RelayCommand<PluginInfo>(_pluginManager.ExecutePlugin));

        public ICommand PluginWindowLoadedCommand => _pluginWindowLoadedCommand ?? (_pluginWindowLoadedCommand = new RelayCommand(OnPluginWindowLoaded));

        public ICommand CopyServerLogsItemCommand => _copyServerLogsItemCommand ?? (_copyServerLogsItemCommand = new RelayCommand<ServerLogItem>(CopyServerLogItem));

        public ICommand ShowThemeSettingsCommand => _showThemeSettingsCommand ?? (_showThemeSettingsCommand = new RelayCommand(ShowColorSetupWindow));

        public ICommand ChangeSettingsAccessCommand => _changeSettingsAccessCommand;
        public ICommand CloseServerLogsWindowCommand => _closeServerLogsWindowCommand;
        public ICommand ShowRecoveryWindowCommand => _showRecoveryWindowCommand;
        public ICommand CncStatisticWindowOpen => _cncStatisticWindowOpen;

        /// <summary>
        ///     Main application window
        /// </summary>
        public Window MainWindow => (Application.Current as App)?.MainWindow;

        /// <summary>
        ///     Collection of plugins
        /// </summary>
        public ObservableCollection<PluginInfo> PluginsInfo => _pluginInfo;

        /// <summary>
        ///     Returns true if some plugins are running
        /// </summary>
        public bool HasRunningPlugins => PluginsInfo?.Any(plugin => plugin?.IsReallyActive == true) == true;

        /// <summary>
        ///     Input signals grouped per controller
        /// </summary>
        public ICollectionView GroupedInputSignals
        {
            get => _groupedInputSignals;
            private set => _groupedInputSignals = value;
        }

        /// <summary>
        ///     Output signals grouped per controller
        /// </summary>
        public ICollectionView GroupedOutputSignals
        {
            get => _groupedOutputSignals;
            private set => _groupedOutputSignals = value;
        }

        /// <summary>
        ///     Input signals on multiplexer
        /// </summary>
        public ICollectionView DiagnosticsMultiplexerInputSignals
        {
            get => _diagnosticsMultiplexerInputSignals;
            private set => _diagnosticsMultiplexerInputSignals = value;
        }

        /// <summary>
        ///     Output signals on multiplexer
        /// </summary>
        public ICollectionView DiagnosticsMultiplexerOutputSignals
        {
            get => _diagnosticsMultiplexerOutputSignals;
            private set => _diagnosticsMultiplexerOutputSignals = value;
        }

        /// <summary>
        ///     Collection view of sorted motors
        /// </summary>
        public ICollectionView GroupedAndSortedMotors
        {
            get => _groupedAndSortedMotors;
            private set => _groupedAndSortedMotors = value;
        }

        /// <summary>
        ///     True when window main menu is active
        /// </summary>
        public bool MainMenuEnabled => _visualState?.IsDemoMode == false;

        /// <summary>
        ///     True if Update server has been requested
        /// </summary>
        public bool IsUpdateRequested
        {
            get => _isUpdateRequested;
            set => Set(nameof(IsUpdateRequested), ref _isUpdateRequested, value);
        }

        public string CurDeviceInfo
        {
            get
            {
                // An empty string is returned when no device is connected.
                if (_pmControls?.CurrentDevice == null)
                    return string.Empty;

                // In the vertical layout, USB devices show their serial number in hex instead of
                // the short display name.
                if (_visualState?.IsVerticalWindow == true)
                    return _pmControls?.CurrentDevice?.ConnectionType == "USB" ? _pmControls.CurrentDevice.SerialNumberHexStr : _pmControls.CurrentDevice.DisplayNameShort;

                return _pmControls.CurrentDevice.DisplayNameShort;
            }
        }
        public bool IsCurDeviceSim => !_pmControls.CurrentDevice.IsPhysicalDevice;
        public string CurServerInfo => _pmControls.GetStringValue(PMID.SrvVersionId);

        public string CurrentServerMode
        {
            get
            {
                try
                {
                    // The cast or lookup can throw; every failure in this getter ends as "n/a".
                    var curModuleType = (ModuleType)_pmControls.GetValue(PMID.CurrentModuleTypeId);

                    switch (curModuleType)
                    {
                        // Updating, and Setup on a PmtgShield device, are matched before any flag
                        // tests, so they win over the flag-based texts below.
                        case ModuleType.Updating:
                            return Application.Current.TryFindResource("strAppModuleUpdating") + "...";
                        // Another design's device kind: no device descriptor here carries a DeviceType.
#if FOREIGN_DESIGN
                        case ModuleType.Setup when _pmControls.CurrentDevice.DeviceType == DeviceType.PmtgShield:
                            return Application.Current.TryFindResource("strAppModuleSetupСonspircySdk") + "...";
#endif
                        default:
                        {
                            // LpComm takes priority over the Idle and Setup flags.
                            if (curModuleType.HasFlag(ModuleType.LpComm))
                                return Application.Current.TryFindResource("strAppModuleComunication") + "...";

                            // Any mode carrying neither Idle nor Setup counts as operating.
                            if (!curModuleType.HasFlag(ModuleType.Idle) &&
                                !curModuleType.HasFlag(ModuleType.Setup))
                                return Application.Current.TryFindResource("strAppModuleOperating") + "...";
                            return Application.Current.TryFindResource("strAppModuleStandby") + "...";
                        }
                    }
                }
                catch
                {
                    // ignored
                }

                return "n/a";
            }
        }
        public bool IsLogsWindowOpen
        {
            get => _isLogsWindowOpen;
            set
            {
                // Set returns true only when the value actually changes. Opening the logs window
                // clears the unread count, and closing it leaves the count unchanged.
                if (Set(nameof(IsLogsWindowOpen), ref _isLogsWindowOpen, value))
                {
                    if (value)
                        UnreadMessageCount = 0;
                }
            }
        }
        public string MainWindowTitle
        {
            get
            {
                var result = new StringBuilder();
                // Title order: caption, a space, bitness, the admin suffix, then the bracketed
                // G-code name. Each later part supplies its own leading separator.
                result.Append(Application.Current.TryFindResource("strAppPmDesignerCaption") as string);
                result.Append(" ");
                result.Append(ClientBitnessString);
                result.Append(ClientRunAsAdministator);
                result.Append(GcodeName);
                return result.ToString();
            }
        }
        public static string ClientBitnessString => Common.Helpers.Methods.HelperMethods.Is64BitProcess() ? "x64" : "x32";
        /// <summary>
        /// Empty when the process is not running as local admin; otherwise the text is prefixed
        /// with " - ".
        /// </summary>
        public string ClientRunAsAdministator => !Common.Helpers.Methods.HelperMethods.IsLocalAdmin() ? "" : " - " + Application.Current.TryFindResource("str_ClientStartedAsAdmin");
        public string GcodeName
        {
            get
            {
                var res = _pmControls.GetStringValue(PMID.FilePathId);

                // A blank or missing program name adds nothing to the title, so no empty brackets
                // appear.
                if (string.IsNullOrWhiteSpace(res))
                    return string.Empty;

                string main;

                if (res.Length <= Constants.PMConstants.MainWindowMaxGCodeNameLength)
                {
                    main = res;
                }
                else
                {
                    // Keeps the last MainWindowMaxGCodeNameLength characters, because the file
                    // name at the end matters more than the leading folders.
                    var sub = res.Substring(res.Length - Constants.PMConstants.MainWindowMaxGCodeNameLength);
                    // Finds the first backslash in the kept tail, so the shortened name starts at
                    // a path boundary instead of mid-folder. A slash at index 0 already starts
                    // there and is left as is. Example with a limit of 10 and "C:\jobs\part\a.nc":
                    // the tail is "\part\a.nc", its slash is at 0, and the result is
                    // "...\part\a.nc".
                    var lastIndexOfSlash = sub.IndexOf('\\');
                    if (lastIndexOfSlash > 0)
                        sub = sub.Substring(lastIndexOfSlash);

                    main = "..." + sub;
                }

                return " [" + main + "]";
            }
        }
        public bool BtnCalculateTimeState
        {
            get => _pmControls.IsActive(PMID.BtnCalculateTimeId);
            // ReSharper disable once ValueParameterNotUsed
            set { }
        }
        /// <summary>
        /// Enabled only while server_running is enabled and the license holds either the
        /// execution-time feature or the service feature.
        /// </summary>
        public bool BtnCalculateTimeEnabled => _pmControls.IsEnabled(PMID.BtnCalculateTimeId) && (_pmControls.FeatureIsActive(EvlaRix.Model.LicenseCode.LicFeatureCalcExecTime) || _pmControls.FeatureIsActive(EvlaRix.Model.LicenseCode.LicFeatureService));
        public string TimeToComplete => Common.Helpers.Methods.HelperMethods.TimeSpanToReadableString(TimeSpan.FromSeconds(_pmControls.GetValue(PMID.TimeToCompleteId)));
        public string TimeElapsed => Common.Helpers.Methods.HelperMethods.TimeSpanToReadableString(TimeSpan.FromSeconds(_pmControls.GetValue(PMID.TimeElapsedId)));
        public string CurrentModalState => _pmControls.GetStringValue(PMID.CurModalStateId);
        public LinkedList<ServerLogItem> ServerLogs
        {
            get => _serverLogs;
            set
            {
                // A null list is ignored, so the previous logs and their view stay bound.
                if (value == null)
                    return;

                _serverLogs = value;
                // The view is rebuilt for each new list so that bindings follow the new collection
                // and not the old one.
                ServerLogsView = CollectionViewSource.GetDefaultView(_serverLogs);
            }
        }

        public ICollectionView ServerLogsView { get; private set; }

        public DispatcherTimer ResizeTimer => _resizeTimer;

        public int UnreadMessageCount
        {
            get => _unreadMessageCount;
            set => Set(nameof(UnreadMessageCount), ref _unreadMessageCount, value);
        }

        public WindowStyle WindowStyle
        {
            get => _pmControls.ClientSettings.Visual.MainWindowStyle;
            set => ChangeWindowStyle(value);
        }

        public WindowState WindowState
        {
            get => _pmControls.ClientSettings.Visual.MainWindowState;
            set
            {
                // Minimized is never passed on, so the stored state keeps the last normal or
                // maximized value and the window restores to it.
                if (value != WindowState.Minimized)
                    ChangeWindowStyle(value);
            }
        }
        public bool FullScreen
        {
            // Full screen is not stored separately; it is read from the window style, where None
            // means full screen.
            get => WindowStyle == WindowStyle.None;
            // Leaving full screen always sets SingleBorderWindow, whatever style was in use before
            // full screen.
            set => WindowStyle = value ? WindowStyle.None : WindowStyle.SingleBorderWindow;
        }
        #endregion Properties
    }
}
