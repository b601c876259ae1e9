/*
 * User event kinds; value 4 is skipped, so the last three members are 5, 6 and 7.
 */
namespace Plugins.Pendant.Models {
    public enum UserEventType : byte {
        Unknown,

        ApplyPluginSettings,

        ImportPluginSettings,
        ExportPluginSettings,

        SupportedDevicesRequested = 5,
        ApplyDeviceSettings,
        ChangeDeviceType,
    }
}
