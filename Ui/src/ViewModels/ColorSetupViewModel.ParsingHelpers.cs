/*
 * Checks whether a text value can be turned into a WPF color, and whether a resource dictionary
 * was loaded from the active theme. TryParseColor screens the text by prefix and length before
 * handing it to ColorConverter. IsCurrentTheme compares the dictionary's source string with the
 * theme manager's current theme id. The one-line helpers below wrap the string, Uri and converter
 * calls that both methods use.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Common;
using Common.Themes;
using GalaSoft.MvvmLight;
using static ProtectionRuntime.HiddenStrings;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool 
            TryParseColor (
                    object a,
                    out System.Windows.Media.Color c
                                                )
        {
            c = default(System.Windows.Media.Color);
            // Text that lacks the prefix returned by DecryptString(134716) is rejected before any
            // conversion.
            if (!StartsWithText(a, DecryptString(134716)))
                return false;
            int length = GetTextLength(a);
            // Only lengths 7 or 9 pass: 8 gives (8-1)%2 = 1 and is rejected.
            if (length < 7 || length > 9 || (length - 1) % 2 > 0)
                return false;
            bool returnValue;
            try
            {
                object someValue = ConvertFromText(a);
                if (someValue != null)
                {
                    c = (Color)someValue;
                    returnValue = true;
                }
                else
                {
                    returnValue = false;
                }
            }
            catch (System.FormatException)
            {
                returnValue = false;
            }
            return returnValue;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool 
            IsCurrentTheme (
                    System.Windows.ResourceDictionary a
                                                )
        {
            // A null dictionary, or one with no Source or an empty source string, never counts as
            // the current theme.
            if (a == null)
                return false;
            if (AreEqual(GetSource(a), null))
                return false;
            if (IsNullOrEmptyText(GetOriginalString(GetSource(a))))
                return false;
            // string.Equals is ordinal and case-sensitive, so the source must match ThemeId
            // exactly.
            return TextEquals(
                    GetOriginalString(GetSource(a)),
                        themeManager.CurrentTheme.ThemeId
                                     );
        }

        private static bool StartsWithText(object text, string prefix) => ((string)text).StartsWith(prefix);

        private static int GetTextLength(object text) => ((string)text).Length;

        private static object ConvertFromText(object text) => ColorConverter.ConvertFromString((string)text);

        private static bool AreEqual(object a, object b) => Equals(a, b);

        private static System.Uri GetSource(ResourceDictionary dictionary) => dictionary.Source;

        private static string GetOriginalString(System.Uri uri) => uri.OriginalString;

        private static bool IsNullOrEmptyText(string text) => string.IsNullOrEmpty(text);

        private static bool TextEquals(string a, string b) => string.Equals(a, b);
    }
}
