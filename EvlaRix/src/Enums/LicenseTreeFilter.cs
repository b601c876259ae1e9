using System;

namespace EvlaRix.Enums {
  /// <summary>
  /// Values combine as bit flags, so each new member needs its own bit.
  /// </summary>
  [Flags]
  public enum LicenseTreeFilter : byte {
    None = 0x0,

    /// <summary>
    ///   Show features which are available by default.
    /// </summary>
    AvailableByDefault = 0x01,

    /// <summary>
    ///   Show features that are licensed and are valid.
    /// </summary>
    LicenseApplied = 0x02,

    /// <summary>
    ///   Show features which are not licensed or licensed but invalid.
    /// </summary>
    Unlicensed = 0x04,

    /// <summary>
    ///   Show features which are not released yet.
    /// </summary>
    InDevelopment = 0x08,

    /// <summary>
    ///   Show all features.
    /// </summary>
    All = AvailableByDefault | LicenseApplied | Unlicensed | InDevelopment
  }
}
