/*
 * Battery types; Disconnected is 0 and Unknown is 255.
 */
namespace Plugins.Pendant.XInputModule {
    public enum BatteryTypes : byte {
        Disconnected = 0,
        Wired = 1,
        Alkaline = 2,
        NiMh = 3,
        Unknown = 255,
    }
}
