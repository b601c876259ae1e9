using System;
using System.Collections.Generic;

namespace Wpf.DialogService.Services
{
    /// <summary>
    /// The view types registered for view model types in one <see cref="DialogService"/>, falling
    /// back to those of its parent. It names no WPF type, so it loads where WPF is missing.
    /// </summary>
    internal class ViewRegistry
    {
        private readonly Dictionary<Type, Type> _mappings = new Dictionary<Type, Type>();
        private readonly ViewRegistry _parent;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewRegistry"/> class.
        /// </summary>
        /// <param name="parent">The registrations to fall back to, or null.</param>
        internal ViewRegistry(ViewRegistry parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Registers <paramref name="viewType"/> as the view of <paramref name="viewModelType"/>.
        /// </summary>
        /// <exception cref="ArgumentException">The view model type is already registered here.</exception>
        internal void Register(Type viewModelType, Type viewType)
        {
            _mappings.Add(viewModelType, viewType);
        }

        /// <summary>
        /// Removes the registration of <paramref name="viewModelType"/>, if any.
        /// </summary>
        internal void Unregister(Type viewModelType)
        {
            _mappings.Remove(viewModelType);
        }

        /// <summary>
        /// Gets the view type registered for <paramref name="viewModelType"/> here or, failing
        /// that, in the parent.
        /// </summary>
        /// <exception cref="InvalidOperationException">No registration in the chain.</exception>
        internal Type GetViewType(Type viewModelType)
        {
            if (_mappings.TryGetValue(viewModelType, out var viewType))
            {
                return viewType;
            }

            if (_parent != null)
            {
                return _parent.GetViewType(viewModelType);
            }

            throw new InvalidOperationException($"No view is registered for {viewModelType.FullName}.");
        }
    }
}
