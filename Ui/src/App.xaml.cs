/*
 * Starts the WPF client. Main shows a splash screen, then Initialize prepares the working
 * directory, logging, service locator, culture, XML configuration, theme and single-instance
 * mutex. SelectModule asks ShowModuleSelection for a module (startup argument, configured default
 * or dialog) and loops until ModuleManager starts one or reports no retry. Main waits for the
 * splash only when SelectModule asks, cancels it, then either shuts down or calls StartMainWindow,
 * which starts the core on a worker thread and wires the view model to core events. The static
 * splash window and its token are shared by Main and the selection code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Common.Constants;
using Common.ExtensionMethods;
using Common.Models;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using Newtonsoft.Json;
using EvlaRix;
using Shared.Core;
using Shared.Enumerations;
using Shared.Helpers;
using Ui.Constants;
using Ui.Core;
using Ui.Models;
using Ui.Views;
using Ui.XmlConfiguration;
using CommonSharedConstants = Common.Constants.CommonSharedConstants;
using ResourceManager = Common.Resources.ResourceManager;
using Timer = System.Threading.Timer;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.Services;
using Common.Resources.Languages;
using Common.Themes;
using Common.Helpers.Methods;
using Ui.ViewModels;
using Ui.Helpers;
using Ui.Helpers.Methods;
using Common.ViewModels;
using System.Reflection;

namespace Ui
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// The xml configuration
        /// </summary>
        private XmlConfig _xmlConfig;

        /// <summary>
        /// Holds the client settings, startup arguments and working directory, and is filled by
        /// Initialize. StartMainWindow and ShowModuleSelection read it afterwards, so Initialize
        /// must run first.
        /// </summary>
        private PmControls _pmControls;
        /// <summary>
        /// Assigned inside a background task started by StartMainWindow, so it can still be null
        /// shortly after the main window appears.
        /// </summary>
        private KeyboardManager _keyboardManager;
        private LocalizationManager _localizationManager;
        private ThemeManager _themeManager;
        private ModuleManager _moduleManager;
        private PluginManager _pluginManager;
        /// <summary>
        /// Kept in a field so the named mutex stays open for as long as the application object
        /// lives.
        /// </summary>
        private Mutex _appMutex;
        /// <summary>
        /// Static because Main creates it before any App instance exists. ShowModuleSelection polls
        /// its CanClose before showing the selection dialog.
        /// </summary>
        private static SplashScreenWindow _splashScreenWindow;

        /// <summary>
        /// Cancels the splash screen.
        /// </summary>
        private static CancellationTokenSource _splashCancellationToken;

        /// <summary>
        /// Result of the module selection.
        /// </summary>
        [Flags]
        private enum ModuleSelectionResult
        {
            /// <summary>
            /// The values are powers of two so they can be combined. For example, a default module
            /// gives Selected | DefaultModule = 4 + 16 = 20, and a dialog choice gives Selected |
            /// UserSelected = 4 + 8 = 12. Callers test bits with HasFlag rather than comparing for
            /// equality.
            /// </summary>
            None = 0,
            Error = 1,
            Cancelled = 2,
            Selected = 4,
            UserSelected = 8,
            DefaultModule = 16
        }

        /// <summary>
        /// Application entry point.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The splash receives the token so that cancelling it from Main or ShowModuleSelection
            // ends it. Whichever path cancels first wins, and later cancel calls are skipped by
            // the IsCancellationRequested checks.
            _splashCancellationToken = new CancellationTokenSource();
            _splashScreenWindow = new SplashScreenWindow(_splashCancellationToken.Token);
            _splashScreenWindow.Show();

            // The App is built only after the splash is showing, so the splash stays visible
            // during the whole of Initialize and module selection.
            var app = new App();
            Console.WriteLine("Application created");
            // Loads the resources declared in App.xaml. Initialize calls FindResource and merges
            // further dictionaries into those resources, so this must come first.
            app.InitializeComponent();
            Console.WriteLine("Components initialized");

            // On failure the splash is closed directly, because the token is never cancelled on
            // this path.
            if (!app.Initialize())
            {
                _splashScreenWindow.Close();
                ApplicationShutdown.Start(true);
                return;
            }

            bool waitForSplash;
            // waitForSplash is true only when the default module was chosen without a dialog. On
            // the dialog path the splash has already been waited for and cancelled inside
            // ShowModuleSelection.
            bool moduleSelected = app.SelectModule(out waitForSplash);

            // Polls every 100 ms on the UI thread until the splash reports it may close. This lets
            // a splash that is still running finish before the main window replaces it.
            while (waitForSplash && !_splashScreenWindow.CanClose)
            {
                Console.WriteLine("Waiting");
                Thread.Sleep(100);
            }

            if (!_splashCancellationToken.IsCancellationRequested)
            {
                _splashCancellationToken.Cancel();
            }

            // The splash is cancelled even when no module was started, so it never outlives a
            // shutdown.
            if (!moduleSelected)
            {
                ApplicationShutdown.Start(false);
                return;
            }

            // OwnerWindowActivator is started only after the main window is shown and is stopped
            // again in AppExit. Run then blocks until the application shuts down.
            app.StartMainWindow();
            Current.MainWindow.Show();
            OwnerWindowActivator.Instance.Start(100);
            app.Run();
        }

        /// <summary>
        /// Prepares the working directory, logging, culture, configuration and theme.
        /// </summary>
        /// <returns>False if the application must not start.</returns>
        private bool Initialize()
        {
            // Attached before anything else so that failures during the rest of startup are
            // logged. The dispatcher handler is not attached here.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerUnobservedTaskException;

            var commandLineParser = new CMDLineParser(Environment.GetCommandLineArgs());

            string workingDirectoryArg;
            string rootPath;
            if (commandLineParser.Params.TryGetValue(CommonSharedConstants.WorkingDirectoryArg, out workingDirectoryArg))
            {
                // Environment variables in the path are expanded, so %TEMP%\Client becomes the
                // full temporary folder path. The command-line value takes priority over the
                // built-in default.
                rootPath = Environment.ExpandEnvironmentVariables(workingDirectoryArg);
            }
            else
            {
                rootPath = Environment.ExpandEnvironmentVariables(PMConstants.ClientDefaultWorkingDirectoryPath);
            }

            try
            {
                // Any failure to create the folder shows a plain MessageBox and aborts startup.
                // That message is not localized, because logging and resources are not set up yet.
                if (!Directory.Exists(rootPath))
                {
                    Directory.CreateDirectory(rootPath);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format("Unable to create working directory: {0}", rootPath), "Startup error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            Console.WriteLine($"WorkingDirectory saved in config: {rootPath}");

            // Logs go to a subfolder of the working directory, which is why the directory must
            // exist before this call.
            Logger.PrepareLoggingConfiguration(Path.Combine(rootPath, PMConstants.ClientLogFolder));
            Logger.LogMessage("Logging configured.", Logger.Level.Info);

            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            var productVersion = FileVersionInfo.GetVersionInfo(assembly.Location).ProductVersion;
            Version softwareVersion = assembly.GetName().Version;
            var systemInfo = HelperMethods.GetSystemInfo();

            Logger.LogMessage($"Version: {productVersion}, core: {softwareVersion},  {systemInfo}", Logger.Level.Info);

            DispatcherHelper.Initialize();
            // The locators register every service and view model; the common one also points the
            // service locator at SimpleIoc. Views bind to the locator as the Locator resource.
            Resources["Locator"] = new ViewModelLocator();
            // Created only for its constructor's side effects; the instance itself is not kept.
            new CommonViewModelLocator();
            SimpleIoc.Default.Register<IDialogService>(() => new DialogService());
            _localizationManager = SimpleIoc.Default.GetInstance<LocalizationManager>();

            // [Language]DefaultLanguage loading.
            // -------------------------------------------------
            CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
            CultureInfo ci2 = Thread.CurrentThread.CurrentCulture;
            Logger.LogInfo($"System culture language: {ci2}, system UI language: {ci}");

            // The system UI culture is applied before the configuration is read, and is later
            // replaced by the configured default language.
            _localizationManager.SetApplicationCulture(ci);
            Logger.LogMessage("System culture applied.", Logger.Level.Info);

            // Configuration
            // --------------------------------------------------
            _xmlConfig = SimpleIoc.Default.GetInstance<XmlConfig>();

            // A false result covers a missing settings file. A message is shown and startup stops
            // before any client settings are read.
            if (!_xmlConfig.Init(rootPath))
            {
                Logger.LogWarn("Settings file is missing, configuration is not initialized!");
                HelperMethods.ShowMessageDialog((string)FindResource(CommonStringKeys.AppStartupXmlMissing), (string)FindResource(CommonStringKeys.AppStartupCaption));
                return false;
            }

            Logger.LogMessage("Configuration is fine.", Logger.Level.Info);

            _pmControls = SimpleIoc.Default.GetInstance<PmControls>();
            Logger.LogMessage("Controls initialized.", Logger.Level.Info);
            Logger.LogMessage("Loading client settings.", Logger.Level.Info);

            ClientConfig clientSettings = _xmlConfig.GetClientSettings();
            _pmControls.StartupArgs = commandLineParser.Params;
            _pmControls.WorkingDirectory = rootPath;

            // The demo flag only has to be present as a key; its value is ignored.
            if (_pmControls.StartupArgs.ContainsKey(PMConstants.DemoModeArg))
            {
                SimpleIoc.Default.GetInstance<ClientVisualState>().IsDemoMode = true;
            }

            Logger.LogInfo($"Default language: {clientSettings.System.DefaultLanguage.TwoLetterISOLanguageName}");
            _localizationManager.SetApplicationCulture(clientSettings.System.DefaultLanguage);
            _pmControls.ClientSettings = clientSettings;

            _themeManager = SimpleIoc.Default.GetInstance<ThemeManager>();

            var resources = new List<ResourceInfo>();
            resources.Add(new ResourceInfo(new Uri(string.Format("pack://application:,,,/{0};component/Resources/Converters.xaml", "Common"))));
            resources.Add(new ResourceInfo(new Uri(string.Format("pack://application:,,,/{0};component/Resources/Styles.xaml", "Common"))));
            ResourceManager.Instance.MergeToApplicationResources(resources);

            // The handler is attached before ApplyTheme, so the very first theme application also
            // reaches PmControls.
            _themeManager.ThemeChanged += _pmControls.GetThemeChangedHandler();
            _themeManager.UpdateNames();
            _themeManager.ApplyTheme(_pmControls.ClientSettings.Visual.CurrentTheme);

            _pmControls.FillControlsAvailable();

            EvlaRix.Loader.Instance.Load();

            bool mutexResult;
            // The mutex is requested with initial ownership in the session-local namespace.
            // mutexResult is false when another process in the same session already created a
            // mutex with that name.
            _appMutex = new Mutex(true, string.Format("Local\\{0}", Shared.Constants.SharedConstants.SoftwareName), out mutexResult);

            // The mutex is always created, but a second instance is refused only when
            // IsSingleInstance is set in the client settings.
            if (_pmControls.ClientSettings.System.IsSingleInstance && !mutexResult)
            {
                Logger.LogInfo("Application instance is already opened, closing.");
                HelperMethods.ShowMessageDialog((string)FindResource(CommonStringKeys.AppAlreadyRunning), (string)FindResource(CommonStringKeys.AppAlreadyRunningCaption));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Selects a module and starts it.
        /// </summary>
        /// <param name="waitForSplash">True if the splash screen must finish before the main window is shown.</param>
        /// <returns>True if a module was started.</returns>
        private bool SelectModule(out bool waitForSplash)
        {
            // result mirrors the last value of started, so an early return on no-retry still
            // reports whether that attempt succeeded.
            bool result = false;
            waitForSplash = false;

            Logger.LogMessage("Selecting module.", Logger.Level.Info);
            _moduleManager = SimpleIoc.Default.GetInstance<ModuleManager>();

            string modulePath = string.Empty;
            ModuleSelectionResult selection = ModuleSelectionResult.None;
            bool retry = true;
            bool started = false;

            do
            {
                // Any result without the Selected bit (Error alone, or Cancelled) ends selection
                // with false. Main then shuts down.
                selection = ShowModuleSelection(out modulePath);

                if (!selection.HasFlag(ModuleSelectionResult.Selected))
                {
                    return false;
                }

                // ModuleManager decides through retry whether a failed start should lead to
                // another selection round. When retry is false the method returns at once, whether
                // or not the module started.
                started = _moduleManager.ModuleStarted(modulePath, out retry);
                result = started;

                if (!retry)
                {
                    return result;
                }

                // Reached only when retry came back true. If the default module was picked this
                // round, Main is told to wait for the splash, since no dialog waited for it.
                if (selection.HasFlag(ModuleSelectionResult.DefaultModule))
                {
                    waitForSplash = true;
                }
            }
            while (!started);

            return result;
        }

        /// <summary>
        /// Chooses the module from the startup arguments, the default module or the selection dialog.
        /// </summary>
        /// <param name="modulePath">File path of the selected module.</param>
        /// <returns>The selection result.</returns>
        private ModuleSelectionResult ShowModuleSelection(out string modulePath)
        {
            // A null or empty list shows a message naming the modules directory and returns Error
            // alone. SelectModule then reports false.
            List<ModuleContext> modules = _moduleManager.FindModules();

            if (modules == null || modules.IsEmpty())
            {
                string message = string.Format((string)FindResource(CommonStringKeys.ModulesNotFound), _moduleManager.GetModulesDir());
                string caption = (string)FindResource(CommonStringKeys.ModulesNotFoundCaption);
                HelperMethods.ShowMessageDialog(message, caption);
                modulePath = string.Empty;
                return ModuleSelectionResult.Error;
            }

            ModuleSelectionResult result = ModuleSelectionResult.None;
            var moduleSelectionViewModel = new ModuleSelectionViewModel(modules);

            // The startup argument must parse as a ModuleType name and be present among the found
            // modules. Either failure sets Error, and the code then falls through to the
            // default-module or dialog path below.
            if (_pmControls.StartupArgs.ContainsKey(PMConstants.StartupModuleArg))
            {
                string startupModule = _pmControls.StartupArgs[PMConstants.StartupModuleArg];
                ModuleType moduleType;

                if (!Enum.TryParse(startupModule, out moduleType))
                {
                    Logger.LogMessage(string.Format("Invalid startup module: {0}", startupModule), Logger.Level.Fatal);
                    result |= ModuleSelectionResult.Error;
                }
                else
                {
                    string message;

                    if (moduleSelectionViewModel.TrySelectModule(moduleType))
                    {
                        result |= ModuleSelectionResult.Selected;
                        message = string.Format("Startup module {0} selected.", startupModule);
                    }
                    else
                    {
                        result |= ModuleSelectionResult.Error;
                        message = string.Format("Startup module {0} is not available.", startupModule);
                    }

                    Logger.LogMessage(message, Logger.Level.Warn);
                }
            }

            // Only None or Error alone reach this step. A successful startup-argument selection
            // (result 4) skips both the default module and the dialog.
            if (result == ModuleSelectionResult.None || result == ModuleSelectionResult.Error)
            {
                if (moduleSelectionViewModel.IsDefaultModuleSet && moduleSelectionViewModel.IsDefaultModuleFound)
                {
                    // Combining with an earlier Error gives 1 + 4 + 16 = 21, which still has the
                    // Selected bit. The default module is therefore used after an invalid startup
                    // argument.
                    result |= ModuleSelectionResult.Selected | ModuleSelectionResult.DefaultModule;
                }
                else
                {
                    // The dialog is modal and would appear beside the splash. The code waits until
                    // the splash may close and cancels it before showing the dialog.
                    while (!_splashScreenWindow.CanClose)
                    {
                        Console.WriteLine("Waiting for splash screen");
                        Thread.Sleep(100);
                    }

                    if (!_splashCancellationToken.IsCancellationRequested)
                    {
                        _splashCancellationToken.Cancel();
                    }

                    var moduleSelectionView = new ModuleSelectionView();
                    moduleSelectionView.DataContext = moduleSelectionViewModel;
                    bool? dialogResult = moduleSelectionView.ShowDialog();

                    // This is an assignment, not an OR, so an earlier Error bit is dropped. A
                    // closed or cancelled dialog yields Cancelled alone.
                    result = dialogResult.GetValueOrDefault(false)
                        ? ModuleSelectionResult.Selected | ModuleSelectionResult.UserSelected
                        : ModuleSelectionResult.Cancelled;
                }
            }

            // Read once for every path, but used only when the Selected bit is set. In all other
            // cases modulePath is returned empty.
            ModuleContext selectedModule = moduleSelectionViewModel.SelectedModule;

            if (result.HasFlag(ModuleSelectionResult.Selected))
            {
                modulePath = selectedModule.FilePath;
                Logger.LogDebug(string.Format("Selected module: {0}", selectedModule));
                return result;
            }

            if (result.HasFlag(ModuleSelectionResult.Error))
            {
                Logger.LogWarn("Module selection failed.");
            }

            if (result.HasFlag(ModuleSelectionResult.Cancelled))
            {
                Logger.LogDebug("Module selection cancelled.");
            }

            modulePath = string.Empty;
            return result;
        }

        /// <summary>
        /// Creates the main window, starts the core and wires the events.
        /// </summary>
        private void StartMainWindow()
        {
            // Window state and style come from the visual settings loaded in Initialize.
            MainWindow mainWindow = new MainWindow();
            mainWindow.WindowState = _pmControls.ClientSettings.Visual.MainWindowState;
            mainWindow.WindowStyle = _pmControls.ClientSettings.Visual.MainWindowStyle;
            base.MainWindow = mainWindow;
            // The windows closed before this one existed (module selection, messages) would
            // otherwise have ended the application (App.xaml: OnExplicitShutdown until here).
            ShutdownMode = ShutdownMode.OnLastWindowClose;

            // The factory is registered here rather than with the other view models, so the view
            // model exists only once a module has been started.
            SimpleIoc.Default.Register(() => new MainWindowViewModel(new DialogService()));
            var mainWindowViewModel = SimpleIoc.Default.GetInstance<MainWindowViewModel>();
            _pluginManager = SimpleIoc.Default.GetInstance<PluginManager>();

            // The UI thread blocks on this event until core.Start returns on the worker thread.
            // Core events are registered and module commands executed before the start.
            ManualResetEvent coreStart = new ManualResetEvent(false);
            var core = MainCore.Instance;

            core.RegisterCoreEvents();
            _moduleManager.ExecuteModuleCommands(null);

            Thread _thread = new Thread(() =>
            {
                core.Start();
                coreStart.Set();
            });

            _thread.Start();
            coreStart.WaitOne();

            Logger.LogMessage("Core started.", Logger.Level.Info);
            Logger.LogMessage("Looking for plugins.", Logger.Level.Info);

            // The state change handler is attached before plugin discovery runs in the background,
            // so the list of plugins found reaches the main window.
            _pluginManager.PluginManagerStateChanged += mainWindowViewModel.PluginManagerEventsHandler;
            Logger.LogMessage("Plugin events registered.", Logger.Level.Info);

            // Plugin discovery runs in the background, so the window can appear before any plugin
            // is found. Results arrive through the state-changed event.
            HelperMethods.StartNewTask(() =>
            {
                _pluginManager.LookForPlugins();
            }, null);

            mainWindow.DataContext = mainWindowViewModel;

            // Setting module events for main window.

            var mvvmCore = MainCore.Instance;
            // Events are wired both ways: the view model raises update requests and confirmations
            // to the core, and the core raises updates, pin state, connection and server messages
            // to the view model.
            mainWindowViewModel.UpdateRequested += mvvmCore.UpdateRequestedEventHandler;
            mainWindowViewModel.UpdateConfirmed += mvvmCore.UpdateConfirmedEventHandler;
            Logger.LogMessage("Update events registered.", Logger.Level.Info);

            mvvmCore.UpdateAvailable += mainWindowViewModel.UpdateAvailableEventHandler;
            mvvmCore.PinStateInfoUpdated += mainWindowViewModel.PinStateInfoUpdatedEventHandler;
            mvvmCore.ServerConnected += mainWindowViewModel.ServerConnectedEventHandler;
            mvvmCore.ServerMessageReceived += mainWindowViewModel.ServerMessageEventHandler;
            Logger.LogMessage("Core events registered.", Logger.Level.Info);

            SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>().SettingsUpdated += mainWindowViewModel.SettingsUpdatedEventHandler;
            Logger.LogMessage("Settings events registered.", Logger.Level.Info);

            // The view model handles Closing, before the window closes. The core handles Closed,
            // after it.
            mainWindow.Closing += mainWindowViewModel.MainWindowClosing;
            mainWindow.Closed += mvvmCore.MainWindowClosed;
            Logger.LogMessage("Window events registered.", Logger.Level.Info);

            // The keyboard manager is resolved off the UI thread. Settings changes reach it only
            // once this task has subscribed it.
            HelperMethods.StartNewTask(() =>
            {
                Logger.LogMessage("Registering keyboard manager.", Logger.Level.Info);
                _keyboardManager = SimpleIoc.Default.GetInstance<KeyboardManager>();

                // When the settings changes, keyboard manager must be updated.
                _pmControls.ClientSettingsChanged += _keyboardManager.ClientSettingsUpdatedEventHandler;
            }, null);
        }

        /// <summary>
        /// Stops the activator started in Main. The null-conditional calls cover an exit before
        /// StartMainWindow or SelectModule assigned these managers.
        /// </summary>
        private void AppExit(object sender, ExitEventArgs e)
        {
            OwnerWindowActivator.Instance.Stop();
            // Plug-in hosts would outlive the application.
            _pluginManager?.EndDetectedPluginHandles();
            // The module detaches what it hooked into the shared view models.
            _moduleManager?.GetModule()?.Deactivate();
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is not always an Exception; in that case the cast yields null, and
            // null is what gets logged.
            var exception = e.ExceptionObject as Exception;
            Logger.Log(exception, Logger.Level.Fatal, "Unhandled domain exception");

            // A terminating exception gets the critical message and shutdown even when Logger does
            // not classify it as critical.
            if (Logger.IsCritical(exception) || e.IsTerminating)
            {
                HelperMethods.ShowCriticalMessage(exception);
                ApplicationShutdown.Start(true);
            }
        }

        private void AppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Exception exception = e.Exception;
            // Marked handled first, so non-critical exceptions are only logged and the dispatcher
            // loop keeps running.
            e.Handled = true;
            Logger.Log(exception, Logger.Level.Fatal, "Unhandled dispatcher exception");

            if (Logger.IsCritical(exception))
            {
                HelperMethods.ShowCriticalMessage(exception);
                ApplicationShutdown.Start(true);
            }
        }

        private static void TaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Exception exception = e.Exception;
            Logger.Log(exception, Logger.Level.Fatal, "Unobserved task exception");

            // Non-critical exceptions are marked observed and only logged. Critical ones are left
            // unobserved, and trigger the critical message and shutdown.
            if (!Logger.IsCritical(exception))
            {
                e.SetObserved();
                return;
            }

            HelperMethods.ShowCriticalMessage(exception);
            ApplicationShutdown.Start(true);
        }
    }
}
