namespace Shared.Enumerations
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Flags that can combine. HasKeyboardShortcut | AvailableToPlugins = 3, and NotDefined (0)
    /// means neither is set.
    /// </summary>
    [DataContract]
    [Flags]
    public enum ControlActionFilter : byte
    {
        [EnumMember]
        NotDefined = 0x00,
        [EnumMember]
        HasKeyboardShortcut = 1 << 0,
        [EnumMember]
        AvailableToPlugins = 1 << 1,
        /// <summary>
        /// Both flags: selects every control, whatever its filter.
        /// </summary>
        All = HasKeyboardShortcut | AvailableToPlugins
    }
}
