/*
 * Checks the raw text of a text box before conversion and returns a ValidationResult whose error
 * content is a localized resource looked up through Application.Current. Validate runs its checks
 * in a fixed order: letters, a literal zero divisor, empty text, then a rule chosen by
 * ComparisonRange, the sign, and finally the lower and upper limits. The first failing check
 * returns, so later checks never see that input. The limits come from BindingWrapper when it is
 * set, otherwise from the rule's own Min and Max.
 */
using Common.Constants;
using Common.Helpers.Methods;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Ui.Validation
{
    public class CalcTextBoxValidationRule : ValidationRule
    {
        #region Public properties

        /// <summary>
        /// When this is non-null, its Min and Max are used in the limit checks in place of this
        /// rule's own Min and Max.
        /// </summary>
        public MinMaxWrapper BindingWrapper { get; set; }
        /// <summary>
        /// With these extreme defaults, the limit checks pass for any finite number until Min or
        /// Max is set.
        /// </summary>
        public double Min { get; set; } = double.MinValue;
        public double Max { get; set; } = double.MaxValue;
        public ComparisonRanges ComparisonRange { get; set; }

        #endregion

        #region Constructors

        public CalcTextBoxValidationRule()
        {
            // RawProposedValue makes the rule see the typed string before the binding converts it,
            // so text that would fail conversion still reaches these checks.
            ValidationStep = ValidationStep.RawProposedValue;
        }

        #endregion

        #region Public methods

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null or non-string value is treated as empty text.
            var textString = value as string ?? string.Empty;
            double number;

            // Any letter fails the check, so exponent forms such as "1e5" are rejected as well.
            if (textString.Any(char.IsLetter))
            {
                return new ValidationResult(false, Application.Current.TryFindResource("Not_number"));
            }

            if (textString.Contains("/"))
            {
                // Only the part after the first slash is compared, and only against exactly "0",
                // so "8/0" fails here.
                if ((textString.Split('/'))[1].Equals("0"))
                {
                    return new ValidationResult(false, Application.Current.TryFindResource("Zero_divide"));
                }
            }

            if (string.IsNullOrEmpty(textString))
            {
                // Empty text passes only for the ranges that allow it, and every other range,
                // NotDefined included, rejects it.
                if (ComparisonRange == ComparisonRanges.MustBeEmpty
                    || ComparisonRange == ComparisonRanges.MustBePositiveOrEmpty
                    || ComparisonRange == ComparisonRanges.MustBeNegativeOrEmpty)
                {
                    return new ValidationResult(true, null);
                }

                return new ValidationResult(false, Application.Current.TryFindResource("Not_empty"));
            }

            number = HelperMethods.GetDouble(textString, double.NaN);

            // Ranges listed with break fall through to the sign and limit checks below; MustBeEmpty,
            // NonZero and any other value return here and skip the limits.
            switch (ComparisonRange)
            {
                case ComparisonRanges.NotDefined:
                case ComparisonRanges.MustBePositive:
                case ComparisonRanges.MustBeNegative:
                case ComparisonRanges.MustBePositiveOrEmpty:
                case ComparisonRanges.MustBeNegativeOrEmpty:
                    break;
                case ComparisonRanges.MustBeEmpty:
                    // Only empty text, accepted above, is valid; any typed value fails.
                    return new ValidationResult(false, Application.Current.TryFindResource("Wrong_number") as string);
                case ComparisonRanges.NonZero:
                    // Magnitudes below the shared DoubleValueDifference tolerance count as zero
                    // and are rejected.
                    if (Math.Abs(number) < Common.Constants.CommonSharedConstants.DoubleValueDifference)
                    {
                        return new ValidationResult(false, Application.Current.TryFindResource("Wrong_number") as string);
                    }
                    return new ValidationResult(true, null);
                default:
                    return new ValidationResult(true, null);
            }

            // Zero fails both the positive and the negative check, because they use <= and >=.
            if ((ComparisonRange == ComparisonRanges.MustBePositive || ComparisonRange == ComparisonRanges.MustBePositiveOrEmpty) && number <= 0)
            {
                return new ValidationResult(false, Application.Current.TryFindResource("Not_positive") as string);
            }

            if ((ComparisonRange == ComparisonRanges.MustBeNegative || ComparisonRange == ComparisonRanges.MustBeNegativeOrEmpty) && number >= 0)
            {
                return new ValidationResult(false, Application.Current.TryFindResource("Not_negative") as string);
            }

            // For example, with no BindingWrapper and Min set to 0, the text "-2" fails here and
            // the message is the Value_between_min text followed by ", 0".
            if (number < (BindingWrapper?.Min ?? Min))
            {
                return new ValidationResult(false, Application.Current.TryFindResource("Value_between_min") as string + ", " + (BindingWrapper?.Min ?? Min));
            }
            else if (number > (BindingWrapper?.Max ?? Max))
            {
                return new ValidationResult(false, Application.Current.TryFindResource("Value_between_max") as string + ", " + (BindingWrapper?.Max ?? Max));
            }

            return new ValidationResult(true, null);
        }

        #endregion
    }
}
