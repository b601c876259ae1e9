namespace Oxyfuel.Enumerations
{
    /// <summary>
    /// How the torch height is controlled. The number goes to the controller on PMID.OxyMode.
    /// </summary>
    public enum OxyfuelMode
    {
        Manual = 0,
        UpDown = 1,
        ExternalZ = 2
    }
}
