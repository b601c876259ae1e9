using System;
using System.ComponentModel;
using System.Windows.Data;

namespace Common.Collections
{
    /// <summary>
    /// A collection view source together with the filter applied to its view.
    /// </summary>
    public class CollectionViewEntity
    {
        private readonly CollectionViewSource _source;
        private Predicate<object> _filter;

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionViewEntity"/> class.
        /// </summary>
        /// <param name="source">The collection view source.</param>
        /// <param name="filter">The filter of the view, or null for none.</param>
        public CollectionViewEntity(CollectionViewSource source, Predicate<object> filter)
        {
            _source = source;
            Filter = filter;
        }

        /// <summary>
        /// Gets the view of the source.
        /// </summary>
        public ICollectionView View => _source.View;

        /// <summary>
        /// Gets or sets the filter of the view.
        /// </summary>
        public Predicate<object> Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                if (View != null)
                {
                    View.Filter = value;
                }
            }
        }
    }
}
