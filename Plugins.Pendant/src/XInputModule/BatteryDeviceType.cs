/*
 * Which battery a query concerns: the gamepad or the headset.
 */
namespace Plugins.Pendant.XInputModule {
    public enum BatteryDeviceType : byte {
        Gamepad,
        Headset,
    }
}
