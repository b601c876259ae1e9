/*
 * Holds the licence file extension and the byte layout that LicenseInfoParser reads: the header
 * size bytes, the field offsets, the owner name length, the block lengths and the bits per byte.
 */
namespace EvlaRix.Constants
{
    internal static class Constants
    {
        internal const string LicFileExtension = ".lic";

        internal const uint LicDataPerpetualLicValue = 0xFFFFFFFF;

        internal static byte LicDataHeaderSizeOffset { get; } = 0;

        internal static byte LicDataLicInfoSizeOffset { get; } = 1;

        internal static byte LicDataTrialMaskSizeOffset { get; } = 2;

        internal static byte LicDataMaxOwnerNameLen { get; } = 80;

        /// <summary>
        /// The serial number, period end and owner name offsets count from the end of the header,
        /// not from the start of the data.
        /// </summary>
        internal static byte SerialNumberOffset { get; } = 0;

        internal static byte LicensePeriodEndOffset { get; } = 8;

        internal static byte LicDataOwnerNameOffset { get; } = 56;

        internal static byte LicDataFeatureCntLen { get; } = 2;

        internal static byte LicDataTrialCntLen { get; } = 2;

        /// <summary>
        /// A trial or feature block is one code byte followed by a four-byte value.
        /// </summary>
        internal static byte LicDataTrialBlockLen { get; } = 5;

        internal static byte LicDataFeatureBlockLen { get; } = 5;

        public const byte BitsOnByte = 8;
    }
}
