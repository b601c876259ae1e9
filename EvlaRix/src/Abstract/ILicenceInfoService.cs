/*
 * Contract for fetching SoftwareFeatures asynchronously and delivering them to a callback.
 */
using System;
using EvlaRix.Model;

namespace EvlaRix.Abstract {
  public interface ILicenceInfoService
  {
    void GetLicenceInfoAsync(Action<SoftwareFeatures> callback);
  }
}
