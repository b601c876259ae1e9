using System.Globalization;
using System.Windows.Markup;
using Common.Resources.Languages;
using GalaSoft.MvvmLight.Ioc;

namespace Oxyfuel.Views
{
    /// <summary>
    /// Gives the module's views the language the client shows.
    /// </summary>
    internal static class oTranslationManager
    {
        /// <summary>
        /// Returns the language of the client's current culture, or of the thread's UI culture
        /// before one is set.
        /// </summary>
        /// <returns>The language for an element's Language property.</returns>
        internal static XmlLanguage tmGetElementLanguage()
        {
            CultureInfo culture = SimpleIoc.Default.GetInstance<LocalizationManager>().CurrentCulture;
            return XmlLanguage.GetLanguage((culture ?? CultureInfo.CurrentUICulture).IetfLanguageTag);
        }
    }
}
