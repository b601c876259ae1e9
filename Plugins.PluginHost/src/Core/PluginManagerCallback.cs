using Shared.Abstract;
using Shared.Models;

namespace Plugins.PluginHost.Core
{
    /// <summary>
    /// Receives the controlling application's one-way calls over the duplex channel and hands
    /// them to the add-in; host information goes through the starter core.
    /// </summary>
    public sealed class PluginManagerCallback : IPluginManagerCallback
    {
        private readonly IPlugin _pluginEntryPoint;
        private readonly PluginStarterCore _starterCore;

        public PluginManagerCallback(IPlugin pluginEntryPoint, PluginStarterCore starterCore)
        {
            _pluginEntryPoint = pluginEntryPoint;
            _starterCore = starterCore;
        }

        public void UpdateHostInfo(HostInfoContext context)
        {
            _starterCore.UpdateHostInfo(context);
        }

        public void Deactivate()
        {
            _pluginEntryPoint.Deactivate();
        }

        public void Execute(object[] args)
        {
            _pluginEntryPoint.Execute(args);
        }
    }
}
