using System.Collections.Generic;

namespace Common.Resources.Languages
{
    /// <summary>
    /// The language dictionaries of the client application.
    /// </summary>
    public class LanguageConfigManager
    {
        /// <summary>
        /// Gets the pack URI templates of the client's language dictionaries; {0} is the two-letter
        /// language name. Common's and Shared's strings come first, the application's own last.
        /// </summary>
        /// <returns>The templates.</returns>
        public List<string> GetLanguageTemplates()
        {
            return new List<string>
            {
                "pack://application:,,,/Common;component/Resources/Languages/lang.{0}.xaml",
                "pack://application:,,,/Shared;component/Resources/Languages/lang.{0}.xaml",
                "pack://application:,,,/Resources/Languages/lang.{0}.xaml"
            };
        }
    }
}
