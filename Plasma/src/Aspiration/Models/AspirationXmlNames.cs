namespace Plasma.Aspiration.Models
{
    /// <summary>
    /// Element names of the aspiration configuration XML (root "aspiration_config") that the controller parses.
    /// </summary>
    internal static class GeneralConfigConstants
    {
        internal const string AspirationIsEnabled = "is_enabled";
        internal const string AspirationZoneTurnOffDelay = "zone_turn_off_delay";
        internal const string AspirationZoneOverlap = "zone_overlap";
        internal const string AspirationASPTurnOffDelay = "asp_turn_off_delay";
        internal const string AspirationASPSlowdownTime = "asp_slowdown_time";

        /// <summary>
        /// The element Zones writes itself.
        /// </summary>
        internal const string AspirationZones = "zones";
    }

    /// <summary>
    /// Attribute names of a zone element of the aspiration configuration XML.
    /// </summary>
    internal static class ZonesXmlStrings
    {
        /// <summary>
        /// The zone id, which Zone writes as "Index".
        /// </summary>
        internal const string id = "Index";
    }
}
