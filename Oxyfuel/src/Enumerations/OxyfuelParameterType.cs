namespace Oxyfuel.Enumerations
{
    /// <summary>
    /// The cutting parameters of an oxyfuel preset that the parameter views step up and down.
    /// </summary>
    public enum OxyfuelParameterType
    {
        /// <summary>
        /// Every parameter at once.
        /// </summary>
        Any,
        CuttingFeed,
        ProbeStartHeight,
        ProbeFeed,
        CuttingHeight,
        RapidHeight,
        NozzleHeight,
        RegSpeed,
        RegDelay,
        ProbeRadius,
        PipeDiameter,
        ArcSlowdownRadius,
        ArcSlowdownPercent
    }
}
