namespace EvlaRix.Model
{
    /// <summary>
    /// State of a feature's implementation or availability.
    /// </summary>
    public enum FeatureState
    {
        NotImplemented,

        InDevelopment,

        Available,

        AvailableByDefault,

        Special,

        /// <summary>
        /// No longer offered; the licence tree hides it whatever the filter.
        /// </summary>
        Deprecated
    }
}
