using System.Reflection;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Controllers;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.PLPendantModule;
using Plugins.Pendant.PLPendantModule.Devices;
using Xunit;

namespace Plugins.Pendant.Tests
{
    public class PLPendantControllerTests
    {
        [Fact]
        public void ASearchTickAfterStopDeviceDoesNotThrow()
        {
            SimpleIoc.Default.Reset();
            SimpleIoc.Default.Register<PendantControls>();
            var controller = new PLPendantController();
            controller.RegisterDevice(new DevDescr { Serial = 7 });
            controller.SetRegisteredDeviceSettings(new IPData { Static = false });

            controller.StopDevice();

            // The tick of the address-change search, as it runs when it was queued before the stop.
            typeof(PLPendantController).GetMethod("SearchForDevice", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(controller, new object[] { new GeneralTimerState() });
        }
    }
}
