/*
 * Kinds of controller events; Unknown is zero and so is the default value.
 */
namespace Plugins.Pendant.Models {
    public enum ControllerEventType : byte {
        Unknown,

        ControlsChanged,
        DeviceConnectionStateChanged,
    }
}
