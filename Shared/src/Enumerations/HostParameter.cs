/*
 * Flags selecting host parameters, one bit each, so several can combine in one byte; for example,
 * FontSize | CurrentTheme is 9.
 */
namespace Shared.Enumerations
{
    using System;
    using System.Runtime.Serialization;

    [Flags, DataContract]
    public enum HostParameter : byte
    {
        [EnumMember]
        None                 = 0,
        [EnumMember]
        FontSize             = 1 << 0,
        [EnumMember]
        CurrentCulture       = 1 << 1,
        [EnumMember]
        LoadedModule         = 1 << 2,
        [EnumMember]
        CurrentTheme         = 1 << 3,
    }
}
