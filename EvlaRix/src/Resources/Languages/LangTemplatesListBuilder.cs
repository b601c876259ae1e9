/*
 * Holds one pack URI format for language resource dictionaries. The doubled braces leave a literal
 * {0} placeholder for string formatting, so formatting with "en" gives .../Languages/lang.en.xaml.
 */
using System.Collections.Generic;

namespace EvlaRix.Resources.Languages
{
    internal static class LangTemplatesListBuilder
    {
        static LangTemplatesListBuilder()
        {
            GetLanguageTemplates = new List<string>
            {
                $"pack://application:,,,/{nameof(EvlaRix)};component/Resources/Languages/lang.{{0}}.xaml"
            };
        }

        internal static List<string> GetLanguageTemplates { get; }
    }
}
