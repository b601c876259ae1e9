/*
 * Builds, once, the ordered list of XAML resource dictionaries the plugin loads, each as a pack
 * URI wrapped in a ResourceInfo. Entries from the Common assembly come first (locator, shared
 * static resources, theme constants, geometry and styles), followed by the Plugins.Pendant
 * locator, converters, theme files, drawing styles and data templates. The list keeps this
 * sequence, so a consumer that merges the dictionaries in order sees the Common entries before the
 * Pendant ones.
 */
using System;
using System.Collections.Generic;
using Common.Models;

namespace Plugins.Pendant.Resources
{
    /// <summary>
    /// This class holds all the resource dictionaries that need to be loaded within the Plugin app.
    /// </summary>
    internal static class ResourceListBuilder
    {
        /// <summary>
        /// Filled by the static constructor; every read returns that same list instance.
        /// </summary>
        internal static List<ResourceInfo> GetResources { get; }

        /// <summary>
        /// Runs once, before the first access to GetResources. A malformed URI here would throw
        /// inside the type initializer and surface as a TypeInitializationException on that first
        /// access.
        /// </summary>
        static ResourceListBuilder()
        {
            // Note: Order is important.
            GetResources = new List<ResourceInfo>
            {
                new ResourceInfo(new Uri("pack://application:,,,/Common;component/Resources/ViewModelLocator.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Common;component/Resources/SharedStaticResources.xaml")),

                new ResourceInfo(new Uri("pack://application:,,,/Common;component/Resources/Themes/Constants.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Common;component/Resources/Themes/Geometry.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Common;component/Resources/Themes/Default/DefaultStyles.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Common;component/Resources/Themes/Default/Styles.xaml")),

                new ResourceInfo(new Uri("pack://application:,,,/Plugins.Pendant;component/Resources/PendantLocator.xaml")),

                new ResourceInfo(new Uri("pack://application:,,,/Plugins.Pendant;component/Resources/Themes/Converters.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Plugins.Pendant;component/Resources/Themes/Constants.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Plugins.Pendant;component/Resources/Themes/Geometry.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Plugins.Pendant;component/Resources/Themes/Default/DefaultStyles.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Plugins.Pendant;component/Resources/Themes/Default/Styles.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Plugins.Pendant;component/Drawing/DrawingStyles.xaml")),
                new ResourceInfo(new Uri("pack://application:,,,/Plugins.Pendant;component/Resources/DataTemplates.xaml")),
            };
        }
    }
}
