/*
 * Returns true when a bound double exceeds the parameter scaled by the vertical DPI factor. The
 * factor is read from the ClientVisualState instance in the SimpleIoc default container.
 */
using System;
using System.Windows.Data;
using GalaSoft.MvvmLight.Ioc;
using Ui.ViewModels;
using System.Windows;

namespace Ui.Helpers
{
    class ValueToEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double height, element;
            // Unboxing requires an actual double. A null, int or string value or parameter falls
            // back to 0 instead of throwing.
            try
            {
                element = (double)value;
            }
            catch (Exception)
            {
                element = default(double);
            }

            try
            {
                height = (double)parameter;
            }
            catch (Exception)
            {
                height = default(double);
            }

            // ClientVisualState must be registered in SimpleIoc before any binding runs. Example:
            // value 900, parameter 600.0 and DpiScaleY 1.25 compare 900 > 750, giving true. A
            // string parameter becomes 0, so any positive value gives true.
            if (element > height * SimpleIoc.Default.GetInstance<ClientVisualState>().DpiScaleY)
                return true;
            else
                return false;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return default(int);
        }
    }
}
