using System.Collections.Generic;
using System.Linq;
using Plugins.Pendant.Controllers.XHC;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Xunit;

namespace Plugins.Pendant.Tests
{
    public class Whb04BButtonTests
    {
        [Fact]
        public void ReleasingFunctionTogetherWithTheChordedButtonReleasesBoth()
        {
            var shuttle = new FakeShuttle(new ShuttleInfo(0x10CE, 0xEB93, "whb04b"));
            TestSetup.RegisterCoreServices(shuttle);
            var controller = new Whb04BOrangePendantController();
            var reports = new List<Dictionary<PendantControl, float>>();
            controller.ControllerEventFired += (s, e) => reports.Add(new Dictionary<PendantControl, float>((Dictionary<PendantControl, float>)e.Data.Payload));
            controller.RegisterDevice(shuttle.Device);
            controller.ActivateDevice();

            shuttle.Send(new Whb04BOrangeStatePacket(Whb04BOrangePendantButton.Function, Whb04BOrangePendantButton.Reset));
            shuttle.Send(new Whb04BOrangeStatePacket());
            controller.Dispose();

            Assert.Equal(0f, reports.Last()[PendantControl.Button4]);
            Assert.Equal(0f, reports.Last()[PendantControl.Button10]);
        }
    }
}
