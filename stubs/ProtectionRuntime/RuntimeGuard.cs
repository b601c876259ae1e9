// Stand-in for the protection runtime's guard that views in Ui and Oxyfuel call. It checks nothing and
// does nothing; no feature or licence check depends on it.
namespace ProtectionRuntime
{
    /// <summary>
    /// No-op runtime guard.
    /// </summary>
    public sealed class RuntimeGuard
    {
        private static readonly RuntimeGuard Guard = new RuntimeGuard();

        private RuntimeGuard()
        {
        }

        /// <summary>
        /// Gets the guard (the name that Ui uses).
        /// </summary>
        public static RuntimeGuard Instance
        {
            get { return Guard; }
        }

        /// <summary>
        /// Gets the guard (the name that Oxyfuel uses).
        /// </summary>
        public static RuntimeGuard Current
        {
            get { return Guard; }
        }

        /// <summary>
        /// Registers a view with the guard. Does nothing.
        /// </summary>
        /// <param name="component">the view</param>
        public static void RegisterComponent(object component)
        {
        }

        /// <summary>
        /// Registers a view with the guard (the name that Oxyfuel's views use). Does nothing.
        /// </summary>
        /// <param name="control">the view</param>
        public static void RegisterControl(object control)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Verify()
        {
        }
    }
}
