namespace Plasma
{
    using Ui.Constants;

    /// <summary>
    /// Values of the plasma module that the controller and the host agree on.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The address a THC device's network settings start from (the host's default).
        /// </summary>
        internal static string DefaultIpAddress => PMConstants.DefaultIpAddress;

        /// <summary>
        /// Model name the controller reports for the simulated THC device.
        /// </summary>
        internal const string ThcSimulateDevice = "THC Simulator";

        /// <summary>
        /// Model name the controller reports for the up/down THC that holds the height on stop.
        /// </summary>
        internal const string ThcUpDownOnStoppDevice = "THC UpDown";

        /// <summary>
        /// Model name the controller reports for the manually driven THC.
        /// </summary>
        internal const string ThcManualDevice = "THC Manual";

        /// <summary>
        /// Model name the controller reports for an external THC.
        /// </summary>
        internal const string ThcExternalDevice = "THC External";
    }

    /// <summary>
    /// Names used in messages.
    /// </summary>
    internal static class StringConstants
    {
        /// <summary>
        /// The map of dependent properties of PlasmaMainWindowViewModel.
        /// </summary>
        internal const string DIC_DEPENDENT_PROPERTIES = "dependentProperties";
    }
}
