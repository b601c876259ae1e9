namespace Ui.XmlConfiguration
{
    /// <summary>
    /// Values of the server configuration that are kept for the whole application.
    /// </summary>
    public static class XmlManager
    {
        /// <summary>
        /// The licence request key of the current device, as last set in the server settings.
        /// </summary>
        public static string CurDevLicenseRequestKey { get; set; }
    }
}
