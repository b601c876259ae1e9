/*
 * Battery charge levels, from Empty (0) to Full (3).
 */
namespace Plugins.Pendant.XInputModule {
    public enum BatteryLevel : byte {
        Empty,
        Low,
        Medium,
        Full,
    }
}
