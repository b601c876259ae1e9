// Stand-in for the protection runtime's integer-keyed string table that views in Oxyfuel call. It decodes
// nothing: it returns a placeholder made from the key.
namespace ProtectionRuntime
{
    /// <summary>
    /// Placeholder string table.
    /// </summary>
    public sealed class StringTable
    {
        private StringTable()
        {
        }

        /// <summary>
        /// Gets the table.
        /// </summary>
        public static StringTable Current { get; } = new StringTable();

        /// <summary>
        /// Returns the placeholder for a hidden string.
        /// </summary>
        /// <param name="id">the key of the hidden string</param>
        /// <returns>"str#" followed by the key</returns>
        public string Get(int id)
        {
            return "str#" + id;
        }
    }
}
