namespace Shared.Enumerations
{
    /// <summary>
    /// Not flags. All is 0xFF, the maximum byte, rather than a union of the other values.
    /// </summary>
    public enum PresetType : byte
    {
        Plasma = 0x00,
        OxyFuel = 0x01,
        All = 0xFF
    }
}
