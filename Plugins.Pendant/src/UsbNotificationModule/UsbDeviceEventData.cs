namespace Plugins.Pendant.UsbNotificationModule {
    /// <summary>
    /// One USB arrival or removal and the path of the device concerned.
    /// </summary>
    public class UsbDeviceEventData {
        public DeviceEventType Type { get; }
        public string DevicePath { get; }

        public UsbDeviceEventData(DeviceEventType type, string devicePath) {
            Type = type;
            DevicePath = devicePath;
        }
    }
}
