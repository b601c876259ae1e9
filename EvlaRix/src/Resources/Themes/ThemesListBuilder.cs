/*
 * Builds one theme entry per key in ThemeManager.AvailableThemeKeys, once, in the static
 * constructor. Each entry lists its own Themes/<key>/Colors.xaml and then the shared Brushes.xaml;
 * a key "Dark" would give .../Themes/Dark/Colors.xaml first.
 */
using Common.Themes;
using System;
using System.Collections.Generic;

namespace EvlaRix.Resources.Themes
{
    internal static class ThemesListBuilder
    {
        static ThemesListBuilder()
        {
            GetThemes = new List<ThemeEntity>();

            foreach (string itm in ThemeManager.AvailableThemeKeys)
            {
                GetThemes.Add(new ThemeEntity(itm)
                {
                    Resources = new List<Uri>()
                    {
                        new Uri($"pack://application:,,,/{nameof(EvlaRix)};component/Resources/Themes/{itm}/Colors.xaml"),
                        new Uri($"pack://application:,,,/{nameof(EvlaRix)};component/Resources/Themes/Brushes.xaml")
                    }
                });
            }
        }

        internal static List<ThemeEntity> GetThemes { get; }
    }
}
