using System.Net;
using Plugins.Pendant.PLPendantModule.Devices;
using Plugins.Pendant.ViewModels;
using Xunit;

namespace Plugins.Pendant.Tests
{
    public class PlcmR1SettingsViewModelTests
    {
        [Fact]
        public void SettingsOfAnotherTypeKeepTheDeviceSettings()
        {
            var vm = new PlcmR1SettingsViewModel();
            vm.UpdateSettings(new IPDevDescr { Address = IPAddress.Parse("192.168.10.11"), DevSubnetMask = IPAddress.Parse("255.255.255.0"), DHCP = true });

            vm.UpdateSettings(null);

            Assert.Null(vm.GetSettingsToApply());
        }
    }
}
