using System.Windows;

namespace Ui
{
    /// <summary>
    /// Wrapper for specification limit type
    /// </summary>
    internal class SpecificationWrapper : DependencyObject
    {
        /// <summary>
        /// Dependency property for low specification limit
        /// </summary>
        public static readonly DependencyProperty LowLimitProperty = DependencyProperty.Register(nameof(LowLimit),
            typeof(double), typeof(SpecificationWrapper), new FrameworkPropertyMetadata(double.NaN));

        /// <summary>
        /// Dependency property for high specification limit
        /// </summary>
        public static readonly DependencyProperty HighLimitProperty = DependencyProperty.Register(nameof(HighLimit),
            typeof(double), typeof(SpecificationWrapper), new FrameworkPropertyMetadata(double.NaN));

        /// <summary>
        /// Low specification value
        /// </summary>
        public double LowLimit
        {
            // Dependency properties let XAML bind these limits while the rule itself is not in the
            // visual tree.
            get => (double)GetValue(LowLimitProperty);
            set => SetValue(LowLimitProperty, value);
        }

        /// <summary>
        /// High specification value
        /// </summary>
        public double HighLimit
        {
            get => (double)GetValue(HighLimitProperty);
            set => SetValue(HighLimitProperty, value);
        }

        /// <summary>
        /// Specification limit type
        /// </summary>
        public SpecificationLimitType LimitType { get; set; }

        /// <summary>
        /// Specification limit type
        /// </summary>
        internal enum SpecificationLimitType
        {
            /// <summary>
            /// Low limit
            /// </summary>
            Low = 1,

            /// <summary>
            /// High limit
            /// </summary>
            High = 2,
        }
    }
}
