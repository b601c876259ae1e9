/*
 * Extends the min/max double rule so that a low specification limit cannot exceed the wrapper's
 * high limit and a high limit cannot fall below its low limit. The base check runs first. Only a
 * value it accepts is parsed and compared against the opposite limit held by the
 * SpecificationWrapper, whose LimitType must be set.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Common.Helpers.Methods;
using Common.Validation;

namespace Ui.Validation
{
    /// <summary>
    /// Rule for validate min and max specification limit
    /// </summary>
    internal class SpecificationValidationRule : MinMaxDoubleValidationRule
    {
        /// <summary>
        /// Specification limit
        /// </summary>
        public SpecificationWrapper Wrapper { get; set; }

        /// <inheritdoc />
        /// <summary>
        /// Validates the specified value as a <see cref="T:System.Double" />.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A base failure is returned unchanged, so the parse below only runs on values the
            // base rule accepted.
            var validateDouble = base.Validate(value, cultureInfo);
            if (!validateDouble.IsValid)
            {
                return validateDouble;
            }

            var doubleValue = HelperMethods.GetDouble((string)value);
            switch (Wrapper.LimitType)
            {
                case SpecificationWrapper.SpecificationLimitType.Low:
                    // Comparisons with NaN are false, so an unset high limit never rejects; e.g.
                    // low 5 with high 3 fails, but low 5 with high NaN passes.
                    if (doubleValue > Wrapper.HighLimit)
                    {
                        return new ValidationResult(false, (string)Application.Current.FindResource("Validation.BadHighLow"));
                    }

                    break;
                case SpecificationWrapper.SpecificationLimitType.High:
                    if (doubleValue < Wrapper.LowLimit)
                    {
                        return new ValidationResult(false, (string)Application.Current.FindResource("Validation.BadHighLow"));
                    }

                    break;
                // default(SpecificationLimitType) is 0, which no named member uses, so an unset
                // LimitType lands here.
                case default(SpecificationWrapper.SpecificationLimitType):
                    throw new InvalidOperationException(
                        "Specification wrapper is null or specification type undefined (see 'SpecificationWrapper.LimitType').");

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return new ValidationResult(true, null);
        }
    }
}
