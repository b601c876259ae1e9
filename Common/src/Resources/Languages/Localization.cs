namespace Common.Resources.Languages
{
    /// <summary>
    /// Texts that are not translated.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Log messages.
        /// </summary>
        public static class LoggerConstants
        {
            /// <summary>
            /// Logged when an XML file was written; {0} is the file name.
            /// </summary>
            public const string XmlStreamCreated = "XML file written: {0}";

            /// <summary>
            /// Logged when the client settings file is not there yet; {0} is the reason.
            /// </summary>
            public const string ClientFileMissing = "Client settings file not found, defaults are used: {0}";
        }
    }
}
