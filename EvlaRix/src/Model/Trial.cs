/*
 * Pairs a licence code with the remaining trial time decoded from licence data.
 */
using System;

namespace EvlaRix.Model {
  internal struct Trial {
    internal LicenseCode Code;
    internal TimeSpan RemainingTime;

    public Trial(LicenseCode code, TimeSpan remainingTime) {
      Code = code;
      RemainingTime = remainingTime;
    }
  }
}
