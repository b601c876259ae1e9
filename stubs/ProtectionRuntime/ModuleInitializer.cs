// Stand-in for the protection runtime's module initialiser that views in Oxyfuel call. It does nothing.
namespace ProtectionRuntime
{
    /// <summary>
    /// No-op module initialiser.
    /// </summary>
    public sealed class ModuleInitializer
    {
        private ModuleInitializer()
        {
        }

        /// <summary>
        /// Gets the initialiser.
        /// </summary>
        public static ModuleInitializer Current { get; } = new ModuleInitializer();

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Run()
        {
        }
    }
}
