// Stand-in for the protection runtime's integer-keyed string table that 001's MotorState reads as
// StringResources.Table. Linked into the Ui project (it stands in for a type of the Ui's own
// namespace). It decodes nothing: it returns a placeholder made from the key.
namespace Ui
{
    /// <summary>
    /// Placeholder string table.
    /// </summary>
    internal static partial class StringResources
    {
        /// <summary>
        /// Placeholder lookups by key.
        /// </summary>
        internal static class Table
        {
            /// <summary>
            /// Returns the placeholder for a hidden string.
            /// </summary>
            /// <param name="id">the key of the hidden string</param>
            /// <returns>"str#" followed by the key</returns>
            internal static object Get(int id)
            {
                return "str#" + id;
            }
        }
    }
}
