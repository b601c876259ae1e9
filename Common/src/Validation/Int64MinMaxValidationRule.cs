using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Common.Constants;
using Common.Helpers.Methods;

namespace Common.Validation
{
    /// <summary>
    /// 64-bit integer type validation rule. Validation performed against the limits set by Min and Max properties.
    /// <remarks>Corresponding error messages are outputed depending on the relations described by the ComparisonRange property</remarks>
    /// </summary>
    public class Int64MinMaxValidationRule : ValidationRule
    {
        #region Properties 

        public ComparisonRanges ComparisonRange { get; set; }

        /// <summary>
        /// Comparison values are used unless ComparisonRange is set to NonZero.
        /// Default comparison values are long.MinValue and long.MaxValue respectively.
        /// If ComparisonRange is set to MustBeNegative or MustBePositive the sign validation is performed first,
        /// e.g. a negative number will be interpreted as an error if ComparisonRange is set to MustBePositive.
        /// </summary>
        public long Min { get; set; } = long.MinValue;
        public long Max { get; set; } = long.MaxValue;

        #endregion Properties 

        public Int64MinMaxValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            // Null or empty passes only for the two OrEmpty ranges; every other range, including
            // NonZero, requires text.
            if (string.IsNullOrEmpty(text))
            {
                if(ComparisonRange == ComparisonRanges.MustBePositiveOrEmpty 
                    || ComparisonRange == ComparisonRanges.MustBeNegativeOrEmpty)
                        return new ValidationResult(true, null);

                // TryFindResource returns null for a missing key instead of throwing, so the error
                // content may be null.
                return new ValidationResult(false, Application.Current.TryFindResource("ErrNonEmpty"));
            }                

            if (!HelperMethods.TryGetInt64(text, out var value1))
                return new ValidationResult(false, Application.Current.TryFindResource("ErrUnableToConvert"));

            // A ComparisonRange not named in this switch accepts every number that parses.
            switch (ComparisonRange)
            {
                case ComparisonRanges.NotDefined:
                case ComparisonRanges.MustBePositive:
                case ComparisonRanges.MustBeNegative:
                case ComparisonRanges.MustBePositiveOrEmpty:
                case ComparisonRanges.MustBeNegativeOrEmpty:

                    // The sign check runs before Min and Max, so with MustBePositive and Min = 5,
                    // input -1 reports the sign error, not the Min error. Zero fails both sign
                    // checks.
                    switch (ComparisonRange)
                    {
                        case ComparisonRanges.MustBeNegative:
                        case ComparisonRanges.MustBeNegativeOrEmpty:
                            if (value1 >= 0)
                                return new ValidationResult(false, Application.Current.TryFindResource("ErrValueMustBeNegative") as string);
                            break;
                        case ComparisonRanges.MustBePositive:
                        case ComparisonRanges.MustBePositiveOrEmpty:
                            if (value1 <= 0)
                                return new ValidationResult(false, Application.Current.TryFindResource("ErrValueMustBePositive") as string);
                            break;
                    }

                    // Min and Max apply only in this branch; NonZero ignores them. The limit is
                    // appended to the message, e.g. Max = 100 and input 150 give "<message> 100".
                    // If Min exceeds Max, every value fails.
                    if (value1 < Min)
                        return new ValidationResult(false, $"{Application.Current.TryFindResource("ErrMinValueBorder") as string} {Min}");

                    if (value1 > Max)
                        return new ValidationResult(false, $"{Application.Current.TryFindResource("ErrMaxValueBorder") as string} {Max}");
                    break;
                case ComparisonRanges.NonZero:
                    if (value1 == 0)
                        return new ValidationResult(false, Application.Current.TryFindResource("ErrValueMustBeNonZero") as string);
                    break;
            }

            return new ValidationResult(true, null);
        }
    }
}
