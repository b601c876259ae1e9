using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common.EventArgs;
using Common.Helpers.Methods;

namespace Common.Themes
{
    /// <summary>
    /// Keeps the available themes and merges the dictionaries of the applied one into the application resources.
    /// </summary>
    public class ThemeManager
    {
        private readonly List<ResourceDictionary> _themeDictionaries = new List<ResourceDictionary>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeManager"/> class with the client's themes.
        /// </summary>
        /// <param name="configManager">The theme configuration of the client.</param>
        public ThemeManager(ThemeConfigManager configManager)
            : this(configManager.GetThemes)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeManager"/> class.
        /// </summary>
        /// <param name="themesProvider">Gives the available themes.</param>
        public ThemeManager(Func<List<ThemeEntity>> themesProvider)
        {
            AvailableThemes = themesProvider();
        }

        /// <summary>
        /// Occurs when a theme is applied; the data is its key.
        /// </summary>
        public event EventHandler<EventArgs<string>> ThemeChanged;

        /// <summary>
        /// Gets the theme keys. Each key names the folder Resources/Themes/{key} of the theme's dictionaries.
        /// </summary>
        public static List<string> AvailableThemeKeys { get; } = new List<string> { "DarkMatter" };

        /// <summary>
        /// Gets the available themes.
        /// </summary>
        public List<ThemeEntity> AvailableThemes { get; }

        /// <summary>
        /// Gets the applied theme.
        /// </summary>
        public ThemeEntity CurrentTheme { get; private set; }

        /// <summary>
        /// Applies a theme by its key; an unknown key applies the first theme.
        /// </summary>
        /// <param name="themeId">The theme key.</param>
        public void ApplyTheme(string themeId)
        {
            ApplyTheme(AvailableThemes.FirstOrDefault(t => t.ThemeId == themeId) ?? AvailableThemes.FirstOrDefault());
        }

        /// <summary>
        /// Applies a theme: the dictionaries of the previous theme are replaced by its own.
        /// </summary>
        /// <param name="theme">The theme.</param>
        public void ApplyTheme(ThemeEntity theme)
        {
            if (theme == null)
            {
                return;
            }

            HelperMethods.RunInDispatcherThread(() =>
            {
                var merged = Application.Current.Resources.MergedDictionaries;
                foreach (var dictionary in _themeDictionaries)
                {
                    merged.Remove(dictionary);
                }

                _themeDictionaries.Clear();
                MergeDictionaries(theme.Resources);
            });

            CurrentTheme = theme;
            ThemeChanged.Raise(this, new EventArgs<string>(theme.ThemeId));
        }

        /// <summary>
        /// Adds the dictionaries of a part to the themes with the same keys; those of the applied
        /// theme are merged at once.
        /// </summary>
        /// <param name="themes">The part's themes.</param>
        public void MergeResources(List<ThemeEntity> themes)
        {
            foreach (var theme in themes)
            {
                var existing = AvailableThemes.FirstOrDefault(t => t.ThemeId == theme.ThemeId);
                if (existing == null)
                {
                    AvailableThemes.Add(theme);
                    continue;
                }

                existing.Resources.AddRange(theme.Resources);
                if (existing == CurrentTheme)
                {
                    HelperMethods.RunInDispatcherThread(() => MergeDictionaries(theme.Resources));
                }
            }
        }

        /// <summary>
        /// Sets the shown names of the themes from the resources "Theme{key}"; a theme without one shows its key.
        /// </summary>
        public void UpdateNames()
        {
            foreach (var theme in AvailableThemes)
            {
                theme.Name = Application.Current?.TryFindResource("Theme" + theme.ThemeId) as string ?? theme.ThemeId;
            }
        }

        private void MergeDictionaries(IEnumerable<Uri> sources)
        {
            foreach (var source in sources)
            {
                var dictionary = new ResourceDictionary { Source = source };
                _themeDictionaries.Add(dictionary);
                Application.Current.Resources.MergedDictionaries.Add(dictionary);
            }
        }
    }
}
