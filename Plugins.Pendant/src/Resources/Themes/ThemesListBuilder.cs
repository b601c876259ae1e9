/*
 * Builds one ThemeEntity per key in ThemeManager.AvailableThemeKeys, each holding four pack URIs:
 * the Common theme colors, the Common brushes, the Pendant theme colors and the Pendant brushes,
 * in that order.
 */
using System;
using System.Collections.Generic;
using Common.Themes;

namespace Plugins.Pendant.Resources.Themes
{
    /// <summary>
    /// This class holds all the resource dictionaries for every theme that need to be loaded within the Plugin app.
    /// </summary>
    internal static class ThemesListBuilder
    {
        internal static List<ThemeEntity> GetThemes { get; }

        static ThemesListBuilder()
        {
            GetThemes = new List<ThemeEntity>();

            // With no available keys the list stays empty.
            foreach (var themeKey in ThemeManager.AvailableThemeKeys)
            {
                // For a key "Dark", the colors URIs end in "Themes/Dark/Colors.xaml", while both
                // Brushes.xaml URIs are the same for every theme.
                GetThemes.Add(new ThemeEntity(themeKey)
                {
                    Resources = new List<Uri>
                    {
                        new Uri($"pack://application:,,,/Common;component/Resources/Themes/{themeKey}/Colors.xaml"),
                        new Uri("pack://application:,,,/Common;component/Resources/Themes/Brushes.xaml"),
                        new Uri($"pack://application:,,,/Plugins.Pendant;component/Resources/Themes/{themeKey}/Colors.xaml"),
                        new Uri("pack://application:,,,/Plugins.Pendant;component/Resources/Themes/Brushes.xaml"),
                    }
                });
            }
        }
    }
}
