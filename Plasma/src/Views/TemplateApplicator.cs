namespace Plasma.Views
{
    using System.Windows;

    /// <summary>
    /// Gives the module's views the theme's style of the control they derive from.
    /// </summary>
    internal static class TemplateApplicator
    {
        /// <summary>
        /// Makes a view use the style the current theme defines for its base control (an implicit
        /// style reaches controls of exactly its type only); the style follows theme changes.
        /// </summary>
        /// <param name="element">The view.</param>
        internal static void ApplySystemTheme(FrameworkElement element)
        {
            element.SetResourceReference(FrameworkElement.StyleProperty, element.GetType().BaseType);
        }
    }
}
