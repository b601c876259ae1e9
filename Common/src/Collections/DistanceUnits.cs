namespace Common.Collections
{
    /// <summary>
    /// Units of distance shown and entered by the user. The names are stored in the configuration
    /// and build the resource keys Tb{Name}Name.
    /// </summary>
    public enum DistanceUnits
    {
        /// <summary>
        /// Millimetres.
        /// </summary>
        Metric = 0,

        /// <summary>
        /// Inches.
        /// </summary>
        Inches,

        /// <summary>
        /// No unit chosen.
        /// </summary>
        NotSet
    }
}
