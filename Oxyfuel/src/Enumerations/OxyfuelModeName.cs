namespace Oxyfuel.Enumerations
{
    /// <summary>
    /// An oxyfuel mode with the name shown for it in the settings.
    /// </summary>
    public class OxyfuelModeName
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OxyfuelModeName"/> class.
        /// </summary>
        /// <param name="mode">The mode.</param>
        public OxyfuelModeName(OxyfuelMode mode)
        {
            this.Mode = mode;
            this.DisplayName = mode.ToString();
        }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        public OxyfuelMode Mode { get; }

        /// <summary>
        /// Gets or sets the name shown for the mode.
        /// </summary>
        public string DisplayName { get; set; }
    }
}
