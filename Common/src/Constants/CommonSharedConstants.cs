using System.Collections.Generic;

namespace Common.Constants
{
    /// <summary>
    /// Constants shared by the client, its modules and its plugins.
    /// </summary>
    public static class CommonSharedConstants
    {
        #region Comparison

        /// <summary>
        /// Two doubles closer than this are treated as equal.
        /// </summary>
        public const double DoubleValueDifference = 0.000001;

        /// <summary>
        /// Two floats closer than this are treated as equal.
        /// </summary>
        public const float FloatValueDifference = 0.0001f;

        /// <summary>
        /// Two font sizes closer than this are treated as equal.
        /// </summary>
        public const double FontValueDifference = 0.1;

        /// <summary>
        /// Number of fractional digits that displayed values are rounded to.
        /// </summary>
        public const int RoundToNumber = 3;

        /// <summary>
        /// Number of fractional digits that converted values are rounded to.
        /// </summary>
        public const int DoubleRoundFractionalDigits = 4;

        #endregion Comparison

        #region Visual

        /// <summary>
        /// The largest font size.
        /// </summary>
        public const double MaxFontSize = 16;

        /// <summary>
        /// The font size used until the user picks another.
        /// </summary>
        public const double DefaultFontSize = 14;

        /// <summary>
        /// The smallest window height.
        /// </summary>
        public const double MinWindowHeight = 600;

        /// <summary>
        /// The smallest window width.
        /// </summary>
        public const double MinWindowWidth = 800;

        /// <summary>
        /// The smallest window width when a module that adapts its layout is loaded.
        /// </summary>
        public const double MinWindowWidthForAdaptedModules = 1024;

        /// <summary>
        /// Font sizes by the largest client width they apply to, in ascending width order.
        /// Wider clients use <see cref="MaxFontSize"/>.
        /// </summary>
        public static SortedList<double, double> MediaQueries { get; } = new SortedList<double, double>
        {
            { 800, 10 },
            { 1024, 12 },
            { 1280, 13 },
            { 1600, 14 }
        };

        #endregion Visual

        #region Command Line

        /// <summary>
        /// Format of an argument name on the command line.
        /// </summary>
        public const string ArgTemplate = " -{0}";

        /// <summary>
        /// Format of an argument value on the command line. Values are not quoted: a path that
        /// ends with a separator would escape the closing quote; the parser joins the words of a
        /// value again.
        /// </summary>
        public const string ArgValueTemplate = " {0}";

        /// <summary>
        /// Name of the working directory argument.
        /// </summary>
        public const string WorkingDirectoryArg = "workingDirectory";

        /// <summary>
        /// Log folder below the working directory.
        /// </summary>
        public const string DefaultLogFolder = @"Logs\";

        #endregion Command Line
    }
}
