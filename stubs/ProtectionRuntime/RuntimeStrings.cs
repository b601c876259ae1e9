// Stand-in for the protection runtime's string decryptor that the Ui's EmbeddedAssemblyResolver calls as
// RuntimeStrings.StringDecryptor. It decodes nothing: string lookups return a placeholder made from
// the key; the hash is a real SHA-256 of the given bytes.
namespace RuntimeStrings
{
    using System.Security.Cryptography;

    /// <summary>
    /// Placeholder string lookup and hash.
    /// </summary>
    public static class StringDecryptor
    {
        /// <summary>
        /// Returns the placeholder for a hidden string.
        /// </summary>
        /// <param name="id">the key of the hidden string</param>
        /// <returns>"str#" followed by the key</returns>
        public static object GetString(int id)
        {
            return "str#" + id;
        }

        /// <summary>
        /// Hashes bytes.
        /// </summary>
        /// <param name="data">the bytes</param>
        /// <returns>the SHA-256 hash of the bytes</returns>
        public static object ComputeHash(object data)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash((byte[])data);
            }
        }
    }
}
