namespace Ui.Constants
{
    /// <summary>
    /// Names a server settings file is recognised by.
    /// </summary>
    public static class PMDeserializeData
    {
        /// <summary>
        /// Root element of a server settings file.
        /// </summary>
        public const string ServerSettingsConfigRootName = "ServerConfig";

        /// <summary>
        /// Section of the server settings under the root.
        /// </summary>
        public const string SettingsName = "Server";
    }
}
