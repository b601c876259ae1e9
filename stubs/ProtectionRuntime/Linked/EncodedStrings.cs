// Stand-in for the protection runtime's integer-keyed string lookup that the Ui's
// Shared.Helpers.DoubleToStringConverter calls as EncodedStrings. Linked into the Ui project (it stands
// in for a type of the Ui's own namespace). It decodes nothing: it returns a placeholder made from the key.
namespace Shared.Helpers
{
    /// <summary>
    /// Placeholder string lookup.
    /// </summary>
    internal static class EncodedStrings
    {
        /// <summary>
        /// Returns the placeholder for a hidden string.
        /// </summary>
        /// <param name="id">the key of the hidden string</param>
        /// <returns>"str#" followed by the key</returns>
        internal static string Get(int id)
        {
            return "str#" + id;
        }
    }
}
