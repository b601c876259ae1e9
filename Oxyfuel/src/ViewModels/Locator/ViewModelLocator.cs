using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

using Wpf.DialogService.Services;
using Oxyfuel.ViewModels.Child;

namespace Oxyfuel.ViewModels.Locator {
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class ViewModelLocator {
        /// <summary>
        /// The static constructor runs once per application domain, however many locator instances
        /// XAML creates, so each type is registered only once.
        /// </summary>
        static ViewModelLocator() {
            // This must come before any property getter runs, because every getter resolves
            // through ServiceLocator.Current, which calls this provider.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // With no factory given, SimpleIoc builds the instance through its constructor on the
            // first GetInstance call, then keeps and reuses it.
            SimpleIoc.Default.Register<OxyConfigurationViewModel>();

            // This viewmodel is a singleton because of the dialog service.
            SimpleIoc.Default.Register<OxyMainWindowViewModel>(() 
                => new OxyMainWindowViewModel(new DialogService()));

            // These registrations follow the same rule: one shared instance per type, created
            // lazily on first request.
            SimpleIoc.Default.Register<mIgnitionViewModel>();
            SimpleIoc.Default.Register<PreheatViewModel>();
            SimpleIoc.Default.Register<CuttingViewModel>();
            SimpleIoc.Default.Register<mSharedLEDsViewModel>();
            SimpleIoc.Default.Register<ParametersViewModel>();
            SimpleIoc.Default.Register<OxyClientVisualState>();
            SimpleIoc.Default.Register<SimSettingsViewModel>();
            SimpleIoc.Default.Register<OxyfuelPresetViewModel>();
            SimpleIoc.Default.Register<OxyfuelPresetApplyForEachViewModel>();
        }

        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator() {
        }

        public SimSettingsViewModel SimSettingsViewModel
        {
            // GetInstance without a key returns the cached default instance, so every binding to
            // this property sees the same object and its state.
            get { return ServiceLocator.Current.GetInstance<SimSettingsViewModel>(); }
        }

        /// <summary>
        /// All oxyfuel configuration logic.
        /// </summary>
        public OxyConfigurationViewModel OxyConfigurationViewModelProperty
        {
            get{ return ServiceLocator.Current.GetInstance<OxyConfigurationViewModel>(); }
        }

        /// <summary>
        /// All oxyfuel main window logic.
        /// </summary>
        public OxyMainWindowViewModel OxyMainWindowViewModelProperty
        {
            // The first read builds the view model through the factory above, together with its
            // DialogService. Later reads return that same instance.
            get{ return ServiceLocator.Current.GetInstance<OxyMainWindowViewModel>(); }
        }

        /// <summary>
        /// All ignition configuration and logic
        /// </summary>
        public mIgnitionViewModel mIgnitionViewModelProperty
        {
            get{ return ServiceLocator.Current.GetInstance<mIgnitionViewModel>(); }
        }

        /// <summary>
        /// All preheat configuration and logic.
        /// </summary>
        public PreheatViewModel mPreheatViewModelProperty
        {
            get{ return ServiceLocator.Current.GetInstance<PreheatViewModel>(); }
        }

        /// <summary>
        /// All cutting configuration etc
        /// </summary>
        public CuttingViewModel mCuttingViewModelProperty
        {
            get{ return ServiceLocator.Current.GetInstance<CuttingViewModel>(); }
        }

        /// <summary>
        /// LED stuff
        /// </summary>
        public mSharedLEDsViewModel mSharedLEDsViewModelProperty
        {
            get{ return ServiceLocator.Current.GetInstance<mSharedLEDsViewModel>(); }
        }

        /// <summary>
        /// Allows you view more details on each oxy parameter being used
        /// in the currently selected oxyfuel preset.
        /// </summary>
        public ParametersViewModel mParametersViewModelProperty
        {
            get{ return ServiceLocator.Current.GetInstance<ParametersViewModel>(); }
        }

        /// <summary>
        /// Visual state for oxyfuel client
        /// </summary>
        public OxyClientVisualState OxyClientVisualStateProperty
        {
            get { return ServiceLocator.Current.GetInstance<OxyClientVisualState>(); }
        }

        public OxyfuelPresetViewModel OxyfuelPresetViewModelProperty
        {
            get
            {
                return ServiceLocator.Current.GetInstance<OxyfuelPresetViewModel>(); 
            }
        }

        public OxyfuelPresetApplyForEachViewModel OxyfuelPresetApplyForEachViewModelProperty
        {
            get
            {
                return ServiceLocator.Current.GetInstance<OxyfuelPresetApplyForEachViewModel>();
            }
        }

        /// <summary>
        /// Unregister drops both the registration and any cached instance. After this call, every
        /// property getter fails, because the static constructor never runs again to re-register
        /// the types. The order does not matter here, since no registration depends on another.
        /// </summary>
        internal static void Cleanup() {
            SimpleIoc.Default.Unregister<OxyConfigurationViewModel>();
            SimpleIoc.Default.Unregister<OxyMainWindowViewModel>();
            SimpleIoc.Default.Unregister<mIgnitionViewModel>();
            SimpleIoc.Default.Unregister<PreheatViewModel>();
            SimpleIoc.Default.Unregister<CuttingViewModel>();
            SimpleIoc.Default.Unregister<mSharedLEDsViewModel>();
            SimpleIoc.Default.Unregister<ParametersViewModel>();
            SimpleIoc.Default.Unregister<OxyClientVisualState>();
            SimpleIoc.Default.Unregister<SimSettingsViewModel>();
            SimpleIoc.Default.Unregister<OxyfuelPresetViewModel>();
            SimpleIoc.Default.Unregister<OxyfuelPresetApplyForEachViewModel>();
        }
    }
}
