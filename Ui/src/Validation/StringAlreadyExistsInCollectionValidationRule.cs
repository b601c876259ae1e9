using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.ExtensionMethods;
using Common.Resources.Languages;
using GalaSoft.MvvmLight.Ioc;

namespace Ui.Validation
{
    /// <summary>
    /// Validates whether the <see cref="string"/> already exists in the collection.
    /// </summary>
    public class StringAlreadyExistsInCollectionValidationRule : ValidationRule
    {
        /// <summary>
        /// Manager of the localizations.
        /// </summary>
        private readonly LocalizationManager _localizationManager;

        /// <summary>
        /// Indicator if the original item must be contained in the collection.
        /// </summary>
        private bool _originalItemContainsInCollection;

        /// <summary>
        /// The <see cref="string"/> wrapped which is validated if it is already in.
        /// </summary>
        private BindingCollectionWrapper _wrapper;

        #region Properties

        /// <summary>
        /// Gets or sets indicator if the original item must be contained in the collection.
        /// </summary>
        public bool OriginalItemContainsInCollection
        {
            get
            {
                return _originalItemContainsInCollection;
            }

            set
            {
                _originalItemContainsInCollection = value;
            }
        }

        /// <summary>
        /// Gets or sets wrapped <see cref="string"/>.
        /// </summary>
        public BindingCollectionWrapper Wrapper
        {
            get
            {
                return _wrapper;
            }

            set
            {
                _wrapper = value;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="StringAlreadyExistsInCollectionValidationRule"/> class.
        /// </summary>
        public StringAlreadyExistsInCollectionValidationRule()
        {
            // Checking the raw proposed value validates the typed text before any conversion or
            // source update.
            ValidationStep = ValidationStep.RawProposedValue;
            _localizationManager = SimpleIoc.Default.GetInstance<LocalizationManager>();
        }

        /// <summary>
        /// Validation of the <see cref="string"/>
        /// </summary>
        /// <param name="value">Value to validate</param>
        /// <param name="cultureInfo">The culture information</param>
        /// <returns>Result of the validation</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (Wrapper == null)
            {
                throw new ArgumentNullException("Wrapper");
            }

            if (Wrapper.Collection == null)
            {
                throw new ArgumentNullException("Eine Collection");
            }

            // An empty collection cannot contain a duplicate, so any value passes, even null.
            if (Wrapper.Collection.IsEmpty())
            {
                return new ValidationResult(true, null);
            }

            var str = value as string;

            if (str == null)
            {
                throw new InvalidOperationException("Das ursprüngliche Element in der Collection darf nicht null sein.");
            }

            // Here the edited item's original value is itself in the collection and must not count
            // as a clash with itself.
            if (OriginalItemContainsInCollection)
            {
                // The match against the original ignores case ordinally, while the collection
                // checks below use invariant culture.
                if (Wrapper.OriginalItem != null && str.Equals(Wrapper.OriginalItem, StringComparison.OrdinalIgnoreCase))
                {
                    // Keeping its own name is only rejected if the name appears more than once, so
                    // another entry already has it.
                    if (Wrapper.Collection.Count(s => s.Equals(str, StringComparison.InvariantCultureIgnoreCase)) > 1)
                    {
                        return new ValidationResult(
                            false,
                            (string)Application.Current.FindResource(ElementControls.Device.OrganizationNameInvalid));
                    }

                    return new ValidationResult(true, null);
                }
                else
                {
                    // A changed name is rejected as soon as any entry already matches it.
                    if (Wrapper.Collection.Any(s => s.Equals(str, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return new ValidationResult(
                            false,
                            (string)Application.Current.FindResource(ElementControls.Device.OrganizationNameInvalid));
                    }

                    return new ValidationResult(true, null);
                }
            }

            // When the original is not in the collection, every match is a duplicate.
            if (Wrapper.Collection.Any(s => s.Equals(str, StringComparison.InvariantCultureIgnoreCase)))
            {
                return new ValidationResult(
                            false,
                            (string)Application.Current.FindResource(ElementControls.Device.OrganizationNameInvalid));
            }

            return new ValidationResult(true, null);
        }
    }
}
