namespace Ui.Constants
{
    /// <summary>
    /// Field positions in the comma-separated device descriptor the controller reports
    /// (DeviceInfoString). The first five fields are always present; the addresses are optional.
    /// </summary>
    public enum PMDescriptors
    {
        Marker,
        Model,
        ConnectionType,
        FirmwareVersion,
        SerialNumber,
        ClientAddress,
        ServerAddress,
        ServerMask
    }
}
