// Stand-in for the protection runtime's integer-keyed string lookup that obfuscated code in Ui, Oxyfuel
// and Plasma calls by its obfuscated name. It decodes nothing: it returns a placeholder made from the key.
namespace MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL
{
    /// <summary>
    /// Placeholder string lookup.
    /// </summary>
    public static class OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE
    {
        /// <summary>
        /// Returns the placeholder for a hidden string.
        /// </summary>
        /// <param name="id">the key of the hidden string</param>
        /// <returns>"str#" followed by the key</returns>
        public static string DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(int id)
        {
            return "str#" + id;
        }
    }
}
