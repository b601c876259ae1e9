/*
 * Accepts text only if IPAddress.TryParse reads it as an IPv4 or IPv6 address, and otherwise
 * reports ErrUnableToConvert.
 */
using System.Windows.Controls;
using System.Net;
using System.Windows;

namespace Common.Validation
{
    public class IpAddressValidationRule : ValidationRule
    {
        public IpAddressValidationRule()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if(!AddressIsValid((string)value))
                return new ValidationResult(false, Application.Current.TryFindResource("ErrUnableToConvert"));
            return new ValidationResult(true, null);
        }

        private static bool AddressIsValid(string address)
        {            
            // TryParse returns false for null, so missing input is rejected. It also accepts short
            // IPv4 forms, for example "10.1" parses as 10.0.0.1.
            return IPAddress.TryParse(address, out _);
        }
    }
}
