using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Ui.Helpers
{
    /// <summary>
    ///     Converter which returns whether the motor with the provided ID is disabled.
    /// </summary>
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    public class MotorIdToDisabledMotorConverter : IMultiValueConverter
    {
        /// <inheritdoc />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] is the Dictonary containing the key-value pair for if the motor is locked or not
            // values[1] is the Id of the Motor
            bool disabled;
            // Expects exactly a Dictionary<int, bool> and a boxed int; other types throw
            // InvalidCastException. A motor ID missing from the dictionary counts as not disabled.
            return (((Dictionary<int, bool>)values[0]).TryGetValue((int)values[1], out disabled) && disabled);
        }
        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way binding only.
            throw new NotSupportedException();
        }
    }
}
