using System;
using System.Windows;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.ViewModels
{
    /// <summary>
    /// Device settings dialog. It shows the settings view model registered for the selected
    /// device's type, hands the edited settings on through SettingsToApplyReady and closes once
    /// the device reports its normal state again.
    /// </summary>
    public class PendantSettingsViewModel : ViewModelBase, ICoreEventsSubscriber
    {
        private bool _closeTrigger;
        private bool _settingsChanged;
        private ICommand _applyCommand;
        private ICommand _cancelCommand;

        public event EventHandler<EventArgs<object>> SettingsToApplyReady;

        public EventHandler<EventArgs<CoreEventContext>> CoreEventsHandler { get; }

        /// <summary>
        /// The settings view model of the selected device; null when its type has none.
        /// </summary>
        public IPendantSettingsViewModel DeviceSettingsViewModel { get; }

        /// <summary>
        /// Set to true to close the dialog.
        /// </summary>
        public bool CloseTrigger
        {
            get { return _closeTrigger; }
            set { Set(() => CloseTrigger, ref _closeTrigger, value); }
        }

        /// <summary>
        /// Set by the device settings view model when an edit was made.
        /// </summary>
        public bool SettingsChanged
        {
            get { return _settingsChanged; }
            set { Set(() => SettingsChanged, ref _settingsChanged, value); }
        }

        public ICommand ApplyCommand
        {
            get { return _applyCommand ?? (_applyCommand = new RelayCommand(Apply)); }
        }

        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(() => CloseTrigger = true)); }
        }

        public PendantSettingsViewModel()
        {
            CoreEventsHandler = HandleCoreEvents;
            if (IsInDesignMode) return;

            var device = SimpleIoc.Default.GetInstance<PendantMainViewModel>().SelectedDevice;
            if (device == null || !SimpleIoc.Default.IsRegistered<IPendantSettingsViewModel>(device.Type.ToString())) return;

            DeviceSettingsViewModel = SimpleIoc.Default.GetInstance<IPendantSettingsViewModel>(device.Type.ToString());
            DeviceSettingsViewModel.Initialize();
            DeviceSettingsViewModel.UpdateSettings(device.Device);
        }

        /// <summary>
        /// Unchanged settings only close the dialog.
        /// </summary>
        private void Apply()
        {
            var settings = DeviceSettingsViewModel?.GetSettingsToApply();
            if (settings == null)
            {
                CloseTrigger = true;
                return;
            }

            SettingsChanged = false;
            SettingsToApplyReady.Raise(this, new EventArgs<object>(settings));
        }

        private void HandleCoreEvents(object sender, EventArgs<CoreEventContext> args)
        {
            if (args.Data.EventType != CoreEventType.DeviceStateUpdated) return;

            var state = (PendantConnectionState)args.Data.Payload;
            HelperMethods.RunInDispatcherThread(() =>
            {
                DeviceSettingsViewModel?.UpdateDeviceState(
                    Application.Current.TryFindResource("StrDeviceState" + state) as string);
                if (state == PendantConnectionState.Default) CloseTrigger = true;
            });
        }
    }
}
