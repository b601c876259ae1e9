using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Common.Constants;
using Common.Helpers.Methods;

namespace Common.Validation
{
    #region MinMaxWrapper

    /// <summary>
    /// ValidationRule is not a DependencyObject, so its plain properties cannot be binding targets;
    /// this wrapper carries bindable Min and Max.
    /// </summary>
    public class MinMaxWrapper : DependencyObject
    {
        public static readonly DependencyProperty MinProperty = DependencyProperty.Register(
            "Min",
            typeof(double),
            typeof(MinMaxWrapper),
            new FrameworkPropertyMetadata(double.MinValue));

        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register(
            "Max",
            typeof(double),
            typeof(MinMaxWrapper),
            new FrameworkPropertyMetadata(double.MaxValue));

        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }
    }
    #endregion MinMaxWrapper

    /// <summary>
    /// Floating-point type validation rule. Validation performed against the limits set by Min and Max properties.
    /// <remarks>Corresponding error messages are outputed depending on the relations described by the ComparisonRange property</remarks>
    /// </summary>
    public class MinMaxDoubleValidationRule : ValidationRule
    {
        #region Properties 

        /// <summary>
        /// When set, both wrapper limits replace Min and Max, including a wrapper limit still at
        /// its default.
        /// </summary>
        public MinMaxWrapper BindingWrapper { get; set; } = null;

        public ComparisonRanges ComparisonRange { get; set; }

        /// <summary>
        /// Comparison values are used unless ComparisonRange is set to NonZero.
        /// Default comparison values are -double.MaxValue and double.MaxValue respectively; the BindingWrapper limits take precedence when it is set.
        /// If ComparisonRange is set to MustBeNegative or MustBePositive the sign validation is performed first,
        /// e.g. a negative number will be interpreted as an error if ComparisonRange is set to MustBePositive.
        /// </summary>
        public double Min { get; set; } = double.MinValue;
        public double Max { get; set; } = double.MaxValue;

        #endregion Properties 

        public MinMaxDoubleValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            if (string.IsNullOrEmpty(text))
            {
                // MustBeEmpty accepts empty text only; a number entered under it fails below.
                if (ComparisonRange == ComparisonRanges.MustBeEmpty 
                    || ComparisonRange == ComparisonRanges.MustBePositiveOrEmpty 
                    || ComparisonRange == ComparisonRanges.MustBeNegativeOrEmpty)
                        return new ValidationResult(true, null);

                return new ValidationResult(false, Application.Current.TryFindResource("ErrNonEmpty"));
            }               

            // NaN is the parse-failure fallback, so any text that GetDouble maps to NaN reports a
            // conversion error.
            var doubleValue = HelperMethods.GetDouble(text, double.NaN);

            if (double.IsNaN(doubleValue))
                return new ValidationResult(false, Application.Current.TryFindResource("ErrUnableToConvert"));

            switch (ComparisonRange)
            {
                case ComparisonRanges.NotDefined:
                case ComparisonRanges.MustBePositive:
                case ComparisonRanges.MustBeNegative:
                case ComparisonRanges.MustBePositiveOrEmpty:
                case ComparisonRanges.MustBeNegativeOrEmpty:
                case ComparisonRanges.MustBeEmpty:

                    switch (ComparisonRange)
                    {
                        case ComparisonRanges.MustBeEmpty:
                            return new ValidationResult(false, Application.Current.TryFindResource("ErrUnableToConvert") as string);
                        case ComparisonRanges.MustBeNegative:
                        case ComparisonRanges.MustBeNegativeOrEmpty:
                            // The sign check runs before the limits, so a sign error wins over a
                            // limit error. Zero, including negative zero, fails both sign checks.
                            if (doubleValue >= 0)
                                return new ValidationResult(false, Application.Current.TryFindResource("ErrValueMustBeNegative") as string);
                            break;
                        case ComparisonRanges.MustBePositive:
                        case ComparisonRanges.MustBePositiveOrEmpty:
                            if (doubleValue <= 0)
                                return new ValidationResult(false, Application.Current.TryFindResource("ErrValueMustBePositive") as string);
                            break;
                    }
                    
                    // Wrapper limits are read on every call, so a changed bound value takes effect
                    // at the next validation. The message appends the limit in force, e.g.
                    // "<message> 10".
                    if (doubleValue < (BindingWrapper?.Min ?? Min))
                        return new ValidationResult(false, $"{Application.Current.TryFindResource("ErrMinValueBorder") as string} {BindingWrapper?.Min ?? Min}");

                    if (doubleValue > (BindingWrapper?.Max ?? Max))
                        return new ValidationResult(false, $"{Application.Current.TryFindResource("ErrMaxValueBorder") as string} {BindingWrapper?.Max ?? Max}");
                    break;
                case ComparisonRanges.NonZero:
                    // Any magnitude below CommonSharedConstants.DoubleValueDifference counts as
                    // zero here, and Min, Max and BindingWrapper are ignored.
                    if (Math.Abs(doubleValue) <CommonSharedConstants.DoubleValueDifference)
                        return new ValidationResult(false, Application.Current.TryFindResource("ErrValueMustBeNonZero") as string);
                    break;
            }

            return new ValidationResult(true, null);
        }
    }
}
