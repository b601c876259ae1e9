namespace StatTool
{
    /// <summary>
    /// Supported output formats
    /// </summary>
    public enum OutFormats
    {
        /// <summary>
        /// Unknown is the default value and is rejected as an explicit output format.
        /// </summary>
        Unknown,
        Csv
    }
}
