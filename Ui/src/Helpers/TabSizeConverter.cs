/*
 * WPF binding converter that gives each tab a width equal to the TabControl's actual width divided
 * by its item count plus two, less one.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;

namespace Ui.Helpers
{
    public class TabSizeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TabControl tc = value as TabControl;

            // With a width of 600 and 4 tabs, this is 600 / 6 = 100, so 99 is returned.
            double tabSize = (double)tc.ActualWidth / (double)(tc.Items.Count + 2);
            // Widths of 1 or less, as before layout, give 0.
            if (tabSize > 1)
                return tabSize-1;
            else
                return 0d;

        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way only.
            throw new NotSupportedException();
        }

        #endregion


    }
}
