namespace Common.Resources.Languages
{
    /// <summary>
    /// Keys of the start-up messages in the language dictionaries.
    /// </summary>
    public static class CommonStringKeys
    {
        /// <summary>
        /// Caption of a failed start.
        /// </summary>
        public const string AppStartupCaption = "AppStartupCaption";

        /// <summary>
        /// Message when the settings file is missing or unreadable.
        /// </summary>
        public const string AppStartupXmlMissing = "AppStartupXmlMissing";

        /// <summary>
        /// Message when no module is found; {0} is the modules folder.
        /// </summary>
        public const string ModulesNotFound = "ModulesNotFound";

        /// <summary>
        /// Caption of the missing-modules message.
        /// </summary>
        public const string ModulesNotFoundCaption = "ModulesNotFoundCaption";

        /// <summary>
        /// Caption of the second-instance message.
        /// </summary>
        public const string AppAlreadyRunningCaption = "AppAlreadyRunningCaption";

        /// <summary>
        /// Message when another instance is already running.
        /// </summary>
        public const string AppAlreadyRunning = "AppAlreadyRunning";
    }
}
