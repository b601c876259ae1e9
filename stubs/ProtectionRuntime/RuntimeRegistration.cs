// Stand-in for the protection runtime's registration call that a Plasma view model makes on itself
// (this.RegisterLocal()). It registers nothing and checks nothing; no feature depends on it.
namespace ProtectionRuntime
{
    /// <summary>
    /// No-op runtime registration.
    /// </summary>
    public static class RuntimeRegistration
    {
        /// <summary>
        /// Registers an instance with the runtime. Does nothing.
        /// </summary>
        /// <param name="component">the instance</param>
        public static void RegisterLocal(this object component)
        {
        }
    }
}
