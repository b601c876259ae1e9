namespace Plasma.Enumerations
{
    /// <summary>
    /// The set of cutting types a preset belongs to.
    /// </summary>
    public enum CuttingTypeSet
    {
        NotSet
    }
}
