/*
 * Adapts generic HID devices to the pendant controller contract. GetAvailableDevices lists every
 * HID device through HidSharp, and SetRegisteredDeviceSettings raises a connection-state event;
 * every other member returns null or has an empty body. Dispose routes explicit disposal through
 * StopDevice, guarded by the disposed flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common;
using GalaSoft.MvvmLight.Helpers;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Models;
using Shared;

namespace Plugins.Pendant.Controllers
{
    public class GenericHIDController : IPendantController
    {

        private readonly object timerLock = new object();

        private readonly object deviceStateLock = new object();

        public GenericHIDController()
        {
            // Initialize is skipped when a designer creates the instance (design-time license
            // usage mode), so design surfaces run no initialization.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                Initialize();
            }
        }

        private void Initialize()
        {
        }

        public IEnumerable<PendantControl> GetMappedButtons()
        {
            // Returns null, not an empty sequence, so callers must null-check before enumerating.
            return null;
        }

        public IEnumerable<PendantControl> GetMappedAxes()
        {
            return null;
        }

        public IEnumerable<PendantDevice> GetAvailableDevices()
        {
            var availablePendants = new List<PendantDevice>();
            // Each call creates a fresh loader and lists every HID device attached at that moment,
            // with no vendor or product filtering, so non-pendant devices appear in the result
            // too.
            var loader = new HidSharp.HidDeviceLoader();
            var devices = loader.GetDevices();
            foreach (var hidDevice in devices)
            {
                // DeviceId pairs the HID vendor and product IDs, and the path and product name are
                // trimmed before they are stored.
                var pendant = new PendantDevice
                {
                    InterfacePath = hidDevice.DevicePath.Trim(),
                    Name = hidDevice.ProductName.Trim(),
                    DeviceID = new DeviceId(hidDevice.VendorID, hidDevice.ProductID)
                };
                // The HidSharp device object is kept on Device, so callers hold the underlying
                // handle for the entry they pick.
                pendant.Device = hidDevice;
                availablePendants.Add(pendant);
            }
            return availablePendants;
        }

        public void RegisterDevice(object device)
        {
        }

        public object GetRegisteredDeviceSettings()
        {
            return null;
        }

        public void SetRegisteredDeviceSettings(object settings)
        {
            // The settings argument is ignored; subscribers always receive a connection-state
            // change with the Default state.
            OnControllerEventFired(new ControllerEventContext(ControllerEventType.DeviceConnectionStateChanged,
                                                              PendantConnectionState.Default));
        }

        public void ActivateDevice()
        {
        }

        public void StopDevice()
        {
        }
        #region Implementation of IDisposable

        private bool disposed;

        /// <remarks>
        /// Implementation of the Dispose pattern.
        /// </remarks>
        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <remarks>
        /// Implementation of the Dispose pattern.
        /// </remarks>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>, 
        /// false when called during finalization.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops, and StopDevice runs only on explicit
            // disposal, not on the finalizer path.
            if (!disposed)
            {
                if (disposing)
                {
                    StopDevice();
                }
                disposed = true;
            }
        }
        #endregion

        public void UpdateDataFromProfile(PendantProfile profile)
        {
        }

        public void UpdateControlState()
        {
        }
        #region Implementation of IControllerEventsPublisher

        public event EventHandler<Common.EventArgs.EventArgs<ControllerEventContext>> ControllerEventFired;

        protected void OnControllerEventFired(ControllerEventContext data)
        {
            // Copying the delegate to a local before the null test keeps a subscriber that
            // detaches between the check and the call from causing a null invocation.
            var handler = ControllerEventFired;
            if (handler != null) handler(this, new Common.EventArgs.EventArgs<ControllerEventContext>(data));
        }
        #endregion
    }
}
