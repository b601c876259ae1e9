namespace Plasma.Enumerations
{
    /// <summary>
    /// The plasma sources a preset is made for.
    /// </summary>
    public enum PlasmaCuttingSystem
    {
        HyperthermPowermax105,
        Other
    }
}
