/*
 * Hides a bound string by returning an empty string when it equals, ignoring case, any of the
 * '|'-separated entries in the parameter. Otherwise the original value comes back unchanged. It
 * only converts one way.
 */
using System;
using System.Windows;

namespace Ui.Helpers
{
    class ParameterizedStringToEmptyStringConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            var source = value as string ;
            var parameters = parameter as string ;
            // A null, empty or non-string value passes through as it is, because the 'as' cast
            // yields null.
            if (string.IsNullOrEmpty(source))
            {
                return value;
            }
            if (string.IsNullOrEmpty(parameters))
            {
                return value;
            }
            // Example: with parameter "n/a|none", the value "NONE" becomes "" and "Other" is
            // returned unchanged. Empty entries, as in "a||b", never match, because the source is
            // known to be non-empty here.
            var paramaterArray = parameters.Split('|');

            for (int i = 0; i < paramaterArray.Length; i++)
            {
                if (string.Equals(source, paramaterArray[i], StringComparison.OrdinalIgnoreCase))
                {
                    return string.Empty;
                }
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
