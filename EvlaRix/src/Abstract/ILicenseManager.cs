using System;
using System.Collections.Generic;
using Common.EventArgs;
using EvlaRix.Model;

namespace EvlaRix.Abstract {
  /// <summary>
  ///   Interface for the Licence manager.
  /// </summary>
  public interface ILicenseManager {
    /// <summary>
    ///   Raised when control is connected to the new device.
    /// </summary>
    event EventHandler<EventArgs<byte[]>> LicenseInfoChanged;

    /// <summary>
    ///   Raised when license info is updated.
    /// </summary>
    event EventHandler<EventArgs<HashSet<LicenseCode>>> ActiveFeaturesChanged;

    /// <summary>
    /// Raised when the device activation code changes.
    /// </summary>
    event EventHandler<EventArgs<string>> ActivationCodeChanged;

    /// <summary>
    ///   Raised when currently selected device is changed.
    /// </summary>
    event EventHandler DeviceChanged;

    /// <summary>
    ///   Is active when real device is connected.
    /// </summary>
    bool IsRealDeviceSelected { get; }

    /// <summary>
    ///   Retrieve unique device identification code.
    /// </summary>
    string ActivationCode { get; }

    /// <summary>
    ///   Activates trial for the selected <paramref name="featureCode" />.
    /// </summary>
    void ActivateTrial(LicenseCode featureCode);

    /// <summary>
    ///   Updates the info on current license.
    ///   Invokes <see cref="LicenseInfoChanged" />.
    /// </summary>
    void RequestLicenseInfoUpdate();

    /// <summary>
    ///   Applies given <paramref name="licenseKey" />
    /// </summary>
    void ApplyLicense(string licenseKey);

    /// <summary>
    /// LogMessage and the two LogError overloads write to the manager's log.
    /// </summary>
    void LogMessage(string message);

    void LogError(Exception e);

    void LogError(string message);

    /// <summary>
    /// Handle "expiring soon features" (<=10 days) color rendering
    /// </summary>
    /// <param name="expiringFeaturesLong"></param>
    void ExpiringFeaturesLongChanged(List<string> expiringFeaturesLong);

    /// <summary>
    /// Handle "expiring soon features" (<=1 day) color rendering
    /// </summary>
    /// <param name="expiringFeaturesShort"></param>
    void ExpiringFeaturesShortChanged(List<string> expiringFeaturesShort);


    /// <summary>
    /// Handle "expiring soon trial" color rendering
    /// </summary>
    /// <param name="expiringTrials"></param>
    void ExpiringTrialsChanged(List<string> expiringTrials);
  }
}
