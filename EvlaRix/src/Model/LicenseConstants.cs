/*
 * Fixed strings: the feature XML file name, plus fallback display name and description for
 * features.
 */
namespace EvlaRix.Model
{
    internal static class LicenseConstants
    {
        internal const string XmlFile = "RenbetecFeatures.xml";

        internal const string DefaultFeatureDisplayName = "No name on this feature";

        internal const string DefaultFeatureDescr = "No information on this feature";
    }
}
