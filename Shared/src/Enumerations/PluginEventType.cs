namespace Shared.Enumerations
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Lifecycle and subscription events are numbered 0 to 9. Polling sits apart at 0x80, the high
    /// bit of the byte.
    /// </summary>
    [DataContract]
    public enum PluginEventType : byte
    {
        [EnumMember]
        Unknown = 0x00,
        [EnumMember]
        Activated,
        [EnumMember]
        Executed,
        [EnumMember]
        Deactivated,
        [EnumMember]
        ConfigurationChanged,
        [EnumMember]
        ControlActionDone,
        [EnumMember]
        RequestAvailableControls,
        [EnumMember]
        SubscribeForUpdates,
        [EnumMember]
        UnsubscribeForUpdates,
        /// <summary>
        /// Sent by the plug-in host when it connects and then as its heartbeat.
        /// </summary>
        [EnumMember]
        Initialized,
        [EnumMember] 
        Polling = 0x80
    }
}
