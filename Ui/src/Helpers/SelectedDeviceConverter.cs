/*
 * Reports whether a bound object is a DeviceInfo whose ServerIpAddress is non-empty. The answer is
 * a boxed bool, and the converter works one way only.
 */
using System;
using System.Windows.Data;

namespace Ui.Helpers
{
    class SelectedDeviceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool valid;

            // Null, any other type, and a DeviceInfo with a null or empty address all give false.
            if (value != null)
            {
                if (value is Models.DeviceInfo)
                {
                    if (string.IsNullOrEmpty((value as Models.DeviceInfo).ServerIpAddress))
                        valid = false;
                    else
                        valid = true;
                }
                else
                    valid = false;
            }
            else
                valid = false;

            return valid;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
