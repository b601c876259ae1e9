/*
 * Validates that a bound value does not duplicate an item in the collection held by a
 * BindingWrapper, and takes the failure message from application resources. Wrapper and its
 * Collection must be set before any check, or an ArgumentNullException is thrown. An empty
 * collection or a null value passes. When the edited item came from the collection, its unchanged
 * original value is allowed once; otherwise any equal item in the collection fails.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.ExtensionMethods;

namespace Ui.Validation
{
    /// <summary>
    /// Rule check if new display name is not exist in collection
    /// </summary>
    public class ObjectIsAlreadyExistValidationRule : ValidationRule
    {
        /// <summary>
        /// Data context
        /// </summary>
        public BindingWrapper Wrapper { get; set; }

        /// <inheritdoc />
        /// <summary>
        /// Check if new display name is not exist in collection
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (Wrapper == null)
            {
                throw new ArgumentNullException(string.Format("{0} is not set", nameof(Wrapper)));
            }

            if (Wrapper.Collection == null)
            {
                throw new ArgumentNullException(string.Format("{0} is not set", "Wrapper.Collection"));
            }

            if (Wrapper.Collection.IsEmpty())
            {
                return new ValidationResult(true, null);
            }

            if (value == null)
            {
                return new ValidationResult(true, null);
            }

            var collection = Wrapper.Collection;
            var wasValue = Wrapper.OriginalItem;

            if (Wrapper.ItemWasInCollection)
            {
                if (wasValue != null && value.Equals(wasValue))
                {
                    // The original item is still in the collection, so one match is expected; e.g.
                    // editing "A" unchanged in ["A","B"] counts 1 and passes, while ["A","A"]
                    // counts 2 and fails.
                    if (collection.Count(o => o.Equals(value)) > 1)
                    {
                        return new ValidationResult(false, Application.Current.FindResource("Validation.AlreadyExist"));
                    }

                    return new ValidationResult(true, null);
                }

                if (collection.Any(o => o.Equals(value)))
                {
                    return new ValidationResult(false, Application.Current.FindResource("Validation.AlreadyExist"));
                }

                return new ValidationResult(true, null);
            }

            // For an item not taken from the collection, any equal entry is a duplicate.
            if (collection.Contains(value))
            {
                return new ValidationResult(false, Application.Current.FindResource("Validation.AlreadyExist"));
            }

            return new ValidationResult(true, null);
        }
    }
}
