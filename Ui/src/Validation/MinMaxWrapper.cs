/*
 * Holds a pair of double bounds as dependency properties, so each bound can be set through a WPF
 * binding as well as a fixed value.
 */
using System.Windows;

namespace Ui.Validation
{
    public class MinMaxWrapper : DependencyObject
    {
        /// <summary>
        /// Defaults are the extreme doubles, so a bound left unset never narrows the range; nothing
        /// here enforces Min &lt;= Max.
        /// </summary>
        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(double), typeof(MinMaxWrapper), new FrameworkPropertyMetadata(double.MinValue));
        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(double), typeof(MinMaxWrapper), new FrameworkPropertyMetadata(double.MaxValue));

        /// <summary>
        /// Reads and writes go through GetValue/SetValue, so values set by bindings are the ones
        /// returned.
        /// </summary>
        public double Min
        {
            get
            {
                return (double)GetValue(MinProperty);
            }
            set
            {
                SetValue(MinProperty, value);
            }
        }

        public double Max
        {
            get
            {
                return (double)GetValue(MaxProperty);
            }
            set
            {
                SetValue(MaxProperty, value);
            }
        }
    }
}
