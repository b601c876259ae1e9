using System;
using System.Windows;

namespace Wpf.DialogService.Abstract
{
    /// <summary>
    /// Opens the windows of view models modelessly (see <see cref="IDialogService"/>).
    /// </summary>
    public interface IModelessDialogService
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
        /// Shows the window of <paramref name="viewModel"/> and returns at once.
        /// </summary>
        /// <param name="viewModel">The view model; the window closes when it raises CloseRequested.</param>
        /// <param name="owner">The owner window, or an element inside it.</param>
        /// <param name="onClosed">Called after the window has closed.</param>
        void Show<TViewModel>(TViewModel viewModel, FrameworkElement owner, Action onClosed = null)
            where TViewModel : IDialogRequestClose;

        /// <summary>
        /// Gets the open window that this service shows for <paramref name="viewModel"/>.
        /// </summary>
        /// <returns>The window, or null when none is open.</returns>
        IModelessDialog GetRelatedView<TViewModel>(TViewModel viewModel) where TViewModel : IDialogRequestClose;
    }
}
