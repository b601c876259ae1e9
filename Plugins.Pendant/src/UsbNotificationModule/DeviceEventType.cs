namespace Plugins.Pendant.UsbNotificationModule {
    /// <summary>
    /// These values match the standard Windows device-change codes for arrival and removal.
    /// </summary>
    public enum DeviceEventType : int {
        Arrived = 0x8000, // System detected a new device        
        Removed = 0x8004, // Device is gone      
    }
}
