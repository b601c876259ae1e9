/*
 * Internal holders for license data. LicenseInfo groups the serial, period end, owner name, the
 * codes with no trial available, the time-limited features and the trials, each keyed by license
 * code. LimitedFeature pairs a code with its end time.
 */
using System;
using System.Collections.Generic;

namespace EvlaRix.Model
{
    #region License internal structs
    internal class LicenseInfo
    {
        public uint Serial { get; }
        public uint LicensePeriodEnd { get; }
        public string OwnerName { get; }
        public HashSet<LicenseCode> TrialsUnavailable { get; }
        public Dictionary<LicenseCode, LimitedFeature> LimitedFeatures { get; }
        public Dictionary<LicenseCode, Trial> Trials { get; }

        /// <summary>
        /// Stores the given collections by reference, so later changes the caller makes to them
        /// show through.
        /// </summary>
        internal LicenseInfo(uint serial, uint licensePeriodEnd, string ownerName, HashSet<LicenseCode> trialsUnavailable,
                             Dictionary<LicenseCode, LimitedFeature> limitedFeatures, Dictionary<LicenseCode, Trial> trials)
        {
            Serial = serial;
            LicensePeriodEnd = licensePeriodEnd;
            OwnerName = ownerName;
            TrialsUnavailable = trialsUnavailable;
            LimitedFeatures = limitedFeatures;
            Trials = trials;
        }
    }

    internal struct LimitedFeature
    {
        internal LicenseCode Code;
        internal DateTime EndTime;

        public LimitedFeature(LicenseCode code, DateTime endTime)
        {
            Code = code;
            EndTime = endTime;
        }
    }

    #endregion
}
