using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Common.Helpers.Methods;

namespace Common.Validation
{
    /// <summary>
    /// Integer type validation rule. Checks that the text is not empty and can be converted to an integer.
    /// </summary>
    public class IntegerValidationRule : ValidationRule
    {
        public IntegerValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            // Null, non-string and empty input all report the non-empty error.
            if (string.IsNullOrEmpty(text))
                return new ValidationResult(false, Application.Current.TryFindResource("ErrNonEmpty"));
            
            // int.MinValue is the failure sentinel, so text that GetInt32 turns into int.MinValue
            // also reports a conversion error.
            if (HelperMethods.GetInt32(text, int.MinValue).Equals(int.MinValue))
                return new ValidationResult(false, Application.Current.TryFindResource("ErrUnableToConvert"));

            return new ValidationResult(true, null);
        }
    }
}
