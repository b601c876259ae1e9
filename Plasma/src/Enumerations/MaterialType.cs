namespace Plasma.Enumerations
{
    /// <summary>
    /// The material a preset cuts.
    /// </summary>
    public enum MaterialType
    {
        MildSteel,
        Other
    }
}
