/*
 * Sets up a single MvvmLight SimpleIoc container holding the application's view models and exposes
 * each one as an instance property that XAML bindings can read. The static constructor points the
 * common service locator at that container and registers every type once, before any locator
 * instance exists. Each getter then asks the locator for its type, and Cleanup removes those
 * registrations again.
 */
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using Plasma.Aspiration.ViewModels;
using Plasma.ViewModels.Child;
using Plasma.ViewModels.Settings;

namespace Plasma.ViewModels
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class PlasmaViewModelLocator
    {
        /// <summary>
        /// Registers the view models with the IoC container.
        /// </summary>
        static PlasmaViewModelLocator()
        {
            // All getters resolve through ServiceLocator.Current, so this provider must be set
            // before any of them runs; the static constructor guarantees that by running before
            // the first locator instance is created.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // Register view models
            SimpleIoc.Default.Register<PlasmaMainWindowViewModel>(() => new PlasmaMainWindowViewModel(new Wpf.DialogService.Services.DialogService()));
            // Types registered without a factory are built by SimpleIoc on first request through
            // their constructor, unlike PlasmaMainWindowViewModel above, whose factory hands it a
            // new DialogService.
            SimpleIoc.Default.Register<SimSettingsViewModel>();
            SimpleIoc.Default.Register<MoveParamsViewModel>();
            SimpleIoc.Default.Register<RegulationParamsViewModel>();
            SimpleIoc.Default.Register<WorkingProcessViewModel>();
            SimpleIoc.Default.Register<PlasmaSettingsViewModel>();
            SimpleIoc.Default.Register<PresetViewModel>();
            SimpleIoc.Default.Register<PresetApplyForEachViewModel>();
            SimpleIoc.Default.Register<PlasmaClientVisualState>();
            SimpleIoc.Default.Register<AspirationControlViewModel>();
            SimpleIoc.Default.Register<OhmicSensorSettingsViewModel>();
        }

        /// <summary>
        /// Gets the SimSettingsViewModel property.
        /// </summary>
        public SimSettingsViewModel SimSettingsViewModel
        {
            get
            {
                // GetInstance without a key returns the container's default instance, creating it
                // on the first call and returning that same object afterwards, so every binding to
                // this property shares one view model.
                return ServiceLocator.Current.GetInstance<SimSettingsViewModel>();
            }
        }

        /// <summary>
        /// Gets the PlasmaMainWindowViewModel property.
        /// </summary>
        public PlasmaMainWindowViewModel PlasmaMainWindowViewModel
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PlasmaMainWindowViewModel>();
            }
        }

        /// <summary>
        /// Gets the MoveParamsViewModel property.
        /// </summary>
        public MoveParamsViewModel MoveParamsViewModelProperty
        {
            // The property name ends in Property while the type name does not, so bindings must
            // use this exact name; several getters below follow the same pattern.
            get { return ServiceLocator.Current.GetInstance<MoveParamsViewModel>(); }
        }

        /// <summary>
        /// Gets the RegulationParamsViewModel property.
        /// </summary>
        public RegulationParamsViewModel RegulationParamsViewModelProperty
        {
            get { return ServiceLocator.Current.GetInstance<RegulationParamsViewModel>(); }
        }

        /// <summary>
        /// Gets the WorkingProcessViewModel property.
        /// </summary>
        public WorkingProcessViewModel WorkingProcessViewModelProperty
        {
            get
            {
                return ServiceLocator.Current.GetInstance<WorkingProcessViewModel>();
            }
        }

        /// <summary>
        /// Gets the PlasmaSettingsViewModel property.
        /// </summary>
        public PlasmaSettingsViewModel PlasmaSettingsViewModel
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PlasmaSettingsViewModel>();
            }
        }

        /// <summary>
        /// Gets the PresetViewModel property.
        /// </summary>
        public PresetViewModel PresetViewModelProperty
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PresetViewModel>();
            }
        }

        /// <summary>
        /// Gets the PresetApplyForEachViewModel property.
        /// </summary>
        public PresetApplyForEachViewModel PresetApplyForEachViewModelProperty
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PresetApplyForEachViewModel>();
            }
        }

        /// <summary>
        /// Gets the PlasmaClientVisualState property.
        /// </summary>
        public PlasmaClientVisualState PlasmaClientVisualState
        {
            get
            {
                // Registered like the view models, so this visual state object is also shared by
                // every binding that reads it.
                return ServiceLocator.Current.GetInstance<PlasmaClientVisualState>();
            }
        }

        
        /// <summary>
        /// Gets the AspirationControlViewModel property.
        /// </summary>
        public AspirationControlViewModel AspirationControlViewModelProperty
        {
            get
            {
                // Resolves the same shared instance on each read, so state changed through one
                // view is visible to all views bound here.
                return ServiceLocator.Current.GetInstance<AspirationControlViewModel>();
            }
        }

        /// <summary>
        /// Gets the OhmicSensorSettingsViewModel property.
        /// </summary>
        public OhmicSensorSettingsViewModel OhmicSensorSettingsViewModel
        {
            get
            {
                return ServiceLocator.Current.GetInstance<OhmicSensorSettingsViewModel>();
            }
        }
        
        /// <summary>
        /// Removes the registrations made in the static constructor, and with them the instances
        /// SimpleIoc created; the static constructor never runs again, so nothing re-registers
        /// these types after this call.
        /// </summary>
        internal static void Cleanup()
        {
            // Each Unregister here matches one Register in the static constructor, so a view model
            // added there needs a line here too, or it will outlive the cleanup.
            SimpleIoc.Default.Unregister<PlasmaMainWindowViewModel>();
            SimpleIoc.Default.Unregister<SimSettingsViewModel>();
            SimpleIoc.Default.Unregister<MoveParamsViewModel>();
            SimpleIoc.Default.Unregister<RegulationParamsViewModel>();
            SimpleIoc.Default.Unregister<WorkingProcessViewModel>();
            SimpleIoc.Default.Unregister<PlasmaSettingsViewModel>();
            SimpleIoc.Default.Unregister<PresetViewModel>();
            SimpleIoc.Default.Unregister<PresetApplyForEachViewModel>();
            SimpleIoc.Default.Unregister<PlasmaClientVisualState>();
            SimpleIoc.Default.Unregister<AspirationControlViewModel>();
            SimpleIoc.Default.Unregister<OhmicSensorSettingsViewModel>();
        }
    }
}
