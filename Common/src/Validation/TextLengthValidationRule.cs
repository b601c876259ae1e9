/*
 * Checks the character count of raw typed text against MinLength and MaxLength, and both limits
 * are inclusive. Null input passes even when MinLength is above zero. Each error message is a
 * resource string followed by the limit that was broken.
 */
using Common.Helpers.Methods;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Common.Validation
{
    /// <summary>
    /// Text length validation rule. Checks minimum and maximum text length.
    /// <remarks>Note that the comprasion is performed over text lenght regardless of encoding used.</remarks>
    /// </summary>
    public class TextLengthValidationRule : ValidationRule
    {
        #region Properties 

        /// <summary>
        /// With the default of 0 the lower check cannot fail, because Length is never negative.
        /// </summary>
        public int MinLength { get; set; } = 0;

        public int MaxLength { get; set; } = int.MaxValue;

        #endregion Properties 

        public TextLengthValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            if (text is null)
                return new ValidationResult(true, null);

            // Length counts UTF-16 code units, so an emoji counts as 2. For example, with
            // MinLength 3 and MaxLength 5, "ab" fails and "abc" through "abcde" pass.
            if (text.Length < MinLength)
            {
                var errorText = $"{((string)(Application.Current.FindResource("ErrMinTextLength")))} {MinLength}";
                return new ValidationResult(false, errorText);
            }

            if (text.Length > MaxLength)
            {
                var errorText = $"{((string)(Application.Current.FindResource("ErrMaxInputLengthExceeded")))} {MaxLength}";
                return new ValidationResult(false, errorText);
            }

            return new ValidationResult(true, null);
        }
    }
}
