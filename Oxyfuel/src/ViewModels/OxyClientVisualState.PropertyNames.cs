namespace Oxyfuel.ViewModels
{
    public partial class OxyClientVisualState
    {
        /// <summary>
        /// The name of <see cref="ModuleUnlicVisible"/>.
        /// </summary>
        public const string ModuleUnlicVisibilityProperty = nameof(ModuleUnlicVisible);

        /// <summary>
        /// The name of <see cref="CurrentOxyfuelMode"/>.
        /// </summary>
        public const string ModeProperty = nameof(CurrentOxyfuelMode);

        /// <summary>
        /// The name of the property that tells whether the controller drives the torch height
        /// itself (<see cref="IsExternalZMode"/>).
        /// </summary>
        public const string OxyModeStatusHDWProperty = nameof(IsExternalZMode);
    }
}
