/*
 * Preset kinds in one byte; All is 0xFF and Oxyfuel is an alias of OxyFuel.
 */
namespace Shared.Enumerations
{
    public enum PresetType : byte
    {
        Plasma = 0x00,
        OxyFuel = 0x01,
        NotSet = 0x02,
        UserPreset = 0x03,
        UserDefaults = 0x04,
        All = 0xFF,
        Oxyfuel = OxyFuel
    }
}
