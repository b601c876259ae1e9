using System.Collections.Generic;

namespace Plugins.Pendant.Resources.Languages
{
    /// <summary>
    /// This class holds all the attached Language templates that will be loaded within the Plugin app.
    /// </summary>
    internal static class LangTemplatesListBuilder
    {
        internal static List<string> GetLanguageTemplates { get; }

        static LangTemplatesListBuilder()
        {
            // {0} is filled with a language code by string.Format; the plugin template comes last
            // so its strings load after the shared ones.
            GetLanguageTemplates = new List<string>
            {
                "pack://application:,,,/Shared;component/Resources/Languages/lang.{0}.xaml",
                "pack://application:,,,/Plugins.Pendant;component/Resources/Languages/lang.{0}.xaml"
            };
        }
    }
}
