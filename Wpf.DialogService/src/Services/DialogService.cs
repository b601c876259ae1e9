using System;
using System.Collections.Generic;
using System.Windows;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace Wpf.DialogService.Services
{
    /// <summary>
    /// Creates the window registered for a view model's type, binds it to the view model and
    /// closes it when the view model raises CloseRequested.
    /// </summary>
    public class DialogService : IDialogService, IModelessDialogService
    {
        private readonly ViewRegistry _registry;
        private readonly Dictionary<object, IModelessDialog> _openViews = new Dictionary<object, IModelessDialog>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogService"/> class.
        /// </summary>
        public DialogService()
        {
            _registry = new ViewRegistry(null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogService"/> class that falls back to the
        /// registrations of <paramref name="parent"/>.
        /// </summary>
        /// <param name="parent">The parent service.</param>
        public DialogService(IDialogService parent)
        {
            ParentService = parent;
            _registry = new ViewRegistry((parent as DialogService)?._registry);
        }

        /// <inheritdoc />
        public IDialogService ParentService { get; }

        /// <inheritdoc />
        /// <exception cref="ArgumentException">The view model type is already registered here.</exception>
        public void Register<TViewModel, TView>() where TViewModel : IDialogRequestClose
        {
            _registry.Register(typeof(TViewModel), typeof(TView));
        }

        /// <inheritdoc />
        public void Unregister<TViewModel>() where TViewModel : IDialogRequestClose
        {
            _registry.Unregister(typeof(TViewModel));
        }

        /// <inheritdoc />
        public void Show<TViewModel>(TViewModel viewModel, FrameworkElement owner, Action onClosed = null)
            where TViewModel : IDialogRequestClose
        {
            var ownerWindow = owner as Window ?? (owner != null ? Window.GetWindow(owner) : null);
            CreateView(viewModel, ownerWindow, (view, result) => view.Close(), onClosed).Show();
        }

        /// <inheritdoc />
        public bool? ShowDialog<TViewModel>(TViewModel viewModel, Window owner) where TViewModel : IDialogRequestClose
        {
            var view = CreateView(viewModel, owner, (dialog, result) => ((IDialog)dialog).DialogResult = result, null);
            return ((IDialog)view).ShowDialog();
        }

        /// <inheritdoc />
        public IModelessDialog GetRelatedView<TViewModel>(TViewModel viewModel) where TViewModel : IDialogRequestClose
        {
            _openViews.TryGetValue(viewModel, out var view);
            return view;
        }

        /// <inheritdoc />
        public void ShowMessage(object owner, string text, string caption, MessageBoxImage? image)
        {
            if (owner is Window window)
            {
                MessageBox.Show(window, text, caption, MessageBoxButton.OK, image ?? MessageBoxImage.None);
            }
            else
            {
                MessageBox.Show(text, caption, MessageBoxButton.OK, image ?? MessageBoxImage.None);
            }
        }

        /// <summary>
        /// Creates the window of <paramref name="viewModel"/> and hooks its CloseRequested to
        /// <paramref name="close"/> until the window has closed.
        /// </summary>
        private IModelessDialog CreateView<TViewModel>(TViewModel viewModel, Window owner,
            Action<IModelessDialog, bool?> close, Action onClosed) where TViewModel : IDialogRequestClose
        {
            var view = (IModelessDialog)Activator.CreateInstance(_registry.GetViewType(typeof(TViewModel)));
            view.Owner = owner;
            view.DataContext = viewModel;

            EventHandler<DialogCloseRequestedEventArgs> closeRequested = (sender, e) => close(view, e.DialogResult);
            EventHandler closed = null;
            closed = (sender, e) =>
            {
                viewModel.CloseRequested -= closeRequested;
                view.Closed -= closed;
                _openViews.Remove(viewModel);
                onClosed?.Invoke();
            };

            viewModel.CloseRequested += closeRequested;
            view.Closed += closed;
            _openViews[viewModel] = view;
            return view;
        }
    }
}
