/*
 * Checks how many bytes the raw typed text takes in UTF-8 against MinBytesCount and MaxBytesCount,
 * and both limits are inclusive. Null input counts as zero bytes and fails only when a minimum
 * above zero is set. Each call stores the measured size in BytesCount before the limits are
 * checked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Text;
using Common.Helpers.Methods;

namespace Common.Validation
{
    /// <summary>
    /// Text length validation rule. Checks minimum and maximum text length in UTF-8 bytes
    /// </summary>
    public class Utf8TextLengthValidationRule : ValidationRule
    {
        #region Properties 

        public int MinBytesCount { get; set; } = 0;

        public int MaxBytesCount { get; set; } = int.MaxValue;

        /// <summary>
        /// This field is overwritten on every call, including calls that fail, and is visible to
        /// derived classes.
        /// </summary>
        protected int BytesCount;

        #endregion Properties 

        public Utf8TextLengthValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            if (text is null)
            {
                BytesCount = 0;

                if (MinBytesCount > 0)
                {
                    var error = (string)Application.Current.FindResource("ErrMinInputLengthNotReached");
                    return new ValidationResult(false, error);
                }
                return new ValidationResult(true, null);
            }

            // Non-ASCII characters take several bytes: "é" is 2 and "€" is 3. So "€€" is 6 bytes
            // and fails a MaxBytesCount of 5, although it is only 2 characters.
            var bytesCount = Encoding.UTF8.GetByteCount(text);

            BytesCount = bytesCount;

            if (bytesCount < MinBytesCount)
            {
                var error = (string)Application.Current.FindResource("ErrMinInputLengthNotReached");
                return new ValidationResult(false, error);
            }

            if (bytesCount > MaxBytesCount)
            {
                var error = (string)Application.Current.FindResource("ErrMaxInputLengthExceeded");
                return new ValidationResult(false, error);
            }

            return new ValidationResult(true, null);
        }
    }
}
