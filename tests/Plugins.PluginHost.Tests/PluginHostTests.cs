using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using Common.Collections;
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
        public void TheHostsPipeTakesTheUisListOfAllControlActions()
        {
            // The Ui answers a request for all actions with one package of about 82 KB.
            var actions = Enumerable.Range(0, 350)
                .Select(i => new ControlActionData("Action" + i, "Runs the controller's action number " + i, ControlActionFilter.AvailableToPlugins, ModuleType.All, ShortcutActionType.PressAndRelease) { ID = new CompositeID(PMControlType.Button, i) })
                .ToArray();
            var binding = PluginStarterCore.CreateBinding();
            var encoder = binding.CreateBindingElements().Find<MessageEncodingBindingElement>().CreateMessageEncoderFactory().Encoder;
            var serializer = new DataContractSerializer(typeof(HostInfoContext));
            var message = Message.CreateMessage(binding.MessageVersion, "UpdateHostInfo", new HostInfoContext(HostInfoType.ControlActionsAvailable, new ControlActionsPackage(actions)), serializer);
            HostInfoContext received;
            using (var stream = new MemoryStream())
            {
                encoder.WriteMessage(message, stream);
                // The receiving end of the pipe refuses a message larger than these.
                Assert.InRange(stream.Length, 64 * 1024 + 1, Math.Min(binding.MaxReceivedMessageSize, binding.MaxBufferSize));
                stream.Position = 0;
                received = encoder.ReadMessage(stream, int.MaxValue).GetBody<HostInfoContext>(serializer);
            }

            var host = new LoopbackHost();
            using (Start(host, out var plugin))
            {
                host.Callback.UpdateHostInfo(received);

                Assert.Equal(actions.Select(a => a.Name), ((ControlActionsPackage)plugin.HostInfo.Payload).Data.Select(a => a.Name));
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
        public void PipeLostWhileSendingDeactivatedAbortsTheChannel()
        {
            var host = new LoopbackHost();
            using (Start(host, out var plugin))
            {
                host.Gone = true;
                // The shutdown request that follows needs WPF, which Mono lacks.
                Record.Exception(() => plugin.Raise(PluginEventType.Deactivated));

                Assert.True(host.Aborted);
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
