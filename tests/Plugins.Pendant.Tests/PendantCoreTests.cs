using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common.EventArgs;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.Persistence;
using Plugins.Pendant.UsbNotificationModule;
using Plugins.Pendant.XHCModule;
using Shared.Enumerations;
using Shared.Models;
using Xunit;

namespace Plugins.Pendant.Tests
{
    public class PendantCoreTests
    {
        private const string GrayPath = @"\\?\hid#vid_10ce&pid_eb93#7&1a2b&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";

        [Fact]
        public void WheelStepsOnTheSelectedAxisBecomeAnMpgJogAction()
        {
            var profile = new Whb04BPendantProfile(1, ModuleType.Milling, PendantInputType.Whb04BGray);
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgXId, PendantControl.Axis0));
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgYId, PendantControl.Axis1));
            var shuttle = new FakeShuttle(new ShuttleInfo(0x10CE, 0xEB93, GrayPath));
            var actions = new List<ControlAction>();
            var coreEvents = new List<CoreEventType>();
            var core = StartCore(profile, shuttle, actions, coreEvents);
            core.HandleHostInfoUpdates(new HostInfoContext(HostInfoType.ControlsState,
                new ControlStatePackage(new[] { new ControlState(PMID.CurrentJogModeId, (int)PendantJogMode.Mpg) }, null)));
            Assert.True(SpinWait.SpinUntil(() =>
            {
                lock (coreEvents) return coreEvents.Contains(CoreEventType.SupportedDevices) && coreEvents.Contains(CoreEventType.SubscribedControlsUpdated);
            }, 5000));

            shuttle.Send(new Whb04BGrayStatePacket(axisSwitchPosition: WHB04BSwitchControl.Y, encoderVelocity: -10));

            var action = actions.Single();
            Assert.Equal(PMID.JogPendMpgYId, action.ControlID);
            Assert.Equal(-0.5, action.ControlValue);
            core.Shutdown();
        }

        [Fact]
        public void WheelAfterAJogModeWithoutThatAxisSendsNothing()
        {
            var profile = new Whb04BPendantProfile(1, ModuleType.Milling, PendantInputType.Whb04BGray);
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgYId, PendantControl.Axis1));
            var shuttle = new FakeShuttle(new ShuttleInfo(0x10CE, 0xEB93, GrayPath));
            var actions = new List<ControlAction>();
            var coreEvents = new List<CoreEventType>();
            var core = StartCore(profile, shuttle, actions, coreEvents);
            var updates = 0;
            foreach (var mode in new[] { PendantJogMode.Mpg, PendantJogMode.Continuous })
            {
                updates++;
                core.HandleHostInfoUpdates(new HostInfoContext(HostInfoType.ControlsState,
                    new ControlStatePackage(new[] { new ControlState(PMID.CurrentJogModeId, (int)mode) }, null)));
                Assert.True(SpinWait.SpinUntil(() =>
                {
                    lock (coreEvents) return coreEvents.Contains(CoreEventType.SupportedDevices) && coreEvents.Count(x => x == CoreEventType.SubscribedControlsUpdated) == updates;
                }, 5000));
                if (mode == PendantJogMode.Mpg) shuttle.Send(new Whb04BGrayStatePacket(axisSwitchPosition: WHB04BSwitchControl.Y));
            }

            // The profile has no continuous mapping for Y, so the turn finds no function.
            shuttle.Send(new Whb04BGrayStatePacket(axisSwitchPosition: WHB04BSwitchControl.Y, encoderVelocity: -10));

            Assert.Empty(actions);
            core.Shutdown();
        }

        /// <summary>Saves the profile as the last used one, registers the fake devices and starts the core.</summary>
        private static PendantCore StartCore(Whb04BPendantProfile profile, FakeShuttle shuttle, List<ControlAction> actions, List<CoreEventType> coreEvents)
        {
            var workDir = TestSetup.CreateWorkingDirectory();
            var config = new PendantConfig();
            config.Input.Profiles.Add(profile);
            config.System.LastUsedProfiles[ModuleType.Milling] = 1;
            config.System.LastKnownDevice = new PendantDevice(GrayPath, PendantInputType.Whb04BGray, "WHB04B", new DeviceId(0x10CE, 0xEB93), null);
            var xmlConfig = new XMLConfig();
            xmlConfig.Init(workDir);
            xmlConfig.SaveConfig(config);

            TestSetup.RegisterCoreServices(shuttle);
            SimpleIoc.Default.Register<IPendantController>(() => new FakeController(), PendantInputType.PlPendant.ToString());
            SimpleIoc.Default.Register<IPendantController>(() => new FakeController(config.System.LastKnownDevice), PendantInputType.GenericHid.ToString());
            SimpleIoc.Default.GetInstance<PendantVisualState>().LoadedModule = ModuleType.Mill9Axis;
            var plugin = new PluginMain();
            plugin.PluginStateChanged += (s, e) => { if (e.Data.Payload is ControlAction a) actions.Add(a); };
            var core = SimpleIoc.Default.GetInstance<PendantCore>();
            core.CoreEventFired += (s, e) => { lock (coreEvents) coreEvents.Add(e.Data.EventType); };

            core.Start(plugin, workDir);
            return core;
        }
    }
}
