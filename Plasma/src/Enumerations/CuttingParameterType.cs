namespace Plasma.Enumerations
{
    /// <summary>
    /// The cutting parameters of a plasma preset, as the plus/minus commands and the apply-for-each window name them.
    /// </summary>
    public enum CuttingParameterType
    {
        CuttingFeed,
        ProbeFeed,
        PierceHeight,
        PierceDelay,
        CuttingHeight,
        SmartBurnHeight,
        RapidHeight,
        ProbeRadius,
        NozzleHeight,
        DurationArcTransfer,
        VoltageDesired,
        VoltageExcess,
        VoltageDivider,
        RegulationDelay,
        RegulationSpeed,
        RegulationSpeedMin,
        TubeDiameter,
        ArcSlowdownRadius,
        ArcSlowdownPercent,
        ProbeStartHeight,

        /// <summary>
        /// The probe start position (a motion parameter, not stored in a preset).
        /// </summary>
        ProbeStartPosition
    }
}
