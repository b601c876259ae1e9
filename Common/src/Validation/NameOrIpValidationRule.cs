/*
 * Accepts text that is either an IP address or a well-formed host name, and otherwise reports
 * ErrIpOrNameAllowed. Validate passes the raw text to TextIsValid, which tries IPAddress.TryParse
 * first and falls back to Uri.CheckHostName.
 */
using System;
using System.Windows.Controls;
using System.Net;

namespace Common.Validation
{
    public class NameOrIpValidationRule : ValidationRule
    {
        public NameOrIpValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if(!TextIsValid((string)value))
                return new ValidationResult(false, (string)System.Windows.Application.Current.FindResource("ErrIpOrNameAllowed"));
            return new ValidationResult(true, null);
        }

        private static bool TextIsValid(string text)
        {
            return IsIpAddress(text) || IsValidName(text);
        }

        private static bool IsIpAddress(string text)
        {
            return IPAddress.TryParse(text, out _);
        }

        private static bool IsValidName(string text)
        {
            // CheckHostName returns Unknown for null, empty or malformed names, so only those fail
            // here. For example, "server.local" yields Dns and passes.
            var result = Uri.CheckHostName(text);

            return result != UriHostNameType.Unknown;
        }
    }
}
