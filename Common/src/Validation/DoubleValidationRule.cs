/*
 * Checks raw typed text from a WPF binding as a double, before any binding conversion runs. Null
 * input and text that does not convert both report ErrUnableToConvert, while empty text reports
 * ErrNonEmpty. Messages come from application resources.
 */
using Common.Helpers.Methods;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Common.Validation
{
    public class DoubleValidationRule : ValidationRule
    {
        public DoubleValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            if (text is null)
                return new ValidationResult(false, (string)System.Windows.Application.Current.FindResource("ErrUnableToConvert"));

            if (text.Length <= 0)
                return new ValidationResult(false, (string)System.Windows.Application.Current.FindResource("ErrNonEmpty"));

            // A NaN result from GetDouble, the same value passed as its second argument, counts as
            // a conversion failure.
            if (!double.IsNaN(HelperMethods.GetDouble(text, double.NaN)))
                return new ValidationResult(true, null);

            return new ValidationResult(false, (string)System.Windows.Application.Current.FindResource("ErrUnableToConvert"));
        }
    }
}
