namespace Plasma.Enumerations
{
    /// <summary>
    /// How the torch height is controlled, taken from the model of the selected THC device.
    /// </summary>
    public enum ThcMode
    {
        Simulator,
        UpDown,
        Manual,
        External,
        Ethernet
    }
}
