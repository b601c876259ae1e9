using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Ui.External
{
    /// <summary>
    /// An observable sorted list.
    /// </summary>
    /// <typeparam name="T">The class type.</typeparam>
    public class ObservableSortedList<T> :
        IList<T>,
        INotifyPropertyChanged,
        INotifyCollectionChanged
        where T : class, INotifyPropertyChanged
    {
        private readonly List<T> list;         // Underlying storage that is kept sorted at all times.
        private readonly IComparer<T> comparer;

        public int Count { get { return list.Count; } }
        public bool IsReadOnly { get { return false; } }

        #region Constructors

        /// <summary>
        /// Constructs an empty observable sorted list with the default capacity and comparer.
        /// </summary>
        public ObservableSortedList()
            : this(4, null)
        {
        }

        /// <summary>
        /// Constructs an empty observable sorted list.
        /// </summary>
        /// <param name="capacity">Optional initial capacity.</param>
        /// <param name="comparer">Optional comparer.</param>
        public ObservableSortedList(int capacity = 4, IComparer<T> comparer = null)
        {
            this.list = new List<T>(capacity);
            // Comparer<T>.Default needs T to be comparable. Otherwise comparisons throw once the
            // list holds an item to compare against.
            this.comparer = comparer ?? Comparer<T>.Default;
        }

        /// <summary>
        /// Constructs an observable sorted list.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="comparer">Optional comparer.</param>
        public ObservableSortedList(IEnumerable<T> items, IComparer<T> comparer = null)
        {
            // Copy the items
            this.list = new List<T>(items);

            // Set the comparer
            this.comparer = comparer ?? Comparer<T>.Default;

            // Sort the items
            this.list.Sort(this.comparer);

            // Attach event handlers
            foreach (var item in this.list)
            {
                // Items passed to this constructor are watched just like added ones. List.Sort is
                // not stable, so the order of equal keys here is not guaranteed.
                item.PropertyChanged += this.ItemChanged;
            }
        }

        #endregion

        #region Modifying

        /// <summary>
        /// Adds an item to the list.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(T item)
        {
            // Determine insert index
            var index = this.list.BinarySearch(item, this.comparer);
            // A negative BinarySearch result is the bitwise complement of the first larger
            // element's index, which is where the item belongs.
            if (index < 0)
            {
                index = ~index;
            }
            else
            {
                // Value already exists in list
                // Or list contains list items that compare the same as this one
                // Ensure we insert at end of the sequence
                do
                {
                    // A match can be any member of a run of equal keys. Walking forward past all
                    // of them keeps equal items in insertion order. With keys 2,2,2 and a new 2,
                    // the new item goes to index 3.
                    index++;
                }
                while (index < this.list.Count && this.comparer.Compare(this.list[index], item) == 0);
            }

            // Add value to the list and set PropertyChangedEvent handler
            this.list.Insert(index, item);
            // Each item is subscribed once per insertion, so it is re-sorted when its own
            // properties change. Every removal path must unsubscribe it again.
            item.PropertyChanged += this.ItemChanged;

            // Notify item has been inserted
            this.OnCollectionChanged(NotifyCollectionChangedAction.Add, item, index);
            this.OnPropertyChanged("Count"); // Because its used by ItemsControl
        }

        /// <summary>
        /// Inserts an item at an index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        /// <remarks>
        /// Without re-implementing a generate double linked observable list, its impossible to implement
        /// an insert method as the underlying list is always sorted.
        /// </remarks>
        public void Insert(int index, T item)
        {
            // Any position chosen by the caller could break the sort order, so positional
            // insertion is always refused. Use Add.
            throw new InvalidOperationException("Cannot insert in a sorted list");
        }

        /// <summary>
        /// Removes an item in the list.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>true if the item is remove, otherwise false.</returns>
        public bool Remove(T item)
        {
            // Get item index
            var index = IndexOf(item);
            // Nothing is raised and no handler is touched when the instance is not in the list.
            if (index < 0)
            {
                return false;
            }

            // Remove event handler
            item.PropertyChanged -= this.ItemChanged;

            // Remove item
            this.list.RemoveAt(index);

            // Notify item has been removed
            this.OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
            this.OnPropertyChanged(nameof(this.Count));

            return true;
        }

        /// <summary>
        /// Removes an item at an index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            // Let exception be thrown if index is out of bounds
            var item = this.list[index];

            // Remove event handler
            item.PropertyChanged -= this.ItemChanged;

            // Remove item
            this.list.RemoveAt(index);

            // Notify item has been removed
            this.OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
            this.OnPropertyChanged(nameof(this.Count));
        }

        /// <inheritdoc />
        public T this[int index]
        {
            get { return this.list[index]; }
            set
            {
                // Replacing an item at a position could break the sort order, so it is refused.
                // Remove the old item and Add the new one instead.
                throw new InvalidOperationException("Cannot modify an item in a sorted list");
            }
        }

        /// <summary>
        /// Clears all items in the list.
        /// </summary>
        public void Clear()
        {
            // Remove event handlers
            foreach (var item in this.list)
            {
                // Handlers are detached first so cleared items no longer call back into this list.
                item.PropertyChanged -= this.ItemChanged;
            }

            // Clear list
            this.list.Clear();

            // Notify list has been reset
            this.OnCollectionChanged();
            // Several items may go at once, so a single Reset is raised instead of per-item Remove
            // events.
            this.OnPropertyChanged(nameof(this.Count));
        }

        #endregion

        #region Item / Array / Enumerable Modification
        
        /// <summary>
        /// Determines the index of an item.
        /// </summary>
        /// <inheritdoc />
        public int IndexOf(T item)
        {
            // The comparer only finds some element with an equal key. The loops below search the
            // run of equals on both sides for this exact instance.
            var index = this.list.BinarySearch(item, this.comparer);
            if (index < 0)
            {
                return -1;
            }

            // Identity, not equality, is required. A distinct object with an equal key is reported
            // as absent, so Remove never detaches the wrong instance.
            if (ReferenceEquals(this.list[index], item))
            {
                return index;
            }

            for (var i = index - 1; i >= 0 && this.comparer.Compare(this.list[i], item) == 0; --i)
            {
                if (ReferenceEquals(this.list[i], item))
                {
                    return i;
                }
            }

            for (var i = index + 1; i < this.list.Count && this.comparer.Compare(this.list[i], item) == 0; ++i)
            {
                if (ReferenceEquals(this.list[i], item))
                {
                    return i;
                }
            }

            // The equal-key run was exhausted without finding this instance.
            return -1;
        }

        /// <summary>
        /// Determines whether a list contains an item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>If the item is contained, true, otherwise false.</returns>
        public bool Contains(T item)
        {
            return this.IndexOf(item) >= 0;
        }

        /// <summary>
        /// Copys the items of the list to an array.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">The index.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            this.list.CopyTo(array, arrayIndex);
        }

        #endregion

        #region Enumeration

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        #endregion

        #region Events/Event Handlers

        /// <summary>
        /// Event fired when a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify a property has been changed.
        /// </summary>
        /// <param name="info">The property name.</param>
        private void OnPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Event fired when the collection has changed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Notify a collection has been reset.
        /// </summary>
        private void OnCollectionChanged()
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Notify an item has been added to or removed from a collection.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="item">The item.</param>
        /// <param name="index">The index.</param>
        private void OnCollectionChanged(NotifyCollectionChangedAction action, T item, int index)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(action, item, index));
            }
        }

        /// <summary>
        /// Notify an item has been moved within a collection.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="item">The item.</param>
        /// <param name="index">The new index.</param>
        /// <param name="oldIndex">The old index.</param>
        private void OnCollectionChanged(NotifyCollectionChangedAction action, T item, int index, int oldIndex)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(action, item, index, oldIndex));
            }
        }

        /// <summary>
        /// Event handler for when an item in the collection is updated
        /// </summary>
        /// <param name="sender">The sending item</param>
        /// <param name="e"></param>
        private void ItemChanged 
        (
            object sender, 
            PropertyChangedEventArgs e
        )
        {
            // Runs on every property change of every item, not just sort-key changes. The item is
            // first located with List.IndexOf (equality) rather than a binary search, because its
            // key may already have changed and left the list out of order around it.
            var item = (T)sender;

            // Determine index of item changed
            var oldIndex = this.list.IndexOf(item);

            // A list with a single item never needs repositioning
            if (this.Count <= 1)
            {
                return;
            }

            // Check whether the sorted list needs to reposition the item
            if ((oldIndex == 0 || this.comparer.Compare(this.list[oldIndex - 1], item) <= 0) &&
                (oldIndex == (this.Count - 1) || this.comparer.Compare(item, this.list[oldIndex + 1]) <= 0))
            {
                return;
            }

            // The item is taken out before searching so the binary search runs over a list that is
            // fully sorted again and cannot match the item itself.
            this.list.RemoveAt(oldIndex);

            // Search for where the item should exist
            var index = this.list.BinarySearch(item, this.comparer);
            // A negative result is the bitwise complement of the insertion point. For example,
            // ~(-3) is 2.
            if (index < 0)
            {
                // Value does not exist in list
                index = ~index;
            }
            else
            {
                // Value already exists in list
                // Or list contains list items that compare the same as this one
                // Ensure we insert at end of the sequence
                do
                {
                    // BinarySearch may land anywhere inside a run of equal keys, so step past the
                    // whole run. A moved item then ends up after its equals, the same rule Add
                    // uses.
                    index++;
                }
                while (index < this.list.Count && this.comparer.Compare(this.list[index], item) == 0);
            }

            // Add value to list
            this.list.Insert(index, item);

            // Notify list of item change
            this.OnCollectionChanged(NotifyCollectionChangedAction.Move, item, index, oldIndex);
        }

        #endregion
    }
}
