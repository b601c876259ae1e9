namespace Plasma.Enumerations
{
    /// <summary>
    /// The torch consumables a preset is made for.
    /// </summary>
    public enum ConsumablesType
    {
        NotSet,
        Unknown,
        Shielded
    }
}
