namespace Ui.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// The G-code program currently loaded: its bytes as sent to the controller, their hash and
    /// its lines.
    /// </summary>
    public class GCodeFile
    {
        /// <summary>
        /// File contents in UTF-8, as sent to the controller.
        /// </summary>
        public byte[] FileBytes { get; set; }

        /// <summary>
        /// Hash of <see cref="FileBytes"/>; the controller reports the hash of the file it holds.
        /// </summary>
        public byte[] Hash { get; set; }

        /// <summary>
        /// Lines of the program.
        /// </summary>
        public List<GCodeString> Lines { get; set; } = new List<GCodeString>();

        public int LinesCount { get; set; }

        /// <summary>
        /// Zero-based numbers of the lines where a contour starts.
        /// </summary>
        public List<int> ContourStartLines { get; } = new List<int>();

        /// <summary>
        /// True when the file began with a byte order mark.
        /// </summary>
        public bool HasPreamble { get; set; }
    }
}
