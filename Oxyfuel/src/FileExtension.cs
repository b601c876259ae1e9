namespace Oxyfuel
{
    /// <summary>
    /// File extensions of the files the module reads and writes.
    /// </summary>
    internal static class FileExtension
    {
        /// <summary>
        /// The extension of the preset files, with its dot.
        /// </summary>
        internal const string XmlFileExtensionWithDot = ".xml";
    }
}
