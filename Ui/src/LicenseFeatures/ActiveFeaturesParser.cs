/*
 * Turns a byte array into an ActiveFeatures set by reading each bit as an on/off flag for one
 * license code, going byte by byte and, within a byte, from bit position 7 down to 0.
 */
using EvlaRix.Abstract;
using EvlaRix.Model;

namespace Ui.LicenseFeatures
{
    public class ActiveFeaturesParser : ILicenseDataParser
    {
        #region Implementation of ILicenseDataParser

        public object Parse(byte[] data)
        {
            var activeFeatures = new ActiveFeatures();

            for (var i = 0; i < data.Length; i++)
            {
                for (var j = 7; j >= 0; j--)
                {
                    if (Common.Helpers.Methods.HelperMethods.IsBitSet(data[i], j))
                    {
                        // Bit position j of byte i maps to code i*8 + (7-j), so position 7 of byte
                        // 0 gives code 0 and position 0 of byte 1 gives code 15; an empty array
                        // yields an empty set.
                        activeFeatures.Add((LicenseCode)(i*8 + (8-j-1)));
                    }
                }
            }

            return activeFeatures;
        }

        #endregion
    }
}
