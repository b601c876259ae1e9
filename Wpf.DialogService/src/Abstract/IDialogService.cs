using System;
using System.Windows;

namespace Wpf.DialogService.Abstract
{
    /// <summary>
    /// Opens and closes the windows of view models: each view model type is registered with the
    /// window type that shows it.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Gets the service whose registrations are used for view models not registered here.
        /// </summary>
        IDialogService ParentService { get; }

        /// <summary>
        /// Registers <typeparamref name="TView"/> as the window of <typeparamref name="TViewModel"/>.
        /// </summary>
        void Register<TViewModel, TView>() where TViewModel : IDialogRequestClose;

        /// <summary>
        /// Removes the registration of <typeparamref name="TViewModel"/>.
        /// </summary>
        void Unregister<TViewModel>() where TViewModel : IDialogRequestClose;

        /// <summary>
        /// Shows the window of <paramref name="viewModel"/> and returns at once.
        /// </summary>
        /// <param name="viewModel">The view model; the window closes when it raises CloseRequested.</param>
        /// <param name="owner">The owner window, or an element inside it.</param>
        /// <param name="onClosed">Called after the window has closed.</param>
        void Show<TViewModel>(TViewModel viewModel, FrameworkElement owner, Action onClosed = null)
            where TViewModel : IDialogRequestClose;

        /// <summary>
        /// Shows the window of <paramref name="viewModel"/> modally.
        /// </summary>
        /// <param name="viewModel">The view model; its CloseRequested sets the dialog result.</param>
        /// <param name="owner">The owner window.</param>
        /// <returns>The result the window was closed with.</returns>
        bool? ShowDialog<TViewModel>(TViewModel viewModel, Window owner) where TViewModel : IDialogRequestClose;

        /// <summary>
        /// Gets the open window that this service shows for <paramref name="viewModel"/>.
        /// </summary>
        /// <returns>The window, or null when none is open.</returns>
        IModelessDialog GetRelatedView<TViewModel>(TViewModel viewModel) where TViewModel : IDialogRequestClose;

        /// <summary>
        /// Shows a message box with an OK button.
        /// </summary>
        /// <param name="owner">The owner window; any other object shows the message without an owner.</param>
        /// <param name="text">The message.</param>
        /// <param name="caption">The title.</param>
        /// <param name="image">The icon, or null for none.</param>
        void ShowMessage(object owner, string text, string caption, MessageBoxImage? image);
    }
}
