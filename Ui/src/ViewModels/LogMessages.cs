namespace Ui.ViewModels
{
    /// <summary>
    /// Log message formats of the view models.
    /// </summary>
    internal static class LogMessages
    {
        public const string DeserializeColorsStart = "Loading colors from {0}";

        public const string DeserializeColorsFinished = "Colors loaded from {0}";

        /// <summary>
        /// Fills a message format with its arguments.
        /// </summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
