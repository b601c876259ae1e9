// Stand-in for the protection runtime's string lookups that obfuscated Ui code calls unqualified
// (reach them with `using static ProtectionRuntime.HiddenStrings;`). It decodes nothing: each lookup
// returns a placeholder made from its key.
namespace ProtectionRuntime
{
    /// <summary>
    /// Placeholder string lookups.
    /// </summary>
    public static class HiddenStrings
    {
        /// <summary>
        /// Returns the placeholder for a hidden string (ColorSetupViewModel).
        /// </summary>
        /// <param name="id">the key of the hidden string</param>
        /// <returns>"str#" followed by the key</returns>
        public static string DecryptString(int id)
        {
            return "str#" + id;
        }

        /// <summary>
        /// Returns the placeholder for a hidden resource key (ColorSetupViewModel).
        /// </summary>
        /// <param name="id">the key of the hidden string</param>
        /// <returns>"str#" followed by the key</returns>
        public static string GetResourceKey(int id)
        {
            return "str#" + id;
        }

        /// <summary>
        /// Returns the placeholder for a hidden string (MainCore).
        /// </summary>
        /// <param name="id">the key of the hidden string</param>
        /// <returns>"str#" followed by the key</returns>
        public static string GetText(int id)
        {
            return "str#" + id;
        }

        /// <summary>
        /// Returns the placeholder for a hidden string (XmlConfig).
        /// </summary>
        /// <param name="id">the key of the hidden string</param>
        /// <returns>"str#" followed by the key</returns>
        public static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(int id)
        {
            return "str#" + id;
        }

        /// <summary>
        /// Would register an instance with the runtime (resources designer class); does nothing.
        /// </summary>
        /// <param name="instance">the instance</param>
        public static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object instance)
        {
        }

        /// <summary>
        /// Turns a hidden XML name into a name XML accepts (XmlConfig); placeholders hold '#'.
        /// </summary>
        /// <param name="hidden">the hidden name</param>
        /// <returns>the name, with characters XML names can't hold escaped</returns>
        public static string cum(object hidden)
        {
            return System.Xml.XmlConvert.EncodeLocalName((string)hidden);
        }

        /// <summary>
        /// Returns the cache of hidden strings (PmControls).
        /// </summary>
        /// <returns>a cache that answers every key with a placeholder</returns>
        public static StringCache GetCache()
        {
            return StringCache.Instance;
        }

        /// <summary>
        /// Would decode a hidden key; returns it unchanged.
        /// </summary>
        /// <param name="key">the hidden key</param>
        /// <returns>the same key</returns>
        public static string Xor(string key)
        {
            return key;
        }

        /// <summary>
        /// Builds a cache key from a key prefix and an id.
        /// </summary>
        /// <param name="prefix">the key prefix</param>
        /// <param name="id">the id</param>
        /// <returns>the prefix and the id, joined by '#'</returns>
        public static string Rs(string prefix, string id)
        {
            return prefix + "#" + id;
        }

        /// <summary>
        /// The hidden cache key prefixes; each is a placeholder made from its own name.
        /// </summary>
        public static class ENCODEDSTRINGS
        {
            /// <summary>
            /// Prefix of the keys of action names.
            /// </summary>
            public const string ActNameKey = "str#" + nameof(ActNameKey);

            /// <summary>
            /// Prefix of the keys of action descriptions.
            /// </summary>
            public const string DescKey = "str#" + nameof(DescKey);
        }

        /// <summary>
        /// A cache of hidden strings that answers every key with a placeholder.
        /// </summary>
        public sealed class StringCache
        {
            internal static readonly StringCache Instance = new StringCache();

            private StringCache()
            {
            }

            /// <summary>
            /// Gets the placeholder for a key.
            /// </summary>
            /// <param name="key">the cache key</param>
            public object this[string key]
            {
                get { return key; }
            }
        }
    }
}
