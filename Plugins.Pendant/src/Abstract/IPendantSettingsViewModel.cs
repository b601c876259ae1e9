/*
 * Settings view model: load settings, return the ones to apply, and show device state text.
 */
namespace Plugins.Pendant.Abstract {
    public interface IPendantSettingsViewModel {
        void Initialize();
        void UpdateSettings(object settings);
        object GetSettingsToApply();
        void UpdateDeviceState(string state);
    }
}
