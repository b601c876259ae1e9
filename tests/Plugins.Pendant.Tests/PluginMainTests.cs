using System.Collections.Generic;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.Persistence;
using Plugins.Pendant.XHCModule;
using Shared.Enumerations;
using Shared.Models;
using Xunit;

namespace Plugins.Pendant.Tests
{
    public class PluginMainTests
    {
        [Fact]
        public void ActivationAnnouncesTheRunningPluginBeforeAskingForTheActions()
        {
            var workDir = TestSetup.CreateWorkingDirectory();
            var config = new XMLConfig();
            config.Init(workDir);
            config.SaveConfig(new PendantConfig());
            TestSetup.RegisterCoreServices(new FakeShuttle(new ShuttleInfo(0x10CE, 0xEB70, "whb04l")));
            SimpleIoc.Default.Register<IPendantController>(() => new FakeController(), PendantInputType.PlPendant.ToString());
            var states = new List<PluginState>();
            var plugin = new PluginMain();
            plugin.PluginStateChanged += (s, e) => states.Add(e.Data);

            plugin.Start(workDir);

            Assert.Equal(new[] { PluginEventType.Activated, PluginEventType.RequestAvailableControls }, states.ConvertAll(x => x.PluginEvent).ToArray());
            var request = (PluginAvailableControlsRequest)states[1].Payload;
            Assert.Equal(PMControlType.NotDefined, request.ControlTypeNeeded);
            Assert.Equal(ModuleType.All, request.ModuleNeeded);
            SimpleIoc.Default.GetInstance<PendantCore>().Shutdown();
            Assert.Equal(PluginEventType.Deactivated, states[2].PluginEvent);
        }
    }
}
