namespace Ui.XmlConfiguration
{
    /// <summary>
    /// Format version of a server settings file, written on the root element.
    /// </summary>
    public enum ServerSettingsVersion
    {
        /// <summary>
        /// No readable version: the file is not taken.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The format this client reads and writes.
        /// </summary>
        Current = 1
    }
}
