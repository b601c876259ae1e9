using System.Globalization;
using System.Windows;
using System.Windows.Markup;

namespace Ui.Views
{
    /// <summary>
    /// Prepares views before their markup loads: WPF formats bound numbers and dates in en-US
    /// unless a view's Language says otherwise, so each view takes the UI culture.
    /// </summary>
    internal static class ViewLocalization
    {
        /// <summary>
        /// Gives the view the current UI culture.
        /// </summary>
        public static void PrepareView(FrameworkElement view)
        {
            view.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
        }

        /// <summary>
        /// Same as <see cref="PrepareView"/>, under the name the settings tabs call.
        /// </summary>
        public static void OnViewCreated(FrameworkElement view)
        {
            PrepareView(view);
        }
    }
}
