/*
 * Four static classes each build a fixed list once, in a static constructor, and expose it through
 * a getter-only property. ResourceData lists three style dictionaries in the Plasma assembly.
 * ThemeData makes one ThemeEntity per key in ThemeManager.AvailableThemeKeys, pointing at a style
 * file named after that key. LanguageData holds a URI template for language dictionaries, and
 * ConfigKeysData holds key strings. Each property returns the stored list itself, so a caller that
 * adds or removes items changes what every later caller sees.
 */
namespace Plasma
{
    using System.Collections.Generic;

    using Common.Models;
    using Common.Themes;

    internal static class ResourceData
    {
        private static readonly List<ResourceInfo> FileResources;

        static ResourceData()
        {
            // The relative "/Plasma;component/..." form resolves against resources compiled into
            // the Plasma assembly.
            FileResources = new List<ResourceInfo>
                                {
                                    new ResourceInfo(new System.Uri("/Plasma;component/Styles/DataGrid.xaml", System.UriKind.Relative)),
                                    new ResourceInfo(new System.Uri("/Plasma;component/Styles/Generic.xaml", System.UriKind.Relative)),
                                    new ResourceInfo(new System.Uri("/Plasma;component/Styles/MultiView.xaml", System.UriKind.Relative))
                                };
        }

        internal static List<ResourceInfo> FileResourcesList
        {
            get { return ResourceData.FileResources; }
        }
    }

    internal static class ThemeData
    {
        private static readonly List<ThemeEntity> AvailableThemes;

        static ThemeData()
        {
            AvailableThemes = new List<ThemeEntity>();

            // The keys are read once, on first use of ThemeData, so keys that ThemeManager gains
            // later are not listed.
            foreach (var themeEntry in ThemeManager.AvailableThemeKeys)
            {
                // A key Dark yields the single resource "/Plasma;component/Styles/Dark.xaml".
                AvailableThemes.Add(
                    new ThemeEntity(themeEntry)
                        {
                            Resources = new List<System.Uri>
                            {
                                new System.Uri(string.Format("/Plasma;component/Styles/{0}.xaml", themeEntry), System.UriKind.Relative)
                            }
                        });
            }
        }

        internal static List<ThemeEntity> AvailableThemesList
        {
            get { return ThemeData.AvailableThemes; }
        }
    }

    internal static class LanguageData
    {
        private static readonly List<string> LanguageTemplates;

        static LanguageData()
        {
            // {0} is the two-letter language name; a language without a file falls back to English.
            LanguageTemplates = new List<string>
            {
                "pack://application:,,,/Plasma;component/Resources/Languages/lang.{0}.xaml"
            };
        }

        /// <summary>
        /// Callers must fill the {0} placeholder with string.Format before loading the URI.
        /// </summary>
        internal static List<string> LanguageTemplatesList
        {
            get { return LanguageData.LanguageTemplates; }
        }
    }

    internal static class ConfigKeysData
    {
        private static readonly List<string> ConfigKeys;

        static ConfigKeysData()
        {
            ConfigKeys = new List<string>
            {
                "CONFIG_KEY_PLACEHOLDER"
            };
        }

        internal static List<string> ConfigKeysList
        {
            get { return ConfigKeysData.ConfigKeys; }
        }
    }
}
