/*
 * Kinds of licence entry: a single feature, a package, or unknown at zero.
 */
namespace EvlaRix.Model
{
    public enum LicenseFeatureType
    {
        Unknown = 0,
        Feature = 1,
        Package = 2
    }
}
