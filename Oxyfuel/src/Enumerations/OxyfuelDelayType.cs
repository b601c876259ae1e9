namespace Oxyfuel.Enumerations
{
    /// <summary>
    /// The delays of an oxyfuel preset.
    /// </summary>
    public enum OxyfuelDelayType
    {
        Unknown,
        Preheat,
        PreheatOff,
        Burning,
        CutOff
    }
}
