using Wpf.DialogService.Abstract;

namespace Wpf.DialogService.Services
{
    /// <summary>
    /// A <see cref="DialogService"/> handed out as <see cref="IModelessDialogService"/>, with its own
    /// registrations on top of those of its parent.
    /// </summary>
    public class ModelessDialogService : DialogService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModelessDialogService"/> class.
        /// </summary>
        /// <param name="parent">The parent service.</param>
        public ModelessDialogService(IDialogService parent)
            : base(parent)
        {
        }
    }
}
