/*
 * Checks text typed as a velocity against limits held by a VelocityWrapper. Validate first lets
 * numberRule check the text and passes on its error, then parses the number. Only when
 * MaxStepsFrequency is set does it check, in turn, minimum velocity, frequency from Velocity,
 * minimum frequency and frequency from StepsPerUnit, returning the first failure with a resource
 * message.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Common.Helpers.Methods;

namespace Ui.ExportProcess.Limits {
    class VelocityValidationRule : Common.Validation.DoubleValidationRule {
        private object numberRule;
        /// <summary>
        /// Must be set before Validate runs, since it is read without a null check.
        /// </summary>
        private VelocityWrapper wrapper;
        public VelocityWrapper Wrapper {
            get { return wrapper; }
            set { wrapper = value; }
        }
        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            ValidationResult result;
            double number;
            string message;
            double limit;

            result = ((ValidationRule)numberRule).Validate(value, cultureInfo);
            if (result.ErrorContent != null) {
                return new ValidationResult(false, result.ErrorContent);
            }

            // Text that yields NaN makes every comparison below false, so it passes.
            number = Common.Helpers.Methods.HelperMethods.GetDouble((string)value, Double.NaN);

            // A NaN maximum accepts the value with no checks at all, including both minimums.
            if (Double.IsNaN(Wrapper.MaxStepsFrequency)) {
                return new ValidationResult(true, null);
            }

            if (!Double.IsNaN(Wrapper.MinVelocity) && number < Wrapper.MinVelocity) {
                message = (string)Application.Current.FindResource("ExportMinVelocityMessage");
                return new ValidationResult(false, string.Format(message, Wrapper.MinVelocity));
            }

            // With Velocity 120000 and MaxStepsFrequency 1000, any number above 500 fails, and the
            // message shows 1000 / 120000 * 60000 = 500.
            if (!Double.IsNaN(Wrapper.Velocity) && Wrapper.Velocity / 60000d * number > Wrapper.MaxStepsFrequency) {
                limit = Wrapper.MaxStepsFrequency / Wrapper.Velocity * 60000d;
                message = (string)Application.Current.FindResource("ExportMaxStepsFrequencyMessage");
                return new ValidationResult(false, string.Format(message, limit.ToString("0")));
            }

            if (!Double.IsNaN(Wrapper.MinStepsFrequency) && number < Wrapper.MinStepsFrequency) {
                message = (string)Application.Current.FindResource("ExportMinStepsFrequencyMessage");
                return new ValidationResult(false, message);
            }

            // With StepsPerUnit 200 and MaxStepsFrequency 1000, numbers above 1000 / 200 * 60000 =
            // 300000 fail.
            if (!Double.IsNaN(Wrapper.StepsPerUnit) && number / 60000d * Wrapper.StepsPerUnit > Wrapper.MaxStepsFrequency) {
                limit = Wrapper.MaxStepsFrequency / Wrapper.StepsPerUnit * 60000d;
                message = (string)Application.Current.FindResource("ExportMaxStepsFrequencyMessage");
                return new ValidationResult(false, string.Format(message, limit.ToString("0")));
            }

            return new ValidationResult(true, null);
        }
    }
}
