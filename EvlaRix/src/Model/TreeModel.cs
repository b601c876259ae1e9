/*
 * Generic observable tree node for a hierarchical view, holding content, a parent link, children
 * and flags for visibility, expansion and selection. Content, Parent and the three flags raise
 * PropertyChanged only when the value changes. Children get their Parent set both by AddChild and
 * by assigning Children, and ExpandParentNodes relies on that link to walk upward. The static
 * helpers search or update whole forests recursively, depth first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvlaRix.Model
{
    public class TreeModel<T> : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Created empty in the constructor, so AddChild works on a new node.
        /// </summary>
        private ObservableCollection<TreeModel<T>> _children;
        public IEnumerable<TreeModel<T>> Children
        {
            get { return _children; }
            // Replacing Children copies the sequence into a new collection, raises no
            // notification, and sets each child's Parent to this node.
            set
            {
                _children = new ObservableCollection<TreeModel<T>>(value);
                // The hierarchy readers keep null entries for unknown elements.
                foreach (TreeModel<T> child in _children)
                {
                    if (child != null)
                    {
                        child.Parent = this;
                    }
                }
            }
        }

        private T _content;
        public T Content
        {
            get { return _content; }
            set
            {
                // object.Equals treats two nulls as equal and otherwise uses T's Equals, so
                // assigning an equal value raises no event.
                if (Equals(_content, value))
                {
                    return;
                }
                _content = value;
                OnPropertyChanged(nameof(Content));
            }
        }

        private TreeModel<T> _parent;
        public TreeModel<T> Parent
        {
            get { return _parent; }
            set
            {
                if (Equals(_parent, value))
                {
                    return;
                }
                _parent = value;
                OnPropertyChanged(nameof(Parent));
            }
        }

        /// <summary>
        /// Nodes start visible, collapsed and unselected.
        /// </summary>
        private bool _isVisible = true;
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible == value)
                {
                    return;
                }
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value)
                {
                    return;
                }
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
        #endregion

        public TreeModel()
        {
            _children = new ObservableCollection<TreeModel<T>>();
        }

        /// <summary>
        /// Content goes through its setter, but a new node has no subscribers yet.
        /// </summary>
        public TreeModel(T node) : this()
        {
            Content = node;
        }

        /// <summary>
        /// Creates a child for the given content and links it back to this node.
        /// </summary>
        public TreeModel<T> AddChild(T child)
        {
            // Parent is set before the child joins the collection, so the child is already linked
            // when collection observers see it.
            TreeModel<T> item = new TreeModel<T>(child)
            {
                Parent = this
            };
            _children.Add(item);
            return item;
        }

        /// <summary>
        /// Depth-first, pre-order search that compares each node's Content with id through Equals;
        /// it returns the first match, so a parent matches before its children, or null when
        /// nothing matches.
        /// </summary>
        public static TreeModel<T> GetNodeById(T id, IEnumerable<TreeModel<T>> nodes)
        {
            foreach (TreeModel<T> itm in nodes)
            {
                if (itm.Content.Equals(id))
                {
                    return itm;
                }

                var child = GetNodeById(id, itm.Children);
                if (child != null)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first selected node in the same pre-order walk; when several are selected,
        /// the earliest in that order wins.
        /// </summary>
        public static TreeModel<T> GetSelectedNode(IEnumerable<TreeModel<T>> nodes)
        {
            foreach (TreeModel<T> itm in nodes)
            {
                if (itm.IsSelected)
                {
                    return itm;
                }

                var child = GetSelectedNode(itm.Children);
                if (child != null)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Expands every ancestor up to the root, but not the node itself, so the path down to the
        /// node is open.
        /// </summary>
        public static void ExpandParentNodes(TreeModel<T> node)
        {
            if (node.Parent == null)
            {
                return;
            }

            node.Parent.IsExpanded = true;
            ExpandParentNodes(node.Parent);
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets the flag on every node in the forest and on all descendants; each node whose value
        /// changes raises PropertyChanged.
        /// </summary>
        public static void ToggleExpanded(IEnumerable<TreeModel<T>> nodes, bool isExpanded)
        {
            foreach (TreeModel<T> itm in nodes)
            {
                itm.IsExpanded = isExpanded;
                ToggleExpanded(itm.Children, isExpanded);
            }
        }
    }
}
