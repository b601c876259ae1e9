/*
 * Pendant connection states, running from default through applying settings, reprogramming and
 * their failures, to disconnection.
 */
namespace Plugins.Pendant.Models {
    public enum PendantConnectionState : byte {
        Default,

        ApplySettings,
        Reprogram,
        ReprogramFailed,
        SettingsFailed,

        AddressIsInUse,

        Disconnected,
    }
}
