using System;
using System.Collections.Generic;
using Common.EventArgs;
using Shared.Abstract;
using Shared.Enumerations;
using Shared.Models;

namespace Plugins.PluginHost.Tests
{
    /// <summary>
    /// The one exported IPlugin of this assembly: records the host's calls after activation and
    /// raises the states the test asks for.
    /// </summary>
    public sealed class TestPlugin : IPlugin
    {
        public TestPlugin()
        {
            Created = this;
        }

        public static TestPlugin Created { get; private set; }

        public List<string> Calls { get; } = new List<string>();

        public object[] ExecuteArgs { get; private set; }

        public HostInfoContext HostInfo { get; private set; }

        public event EventHandler<EventArgs<PluginState>> PluginStateChanged;

        public void Raise(PluginEventType pluginEvent) => PluginStateChanged?.Invoke(this, new EventArgs<PluginState>(new PluginState(pluginEvent)));

        public bool Activate(object[] args) => true;

        public bool Execute(object[] args)
        {
            ExecuteArgs = args;
            return Record(nameof(Execute));
        }

        public bool Deactivate() => Record(nameof(Deactivate));

        public bool UpdateHostInfo(HostInfoContext context)
        {
            HostInfo = context;
            return Record(nameof(UpdateHostInfo));
        }

        public string GetName() => "Test plug-in";

        public string GetDescription() => "Records the host's calls";

        public string GetPluginID() => "0f3a5d2e-7c41-4b8e-9a16-2d5b8c9e1f70";

        public string GetPluginVersion() => "1.2.3";

        public bool GetIsExecutable() => true;

        private bool Record(string call)
        {
            lock (Calls)
                Calls.Add(call);
            return true;
        }
    }
}
