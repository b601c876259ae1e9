/*
 * Contract for a pendant controller that lists devices, registers, activates and stops one, loads
 * control mappings from a profile and publishes controller events; it is also disposable.
 */
using System;
using System.Collections.Generic;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    public interface IPendantController : IControllerEventsPublisher, IDisposable {
        IEnumerable<PendantDevice> GetAvailableDevices();
        /// <summary>
        /// Settings travel untyped as object, so callers must pass the type the implementation
        /// expects.
        /// </summary>
        object GetRegisteredDeviceSettings();
        void SetRegisteredDeviceSettings(object settings);

        IEnumerable<PendantControl> GetMappedButtons();
        IEnumerable<PendantControl> GetMappedAxes();

        void UpdateDataFromProfile(PendantProfile profile);
        void UpdateControlState();

        void RegisterDevice(object device);
        void ActivateDevice();
        void StopDevice();
    }
}
