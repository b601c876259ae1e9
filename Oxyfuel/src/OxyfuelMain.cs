using System.Net.NetworkInformation;

namespace Oxyfuel
{
    /// <summary>
    /// State of the module's surroundings.
    /// </summary>
    internal sealed class OxyfuelMain
    {
        private OxyfuelMain()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        internal static OxyfuelMain Instance { get; } = new OxyfuelMain();

        /// <summary>
        /// Gets a value indicating whether a network connection is available.
        /// </summary>
        internal bool IsInternetConnected => NetworkInterface.GetIsNetworkAvailable();
    }
}
