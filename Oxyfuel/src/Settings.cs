using GalaSoft.MvvmLight.Ioc;
using Ui.Core;

namespace Oxyfuel
{
    /// <summary>
    /// Folders the module's file dialogs start in.
    /// </summary>
    internal static class Settings
    {
        /// <summary>
        /// Gets the folder the preset import starts in: the client's working directory, which holds
        /// the presets file.
        /// </summary>
        internal static string ExternalPackageFolder => SimpleIoc.Default.GetInstance<PmControls>().WorkingDirectory;
    }
}
