/*
 * Checks raw typed text as an email address. Null or empty text is rejected with ErrNonEmpty, and
 * text that IsValidEmailAddressString rejects gets ErrEmailAddressIncorrectFormat.
 */
using Common.Helpers.Methods;
using System.Windows.Controls;

namespace Common.Validation
{
    public class EmailValidationRule : ValidationRule
    {
        public EmailValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string text = value as string;

            // Null and empty are handled together here, unlike the double rule, which reports null
            // as a conversion error.
            if (string.IsNullOrEmpty(text))
                return new ValidationResult(false, (string)System.Windows.Application.Current.FindResource("ErrNonEmpty"));

            if (!HelperMethods.IsValidEmailAddressString(text))
                return new ValidationResult(false, (string)System.Windows.Application.Current.FindResource("ErrEmailAddressIncorrectFormat"));

            return new ValidationResult(true, null);
        }
    }
}
