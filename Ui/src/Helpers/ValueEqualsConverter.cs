using System;
using System.Globalization;
using System.Windows.Data;

namespace Ui.Helpers
{
    /// <summary>
    /// Checks a radio button or check box when the bound value equals the parameter (an enum
    /// member, or false for a box that reads a flag the other way round). Checking it writes the
    /// parameter back; clearing it writes the opposite of a flag and leaves any other value.
    /// </summary>
    public class ValueEqualsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Equals(value, true))
            {
                return parameter;
            }

            return parameter is bool flag ? !flag : Binding.DoNothing;
        }
    }
}
