/*
 * Kinds of host information sent to plugins; values run 0 to 3 in declaration order and serialize
 * as data-contract members.
 */
namespace Shared.Enumerations
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum HostInfoType : byte
    {
        [EnumMember]
        Default = 0,
        [EnumMember]
        ControlActionsAvailable,
        [EnumMember]
        HostVisualState,
        [EnumMember]
        ControlsState
    }
}
