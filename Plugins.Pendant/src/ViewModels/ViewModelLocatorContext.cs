using System;
using System.Windows;
using Common.Resources.Languages;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.Persistence;
using Plugins.Pendant.Resources.Languages;
using Plugins.Pendant.Resources.Themes;
using Plugins.Pendant.UsbNotificationModule;
using Shared.Core;
using Common.Themes;


namespace Plugins.Pendant.ViewModels
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocatorContext
    {
        #region Singleton

        /// <summary>
        /// Registers the plugin services and view models.
        /// </summary>
        static ViewModelLocatorContext()
        {
            // Registration order below is not significant; SimpleIoc creates each instance lazily,
            // on its first GetInstance call, not at registration.
            SimpleIoc.Default.Register<PendantProfileFactory>();
            // Passing true creates the instance immediately, so PendantControls exists before any
            // view model asks for it.
            SimpleIoc.Default.Register<PendantControls>(true);
            // The factory lambda defers building the language list until the manager is first
            // resolved; true creates it right away.
            SimpleIoc.Default.Register(() => new LocalizationManager(() =>
            {
                return LangTemplatesListBuilder.GetLanguageTemplates;
            }), true);

            // Unlike the other managers this one is registered without true, so it is built lazily
            // on first request.
            SimpleIoc.Default.Register(() => new ThemeManager(() =>
            {
                return ThemesListBuilder.GetThemes;
            }));

            // Created eagerly so the configuration is available as soon as the locator type is
            // first touched.
            SimpleIoc.Default.Register<XMLConfig>(true);
            SimpleIoc.Default.Register<PendantDeviceManager>();
            SimpleIoc.Default.Register<PendantCore>();
            SimpleIoc.Default.Register<PendantKeyboardManager>();
            SimpleIoc.Default.Register<PendantMainViewModel>();
            SimpleIoc.Default.Register<PendantVisualState>();
           // UsbNotification is registered here but none of the properties below expose it; it is
           // only reached by direct GetInstance calls.
           SimpleIoc.Default.Register<UsbNotification>();
            SimpleIoc.Default.Register<Whb04BNewDeviceSelectionViewModel>();
            SimpleIoc.Default.Register<IPendantSettingsViewModel>(() => new PlcmR1SettingsViewModel(), PendantInputType.PlPendant.ToString());
        }

        #endregion

        #region Overrides Methods

        /// <summary>
        /// For use in cleanup when using MVVM Light.
        /// WARNING: 'SimpleIoc.Default.Reset()' will result in the unintended disconnection 
        /// of singleton service-dependent view models from their service instances, 
        /// and the unintended connection of singleton service-dependent view models 
        /// to either the default or a different service instance. 
        /// http://www.mvvmlight.net/std_soup
        /// 
        /// It means that if we call 'SimpleIoc.Default.Reset()' then all singleton instances in 
        /// default ioc container will be unregistered. 
        /// If this function will attempt to take any instance from default container after calling 
        /// 'SimpleIoc.Default.Reset()' then it would failed throwing an exception "Type not found in cache: [TYPE]"
        /// </summary>
        public void Cleanup()
        {
            // Unregistering each type disposes nothing shown here; it only drops the cached
            // singleton and its registration, so later GetInstance calls for these types throw.
            SimpleIoc.Default.Unregister<LocalizationManager>();
            SimpleIoc.Default.Unregister<PendantProfileFactory>();
            SimpleIoc.Default.Unregister<PendantControls>();
            SimpleIoc.Default.Unregister<ThemeManager>();
            SimpleIoc.Default.Unregister<XMLConfig>();
            // PendantDeviceManager and PendantProfileFactory differ in treatment: the device
            // manager stays registered after cleanup while the factory is removed.
            SimpleIoc.Default.Unregister<PendantCore>();
            SimpleIoc.Default.Unregister<PendantKeyboardManager>();
            SimpleIoc.Default.Unregister<PendantMainViewModel>();
            SimpleIoc.Default.Unregister<PendantVisualState>();
            SimpleIoc.Default.Unregister<UsbNotification>();
            SimpleIoc.Default.Unregister<Whb04BNewDeviceSelectionViewModel>();
        }

        #endregion

        #region Specific ViewModel

        #region Abstract Pendant Devices

        /// <summary>
        /// The controller view models are resolved through the interface with the device type name
        /// as the key, so they must be registered under that exact key; the cast throws if the
        /// keyed instance is of another type.
        /// </summary>
        public XInputViewModel XInputViewModel
        {
            get
            {
                return (XInputViewModel)SimpleIoc.Default.GetInstance<IPendantControllerViewModel>(PendantInputType.XInput.ToString());
            }
        }

        public PlcmR1ViewModel PlcmR1ViewModel
        {
            get
            {
                // PlcmR1 shares the PlPendant key with its settings view model below, told apart
                // only by the requested interface.
                return (PlcmR1ViewModel)SimpleIoc.Default.GetInstance<IPendantControllerViewModel>(PendantInputType.PlPendant.ToString());
            }
        }

        public PlcmR1SettingsViewModel PlcmR1SettingsViewModel
        {
            get
            {
                return (PlcmR1SettingsViewModel)SimpleIoc.Default.GetInstance<IPendantSettingsViewModel>(PendantInputType.PlPendant.ToString());
            }
        }

        public Whb04LViewModel Whb04LViewModel
        {
            get
            {
                return (Whb04LViewModel)SimpleIoc.Default.GetInstance<IPendantControllerViewModel>(PendantInputType.Whb04LPendant.ToString());
            }
        }

        public Whb04BGrayViewModel Whb04BGrayViewModel
        {
            get
            {
                return (Whb04BGrayViewModel)SimpleIoc.Default.GetInstance<IPendantControllerViewModel>(PendantInputType.Whb04BGray.ToString());
            }
        }

        public Whb04BOrangeViewModel Whb04BOrangeViewModel
        {
            get
            {
                return (Whb04BOrangeViewModel)SimpleIoc.Default.GetInstance<IPendantControllerViewModel>(PendantInputType.Whb04BOrange.ToString());
            }
        }

        #endregion

        public PendantMainViewModel PendantMainViewModel
        {
            get
            {
                return SimpleIoc.Default.GetInstance<PendantMainViewModel>();
            }
        }

        public PendantSettingsViewModel PendantSettingsViewModel
        {
            get
            {
                // PendantSettingsViewModel is not registered in the static constructor above, so
                // this getter depends on registration elsewhere or it throws.
                return SimpleIoc.Default.GetInstance<PendantSettingsViewModel>();
            }
        }

        public PendantCore PendantCore
        {
            get
            {
                return SimpleIoc.Default.GetInstance<PendantCore>();
            }
        }

        public PendantKeyboardManager PendantKeyboardManager
        {
            get
            {
                return SimpleIoc.Default.GetInstance<PendantKeyboardManager>();
            }
        }

        public XMLConfig XMLConfig
        {
            get
            {
                return SimpleIoc.Default.GetInstance<XMLConfig>();
            }
        }

        /// <summary>
        /// Gets the PendantControls service.
        /// </summary>
        public PendantControls PendantControls
        {
            get
            {
                return SimpleIoc.Default.GetInstance<PendantControls>();
            }
        }

        public PendantVisualState PendantVisualState
        {
            get
            {
                return SimpleIoc.Default.GetInstance<PendantVisualState>();
            }
        }

        public Whb04BNewDeviceSelectionViewModel Whb04BNewDeviceSelectionViewModel
        {
            get
            {
                return SimpleIoc.Default.GetInstance<Whb04BNewDeviceSelectionViewModel>();
            }
        }

        #endregion
    }
}
