namespace Plasma.Data.FavoritePresetsReader
{
    /// <summary>
    /// The element names of the plasma preset library file.
    /// </summary>
    internal static class XmlTag
    {
        internal const string Envelope = "Envelope";
        internal const string PlasmaLibrary = "PlasmaLibrary";
        internal const string PlasmaPreset = "PlasmaPreset";
        internal const string LaserLibrary = "LaserLibrary";
    }

    /// <summary>
    /// The attribute names of a preset element in the plasma preset library file.
    /// </summary>
    internal static class XmlAttribute
    {
        internal const string Name = "Name";
        internal const string PresetType = "PresetType";
        internal const string Amperage = "Amperage";
        internal const string ConsumablesType = "ConsumablesType";
        internal const string CuttingTypeSet = "CuttingTypeSet";
        internal const string DistanceUnits = "DistanceUnits";
        internal const string IsDefaultSetup = "IsDefaultSetup";
        internal const string Thickness = "Thickness";
        internal const string Material = "Material";
        internal const string PlasmaCuttingSystem = "PlasmaCuttingSystem";
        internal const string CreatedUtc = "CreatedUtc";
        internal const string LastModifiedUtc = "LastModifiedUtc";
        internal const string CuttingFeed = "CuttingFeed";
        internal const string ProbeStartHeight = "ProbeStartHeight";
        internal const string ProbeFeed = "ProbeFeed";
        internal const string PierceHeight = "PierceHeight";
        internal const string PierceDelay = "PierceDelay";
        internal const string CuttingHeight = "CuttingHeight";
        internal const string DurationArcTransfer = "DurationArcTransfer";
        internal const string RapidHeight = "RapidHeight";
        internal const string ProbeRadius = "ProbeRadius";
        internal const string NozzleHeight = "NozzleHeight";
        internal const string VoltageDesired = "VoltageDesired";
        internal const string VoltageExcess = "VoltageExcess";
        internal const string VoltageDivider = "VoltageDivider";
        internal const string RegulationDelay = "RegulationDelay";
        internal const string SmartBurnHeight = "SmartBurnHeight";
        internal const string RegulationSpeed = "RegulationSpeed";
        internal const string RegulationSpeedMin = "RegulationSpeedMin";
        internal const string TubeDiameter = "TubeDiameter";
        internal const string ArcSlowdownRadius = "ArcSlowdownRadius";
        internal const string ArcSlowdownPercent = "ArcSlowdownPercent";
    }
}
