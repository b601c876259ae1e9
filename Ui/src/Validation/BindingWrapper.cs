/*
 * Holds a collection, an item and a flag as WPF dependency properties, so each can be the target
 * of a data binding and not only a plainly assigned value. The CLR properties below wrap GetValue
 * and SetValue, so bound values and directly set values share one store.
 */
using System.Collections.Generic;
using System.Windows;

namespace Ui.Validation
{
    public class BindingWrapper : DependencyObject
    {
        #region Public fields

        /// <summary>
        /// Collection and OriginalItem stay null and ItemWasInCollection stays false until they are
        /// set or bound.
        /// </summary>
        public static readonly DependencyProperty CollectionProperty = DependencyProperty.Register(
            "Collection", typeof(IEnumerable<object>), typeof(BindingWrapper), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty OriginalItemProperty = DependencyProperty.Register(
            "OriginalItem", typeof(object), typeof(BindingWrapper), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty ItemWasInCollectionProperty = DependencyProperty.Register(
            "ItemWasInCollection", typeof(bool), typeof(BindingWrapper), new FrameworkPropertyMetadata(false));

        #endregion

        #region Public properties

        public IEnumerable<object> Collection
        {
            // Values of the wrong type are rejected by the registered property type, so the cast
            // only ever meets an IEnumerable<object> or null.
            get { return (IEnumerable<object>)GetValue(CollectionProperty); }
            set { SetValue(CollectionProperty, value); }
        }
        public object OriginalItem
        {
            get { return GetValue(OriginalItemProperty); }
            set { SetValue(OriginalItemProperty, value); }
        }
        public bool ItemWasInCollection
        {
            get { return (bool)GetValue(ItemWasInCollectionProperty); }
            set { SetValue(ItemWasInCollectionProperty, value); }
        }

        #endregion
    }
}
