using System;
using System.Collections.Generic;
using System.Linq;
using Common.EventArgs;
using HidSharp;

namespace Plugins.Pendant.UsbNotificationModule {
    /// <summary>
    /// Reports HID devices that are plugged in or pulled out. It watches the system device list
    /// and compares the device paths before and after each change.
    /// </summary>
    public class UsbNotification {
        private readonly object _syncRoot = new object();
        private HashSet<string> _knownPaths;

        public event EventHandler<EventArgs<UsbDeviceEventData>> UsbDeviceEventFired;

        public void StartMonitoring() {
            lock (_syncRoot) {
                if (_knownPaths != null) return;
                _knownPaths = GetDevicePaths();
            }

            DeviceList.Local.Changed += DeviceListChanged;
        }

        private void DeviceListChanged(object sender, DeviceListChangedEventArgs e) {
            var events = new List<UsbDeviceEventData>();
            lock (_syncRoot) {
                if (_knownPaths == null) return;
                var paths = GetDevicePaths();
                events.AddRange(paths.Except(_knownPaths).Select(x => new UsbDeviceEventData(DeviceEventType.Arrived, x)));
                events.AddRange(_knownPaths.Except(paths).Select(x => new UsbDeviceEventData(DeviceEventType.Removed, x)));
                _knownPaths = paths;
            }

            foreach (var data in events) {
                UsbDeviceEventFired?.Invoke(this, new EventArgs<UsbDeviceEventData>(data));
            }
        }

        private static HashSet<string> GetDevicePaths() {
            return new HashSet<string>(DeviceList.Local.GetHidDevices().Select(x => x.DevicePath), StringComparer.OrdinalIgnoreCase);
        }
    }
}
