namespace Plasma.Properties
{
    using System.Configuration;

    /// <summary>
    /// The module's application settings.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Gets the settings.
        /// </summary>
        internal static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Gets the folder holding the default preset library the first start copies; empty for none.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultPresetsDirectory
        {
            get { return (string)this["DefaultPresetsDirectory"]; }
        }
    }
}
