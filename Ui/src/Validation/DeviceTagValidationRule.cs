using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.Resources.Languages;
using Common.Validation;
using GalaSoft.MvvmLight.Ioc;

namespace Ui.Validation
{
    /// <summary>
    /// Validates tag value of the device. The chars ,;'"|= count twice towards the length,
    /// because these chars need to be escaped in command line with backslash.
    /// </summary>
    public class DeviceTagValidationRule : Utf8TextLengthValidationRule
    {
        /// <summary>
        /// Characters which need to be escaped and therefore count an additional byte.
        /// </summary>
        private readonly List<char> _characterBlackList = new List<char> { ',', ';', '\'', '"', '|', '=' };

        /// <summary>
        /// Validates the value of the device
        /// </summary>
        /// <param name="value">Value to validate</param>
        /// <param name="cultureInfo">The culture information</param>
        /// <returns>Result of the validation</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A value that is not a string becomes null here and is handed to the base rule as
            // null.
            var str = value as string;

            // The base rule is expected to set BytesCount to the UTF-8 length of the text before
            // the extra escape bytes are added.
            var result = base.Validate(str, cultureInfo);

            if (!result.IsValid)
            {
                return result;
            }

            if (str == null)
            {
                return new ValidationResult(true, null);
            }

            // Each listed character adds one more byte per occurrence, so a text of 8 UTF-8 bytes
            // with two commas and one quote counts as 11.
            foreach (var character in _characterBlackList)
            {
                int bc = BytesCount;
                bc += CountCharInStringInUtf8(str, character);
                BytesCount = bc;
            }

            // Compared against the same MaxBytesCount the base rule used, so escaped characters
            // can push an otherwise valid text over the limit.
            if (BytesCount > MaxBytesCount)
            {
                    return new ValidationResult(
                        false,
                        (string)Application.Current.FindResource(
                            ElementControls.Device.TagValueIsInvalidToolTip));
            }

            return new ValidationResult(true, null);
        }

        /// <summary>
        /// Counts how many characters of given string equals the given char.
        /// </summary>
        /// <param name="str">String to count the character in.</param>
        /// <param name="c">Character to count.</param>
        /// <returns>How many characters were found in string.</returns>
        private static int CountCharInStringInUtf8(string str, char c)
        {
            var count = 0;
            var start = 0;
            while (true)
            {
                // IndexOf returns -1 when nothing more is found, which makes start 0 and ends the
                // loop; otherwise the search resumes just after the match.
                start = str.IndexOf(c, start) + 1;
                if (start == 0)
                {
                    break;
                }

                count++;
            }

            return count;
        }
    }
}
