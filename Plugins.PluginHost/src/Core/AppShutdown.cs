using System.Windows;

namespace Plugins.PluginHost.Core
{
    /// <summary>
    /// Ends the host process; called on the dispatcher thread.
    /// </summary>
    public static class AppShutdown
    {
        /// <summary>
        /// Shuts the application down, which raises its Exit event.
        /// </summary>
        public static void Start()
        {
            Application.Current?.Shutdown();
        }
    }
}
