namespace Common.Resources
{
    /// <summary>
    /// Keys under which a module merges its dictionaries into the application resources, so that
    /// merging again replaces the earlier dictionary.
    /// </summary>
    public static class ResourceUtils
    {
        /// <summary>
        /// The key of a module's image dictionary.
        /// </summary>
        public const string IMAGES_XAML_KEY = "ModuleImages";

        /// <summary>
        /// The key of a module's string dictionary.
        /// </summary>
        public const string LANGUAGES_XAML_KEY = "ModuleLanguages";
    }
}
