/*
 * WPF converter that formats a double as text, with the decimal count taken from the binding
 * parameter; ConvertBack parses text through HelperMethods.GetDouble, passing NaN as the fallback.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Common.Constants;
using Common.Helpers.Methods;

namespace Shared.Helpers
{
    internal class DoubleToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or a null parameter returns the value unformatted.
            if (value == null)
                return value;
            if (parameter == null)
                return value;

            int decimals = 0;
            // Parameter text that is not an integer, such as "abc", falls back to RoundToNumber.
            if (!Int32.TryParse(parameter.ToString(), out decimals))
                decimals = CommonSharedConstants.RoundToNumber;

            // The value must be a boxed double; an int value fails this cast.
            double number = (double)value;
            // The format string is EncodedStrings.Get(34) with the decimal count appended, so a
            // count of 2 appends "2".
            return number.ToString(string.Concat(EncodedStrings.Get(34), decimals));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return HelperMethods.GetDouble((string)value, Double.NaN);
        }
    }
}
