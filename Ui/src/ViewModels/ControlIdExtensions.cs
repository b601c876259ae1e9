using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using Ui.Core;

namespace Ui.ViewModels
{
    /// <summary>
    /// Reaches the controller's controls by name from the view models.
    /// </summary>
    internal static class ControlIdExtensions
    {
        /// <summary>
        /// The id of the control with this name.
        /// </summary>
        public static CompositeID AsCompId(this string controlName)
        {
            return SimpleIoc.Default.GetInstance<PmControls>().GetCompositeId(controlName);
        }

        /// <summary>
        /// Whether the controller reports the control as enabled.
        /// </summary>
        public static bool IsEnabled(this CompositeID control)
        {
            return SimpleIoc.Default.GetInstance<PmControls>().IsEnabled(control);
        }

        /// <summary>
        /// Whether the controller reports the control as active.
        /// </summary>
        public static bool IsActive(this CompositeID control)
        {
            return SimpleIoc.Default.GetInstance<PmControls>().IsActive(control);
        }
    }
}
