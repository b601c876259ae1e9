using System;
using System.Collections.Generic;

namespace Common.Themes
{
    /// <summary>
    /// A theme: its key and the resource dictionaries that make it up.
    /// </summary>
    public class ThemeEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeEntity"/> class.
        /// </summary>
        /// <param name="themeId">The theme key, one of <see cref="ThemeManager.AvailableThemeKeys"/>.</param>
        public ThemeEntity(string themeId)
        {
            ThemeId = themeId;
            Name = themeId;
        }

        /// <summary>
        /// Gets the theme key.
        /// </summary>
        public string ThemeId { get; }

        /// <summary>
        /// Gets or sets the shown name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the resource dictionaries of the theme, merged in list order.
        /// </summary>
        public List<Uri> Resources { get; set; } = new List<Uri>();

        /// <inheritdoc />
        public override string ToString()
        {
            return Name;
        }
    }
}
