using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;
using Common.Collections;

namespace Ui.Helpers
{
    /// <summary>
    /// Gives the view that a dictionary of views holds under a key, such as the pin view of one
    /// motor: the first value is the dictionary, the second the key.
    /// </summary>
    public class CollectionViewEntityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var views = values[0] as IDictionary;
            return views != null && values[1] != null && views.Contains(values[1])
                ? (views[values[1]] as CollectionViewEntity)?.View
                : null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
