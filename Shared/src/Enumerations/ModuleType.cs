/*
 * Bit flags for machine module types, server mode bits and named groups of common combinations,
 * stored in an int.
 */
namespace Shared.Enumerations
{
    using System;
    using System.Runtime.Serialization;

    [Flags, DataContract]
    public enum ModuleType
    {
        [EnumMember]
        Unknown                      = 0,
        [EnumMember]
        Plasma6Axis                  = 1 << 0,
        [EnumMember]
        Mill9Axis                    = 1 << 1,
        [EnumMember]
        Oxyfuel6Axis                 = 1 << 2,
        [EnumMember]
        Mill4Axis                    = 1 << 3,
        [EnumMember]
        Mill6Axis                    = 1 << 4,
        [EnumMember]
        Sktb                         = 1 << 5,
        [EnumMember]
        Oxyfuel6AxisDortezo      = 1 << 6,
        /// <summary>
        /// MekaPlus sits at bit 25, apart from the low module bits 0 to 6.
        /// </summary>
        [EnumMember]
        MekaPlus                     = 1 << 25,
        /// <summary>
        /// Mode bits the server adds to its reported module type: idle, setup, communication
        /// with the device, updating.
        /// </summary>
        [EnumMember]
        Idle                         = 1 << 26,
        [EnumMember]
        Setup                        = 1 << 27,
        [EnumMember]
        LpComm                       = 1 << 28,
        [EnumMember]
        Updating                     = 1 << 29,
        /// <summary>
        /// AllForServer is 1 + 2 + 4 + 32 + 64 = 103 (0x67); it leaves out Mill4Axis, Mill6Axis and
        /// MekaPlus.
        /// </summary>
        [EnumMember]
        AllForServer                 = Plasma6Axis | Mill9Axis | Oxyfuel6Axis | Sktb | Oxyfuel6AxisDortezo,
        [EnumMember]
        Milling                      = Mill9Axis | Mill4Axis | Mill6Axis | MekaPlus,
        /// <summary>
        /// Plasma and Oxyfuel each add a bit that no module uses, so Plasma's value differs from
        /// Plasma6Axis alone.
        /// </summary>
        [EnumMember]
        Plasma                       = Plasma6Axis | FakeMember1WithUniqueInt,
        [EnumMember]
        Oxyfuel                      = Oxyfuel6Axis | Oxyfuel6AxisDortezo | FakeMember2WithUniqueInt,
        [EnumMember]
        AspirationModules            = Plasma6Axis | Oxyfuel6AxisDortezo,
        /// <summary>
        /// All is MekaPlus plus the seven low module bits 0x7F, so it excludes the mode bits 26 to
        /// 29 and bits 30 and 31.
        /// </summary>
        [EnumMember]
        All                          = MekaPlus | 0x7F,
        /// <summary>
        /// 0x45 = Plasma6Axis | Oxyfuel6Axis | Oxyfuel6AxisDortezo (1 + 4 + 64).
        /// </summary>
        [EnumMember]
        ThermalCutting               = 0x45,
        [EnumMember]
        FakeMember1WithUniqueInt     = 1 << 30,
        /// <summary>
        /// 1 &lt;&lt; 31 lands in the sign bit of int, so this member and Oxyfuel have negative
        /// values.
        /// </summary>
        [EnumMember]
        FakeMember2WithUniqueInt     = 1 << 31
    }
}
