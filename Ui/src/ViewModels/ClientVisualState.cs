/*
 * Keeps the client window's visual and busy state: server and device availability, settings and
 * tool-table activity, window orientation, DPI and aspect ratio, and whether the loaded module is
 * licensed and matches the server. Most derived values are read live from the controller values
 * and client settings held by m_PmControls. OnControlsUpdatedFinalization turns each batch of
 * changed control IDs into property notifications and LED actions. The busy flags feed
 * SettingsAreBusy, which announces a busy state at once but delays the idle notification through a
 * one-second dispatcher timer. UpdateWindowVisualState recomputes the wide/narrow layout and the
 * font size on each resize. Plugins receive the current theme, culture, module and font size as
 * strings, read by reflection through the HostParameter names.
 */
namespace Ui.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Common.Constants;
    using Common.EventArgs;
    using Common.Helpers.Methods;
    using Common.ViewModels;
    using Core;
    using Enumerations;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Ioc;
    using Models;
    using EvlaRix.Model;
    using Shared.Core;
    using Shared.Enumerations;
    using Shared.Models;
    using Ui.Abstract;
    using Ui.Constants;
    using ViewModelContracts;

    public class ClientVisualState : ViewModelBase, IControlsUpdatedEventSubscriber, ICoreViewModel
    {
        #region private fields

        /// <summary>
        /// Source of controller values (GetValue, IsActive, FeatureIsActive) and of the client
        /// settings that many getters below read on every call.
        /// </summary>
        private readonly PmControls m_PmControls;
        /// <summary>
        /// Non-null only while an idle notification for SettingsAreBusy is pending. RestartTimer
        /// creates it. EliminateTimer drops it, and so does closing the settings or tool table. All
        /// of these run on the dispatcher thread.
        /// </summary>
        private DispatcherTimer m_Timer;
        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> m_ControlsUpdatedEventHandler;
        private bool m_IsMainWindowSizeSet, m_SendingGCode, m_ReceivingGCode;
        private bool m_SettingsAreOpen, m_ToolTableAreOpen, m_IsDetectingServer;
        private bool m_IsDetectingDevice, m_IsConfiguringThc, m_IsUpdatingConfig;
        private bool m_DataGridUpdating, m_ControlInput, m_ServerAvailable;
        /// <summary>
        /// These backing fields only decide whether the setters raise notifications; the
        /// FileProcessing and GCodeRunning getters read the controller LEDs instead.
        /// </summary>
        private bool m_FileProcessing, m_GCodeRunning;
        /// <summary>
        /// DPI scales stay at 1.0 until ProbeDpiScale reads the window. m_LastAspectRatio holds the
        /// width/height ratio that last decided IsWideWindow.
        /// </summary>
        private double m_DpiScaleX = 1.0d, m_DpiScaleY = 1.0d, m_LastAspectRatio;
        private FileOpeningStage m_FileLoadingStage;
        private bool m_DeviceIsActive, m_PluginsEnabled, m_PluginsStateChanging;
        private ModuleType m_CurrentModuleType;
        private bool m_VisualDisabled;
        private UserControlVisibility m_ExpandedControls;
        /// <summary>
        /// Mask tested against LoadedModule in MinWindowWidth to pick the wider minimum width.
        /// </summary>
        private readonly ModuleType m_PropertiesApplyingModuleMask;
        private double m_GCodeListFontSize;
        private bool m_Receiving3DModel;
        private readonly CommonVisualState m_CommonVisualState;
        /// <summary>
        /// Holds one token source per LED whose busy indication is currently shown. Having a key
        /// means the indication is up, which stops a second one from being sent.
        /// </summary>
        private readonly Dictionary<CompositeID, CancellationTokenSource>
            m_BusyIndicationCancellationList;
        private readonly Dictionary<ModuleType, LicenseCode> m_ModuleTypeLicenseCodeMapping;
        /// <summary>
        /// Maps a control ID to the property names that must be re-raised when that ID is reported
        /// as changed.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> m_LedPropertyNamesDictionary;
        /// <summary>
        /// Maps a control ID to an action run when that ID is reported as changed, after the
        /// property notifications.
        /// </summary>
        private readonly Dictionary<CompositeID, Action> m_LedActionsDictionary;
        private CultureInfo m_CurrentCulture;
        private string m_CurrentTheme;
        private bool m_IsEditingGesture;
        private readonly AccessControlViewModel m_AccessControlViewModel;
        private bool m_IsDemoMode;
        private bool m_IsWideWindow;

        #endregion

        #region constructor

        /// <summary>
        /// Follows the given controls, the shared visual state and the session language. The
        /// thermal-cutting modules have their own panels, so their minimum window width applies to
        /// them; a module that needs a licence feature shows as licensed only when the controller
        /// reports that feature (or the service feature).
        /// </summary>
        public ClientVisualState(PmControls pmControls, CommonVisualState commonVisualState, AccessControlViewModel accessControlViewModel)
        {
            m_PmControls = pmControls;
            m_CommonVisualState = commonVisualState;
            m_AccessControlViewModel = accessControlViewModel;
            m_PropertiesApplyingModuleMask = ModuleType.ThermalCutting;
            m_BusyIndicationCancellationList = new Dictionary<CompositeID, CancellationTokenSource>();
            m_ModuleTypeLicenseCodeMapping = new Dictionary<ModuleType, LicenseCode>
            {
                { ModuleType.Plasma, LicenseCode.Plasma },
                { ModuleType.Oxyfuel, LicenseCode.LicFeatureOxy }
            };
            m_LedPropertyNamesDictionary = InitLedPropertyNamesDictionary();
            m_LedActionsDictionary = InitLedActionsDictionary();
            // Created once and kept, so the same delegate instance can be handed out for both
            // subscribing and unsubscribing.
            m_ControlsUpdatedEventHandler = OnControlsUpdatedFinalization;

            var localizationManager = SimpleIoc.Default.GetInstance<Common.Resources.Languages.LocalizationManager>();
            // Falls back to the UI culture when the manager has none. This value is stored as
            // given, while the CurrentCulture setter normalises through GetGenericCulture.
            m_CurrentCulture = localizationManager.CurrentCulture ?? CultureInfo.CurrentUICulture;
            // LanguageChanged only refreshes ServerInAnotherModeMessage; it does not change
            // m_CurrentCulture.
            localizationManager.LanguageChanged += OnCultureChanged;
            m_CommonVisualState.FontSizeChanged += OnFontSizeChanged;
            // Runs on a background task because SubscribeToUserInputStateChanges blocks, polling
            // until the text-input view model is registered.
            HelperMethods.StartNewTask(SubscribeToUserInputStateChanges, null);
        }

        #endregion

        #region public properties

        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler =>
            m_ControlsUpdatedEventHandler;

        /// <summary>
        /// Picks the Russian-language URI when the two-letter string of the current culture equals
        /// RU, ignoring case; any other culture gets the default URI.
        /// </summary>
        public Uri OfficialProductWebSiteUri =>
            HelperMethods.CultureToTwoLetterString(m_CurrentCulture).Equals(@"RU", StringComparison.OrdinalIgnoreCase)
                ? PMConstants.OfficialProductWebSiteRuUri
                : PMConstants.OfficialProductWebSiteUri;

        public string OfficialProductWebSite =>
            OfficialProductWebSiteUri.Host;

        public bool ThemeSetupMenuEnabled =>
            false;

        public string CurrentTheme
        {
            get
            {
                // Re-reads the theme from the settings on every get and caches it, so the setter's
                // comparison is against the last value read.
                return m_CurrentTheme = m_PmControls.ClientSettings.Visual.CurrentTheme;
            }
            set
            {
                if (string.Equals(m_CurrentTheme, value, StringComparison.OrdinalIgnoreCase))
                    return;
                m_CurrentTheme = m_PmControls.ClientSettings.Visual.CurrentTheme;
                RaisePropertyChanged(nameof(CurrentTheme));
                RaiseVisualStateChangeRequests(HostParameter.CurrentTheme);
            }
        }

        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public bool VisualDisabled
        {
            get
            {
                return m_VisualDisabled;
            }
            set
            {
                if (m_VisualDisabled == value)
                    return;
                m_VisualDisabled = value;
                RaisePropertyChanged(nameof(VisualDisabled));
                // VisualIsAvailable depends on this flag, so it is raised as well.
                RaisePropertyChanged(nameof(VisualIsAvailable));
            }
        }

        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public bool VisualIsAvailable => ServerAvailable && !VisualDisabled;

        public CultureInfo CurrentCulture
        {
            get
            {
                return m_CurrentCulture;
            }
            set
            {
                // There is no equality check, so every write raises all three notifications and
                // tells the plugins, even for the same culture.
                m_CurrentCulture = HelperMethods.GetGenericCulture(value);
                RaisePropertyChanged(nameof(CurrentCulture));
                RaisePropertyChanged(nameof(OfficialProductWebSiteUri));
                RaisePropertyChanged(nameof(OfficialProductWebSite));
                RaiseVisualStateChangeRequests(HostParameter.CurrentCulture);
            }
        }

        public FileOpeningStage FileLoadingStage
        {
            get
            {
                return m_FileLoadingStage;
            }
            set
            {
                if (m_FileLoadingStage == value)
                    return;
                m_FileLoadingStage = value;
                RaisePropertyChanged(nameof(FileLoadingStage));
            }
        }

        public bool RotaryAxesAreConfigured =>
            m_PmControls.IsActive(PMID.LedRotaryAxesAreConfiguredId);

        public double GCodeListFontSize
        {
            get
            {
                return m_GCodeListFontSize;
            }
            private set
            {
                m_GCodeListFontSize = value;
                RaisePropertyChanged(nameof(GCodeListFontSize));
            }
        }

        /// <summary>
        /// Lives in CommonVisualState; OnFontSizeChanged re-raises it here.
        /// </summary>
        public double FontSize => m_CommonVisualState.FontSize;

        public double DpiScaleX
        {
            get
            {
                return m_DpiScaleX;
            }
            set
            {
                // Differences within the shared tolerance are ignored, so tiny DPI jitter does not
                // cause a layout pass. MinWindowWidth depends on this scale and is raised too.
                if ((Math.Abs(m_DpiScaleX - value) <= CommonSharedConstants.DoubleValueDifference))
                    return;
                m_DpiScaleX = value;
                RaisePropertyChanged(nameof(DpiScaleX));
                RaisePropertyChanged(nameof(MinWindowWidth));
            }
        }

        public double DpiScaleY
        {
            get
            {
                return m_DpiScaleY;
            }
            set
            {
                if ((Math.Abs(m_DpiScaleY - value) <= CommonSharedConstants.DoubleValueDifference))
                    return;
                m_DpiScaleY = value;
                RaisePropertyChanged(nameof(DpiScaleY));
                RaisePropertyChanged(nameof(MinWindowHeight));
            }
        }

        public double MinWindowHeight
        {
            get
            {
                // In vertical orientation the two constants trade places, so the height floor uses
                // the landscape width constant. Either way it is multiplied by DpiScaleY: for
                // example, a constant of 600 at scale 1.5 gives 900.
                return IsVerticalWindow
                    ? DpiScaleY * CommonSharedConstants.MinWindowWidth
                    : CommonSharedConstants.MinWindowHeight * DpiScaleY;
            }
                // The value is ignored; a write only asks bindings to read the getter again.
                set { RaisePropertyChanged(nameof(MinWindowHeight)); }
        }

        public double MinWindowWidth
        {
            get
            {
                // Vertical windows take the height constant as their width floor. Otherwise the
                // adapted-modules width applies when HasFlag is true, that is, when every bit of
                // LoadedModule lies inside m_PropertiesApplyingModuleMask.
                return IsVerticalWindow
                    ? DpiScaleX * CommonSharedConstants.MinWindowHeight
                    : DpiScaleX * (m_PropertiesApplyingModuleMask.HasFlag(LoadedModule)
                        ? CommonSharedConstants.MinWindowWidthForAdaptedModules
                        : CommonSharedConstants.MinWindowWidth);
            }
                // Like the MinWindowHeight setter, this only re-raises the notification.
                set { RaisePropertyChanged(nameof(MinWindowWidth)); }
        }

        public bool SendingGCode
        {
            get
            {
                return m_SendingGCode;
            }
            set
            {
                if (m_SendingGCode == value)
                    return;

                m_SendingGCode = value;
                RaisePropertyChanged(nameof(SendingGCode));
            }
        }

        public bool ReceivingGCode
        {
            get
            {
                return m_ReceivingGCode;
            }
            set
            {
                if (m_ReceivingGCode == value)
                    return;

                m_ReceivingGCode = value;
                RaisePropertyChanged(nameof(ReceivingGCode));
                // While settings are open, the flag is passed on to SettingsAreBusy. True raises a
                // notification at once; false starts the delayed idle notification.
                if (SettingsAreOpen)
                    SettingsAreBusy = value;
                DumpState();
            }
        }

        public bool Receiving3DModel
        {
            get
            {
                return m_Receiving3DModel;
            }
            set
            {
                if (m_Receiving3DModel == value)
                    return;

                m_Receiving3DModel = value;
                RaisePropertyChanged(nameof(Receiving3DModel));
                if (SettingsAreOpen)
                    SettingsAreBusy = value;
                DumpState();
            }
        }

        public bool SettingsAreBusy
        {
            get
            {
                // Busy if any of the seven activity flags is set, whether or not the settings
                // window is open.
                return ReceivingGCode || IsDetectingServer || IsUpdatingConfig
                       || IsDetectingDevice || IsConfiguringThc || Receiving3DModel
                       || DataGridUpdating;
            }
            set
            {
                // The value is not stored; the getter computes it. True notifies at once. False
                // calls RestartTimer, so the idle state is announced about one second after the
                // last false write; for example, false at 0 s and again at 0.6 s gives one
                // notification near 1.6 s.
                if (value)
                    RaisePropertyChanged(nameof(SettingsAreBusy));
                else
                    Helpers.UtilityMethods.RunInDispatcherThread(RestartTimer);
            }
        }

        public bool SettingsAreOpen
        {
            get
            {
                return m_SettingsAreOpen;
            }
            set
            {
                // This runs before the equality check, so any false write clears a stuck
                // DataGridUpdating, even when settings are already closed.
                if (!value && DataGridUpdating)
                {
                    Logger.LogMessage(@"Settings are closed while the data grid is updating",
                        Logger.Level.Warning, nameof(SettingsAreOpen));
                    DataGridUpdating = false;
                }

                if (m_SettingsAreOpen == value)
                    return;

                m_SettingsAreOpen = value;
                DumpState();
                // Closing drops any pending timer, so no delayed SettingsAreBusy notification
                // arrives after the window has gone. Opening leaves the timer untouched.
                Helpers.UtilityMethods.RunInDispatcherThread(() =>
                {
                    if (value || m_Timer == null)
                        return;
                    m_Timer.Stop();
                    m_Timer.Tick -= Timer_OnTick;
                    m_Timer = null;
                }
                );
                RaisePropertyChanged(nameof(SettingsAreOpen));
                // IsMainWindowShaded depends on SettingsAreOpen, so it must be refreshed too.
                RaisePropertyChanged(nameof(IsMainWindowShaded));
            }
        }

        public bool ToolTableAreOpen
        {
            get
            {
                return m_ToolTableAreOpen;
            }
            set
            {
                if (m_ToolTableAreOpen == value)
                    return;

                m_ToolTableAreOpen = value;
                DumpState();
                // Same timer teardown as SettingsAreOpen; the timer is shared with the settings
                // window.
                Helpers.UtilityMethods.RunInDispatcherThread(() =>
                {
                    if (value || m_Timer == null)
                        return;
                    m_Timer.Stop();
                    m_Timer.Tick -= Timer_OnTick;
                    m_Timer = null;
                }
                );
                RaisePropertyChanged(nameof(ToolTableAreOpen));
            }
        }

        public bool IsDetectingServer
        {
            get
            {
                return m_IsDetectingServer;
            }
            set
            {
                if (m_IsDetectingServer == value)
                    return;

                m_IsDetectingServer = value;
                RaisePropertyChanged(nameof(IsDetectingServer));
                // Both SettingsAreBusy and DumpState are reached only while settings are open,
                // unlike ReceivingGCode, which always dumps.
                if (!SettingsAreOpen)
                    return;
                SettingsAreBusy = value;
                DumpState();
            }
        }

        public bool IsDetectingDevice
        {
            get
            {
                return m_IsDetectingDevice;
            }
            set
            {
                if (m_IsDetectingDevice == value)
                    return;

                m_IsDetectingDevice = value;
                RaisePropertyChanged(nameof(IsDetectingDevice));

                // Logs every change, whether or not settings are open.
                Logger.LogMessage($@"'{nameof(ClientVisualState)}->{nameof(IsDetectingDevice)}' is changed to '{value}'",
                    Logger.Level.Info, string.Empty);

                if (!SettingsAreOpen)
                    return;
                SettingsAreBusy = value;
                DumpState();
            }
        }

        public bool IsConfiguringThc
        {
            get
            {
                return m_IsConfiguringThc;
            }
            set
            {
                // Set returns false when the value is unchanged; broadcast false means no
                // messenger message is sent, only PropertyChanged.
                if (!this.Set(nameof(IsConfiguringThc), ref m_IsConfiguringThc, value, false))
                    return;

                if (!SettingsAreOpen)
                    return;
                SettingsAreBusy = value;
                DumpState();
            }
        }

        public bool IsUpdatingConfig
        {
            get
            {
                return m_IsUpdatingConfig;
            }
            set
            {
                if (m_IsUpdatingConfig == value)
                    return;

                m_IsUpdatingConfig = value;
                RaisePropertyChanged(nameof(IsUpdatingConfig));
                if (SettingsAreOpen)
                    SettingsAreBusy = value;
                DumpState();
            }
        }

        /// <summary>
        /// The main window is shaded while the server is unavailable, unless the settings window is
        /// open.
        /// </summary>
        public bool IsMainWindowShaded => !ServerAvailable && !SettingsAreOpen;

        public bool ControlInput
        {
            get
            {
                return m_ControlInput;
            }
            set
            {
                if (m_ControlInput == value)
                    return;

                m_ControlInput = value;
                RaisePropertyChanged(nameof(ControlInput));
                // HotKeysAvailable depends on ControlInput, so it is raised too.
                RaisePropertyChanged(nameof(HotKeysAvailable));
            }
        }

        public bool ServerAvailable
        {
            get
            {
                return m_ServerAvailable;
            }
            set
            {
                // The result of Set is not checked, so the dependent notifications and DumpState
                // run on every write, even when the value is unchanged. broadcast true also sends
                // a property-changed message through the messenger.
                this.Set(nameof(ServerAvailable), ref m_ServerAvailable, value, true);
                RaisePropertyChanged(nameof(MenuItemEnabled));
                RaisePropertyChanged(nameof(DeviceChangeForbidden));
                RaisePropertyChanged(nameof(HotKeysAvailable));
                RaisePropertyChanged(nameof(VisualIsAvailable));
                RaisePropertyChanged(nameof(IsMainWindowShaded));
                DumpState();
            }
        }

        public bool FileProcessing
        {
            get
            {
                // True when either the file-loading or the file-processing LED value is above
                // zero.
                return m_PmControls.GetValue(PMID.LedFileLoadingId) > 0
                       || m_PmControls.GetValue(PMID.LedFileProcessingId) > 0;
            }
            set
            {
                if (m_FileProcessing == value)
                    return;

                m_FileProcessing = value;
                RaisePropertyChanged(nameof(FileProcessing));
                RaisePropertyChanged(nameof(ServerIsBusy));
                RaisePropertyChanged(nameof(MenuItemEnabled));
                DumpState();
            }
        }

        public bool GCodeRunning
        {
            get
            {
                // Any non-zero LED value counts as running.
                return Convert.ToBoolean(m_PmControls.GetValue(PMID.LedGCodeRunningId));
            }
            set
            {
                if (m_GCodeRunning == value)
                    return;

                m_GCodeRunning = value;
                RaisePropertyChanged(nameof(GCodeRunning));
                RaisePropertyChanged(nameof(ServerIsBusy));
                RaisePropertyChanged(nameof(MenuItemEnabled));
            }
        }

        public bool MdiRunning
        {
            get
            {
                return m_PmControls.IsActive(PMID.LedMdiRunningId);
            }
        }

        public bool ServerIsBusy
        {
            get
            {
                var serverIsActiveNow = FileProcessing || GCodeRunning || MdiRunning;
                // Side effect on every read: the result is pushed to MainCore, so each binding
                // read of ServerIsBusy or MenuItemEnabled refreshes its executing state.
                MainCore.Instance.SetGCodeExecuting(serverIsActiveNow);
                return serverIsActiveNow;
            }
        }

        public bool HotKeysAvailable
        {
            get
            {
                // Hot keys need the main window to exist and be active, the server to be available
                // and no text input to be in progress; otherwise the answer is false.
                if (Application.Current.MainWindow != null
                    && ServerAvailable
                    && !ControlInput)
                    return Application.Current.MainWindow.IsActive;
                return false;
            }
        }

        public bool MenuItemEnabled
        {
            get
            {
                // ServerIsBusy is evaluated first on every read, so its MainCore side effect
                // always runs. A read-only client never gets enabled menu items.
                return !ServerIsBusy && ServerAvailable && !m_AccessControlViewModel.ClientReadonly;
            }
                set { RaisePropertyChanged(nameof(MenuItemEnabled)); }
        }

        /// <summary>
        /// Changing the device is forbidden only while the server is available and the device is
        /// active.
        /// </summary>
        public bool DeviceChangeForbidden =>
            ServerAvailable && DeviceIsActive;

        /// <summary>
        /// The device is busy while its communication restarts (COMM_RESTART).
        /// </summary>
        public bool DeviceIsBusy => m_DeviceIsActive;

        public bool DeviceIsActive
        {
            get
            {
                return m_DeviceIsActive;
            }
            set
            {
                // As with ServerAvailable, the dependent notification and the follow-up work run
                // on every write, changed or not.
                this.Set(nameof(DeviceIsActive), ref m_DeviceIsActive, value, true);
                RaisePropertyChanged(nameof(DeviceChangeForbidden));

                Action notifyAction;
                if (m_DeviceIsActive)
                {
                    Logger.LogInfo("COMM_RESTART is set");
                    notifyAction = () =>
                    {
                        var coreViewModel = SimpleIoc.Default.GetInstance<ICoreViewModel>();
                        RaisePropertyChanged(nameof(coreViewModel.DeviceIsBusy));
                    };
                }
                else
                {
                    Logger.LogInfo("COMM_RESTART is reset");
                    notifyAction = () =>
                    {
                        var coreViewModel = SimpleIoc.Default.GetInstance<ICoreViewModel>();
                        RaisePropertyChanged(nameof(coreViewModel.DeviceIsBusy));
                    };

                }

                // Posted asynchronously to the dispatcher, so the DeviceIsBusy notification
                // arrives after this setter returns.
                HelperMethods.RunInDispatcherThreadAsync(notifyAction);
            }
        }

        public bool DataGridUpdating
        {
            get
            {
                return m_DataGridUpdating;
            }
            set
            {
                if (m_DataGridUpdating == value)
                    return;

                m_DataGridUpdating = value;
                RaisePropertyChanged(nameof(DataGridUpdating));
                // DataGridUpdating feeds SettingsAreBusy while either the settings window or the
                // tool table is open.
                if (SettingsAreOpen)
                    SettingsAreBusy = value;
                else if (ToolTableAreOpen)
                    SettingsAreBusy = value;
            }
        }

        public bool ServerIsLocal
        {
            get
            {
                // Ordinal, exact string comparison with the default IP text; any other spelling of
                // the local host does not count as local.
                return m_PmControls.ClientSettings.Network.SrvAddress.Equals(PMConstants.DefaultServerIp.ToString());
            }
        }

        /// <summary>
        /// True only when the server is both available and at the default local address.
        /// </summary>
        public bool ConnectedToLocalServer =>
            ServerAvailable && ServerIsLocal;

        public bool IsEditingGesture
        {
            get
            {
                return m_IsEditingGesture;
            }
            set
            {
                m_IsEditingGesture = value;
            }
        }

        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public bool IsDemoMode
        {
            get
            {
                return m_IsDemoMode;
            }
            set
            {
                m_IsDemoMode = value;
            }
        }

        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        // ReSharper disable once MemberCanBePrivate.Global
        public TabStripPlacement TabStripPositionSet
        {
            get
            {
                return m_PmControls.ClientSettings.Visual.TabPosition;
            }
            // The value is ignored; the placement comes from the settings, and a write only
            // refreshes TabControlHeadersPosition.
            set { RaisePropertyChanged(nameof(TabControlHeadersPosition)); }
        }

        public Dock TabControlHeadersPosition
        {
            get
            {
                // Computed on each read; the setter below is empty, so writes from bindings have
                // no effect.
                return ConvertTabStripPlacementToDock(TabStripPositionSet);
            }
            // ReSharper disable once ValueParameterNotUsed
            set { }
        }

        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public bool IsWideWindow
        {
            get
            {
                return m_IsWideWindow;
            }
            set
            {
                if (m_IsWideWindow == value)
                    return;

                m_IsWideWindow = value;
                RaisePropertyChanged(nameof(IsWideWindow));
                // The Auto tab placement depends on IsWideWindow, so the header position is
                // refreshed too.
                RaisePropertyChanged(nameof(TabControlHeadersPosition));
            }
        }

        [SuppressMessage("ReSharper", "ConvertPropertyType")]
        public bool IsVerticalWindow
        {
            get
            {
                // Only Milling or All honour the vertical setting; every other module reports
                // landscape even when the setting is true.
                return (m_CurrentModuleType == ModuleType.Milling
                        || m_CurrentModuleType == ModuleType.All)
                       && m_PmControls.ClientSettings.Visual.IsVerticalWindow;
            }
            set
            {
                // Compares against the stored setting rather than the getter, so the setting can
                // change even while the current module ignores it.
                if (m_PmControls.ClientSettings.Visual.IsVerticalWindow == value)
                    return;

                m_PmControls.ClientSettings.Visual.IsVerticalWindow = value;
                RaiseWindowOrientationChanged();
            }
        }

        /// <summary>
        /// The raw controller value is cast directly to the enum.
        /// </summary>
        public DeviceConnectionState DeviceConnectionLed =>
            (DeviceConnectionState)m_PmControls.GetValue(PMID.DevConnStateId);

        public DeviceConnectionState DeviceThcConnectionLed =>
            (DeviceConnectionState)m_PmControls.GetValue(PMID.DevTHCConnStateId);

        public bool PluginsAvailable
        {
            get
            {
                return m_PluginsEnabled;
            }
            set
            {
                if (m_PluginsEnabled == value)
                    return;
                m_PluginsEnabled = value;
                RaisePropertyChanged(nameof(PluginsAvailable));
            }
        }

        public bool PluginsStateChanging
        {
            set
            {
                if (m_PluginsStateChanging == value)
                    return;
                m_PluginsStateChanging = value;
                RaisePropertyChanged(nameof(PluginsStateChanging));
            }
            get
            {
                return m_PluginsStateChanging;
            }
        }

        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public ModuleType LoadedModuleGeneric
        {
            get
            {
                return GenericModuleType(m_CurrentModuleType);
            }
        }

        public ModuleType LoadedModule
        {
            get
            {
                return m_CurrentModuleType;
            }
            set
            {
                // There is no equality check. Every write notifies, tells the plugins and
                // re-applies orientation, because IsVerticalWindow depends on the module.
                m_CurrentModuleType = value;
                RaisePropertyChanged(nameof(LoadedModule));
                RaisePropertyChanged(nameof(LoadedModuleGeneric));
                RaiseVisualStateChangeRequests(HostParameter.LoadedModule);
                RaiseWindowOrientationChanged();
            }
        }

        public UserControlVisibility ExpandedControls
        {
            get
            {
                return m_ExpandedControls;
            }
            set
            {
                if (m_ExpandedControls == value)
                    return;

                m_ExpandedControls = value;
                // Also saves the choice into the client settings entry of the currently loaded
                // module.
                m_PmControls.ClientSettings.Modules.Entities[LoadedModule].ExpandedParts = m_ExpandedControls;
                RaisePropertyChanged(nameof(ExpandedControls));
            }
        }

        /// <summary>
        /// The server's module is read as the raw controller value; unlike LoadedModuleGeneric, it
        /// is not collapsed to a family.
        /// </summary>
        public ModuleType ActualServerModuleType =>
            (ModuleType)m_PmControls.GetValue(PMID.CurrentModuleTypeId);

        public bool CurrentModuleLicensed
        {
            get
            {
                // The licence is looked up by the module's family, so every variant needs it. A
                // module with no license mapping is treated as licensed. A service license
                // unlocks every mapped module.
                if (!m_ModuleTypeLicenseCodeMapping.TryGetValue(LoadedModuleGeneric, out var licenseCode))
                    return true;

                return m_PmControls.FeatureIsActive(LicenseCode.LicFeatureService)
                       || m_PmControls.FeatureIsActive(licenseCode);
            }
        }

        public bool ClientAndServerModeIsMatch
        {
            get
            {
                // Compares the client module, collapsed by GenericModuleType, with the server's
                // raw value; an unlicensed module never counts as a match.
                return CurrentModuleLicensed && LoadedModuleGeneric.Equals(ActualServerModuleType);
            }
        }

        public string ServerInAnotherModeMessage
        {
            get
            {
                // The licence warning takes precedence over any mode mismatch.
                if (!CurrentModuleLicensed)
                    return (string)Application.Current.FindResource(Resource.ModuleIsNotLicensedWarning);

                string moduleString = null;
                var moduleType = ActualServerModuleType;
                switch (moduleType)
                {
                case ModuleType.Oxyfuel:
                    moduleString = (string)Application.Current.FindResource(Resource.Lathe);
                    break;
                case ModuleType.Milling:
                case ModuleType.Mill4Axis:
                    moduleString = (string)Application.Current.FindResource(Resource.Miller);
                    break;
                case ModuleType.Plasma:
                    moduleString = (string)Application.Current.FindResource(Resource.LaserSimple);
                    break;
                }

                // Server module types outside the switch fall back to the Empty resource.
                // FindResource throws if a key is not found in the resources.
                return string.Format(
                    (string)Application.Current.FindResource(Resource.ServerAndClientModesAreNotMatchWarning),
                    moduleString ?? Application.Current.FindResource(Resource.Empty));
            }
        }

        #endregion

        #region public methods

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void UpdatePropertyRepresentations(object s_, EventArgs e_)
        {
            RaisePropertyChanged(nameof(ClientAndServerModeIsMatch));
            RaisePropertyChanged(nameof(ServerInAnotherModeMessage));
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void OnFontSizeChanged(object sender_, EventArgs<double> e_)
        {
            RaisePropertyChanged(nameof(FontSize));
            // Bindings re-read FontSize, and plugins are sent the new value.
            RaiseVisualStateChangeRequests(HostParameter.FontSize);
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void OnCultureChanged(object sender_, EventArgs<CultureInfo> e_)
        {
            RaisePropertyChanged(nameof(ServerInAnotherModeMessage));
        }

        private Dictionary<CompositeID, Action> InitLedActionsDictionary()
        {
            // Guards against reinitialising the table; in the constructor the field is still null
            // when this runs.
            if (m_LedActionsDictionary != null)
                throw new InvalidOperationException($@"{nameof(m_LedActionsDictionary)} must be null");

            return new Dictionary<CompositeID, Action>
            {
                {
                    PMID.LedGcodePreparing,
                    UpdateGcodePreparingIndication
                }
            };
        }

        private void UpdateGcodePreparingIndication()
        {
            // LED on and no entry yet: store a new token source and send a busy message tied to
            // its token. LED on again: the ContainsKey check ignores it. LED off with an entry:
            // cancel and remove it, which lets the busy indication end.
            if (m_PmControls.IsActive(PMID.LedGcodePreparing))
            {
                if (m_BusyIndicationCancellationList.ContainsKey(PMID.LedGcodePreparing))
                    return;
                var startCompletionSource = new CancellationTokenSource();
                m_BusyIndicationCancellationList.Add(PMID.LedGcodePreparing, startCompletionSource);
                // The message goes through the messenger under the window manager's token; its
                // cancellation token is the only handle used later to end the indication.
                MessengerInstance.Send(new BusyMessage(ClientStringConstants.AdjustPositionDescription,
                            ClientStringConstants.AdjustingPositionLabel, null,
                            startCompletionSource.Token),
                    Views.WindowManager.Instance.Token);
            }
            else if (m_BusyIndicationCancellationList.ContainsKey(PMID.LedGcodePreparing))
            {
                m_BusyIndicationCancellationList[PMID.LedGcodePreparing].Cancel();
                m_BusyIndicationCancellationList.Remove(PMID.LedGcodePreparing);
            }
        }

        private Dictionary<CompositeID, string[]> InitLedPropertyNamesDictionary()
        {
            if (m_LedPropertyNamesDictionary != null)
                throw new
                    InvalidOperationException($@"{nameof(m_LedPropertyNamesDictionary)} must be null");

            // Several LEDs share ServerIsBusy and MenuItemEnabled, so a batch that changes more
            // than one of them raises those names more than once.
            return new Dictionary<CompositeID, string[]>
            {
                {
                    PMID.LedFileLoadingId,
                    new string[]
                    {
                        nameof(FileProcessing),
                        nameof(ServerIsBusy),
                        nameof(MenuItemEnabled),
                    }
                },
                {
                    PMID.LedGCodeRunningId,
                    new string[]
                    {
                        nameof(GCodeRunning),
                        nameof(ServerIsBusy),
                        nameof(MenuItemEnabled),
                    }
                },
                {
                    PMID.DevConnStateId,
                    new string[]
                    {
                        nameof(DeviceConnectionLed)
                    }
                },
                {
                    PMID.DevTHCConnStateId,
                    new string[]
                    {
                        nameof(DeviceThcConnectionLed)
                    }
                },
                {
                    PMID.LedMdiRunningId,
                    new string[]
                    {
                        nameof(MdiRunning),
                        nameof(ServerIsBusy),
                        nameof(MenuItemEnabled)
                    }
                },
                {
                    PMID.CurrentModuleTypeId,
                    new[]
                    {
                        nameof(ActualServerModuleType),
                        nameof(ClientAndServerModeIsMatch),
                        nameof(ServerInAnotherModeMessage)
                    }
                },
                {
                    PMID.LedRotaryAxesAreConfiguredId,
                    new[]
                    {
                        nameof(RotaryAxesAreConfigured),
                    }
                },
            };
        }

        private void RaiseWindowOrientationChanged()
        {
            // After notifying bindings, the orientation is copied to the CommonVisualState
            // resolved from the IoC container, and the tab headers are refreshed because Auto
            // placement depends on it.
            RaisePropertyChanged(nameof(IsVerticalWindow));
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<CommonVisualState>().IsMainWindowVertical =
                IsVerticalWindow;
            RaisePropertyChanged(nameof(TabControlHeadersPosition));
        }

        private static void RaiseVisualStateChangeRequests(HostParameter parameter)
        {
            // Does nothing when no PluginManager is registered.
            if (SimpleIoc.Default.IsRegistered<PluginManager>())
                SimpleIoc.Default.GetInstance<PluginManager>().RaiseVisualStateChangeRequests(parameter);
        }

        /// <summary>
        /// Collapses module variants to their family by flag masks, checked in order milling, plasma,
        /// oxyfuel. A type in none of the masks is returned unchanged.
        /// </summary>
        private static ModuleType GenericModuleType(ModuleType moduleType)
        {
            if (ModuleType.Milling.HasFlag(moduleType))
                return ModuleType.Milling;
            if (ModuleType.Plasma.HasFlag(moduleType))
                return ModuleType.Plasma;
            if (ModuleType.Oxyfuel.HasFlag(moduleType))
                return ModuleType.Oxyfuel;
            return moduleType;
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private double CalculateFontSize(double pWidth, double pHeight)
        {
            double dimension;
            double dpiScale;

            // The font size follows the window's long side: height when vertical, width otherwise.
            if (IsVerticalWindow)
            {
                dimension = pHeight;
                dpiScale = DpiScaleX;
            }
            else
            {
                dimension = pWidth;
                dpiScale = DpiScaleY;
            }

            // MaxFontSize is used when the dimension is above every threshold.
            var fontSize = CommonSharedConstants.MaxFontSize;

            foreach (var pair in CommonSharedConstants.MediaQueries)
            {
                // The first query whose DPI-scaled key is not exceeded wins, so the order of
                // MediaQueries matters. For example, with a key of 800 and a scale of 1.25 the
                // threshold is 1000, so a 900-pixel window takes that entry's size.
                if (dimension > pair.Key * dpiScale)
                    continue;
                fontSize = pair.Value;
                break;
            }
            return fontSize;
        }

        public VisualStateParameter[] GetVisualStateParameters(HostParameter requestedParams)
        {
            // Returns one parameter per flag set in requestedParams, in enum order, and skips
            // None. For example, CurrentTheme | FontSize yields two entries.
            return HelperMethods.GetAllValuesOfEnum<HostParameter>()
                .Where(x => !x.Equals(HostParameter.None))
                .Where(x => requestedParams.HasFlag(x))
                .Select(CreateVisualStateParameter)
                .ToArray();
        }

        private VisualStateParameter CreateVisualStateParameter(HostParameter hostParameter)
        {
            return new VisualStateParameter(hostParameter, GetHostParameterState(hostParameter));
        }

        private string GetHostParameterState(HostParameter hostParameter)
        {
            // Reflection needs each HostParameter name to match a public property of this class.
            // The value is turned into text with ToString, so FontSize is formatted with the
            // thread's current culture.
            var getValueMethodInfo = GetType().GetProperty(hostParameter.ToString());
            return getValueMethodInfo.GetValue(this, null).ToString();
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void Timer_OnTick(object sender_, EventArgs e_)
        {
            // The timer fires once: the tick hands EliminateTimer to the dispatcher, and that
            // method stops and discards the timer.
            Helpers.UtilityMethods.RunInDispatcherThread(EliminateTimer);
        }

        /// <summary>
        /// Must run on the dispatcher thread that owns the timer. It drops the handler and the
        /// reference, so the next RestartTimer builds a fresh timer.
        /// </summary>
        private void EliminateTimer()
        {
            m_Timer.Stop();
            // This is the delayed idle notification that the false branch of the SettingsAreBusy
            // setter schedules.
            RaisePropertyChanged(nameof(SettingsAreBusy));
            m_Timer.Tick -= Timer_OnTick;
            m_Timer = null;
        }

        private void RestartTimer()
        {
            // The timer is created on first use, with a 1000 ms interval and not running; it ticks
            // on the dispatcher of the thread that created it.
            if (m_Timer == null)
            {
                var newTimer = new DispatcherTimer();
                newTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
                newTimer.IsEnabled = false;
                m_Timer = newTimer;
                m_Timer.Tick += Timer_OnTick;
            }

            // Stop followed by Start restarts the full one-second countdown, so repeated calls
            // keep pushing the tick back.
            m_Timer.Stop();
            m_Timer.Start();
        }

        private void SubscribeToUserInputStateChanges()
        {
            // Polls every 100 ms with no timeout, blocking the background task started in the
            // constructor until the registration appears.
            while (!SimpleIoc.Default.IsRegistered<CommonTextInputViewModel>())
                Thread.Sleep(100);
            SimpleIoc.Default.GetInstance<CommonTextInputViewModel>().UserInputStateChanged +=
                OnUserInputStateChanged;
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void OnUserInputStateChanged(object sender_, EventArgs<bool> e_)
        {
            // Any text input in progress turns hot keys off through ControlInput.
            ControlInput = e_.Data;
        }

        private void DumpState()
        {
            // Writes all seven busy flags on one log line, to trace the state behind
            // SettingsAreBusy.
            var message = new StringBuilder();
            message.Append("\n\t");
            message.Append(nameof(IsDetectingServer)).Append(@": ").Append(IsDetectingServer);
            message.Append(", ").Append(nameof(IsDetectingDevice)).Append(@": ")
                .Append(IsDetectingDevice);
            message.Append(", ").Append(nameof(IsConfiguringThc)).Append(@": ")
                .Append(IsConfiguringThc);
            message.Append(", ").Append(nameof(Receiving3DModel)).Append(@": ").Append(Receiving3DModel);
            message.Append(", ").Append(nameof(ReceivingGCode)).Append(@": ").Append(ReceivingGCode);
            message.Append(", ").Append(nameof(IsUpdatingConfig)).Append(@": ")
                .Append(IsUpdatingConfig);
            message.Append(", ").Append(nameof(DataGridUpdating)).Append(@": ")
                .Append(DataGridUpdating);
            Logger.LogMessage(message.ToString(), Logger.Level.Info, string.Empty);
        }

        private void ProbeDpiScale(Window window)
        {
            if (window == null)
                return;
            // Runs only until it succeeds once; m_IsMainWindowSizeSet then stops
            // UpdateWindowVisualState from probing again.
            var screenScaleTransform = HelperMethods.GetDPIScale(window);
            DpiScaleX = screenScaleTransform.ScaleX;
            DpiScaleY = screenScaleTransform.ScaleY;
            m_IsMainWindowSizeSet = true;
        }

        public void UpdateWindowVisualState(Window window)
        {
            // DPI is probed only on the first call that has a window; later changes to the DPI are
            // not picked up here.
            if (!m_IsMainWindowSizeSet)
                ProbeDpiScale(window);
            var windowInfo = window.GetWindowInfo();
            double width = windowInfo.rcClient.Width;
            double height = windowInfo.rcClient.Height;
            var currentProportion = width / height;
            // Portrait always resets the layout: for example, 1080x1920 gives 0.5625, which is
            // stored, and the window is marked not wide. The tolerance check below then sees no
            // difference and is skipped.
            if (height > width)
            {
                m_LastAspectRatio = currentProportion;
                IsWideWindow = false;
            }
            // In landscape the flag is recomputed only when the ratio moves by more than the
            // tolerance; for example, 1920x1080 gives about 1.78, which is compared with the
            // wide-screen boundary.
            if (Math.Abs(m_LastAspectRatio - currentProportion) >
                PMConstants.ProportionsValueDifference)
            {
                m_LastAspectRatio = currentProportion;
                IsWideWindow = m_LastAspectRatio > PMConstants.WideScreenBoundaryProportion;
            }
            // The computed size goes into the shared CommonVisualState, not into
            // GCodeListFontSize.
            m_CommonVisualState.FontSize = CalculateFontSize(width, height);
            // The minimum sizes are raised again because the DPI or the orientation may have
            // changed since the last call.
            RaisePropertyChanged(nameof(MinWindowHeight));
            RaisePropertyChanged(nameof(MinWindowWidth));
            window.UpdateLayout();
        }

        private void OnControlsUpdatedFinalization(object sender_, EventArgs<HashSet<CompositeID>> e_)
        {
            // All property notifications for the batch are raised before any LED action runs. IDs
            // in the batch that are not in either table are ignored.
            foreach (var key in m_LedPropertyNamesDictionary.Keys)
                if (e_.Data.Contains(key))
                    foreach (var x in m_LedPropertyNamesDictionary[key])
                        RaisePropertyChanged(x);
            foreach (var x in m_LedActionsDictionary.Keys)
                if (e_.Data.Contains(x))
                    m_LedActionsDictionary[x]();
        }

        private Dock ConvertTabStripPlacementToDock(TabStripPlacement placement)
        {
            switch (placement)
            {
            case TabStripPlacement.Left:
                return Dock.Left;
            case TabStripPlacement.Top:
                return Dock.Top;
            case TabStripPlacement.Right:
                return Dock.Right;
            case TabStripPlacement.Bottom:
                return Dock.Bottom;
            case TabStripPlacement.Auto:
                // Auto: vertical windows put the tabs at the bottom; otherwise wide windows put
                // them on the left and narrow ones at the top.
                if (IsVerticalWindow)
                    return Dock.Bottom;
                return IsWideWindow ? Dock.Left : Dock.Top;
            default:
                // Any placement value outside the five cases throws.
                throw new ArgumentOutOfRangeException(nameof(placement), placement, null);
            }
        }

        #endregion
    }
}
