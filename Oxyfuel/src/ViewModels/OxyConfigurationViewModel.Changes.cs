using System;

namespace Oxyfuel.ViewModels
{
    public partial class OxyConfigurationViewModel
    {
        /// <summary>
        /// Changes of the oxyfuel settings that are not yet sent to the controller.
        /// </summary>
        [Flags]
        private enum OxyConfigurationViewModelChanges
        {
            None = 0,

            /// <summary>
            /// The oxyfuel mode was changed on the settings page.
            /// </summary>
            UnsavedSettingsChanged = 1
        }
    }
}
