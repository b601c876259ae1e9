using Common.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

namespace Common.ViewModels
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class CommonViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommonViewModelLocator"/> class.
        /// </summary>
        static CommonViewModelLocator()
        {
            // The locator provider must point at SimpleIoc before any property below resolves
            // through ServiceLocator.Current.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            // Passing true creates the CommonVisualState instance at registration rather than on
            // first request.
            SimpleIoc.Default.Register<CommonVisualState>(true);
            SimpleIoc.Default.Register<CommonTextInputViewModel>();
        }

        /// <summary>
        /// Cleans up.
        /// </summary>
        public static void Cleanup()
        {
            // A static constructor runs only once, so after Cleanup nothing registers these types
            // again and the properties cannot resolve them.
            SimpleIoc.Default.Unregister<CommonVisualState>();
            SimpleIoc.Default.Unregister<CommonTextInputViewModel>();
        }

#region Properties

        /// <summary>
        /// Gets the CommonTextInputViewModel instance.
        /// </summary>
        public CommonTextInputViewModel CommonTextInputViewModelInstance => ServiceLocator.Current.GetInstance<CommonTextInputViewModel>();

        /// <summary>
        /// Gets the CommonVisualState instance.
        /// </summary>
        public CommonVisualState CommonVisualState => ServiceLocator.Current.GetInstance<CommonVisualState>();

#endregion Properties
    }
}
