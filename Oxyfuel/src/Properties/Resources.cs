namespace Oxyfuel.Properties
{
    /// <summary>
    /// Texts of the module's log messages.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Gets the label of the log entries written when the oxyfuel presets cannot be changed.
        /// </summary>
        internal static string LogMessage_CannotChangeOxyPresets => "Oxyfuel presets could not be changed.";
    }
}
