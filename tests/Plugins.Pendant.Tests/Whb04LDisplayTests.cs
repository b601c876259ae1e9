using System.Threading;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Controllers;
using Plugins.Pendant.Core;
using Plugins.Pendant.XHCModule;
using Shared.Models;
using Xunit;

namespace Plugins.Pendant.Tests
{
    public class Whb04LDisplayTests
    {
        [Fact]
        public void HostValuesReachTheDisplayFrame()
        {
            var shuttle = new FakeShuttle(new ShuttleInfo(0x10CE, 0xEB70, "whb04l"));
            TestSetup.RegisterCoreServices(shuttle);
            SimpleIoc.Default.GetInstance<PendantControls>().UpdateSubscribedControls(new ControlStatePackage(new[]
            {
                new ControlState(PMID.AxisXCoordId, 12.5),
                new ControlState(PMID.AxisMCoordXId, -7.25),
                new ControlState(PMID.FrCurPercent, 120),
                new ControlState(PMID.FrCurMinuteId, 1500),
                new ControlState(PMID.BtnJogModeStepId, 1),
                new ControlState(PMID.JogStepId, 10),
                new ControlState(PMID.LedCurrentServerUnitsId, 1)
            }, null));
            var controller = new Whb04LPendantController();
            controller.RegisterDevice(shuttle.Device);
            controller.ActivateDevice();

            controller.UpdateControlState();
            Assert.True(SpinWait.SpinUntil(() => { lock (shuttle.Values) return shuttle.Values.Count > 0; }, 3000));
            controller.Dispose();
            var frame = (WHB04LOutputFrame)XHCController.CreateFrame(shuttle.Values[0], 13);

            Assert.Equal(new byte[] { 0x06, 0xFE, 0xFD, 13 }, new[] { frame.TxLenFrame, frame.MagicMajor, frame.MagicMinor, frame.Day });
            // Work X 12.5: whole part 12, fraction 5000; machine X -7.25: 7 and 2500 with the sign bit.
            Assert.Equal(new byte[] { 12, 0, 0x88, 0x13 }, new[] { frame.XWCIntMajor, frame.XWCIntMinor, frame.XWCDivMajor, frame.XWCDivMinor });
            Assert.Equal(new byte[] { 7, 0, 0xC4, 0x89 }, new[] { frame.XMCIntMajor, frame.XMCIntMinor, frame.XMCDivMajor, frame.XMCDivMinor });
            Assert.Equal(new byte[] { 120, 0, 0xDC, 0x05 }, new[] { frame.FROMajor, frame.FROMinor, frame.FeedMajor, frame.FeedMinor });
            Assert.Equal(0x03, frame.Multiplier);
            Assert.Equal(0x80, frame.Measure);
        }
    }
}
