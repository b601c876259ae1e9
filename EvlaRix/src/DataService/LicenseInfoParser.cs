/*
 * Decodes a licence byte buffer into a LicenseInfo by reading it from front to back. The parts are
 * a three-byte size header, an info block (serial number, period end, owner name), a trial
 * bitmask, a counted list of feature expiry blocks and a counted list of remaining-trial blocks.
 * Each part's offset is computed from the sizes read before it, so the parts must appear in this
 * order. Multi-byte values are read with BitConverter, so they follow the machine's byte order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.Helpers.Methods;
using EvlaRix.Abstract;
using EvlaRix.Constants;
using EvlaRix.Model;

namespace EvlaRix.DataService
{
    internal class LicenseInfoParser : ILicenseDataParser
    {
        public object Parse(byte[] data)
        {
            // Byte 0 is the header size, and every info field is offset by it.
            var headerSize = Convert.ToByte(data[(int) Constants.Constants.LicDataHeaderSizeOffset]);
            var licenseInfoSzie = Convert.ToByte(data[(int) Constants.Constants.LicDataLicInfoSizeOffset]);
            var trialMaskSize = Convert.ToByte(data[(int) Constants.Constants.LicDataTrialMaskSizeOffset]);

            // Example: a header size of 4 puts the owner name at byte 60, the serial number at
            // byte 4 and the period end at byte 12.
            var ownerNameOffset = headerSize + Constants.Constants.LicDataOwnerNameOffset;

            // At most 80 bytes are taken, and the name ends early at the first zero byte.
            var ownerNameCharArray =
                data.SubArray(ownerNameOffset, Constants.Constants.LicDataMaxOwnerNameLen)
                    // Shortened string is 0 terminated.
                    .TakeWhile(b => b != 0).ToArray();

            var ownerName = Encoding.UTF8.GetString(ownerNameCharArray);

            var serialNumberOffset = headerSize + Constants.Constants.SerialNumberOffset;
            var serialNumber = BitConverter.ToUInt32(data, serialNumberOffset);
            var licensePeriodEndOffset = headerSize + Constants.Constants.LicensePeriodEndOffset;
            var licensePeriodEnd = BitConverter.ToUInt32(data, licensePeriodEndOffset);
            // The trial mask starts right after the info block, whose length is given by byte 1.
            var licenseBodyOffset = headerSize + licenseInfoSzie;

            var trialMaskArray = data.SubArray(licenseBodyOffset, trialMaskSize);

            var activeTrials = new HashSet<LicenseCode>();

            // Read trial mask
            for (var i = 0; i < trialMaskSize; i++)
            {
                // Bits are scanned from the most significant down, and the code is the bit's
                // position counted from the top of the mask; for example, bit 7 of byte 1 gives
                // 1*8+(8-7-1)=8.
                for (var di = 7; di >= 0; --di)
                {
                    // Check if bit is set.
                    if (trialMaskArray[i].IsBitSet(di))
                    {
                        var licFeatureCode = i*Constants.Constants.BitsOnByte +
                                             (Constants.Constants.BitsOnByte - di - 1);
                        activeTrials.Add((LicenseCode) licFeatureCode);
                    }
                }
            }


            // Read general features 
            var licValidBlockCount = Convert.ToUInt16(data[licenseBodyOffset + trialMaskSize]);
            // The count field is two bytes wide, and the feature blocks begin after it.
            var featureOffset = licenseBodyOffset + trialMaskSize + Constants.Constants.LicDataFeatureCntLen;
            var featureRawDataLen = licValidBlockCount * Constants.Constants.LicDataFeatureBlockLen;
            var featureArray = data.SubArray(featureOffset, featureRawDataLen);

            var limitedFeatures = new Dictionary<LicenseCode, LimitedFeature>(licValidBlockCount);

            // Each five-byte block holds a code byte followed by a Unix timestamp for the end of
            // that feature's validity.
            for (var i = 0; i < featureRawDataLen; i += Constants.Constants.LicDataFeatureBlockLen)
            {
                var licenseCode = (LicenseCode) featureArray[i];
                var licenseValidityEnd =
                    HelperMethods.UnixTimestampToDateTime(BitConverter.ToUInt32(featureArray, i + 1));


                // Dictionary.Add throws if the same code appears in two blocks.
                limitedFeatures.Add(licenseCode, new LimitedFeature(licenseCode, licenseValidityEnd));
            }

            // Read trial limited features
            var trialLicFeaturesCount = Convert.ToUInt16(data[featureOffset + featureRawDataLen]);
            // The remaining-trial list follows directly after the last feature block, with its own
            // two-byte count field.
            var remainTrialOffset = featureOffset + featureRawDataLen + Constants.Constants.LicDataTrialCntLen;
            var remainTrialRawDataLen = trialLicFeaturesCount*Constants.Constants.LicDataTrialBlockLen;
            var trialArray = data.SubArray(remainTrialOffset, remainTrialRawDataLen);

            var remainingTrial = new Dictionary<LicenseCode, Trial>(trialLicFeaturesCount);

            for (var i = 0; i < remainTrialRawDataLen; i += Constants.Constants.LicDataTrialBlockLen)
            {
                var licenseCode = (LicenseCode) trialArray[i];
                // These four bytes are a duration and are converted to a TimeSpan, not to a date.
                var remainTrialTime = BitConverter.ToUInt32(trialArray, i + 1).UnixTimeToTimeSpan();

                remainingTrial.Add(licenseCode, new Trial(licenseCode, remainTrialTime));
            }


            // The period end is passed on as the raw 32-bit value, while feature expiries are
            // converted to DateTime.
            return new LicenseInfo(serialNumber, licensePeriodEnd, ownerName, activeTrials, limitedFeatures,
                remainingTrial);
        }
    }
}
