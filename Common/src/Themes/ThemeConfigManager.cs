using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Themes
{
    /// <summary>
    /// The themes of the client application.
    /// </summary>
    public class ThemeConfigManager
    {
        /// <summary>
        /// Gets the client's themes: for each theme key, Common's colors followed by the brushes made from them.
        /// </summary>
        /// <returns>The themes.</returns>
        public List<ThemeEntity> GetThemes()
        {
            return ThemeManager.AvailableThemeKeys.Select(key => new ThemeEntity(key)
            {
                Resources = new List<Uri>
                {
                    new Uri($"pack://application:,,,/Common;component/Resources/Themes/{key}/Colors.xaml"),
                    new Uri("pack://application:,,,/Common;component/Resources/Themes/Brushes.xaml")
                }
            }).ToList();
        }
    }
}
