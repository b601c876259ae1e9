/*
 * Rejects bound input that is not a string or that holds any non-ASCII character, checking the raw
 * value before the binding converts it.
 */
namespace Ui.Validation
{
    using System.Runtime.CompilerServices;

    using System.Text;
    using System.Windows.Controls;
    using System.Windows;
    using System.Globalization;

    /// <summary>
    /// Validation rule that accepts only text made of ASCII characters
    /// </summary>
    internal class AsciiTextValidationRule : ValidationRule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsciiTextValidationRule()
        {
            // At RawProposedValue, value is the untouched input, before any converter runs or the
            // source updates.
            this.ValidationStep = ValidationStep.RawProposedValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            string text = value as string;
            if (text == null)
            {
                return new ValidationResult(false, Application.Current.FindResource("lang_blank_name_error_text"));
            }

            // An ASCII char is one UTF-8 byte and any other char adds bytes, so non-ASCII text
            // exceeds its length: "café" is 4 chars but 5 bytes; empty text gives 0 and passes.
            if (Encoding.UTF8.GetByteCount(text) > text.Length)
            {
                return new ValidationResult(false, Application.Current.FindResource("lang_blank_name_error_text"));
            }

            return new ValidationResult(true, null);
        }
    }
}
