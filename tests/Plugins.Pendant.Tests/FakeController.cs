using System;
using System.Collections.Generic;
using Common.EventArgs;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Tests
{
    /// <summary>
    /// A device back-end that only lists the given devices; it stands in for the HID scan and for
    /// the PL pendant, whose search reads WPF resources.
    /// </summary>
    internal class FakeController : IPendantController
    {
        private readonly List<PendantDevice> _devices;

        public FakeController(params PendantDevice[] devices)
        {
            _devices = new List<PendantDevice>(devices);
        }

        public event EventHandler<EventArgs<ControllerEventContext>> ControllerEventFired;

        public IEnumerable<PendantDevice> GetAvailableDevices() => _devices;

        public object GetRegisteredDeviceSettings() => null;

        public void SetRegisteredDeviceSettings(object settings) { }

        public IEnumerable<PendantControl> GetMappedButtons() => new PendantControl[0];

        public IEnumerable<PendantControl> GetMappedAxes() => new PendantControl[0];

        public void UpdateDataFromProfile(PendantProfile profile) { }

        public void UpdateControlState() { }

        public void RegisterDevice(object device) { }

        public void ActivateDevice() { }

        public void StopDevice() { }

        public void Dispose() { }
    }
}
