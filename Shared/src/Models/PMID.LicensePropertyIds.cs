namespace Shared.Models
{
    public sealed partial class PMID
    {
        // Summary:
        //     LicenseInfo
        public const ushort LicenseInfoId =  0x0001;
        //
        // Summary:
        //     Id of the property ActiveFeatures
        public const ushort ActiveFeaturesId =  0x0002;

        
    }
}
