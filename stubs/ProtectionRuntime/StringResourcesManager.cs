// Stand-in for the protection runtime's integer-keyed string resources that the Ui's WindowManager calls.
// It decodes nothing: it returns a placeholder made from the key.
namespace ProtectionRuntime
{
    /// <summary>
    /// Placeholder string resources.
    /// </summary>
    public sealed class StringResourcesManager
    {
        private StringResourcesManager()
        {
        }

        /// <summary>
        /// Gets the manager.
        /// </summary>
        public static StringResourcesManager Instance { get; } = new StringResourcesManager();

        /// <summary>
        /// Returns the placeholder for a hidden string.
        /// </summary>
        /// <param name="key">the key of the hidden string</param>
        /// <returns>"str#" followed by the key</returns>
        public string GetString(int key)
        {
            return "str#" + key;
        }
    }
}
