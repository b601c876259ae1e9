using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Common.Constants;
using Common.Helpers.Methods;
using Plugins.PluginHost.Core;
using Shared.Constants;
using Shared.Enumerations;
using Shared.Models;
using Xunit;

namespace Plugins.PluginHost.Tests
{
    public class PluginHostTests
    {
        private const string Endpoint = "net.pipe://localhost/PluginServer/0";

        /// <summary>
        /// Loads this assembly's plug-in over a loopback channel. The result is not asserted:
        /// under Mono, ActivatePlugin stops where it hands Activate to the WPF dispatcher, after
        /// the channel is open and the state event subscribed.
        /// </summary>
        private static PluginStarterCore Start(LoopbackHost host, out TestPlugin plugin)
        {
            var core = new PluginStarterCore { CreateChannel = host.Connect };
            core.ActivatePlugin(typeof(TestPlugin).Assembly.Location, Endpoint, Path.GetTempPath());
            plugin = TestPlugin.Created;
            return core;
        }

        [Fact]
        public void CommandLineOfThePluginManagerParses()
        {
            // Written as PluginManager.InitiatePluginProcess writes it, split as Windows splits it.
            var pluginPath = @"C:\Program Files\Client\Plugins\Pendant\Plugins.Pendant.pmplugin";
            var workingDirectory = Path.Combine(@"C:\Users\A B\Client", SharedConstants.PluginsFolder);
            var arguments = new StringBuilder();
            foreach (var pair in new[] { SharedConstants.PluginPathArg, pluginPath, SharedConstants.EndpointArg, Endpoint, CommonSharedConstants.WorkingDirectoryArg, workingDirectory }
                .Select((text, index) => string.Format(CultureInfo.InvariantCulture, index % 2 == 0 ? CommonSharedConstants.ArgTemplate : CommonSharedConstants.ArgValueTemplate, text)))
                arguments.Append(pair);

            var parser = new CmdLineParser(arguments.ToString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));

            Assert.Equal(pluginPath, parser.Params[SharedConstants.PluginPathArg]);
            Assert.Equal(Endpoint, parser.Params[SharedConstants.EndpointArg]);
            Assert.Equal(workingDirectory, parser.Params[CommonSharedConstants.WorkingDirectoryArg]);
        }

        [Fact]
        public void ActivationSendsInitializedThenThePluginStates()
        {
            var host = new LoopbackHost();
            using (Start(host, out var plugin))
            {
                plugin.Raise(PluginEventType.Activated);

                var events = host.Events.Take(2).ToArray();
                Assert.Equal(new[] { PluginEventType.Initialized, PluginEventType.Activated }, events.Select(e => e.PluginState.PluginEvent).ToArray());
                Assert.All(events, e => Assert.Equal((plugin.GetPluginID(), plugin.GetName(), plugin.GetPluginVersion()), (e.PluginGUID, e.PluginName, e.PluginVersion)));
                Assert.IsType<PluginManagerCallback>(host.Callback);
            }
        }

        [Fact]
        public void CallbackRelaysTheHostCallsToThePlugin()
        {
            var host = new LoopbackHost();
            using (Start(host, out var plugin))
            {
                var args = new object[] { "run" };
                var controls = new HostInfoContext(HostInfoType.ControlsState, new ControlStatePackage(null, null));

                host.Callback.Execute(args);
                host.Callback.UpdateHostInfo(controls);
                host.Callback.UpdateHostInfo(new HostInfoContext(HostInfoType.HostVisualState, "not a package"));
                host.Callback.Deactivate();

                Assert.Equal(new[] { "Execute", "UpdateHostInfo", "Deactivate" }, plugin.Calls);
                Assert.Same(args, plugin.ExecuteArgs);
                Assert.Same(controls, plugin.HostInfo);
            }
        }

        [Fact]
        public void DeactivatedIsSentLastAndClosesTheChannel()
        {
            var host = new LoopbackHost();
            using (Start(host, out var plugin))
            {
                // The shutdown request that follows needs WPF, which Mono lacks.
                Record.Exception(() => plugin.Raise(PluginEventType.Deactivated));
                plugin.Raise(PluginEventType.Executed);

                Assert.Equal(PluginEventType.Deactivated, host.Events.Last().PluginState.PluginEvent);
                Assert.True(host.Closed);
                Assert.DoesNotContain("Deactivate", plugin.Calls);
            }
        }

        [Fact]
        public void FailedHeartbeatDeactivatesThePlugin()
        {
            var host = new LoopbackHost();
            using (Start(host, out var plugin))
            {
                host.Gone = true;

                var deadline = DateTime.Now.AddSeconds(5);
                while (!plugin.Calls.Contains("Deactivate") && DateTime.Now < deadline)
                    Thread.Sleep(50);

                Assert.Equal(new[] { "Deactivate" }, plugin.Calls);
            }
        }
    }
}
