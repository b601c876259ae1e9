/*
 * Turns a bound number into a WPF grid length by multiplying it by the converter parameter. The
 * result is an absolute pixel size. When no parameter is supplied the result is a zero length, and
 * converting back returns only the raw length value.
 */
using System;
using System.Windows.Data;
using System.Resources;
using System.Windows;
using System.Windows.Baml2006;
using System.Xaml;

namespace Ui.Helpers
{
    public class GridSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            double gridSize;
            double size;

            if (parameter != null)
            {
                size = System.Convert.ToDouble(value);
                gridSize = (double)parameter;
            }
            else
            {
                size = default(double);
                gridSize = default(double);
            }

            return new GridLength(size * gridSize);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // This does not divide by the parameter, so it does not undo Convert.
            return ((GridLength)value).Value;
        }
    }
}
