namespace Ui.IO.Models
{
    /// <summary>
    /// Element and attribute names of the periph configuration the controller sends.
    /// </summary>
    internal static class periph_ConfigConstants
    {
        /// <summary>
        /// The list of general periphs.
        /// </summary>
        internal const string PERIPHS = "periphs";

        /// <summary>
        /// The list of motor periphs.
        /// </summary>
        internal const string MOTOR_CONFIG = "motor_periphs";

        /// <summary>
        /// One periph.
        /// </summary>
        internal const string PERIPH = "periph";

        /// <summary>
        /// The attribute that holds a periph's configuration name.
        /// </summary>
        internal const string PERIPH_TYPE_NAME_ATTRIBUTE = "type";
    }
}
