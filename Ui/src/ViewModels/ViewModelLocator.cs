/*
 * Acts as the single binding source for the WPF views. The constructor points CommonServiceLocator
 * at the shared SimpleIoc.Default container and registers view models and services there. Each
 * read-only property then resolves one type from that container through ServiceLocator.Current,
 * and the static Cleanup removes the registrations it names. SimpleIoc keeps one cached instance
 * per type under the default key, so repeated reads of a property return the same object until
 * that type is unregistered. Most registrations are lazy, so an object is built the first time a
 * binding reads its property, while PmControls is built during the constructor itself.
 */
using System.Runtime.CompilerServices;

using Common.Resources.Languages;
using Common.Resources;
using Common.Themes;

using GalaSoft.MvvmLight.Ioc;

using CommonServiceLocator;

using Ui.Calibration.ViewModels;
using Ui.Core;
using Ui.ViewModels.Settings;
using Ui.XmlConfiguration;

using Wpf.DialogService.Services;

namespace Ui.ViewModels
{


#region Usings

#endregion

/// <summary>
/// This class contains static references to all the view models in the
/// application and provides an entry point for the bindings.
/// </summary>
public class ViewModelLocator {
    #region Public Properties

    /// <summary>
    /// Gets the GantryAlignmentViewModel property
    /// </summary>
    public GantryAlignmentViewModel GantryAlignmentViewModel
    {
        // NoInlining stops the JIT from inlining this accessor, so it stays a separate method at
        // run time. The same attribute is on every accessor in this class, on the constructor and
        // on Cleanup.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The lookup goes through ServiceLocator.Current rather than SimpleIoc.Default, so it
            // reads from whatever provider the constructor set. The constructor does not register
            // GantryAlignmentViewModel, so the container must already hold a registration for it
            // when this is first read. Every getter below follows this pattern and returns the
            // container's cached instance for its type.
            return ServiceLocator.Current.GetInstance<GantryAlignmentViewModel>();
        }
    }
    /// <summary>
    /// Gets the StepsPerCalibrationViewModel property
    /// </summary>
    public StepsPerCalibrationViewModel StepsPerCalibrationViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // StepsPerCalibrationViewModel is not among the constructor's registrations either, so
            // the same precondition applies: it must be registered in SimpleIoc.Default before a
            // binding reads this property.
            return ServiceLocator.Current.GetInstance<StepsPerCalibrationViewModel>();
        }
    }
    /// <summary>
    /// Gets the CalibrationWizardViewModel property
    /// </summary>
    public CalibrationWizardViewModel CalibrationWizardViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // CalibrationWizardViewModel is also absent from the constructor and from Cleanup, so
            // its registration and any cached instance are not managed by this class.
            return ServiceLocator.Current.GetInstance<CalibrationWizardViewModel>();
        }
    }

    /// <summary>
    /// Gets the ModbusMasterViewModel property.
    /// </summary>
    public Modbus.ViewModels.ModbusMasterViewModel ModbusMasterViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The type is written with its Modbus.ViewModels prefix, so no using directive for
            // that namespace is needed. Cleanup does not name this type, so a cached instance of
            // it outlives Cleanup.
            return ServiceLocator.Current.GetInstance<Modbus.ViewModels.ModbusMasterViewModel>();
        }
    }

    /// <summary>
    /// Gets the EditRegisterNameViewModel property.
    /// </summary>
    public Modbus.ViewModels.EditRegisterNameViewModel EditRegisterNameViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Like ModbusMasterViewModel, this type is neither registered by the constructor nor
            // removed by Cleanup.
            return ServiceLocator.Current.GetInstance<Modbus.ViewModels.EditRegisterNameViewModel>();
        }
    }

    /// <summary>
    /// Gets the ModbusViewModel property.
    /// </summary>
    public Modbus.ViewModels.ModbusViewModel ModbusViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Of the three Modbus types resolved here, this is the only one that Cleanup
            // unregisters.
            return ServiceLocator.Current.GetInstance<Modbus.ViewModels.ModbusViewModel>();
        }
    }

    /// <summary>
    /// Gets the MacrosSettingsViewModel property.
    /// </summary>
    public MacrosSettingsViewModel MacrosSettingsViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The constructor registers this lazily, so the first read builds it with SimpleIoc
            // constructor injection, and later reads reuse that instance until Cleanup removes it.
            return ServiceLocator.Current.GetInstance<MacrosSettingsViewModel>();
        }
    }

    /// <summary>
    /// Gets the SheetAlignmentViewModel property.
    /// </summary>
    public SheetAlignmentViewModel SheetAlignmentViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Registered lazily in the same group as MacrosSettingsViewModel and
            // MultiplexerSettingsViewModel, and removed in Cleanup.
            return ServiceLocator.Current.GetInstance<SheetAlignmentViewModel>();
        }
    }

    

    /// <summary>
    /// Gets the MultiplexerSettingsViewModel property.
    /// </summary>
    public MultiplexerSettingsViewModel MultiplexerSettingsViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<MultiplexerSettingsViewModel>();
        }
    }

    /// <summary>
    /// Gets the MotorsSettingsViewModel property.
    /// </summary>
    public MotorsSettingsViewModel MotorsSettingsViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The constructor does not register MotorsSettingsViewModel, yet Cleanup unregisters
            // it, so this read relies on a registration already present in the container.
            return ServiceLocator.Current.GetInstance<MotorsSettingsViewModel>();
        }
    }

    /// <summary>
    /// Gets the PasswordViewModel property.
    /// </summary>
    public PasswordViewModel PasswordViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // PasswordViewModel follows the same rule as MotorsSettingsViewModel: it is not
            // registered by the constructor but is unregistered in Cleanup.
            return ServiceLocator.Current.GetInstance<PasswordViewModel>();
        }
    }

    /// <summary>
    /// Gets the ColorSetupViewModel property.
    /// </summary>
    public ColorSetupViewModel ColorSetupViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // This resolves the single instance created lazily from the constructor's plain
            // Register call.
            return ServiceLocator.Current.GetInstance<ColorSetupViewModel>();
        }
    }

    /// <summary>
    /// Gets the ModuleLoader property.
    /// </summary>
    public ModuleManager ModuleLoader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The property name differs from its type. Bindings use ModuleLoader, but the
            // container key is ModuleManager, which is the first type the constructor registers.
            return ServiceLocator.Current.GetInstance<ModuleManager>();
        }
    }

    /// <summary>
    /// Gets the PluginManager property.
    /// </summary>
    public PluginManager PluginManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Registered lazily, so it is built on the first read of this property, unless
            // PmControls' eager construction requests it earlier as a constructor parameter.
            return ServiceLocator.Current.GetInstance<PluginManager>();
        }
    }

    /// <summary>
    /// Gets the MacroSettings property.
    /// </summary>
    public Models.MacroSettings MacroSettings
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // This is not a separately built object. Its factory returns ClientSettings.Macros of
            // the PmControls instance, and SimpleIoc caches that result on first read. Later reads
            // therefore keep returning that first Macros object, even if ClientSettings on
            // PmControls is replaced afterwards.
            return ServiceLocator.Current.GetInstance<Models.MacroSettings>();
        }
    }

    /// <summary>
    /// Gets the Config property.
    /// </summary>
    public XmlConfig Config
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The container builds XmlConfig on first read and shares that one instance with every
            // other class that resolves XmlConfig from SimpleIoc.Default.
            return ServiceLocator.Current.GetInstance<XmlConfig>();
        }
    }

    /// <summary>
    /// Gets the Localization property.
    /// </summary>
    public LocalizationManager Localization
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The instance comes from a factory that passes a new LanguageConfigManager to the
            // LocalizationManager constructor. That factory runs once, on the first resolution.
            return ServiceLocator.Current.GetInstance<LocalizationManager>();
        }
    }

    /// <summary>
    /// Gets the Controls property.
    /// </summary>
    public PmControls Controls
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // PmControls is registered with createInstanceImmediately set to true, so this returns
            // the object already built while the constructor ran rather than creating it here.
            return ServiceLocator.Current.GetInstance<PmControls>();
        }
    }

    /// <summary>
    /// Gets the MainWindowViewModel property.
    /// </summary>
    public MainWindowViewModel MainWindowViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // No MainWindowViewModel registration appears in the constructor, although Cleanup
            // unregisters the type, so this read needs an earlier registration in the container.
            return ServiceLocator.Current.GetInstance<MainWindowViewModel>();
        }
    }

    /// <summary>
    /// Gets the AxisControlViewModel property.
    /// </summary>
    public AxisControlViewModel AxisControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The ten control view models from AxisControlViewModel through
            // SpindleControlViewModel are registered together in the constructor and resolved the
            // same lazy way. Each of them is one shared instance.
            return ServiceLocator.Current.GetInstance<AxisControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the FeedRateControlViewModel property.
    /// </summary>
    public FeedRateControlViewModel FeedRateControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<FeedRateControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the GCodeControlViewModel property.
    /// </summary>
    public GCodeControlViewModel GCodeControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<GCodeControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the ManualControlViewModel property.
    /// </summary>
    public ManualControlViewModel ManualControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<ManualControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the PreviewControlViewModel property.
    /// </summary>
    public PreviewControlViewModel PreviewControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<PreviewControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the ProgramControlViewModel property.
    /// </summary>
    public ProgramControlViewModel ProgramControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<ProgramControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the ToolInfoControlViewModel property.
    /// </summary>
    public mToolInfoControlViewModel ToolInfoControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The property is named ToolInfoControlViewModel while the resolved type is
            // mToolInfoControlViewModel, and bindings must use the property name.
            return ServiceLocator.Current.GetInstance<mToolInfoControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the ProbingControlViewModel property.
    /// </summary>
    public mProbingControlViewModel ProbingControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // As with the tool info entry, the property name ProbingControlViewModel differs from
            // its type mProbingControlViewModel. This is a different type from the
            // ProbingViewModel resolved further down.
            return ServiceLocator.Current.GetInstance<mProbingControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the RapidRateControlViewModel property.
    /// </summary>
    public RapidRateControlViewModel RapidRateControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<RapidRateControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the SpindleControlViewModel property.
    /// </summary>
    public SpindleControlViewModel SpindleControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<SpindleControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the UserMacroControlViewModel property.
    /// </summary>
    public UserMacroControlViewModel UserMacroControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<UserMacroControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the SettingsViewModel property.
    /// </summary>
    public SettingsViewModel SettingsViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<SettingsViewModel>();
        }
    }

    /// <summary>
    /// Gets the tabSettingsViewAxes property.
    /// </summary>
    public ConfigurationDataViewModel tabSettingsViewAxes
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // All five tab properties and ConfigurationDataViewModel resolve the same type with no
            // key, so they return one shared ConfigurationDataViewModel. A change made through one
            // tab's binding is visible through all the others.
            return ServiceLocator.Current.GetInstance<ConfigurationDataViewModel>();
        }
    }
    /// <summary>
    /// Gets the tabSettingsViewGeneral property.
    /// </summary>
    public ConfigurationDataViewModel tabSettingsViewGeneral
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<ConfigurationDataViewModel>();
        }
    }
    /// <summary>
    /// Gets the tabSettingsSpindleView property.
    /// </summary>
    public ConfigurationDataViewModel tabSettingsSpindleView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<ConfigurationDataViewModel>();
        }
    }
    /// <summary>
    /// Gets the tabSettingsViewMisc property.
    /// </summary>
    public ConfigurationDataViewModel tabSettingsViewMisc
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<ConfigurationDataViewModel>();
        }
    }
    /// <summary>
    /// Gets the tabSettingsVisualView property.
    /// </summary>
    public ConfigurationDataViewModel tabSettingsVisualView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<ConfigurationDataViewModel>();
        }
    }
    /// <summary>
    /// Gets the ConfigurationDataViewModel property.
    /// </summary>
    public ConfigurationDataViewModel ConfigurationDataViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The constructor registers ConfigurationDataViewModel lazily, so whichever of these
            // six properties is read first creates the shared instance.
            return ServiceLocator.Current.GetInstance<ConfigurationDataViewModel>();
        }
    }

    /// <summary>
    /// Gets the NotificationsViewModel property.
    /// </summary>
    public NotificationsViewModel NotificationsViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<NotificationsViewModel>();
        }
    }


    /// <summary>
    /// Gets the ClientVisualState property.
    /// </summary>
    public ClientVisualState ClientVisualState
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The constructor also maps ViewModelContracts.ICoreViewModel to this same instance,
            // so code that resolves the interface and bindings that read this property share one
            // object.
            return ServiceLocator.Current.GetInstance<ClientVisualState>();
        }
    }

    /// <summary>
    /// Gets the KeyboardManager property.
    /// </summary>
    public KeyboardManager KeyboardManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<KeyboardManager>();
        }
    }

    /// <summary>
    /// Gets the PluginControlViewModel property.
    /// </summary>
    public PluginControlViewModel PluginControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<PluginControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the ToolTableViewModel property.
    /// </summary>
    public ToolTableViewModel ToolTableViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<ToolTableViewModel>();
        }
    }

    /// <summary>
    /// Gets the mTubeDiamControlViewModel property.
    /// </summary>
    public mTubeDiamControlViewModel mTubeDiamControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The property keeps the name mTubeDiamControlViewModel exactly as its type, unlike
            // the tool info and probing control entries.
            return ServiceLocator.Current.GetInstance<mTubeDiamControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the DiagnosticViewModel property.
    /// </summary>
    public DiagnosticViewModel DiagnosticViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<DiagnosticViewModel>();
        }
    }

    /// <summary>
    /// Gets the AccessControlViewModel property.
    /// </summary>
    public AccessControlViewModel AccessControlViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // This resolves the instance made by the constructor's factory, which injects a new
            // DialogService. Because SimpleIoc caches the view model, that one DialogService stays
            // with it while the registration lasts.
            return ServiceLocator.Current.GetInstance<AccessControlViewModel>();
        }
    }

    /// <summary>
    /// Gets the CncStatisticViewModel property.
    /// </summary>
    public CncStatisticViewModel CncStatisticViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<CncStatisticViewModel>();
        }
    }

    /// <summary>
    /// Gets the RecoveryViewModel property.
    /// </summary>
    public RecoveryConfigViewModel RecoveryViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // RecoveryViewModel and RecoveryConfigViewModel both resolve RecoveryConfigViewModel,
            // so the two properties return the same instance.
            return ServiceLocator.Current.GetInstance<RecoveryConfigViewModel>();
        }
    }

    /// <summary>
    /// Gets the MacroDialogViewModel property.
    /// </summary>
    public MacroDialogViewModel MacroDialogViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<MacroDialogViewModel>();
        }
    }

    /// <summary>
    /// Gets the RecoveryConfigViewModel property.
    /// </summary>
    public RecoveryConfigViewModel RecoveryConfigViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<RecoveryConfigViewModel>();
        }
    }

    /// <summary>
    /// Gets the UpdateAvailableViewModel property.
    /// </summary>
    public UpdateAvailableViewModel UpdateAvailableViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<UpdateAvailableViewModel>();
        }
    }

    /// <summary>
    /// Gets the RecentFilesViewModel property.
    /// </summary>
    public RecentFilesViewModel RecentFilesViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // RecentFilesViewModel is registered lazily right after ListRecentFilesManager, and
            // Cleanup removes neither, so its cached instance survives Cleanup.
            return ServiceLocator.Current.GetInstance<RecentFilesViewModel>();
        }
    }

    /// <summary>
    /// Gets the AccessPasswordRequestViewModel property.
    /// </summary>
    public AccessPasswordRequestViewModel AccessPasswordRequestViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return ServiceLocator.Current.GetInstance<AccessPasswordRequestViewModel>();
        }
    }

    /// <summary>
    /// Gets the ProbingViewModel property.
    /// </summary>
    public ProbingViewModel ProbingViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // ProbingViewModel is registered lazily and removed in Cleanup, so reading it after
            // Cleanup needs its registration to be made again.
            return ServiceLocator.Current.GetInstance<ProbingViewModel>();
        }
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Initializes a new instance of the ViewModelLocator class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ViewModelLocator()
    {
        // This must come first, because every getter reads through ServiceLocator.Current. The
        // lambda makes that resolve to SimpleIoc.Default, the same container the registrations
        // below write into.
        ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

        // Register<T>() with no arguments is lazy. Nothing is built here, and SimpleIoc constructs
        // the type on its first GetInstance, resolving the constructor's parameters from the
        // container.
        SimpleIoc.Default.Register<ModuleManager>();

        SimpleIoc.Default.Register<PluginManager>();

        // The true argument builds PmControls now. Any type its constructor takes as a parameter
        // must therefore be registered above this line, and only ModuleManager and PluginManager
        // are at this point.
        SimpleIoc.Default.Register<PmControls>(true);

        // Factory registrations run only on first resolution, and the result is cached, so only
        // one LanguageConfigManager is created for this registration.
        SimpleIoc.Default.Register<LocalizationManager>(() => new LocalizationManager(new Common.Resources.Languages.LanguageConfigManager()));
        // ThemeManager has no property in this class and is reached only by resolving it from the
        // container.
        SimpleIoc.Default.Register<ThemeManager>(() => new ThemeManager(new Common.Themes.ThemeConfigManager()));
        SimpleIoc.Default.Register<XmlConfig>();

        // The order of these lazy registrations does not affect construction, because dependencies
        // are resolved when an instance is first requested, not when it is registered.
        SimpleIoc.Default.Register<AxisControlViewModel>();
        SimpleIoc.Default.Register<FeedRateControlViewModel>();
        SimpleIoc.Default.Register<GCodeControlViewModel>();
        SimpleIoc.Default.Register<ManualControlViewModel>();
        SimpleIoc.Default.Register<PreviewControlViewModel>();
        SimpleIoc.Default.Register<ProgramControlViewModel>();
        SimpleIoc.Default.Register<mToolInfoControlViewModel>();
        SimpleIoc.Default.Register<mProbingControlViewModel>();
        SimpleIoc.Default.Register<RapidRateControlViewModel>();
        SimpleIoc.Default.Register<SpindleControlViewModel>();

        SimpleIoc.Default.Register<ConfigurationDataViewModel>();
        SimpleIoc.Default.Register<NotificationsViewModel>();

        SimpleIoc.Default.Register<ClientVisualState>();
        // This factory asks the container for ClientVisualState instead of creating a new one, so
        // the interface and the concrete type map to the same cached object. For that reason
        // ClientVisualState must stay registered whenever ICoreViewModel is resolved.
        SimpleIoc.Default.Register<ViewModelContracts.ICoreViewModel>(() => SimpleIoc.Default.GetInstance<ClientVisualState>());
        SimpleIoc.Default.Register<KeyboardManager>();

        // ResourceManager has no property here; it is only resolved by other code through the
        // container, which hands out its single instance (it has no public constructor).
        SimpleIoc.Default.Register<ResourceManager>(() => ResourceManager.Instance);

        SimpleIoc.Default.Register<mTubeDiamControlViewModel>();
        SimpleIoc.Default.Register<UserMacroControlViewModel>();

        SimpleIoc.Default.Register<DiagnosticViewModel>();

        // AccessControlViewModel receives a new DialogService from this factory rather than
        // through container injection, so DialogService itself needs no registration.
        SimpleIoc.Default.Register<AccessControlViewModel>(() => new AccessControlViewModel(new DialogService()));
        SimpleIoc.Default.Register<ColorSetupViewModel>();

        SimpleIoc.Default.Register<SheetAlignmentViewModel>();
        SimpleIoc.Default.Register<MacrosSettingsViewModel>();
        SimpleIoc.Default.Register<MultiplexerSettingsViewModel>();

        // ListRecentFilesManager is registered ahead of RecentFilesViewModel, but with lazy
        // registration all that matters is that it is present at first resolution.
        SimpleIoc.Default.Register<Models.ListRecentFilesManager>();
        SimpleIoc.Default.Register<ProbingViewModel>();

        SimpleIoc.Default.Register<RecentFilesViewModel>();
        SimpleIoc.Default.Register<AccessPasswordRequestViewModel>();
        // The macro settings are those of the applied client settings.
        SimpleIoc.Default.Register<Models.MacroSettings>(() => SimpleIoc.Default.GetInstance<PmControls>().ClientSettings.Macros);
    }

    #endregion

    #region Methods

    /// <summary>
    /// The cleanup.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Cleanup()
    {
        // Cleanup is static, so it runs without a locator instance. Each Unregister drops the
        // type's registration and its cached instance from SimpleIoc.Default, so a later read of
        // the matching property no longer returns the old object.
        SimpleIoc.Default.Unregister<ModuleManager>();

        SimpleIoc.Default.Unregister<PluginManager>();

        // PmControls was built eagerly, and this removes both its registration and that instance
        // from the container.
        SimpleIoc.Default.Unregister<PmControls>();

        SimpleIoc.Default.Unregister<LocalizationManager>();

        SimpleIoc.Default.Unregister<ThemeManager>();

        SimpleIoc.Default.Unregister<XmlConfig>();

        SimpleIoc.Default.Unregister<AxisControlViewModel>();

        SimpleIoc.Default.Unregister<FeedRateControlViewModel>();

        SimpleIoc.Default.Unregister<GCodeControlViewModel>();

        SimpleIoc.Default.Unregister<ManualControlViewModel>();

        SimpleIoc.Default.Unregister<PreviewControlViewModel>();

        SimpleIoc.Default.Unregister<ProgramControlViewModel>();

        SimpleIoc.Default.Unregister<mProbingControlViewModel>();

        SimpleIoc.Default.Unregister<mToolInfoControlViewModel>();

        SimpleIoc.Default.Unregister<RapidRateControlViewModel>();

        SimpleIoc.Default.Unregister<SpindleControlViewModel>();

        // This line and the Modbus, gantry alignment, motors settings and password lines below
        // unregister types that the constructor does not register itself.
        SimpleIoc.Default.Unregister<MainWindowViewModel>();

        SimpleIoc.Default.Unregister<ConfigurationDataViewModel>();

        SimpleIoc.Default.Unregister<NotificationsViewModel>();

        SimpleIoc.Default.Unregister<ClientVisualState>();
        // The interface mapping is removed together with ClientVisualState, whose instance its
        // factory returns, so neither of them resolves to the old object afterwards.
        SimpleIoc.Default.Unregister<ViewModelContracts.ICoreViewModel>();

        SimpleIoc.Default.Unregister<KeyboardManager>();

        // Only the container's registration is removed here; ResourceManager.Instance itself is
        // not changed by this call.
        SimpleIoc.Default.Unregister<ResourceManager>();

        SimpleIoc.Default.Unregister<mTubeDiamControlViewModel>();

        SimpleIoc.Default.Unregister<UserMacroControlViewModel>();

        SimpleIoc.Default.Unregister<DiagnosticViewModel>();

        SimpleIoc.Default.Unregister<ColorSetupViewModel>();

        SimpleIoc.Default.Unregister<SheetAlignmentViewModel>();

        SimpleIoc.Default.Unregister<MacrosSettingsViewModel>();

        SimpleIoc.Default.Unregister<Modbus.ViewModels.ModbusViewModel>();

        // The type is written with its Calibration.ViewModels prefix; it is the same type the
        // GantryAlignmentViewModel property resolves.
        SimpleIoc.Default.Unregister<Calibration.ViewModels.GantryAlignmentViewModel>();

        SimpleIoc.Default.Unregister<MultiplexerSettingsViewModel>();

        SimpleIoc.Default.Unregister<MotorsSettingsViewModel>();

        SimpleIoc.Default.Unregister<PasswordViewModel>();

        // Cleanup names only part of the constructor's registrations. Models.MacroSettings,
        // AccessControlViewModel, ListRecentFilesManager, RecentFilesViewModel and
        // AccessPasswordRequestViewModel are not unregistered and stay in the container.
        SimpleIoc.Default.Unregister<ProbingViewModel>();
    }

    #endregion
}
}
