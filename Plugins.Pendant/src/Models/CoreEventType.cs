/*
 * Kinds of core events, covering device lists, settings, visual state and control updates; Unknown
 * is zero.
 */
namespace Plugins.Pendant.Models {
    public enum CoreEventType : byte {
        Unknown,

        SupportedDevices,
        PluginSettingsUpdated,
        VisualStateUpdated,
        AvailableControlsUpdated,
        SubscribedControlsUpdated,
        DeviceStateUpdated,    
    }
}
