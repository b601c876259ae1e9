namespace Plasma.Properties
{
    using System.Resources;

    /// <summary>
    /// The module's string resources (Resources.resx).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Gets the resource manager of Resources.resx.
        /// </summary>
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("Plasma.Properties.Resources", typeof(Resources).Assembly);
    }
}
