using System.Collections.Generic;
using System.Windows;

namespace Ui.Validation
{
    /// <summary>
    /// Wrapper for a collection with items binded to elements like <see cref="TextBox"/> to validate with <see cref="StringAlreadyExistsInCollectionValidationRule"/>.
    /// </summary>
    public class BindingCollectionWrapper : DependencyObject
    {
        #region Dependency Properties

        /// <summary>
        /// Collection of the binded items to validate against.
        /// </summary>
        public static readonly DependencyProperty CollectionProperty =
            DependencyProperty.Register(
                "Collection",
                typeof(IEnumerable<string>),
                typeof(BindingCollectionWrapper),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Original item which is not validated itself.
        /// </summary>
        public static readonly DependencyProperty OriginalItemProperty =
            DependencyProperty.Register(
                "OriginalItem",
                typeof(string),
                typeof(BindingCollectionWrapper),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets binded collection.
        /// </summary>
        public IEnumerable<string> Collection
        {
            // Stored as a dependency property so the collection can be supplied by a binding.
            get
            {
                return (IEnumerable<string>)GetValue(CollectionProperty);
            }

            set
            {
                SetValue(CollectionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets original item.
        /// </summary>
        public string OriginalItem
        {
            // This is the value the edited item had before editing, so a rule can let the item
            // keep its own name.
            get
            {
                return (string)GetValue(OriginalItemProperty);
            }

            set
            {
                SetValue(OriginalItemProperty, value);
            }
        }

        #endregion
    }
}
