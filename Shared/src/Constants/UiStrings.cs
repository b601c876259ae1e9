namespace Shared.Constants
{
    /// <summary>
    /// Resource keys of texts the Ui shows, and the formats it logs them with.
    /// </summary>
    public static class UiStrings
    {
        public const string VirtualDeviceModelName = "StrVirtualDeviceModelName";

        public const string PluginInstallErrorCaption = "StrPluginInstallErrorCaption";
        public const string PluginInstallCheckDuplicatesMessage = "StrPluginInstallCheckDuplicatesMessage";
        public const string PluginInstallInvalidAssemblyMessage = "StrPluginInstallInvalidAssemblyMessage";
        public const string PluginInstallGenericMessage = "StrPluginInstallGenericMessage";

        /// <summary>
        /// {0}: the plug-in name in lower case, without non-word characters.
        /// </summary>
        public const string PluginTitleResourcePrefix = "StrPluginTitle_{0}";
        public const string PluginDescriptionResourcePrefix = "StrPluginDescription_{0}";

        public const string UpdateCaption = "StrUpdateCaption";
        public const string NoUpdateMessage = "StrNoUpdateMessage";
        public const string FetchUpdateSuccessMessage = "StrFetchUpdateSuccessMessage";
        public const string FetchUpdateFailMessage = "StrFetchUpdateFailMessage";

        /// <summary>
        /// {0}: caption, {1}: message.
        /// </summary>
        public const string ShowMessageFormat = "Message shown: {0}: {1}";
        public const string NoUpdateFound = "No update found";
    }
}
