namespace Plugins.PluginHost.Constants
{
    /// <summary>
    /// Constants of the plugin host.
    /// </summary>
    public static class PluginStarterConstants
    {
        /// <summary>
        /// Label of the host's log messages.
        /// </summary>
        public const string PluginStarterLabel = "PluginHost";
    }
}
