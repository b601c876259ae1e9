namespace Common.Resources
{
    using System.Globalization;

    /// <summary>
    /// A strongly typed class for looking up the strings of Language.resx.
    /// </summary>
    public class Language
    {
        private static System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// Gets the resource manager of this class.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new System.Resources.ResourceManager("Common.Resources.Language", typeof(Language).Assembly));

        /// <summary>
        /// Gets or sets the culture of the lookups; null for the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets a string like "The client could not open the file.".
        /// </summary>
        public static string clientSomeProblems => ResourceManager.GetString("clientSomeProblems", Culture);

        /// <summary>
        /// Gets a string like "The file could not be opened.".
        /// </summary>
        public static string clientWarning => ResourceManager.GetString("clientWarning", Culture);

        /// <summary>
        /// Gets a string like "The file is large, so the visualization quality is set to low.".
        /// </summary>
        public static string clientWarningControlsFilePath => ResourceManager.GetString("clientWarningControlsFilePath", Culture);

        /// <summary>
        /// Gets a string like "File not found".
        /// </summary>
        public static string fileNotFound => ResourceManager.GetString("fileNotFound", Culture);

        /// <summary>
        /// Gets a string like "Control {0} {1} is not used by the client, value {2} ignored".
        /// </summary>
        public static string notFoundControl => ResourceManager.GetString("notFoundControl", Culture);

        /// <summary>
        /// Gets a string like "Something went wrong: {0}".
        /// </summary>
        public static string someProblems => ResourceManager.GetString("someProblems", Culture);

        /// <summary>
        /// Gets a string like "Control {0} {1} = {2}".
        /// </summary>
        public static string traceControlIdValue => ResourceManager.GetString("traceControlIdValue", Culture);
    }
}
