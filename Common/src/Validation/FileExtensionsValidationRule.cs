/*
 * Accepts a semicolon-separated list of wildcard extensions such as "*.txt;*.csv", and rejects
 * null or any other text with ErrUnableToConvert.
 */
using System.Windows.Controls;
using System.Windows;
using System.Text.RegularExpressions;

namespace Common.Validation
{
    public class FileExtensionsValidationRule : ValidationRule
    {
        /// <summary>
        /// Each entry is "*." plus 1 to 5 word characters, and whitespace is allowed only before a
        /// semicolon, so "*.txt ;*.csv" passes while "*.txt; *.csv", "" and "*.jpeg2x" fail.
        /// </summary>
        private const string Pattern = @"^(\*\.\w{1,5})(\s*\;\*\.\w{1,5})*$";

        public FileExtensionsValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            var text = value as string;

            if (text is null || !Regex.IsMatch(text, Pattern))
                return new ValidationResult(false, Application.Current.FindResource("ErrUnableToConvert"));

            return new ValidationResult(true, null);
        }
    }
}
