/*
 * Backs the network settings form for one pendant device. UpdateSettings takes the device's
 * current descriptor and builds a separate editable copy. The address, mask and static/dynamic
 * bindings change only that copy, and GetSettingsToApply returns the copy only when it differs
 * from the descriptor. UpdateSettings must run before the address or mask setters or
 * GetSettingsToApply are used, because those dereference the copy and the descriptor without a
 * null check. A change of mode also flags the shared PendantSettingsViewModel as changed.
 */
using System.Net;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System.Windows.Input;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.PLPendantModule;
using Plugins.Pendant.PLPendantModule.Devices;

namespace Plugins.Pendant.ViewModels
{
    public class PlcmR1SettingsViewModel : ViewModelBase, IPendantSettingsViewModel
    {
        #region Private members

        private string _currentDeviceStateDescription = string.Empty;
        /// <summary>
        /// Edited copy that the bindings write to; it is kept apart from _deviceSettings so the two
        /// can be compared.
        /// </summary>
        private IPData _settingsToApply;
        /// <summary>
        /// Last descriptor received, left untouched as the baseline for GetSettingsToApply.
        /// </summary>
        private IPDevDescr _deviceSettings;

        private ICommand _settingsChangedCommand;
        private ICommand _factoryDefaultSettingsCommand;

        #endregion

        #region Public properties

        public string CurrentDeviceStateDescription
        {
            get { return _currentDeviceStateDescription; }
            set { Set(() => CurrentDeviceStateDescription, ref _currentDeviceStateDescription, value); }
        }

        public string IpAddress
        {
            // Shows the IPAddress.None text when there is no copy or no address yet, so the
            // binding never receives null.
            get { return _settingsToApply?.Address != null ? _settingsToApply.Address.ToString() : IPAddress.None.ToString(); }
            set
            {
                IPAddress address;
                // Text that does not parse, such as "192.168.1", stores IPAddress.None instead of
                // keeping the old address, and still raises the change so the view shows the
                // replacement.
                if (IPAddress.TryParse(value, out address))
                {
                    // An unchanged address returns early with no notification.
                    if (Equals(_settingsToApply.Address, address))
                        return;

                    _settingsToApply.Address = address;
                }
                else
                {
                    _settingsToApply.Address = IPAddress.None;
                }

                RaisePropertyChanged(() => IpAddress);
            }
        }

        public string IpMask
        {
            get { return _settingsToApply?.Mask != null ? _settingsToApply.Mask.ToString() : IPAddress.None.ToString(); }
            set
            {
                IPAddress mask;
                // Same parse rules as IpAddress: invalid text becomes IPAddress.None.
                if (IPAddress.TryParse(value, out mask))
                {
                    if (Equals(_settingsToApply.Mask, mask))
                        return;

                    _settingsToApply.Mask = mask;
                }
                else
                {
                    _settingsToApply.Mask = IPAddress.None;
                }

                RaisePropertyChanged(() => IpMask);
            }
        }

        public bool UseDynamicIp { get; private set; }

        public bool UseStaticIp
        {
            get { return !UseDynamicIp; }
        }

        #endregion

        #region Commands properties

        public ICommand SettingsChangedCommand
        {
            get { return _settingsChangedCommand ?? (_settingsChangedCommand = new RelayCommand<bool>(SettingsChanged)); }
        }

        public ICommand FactoryDefaultSettingsCommand
        {
            get { return _factoryDefaultSettingsCommand ?? (_factoryDefaultSettingsCommand = new RelayCommand(SetFactoryDefaultSettings)); }
        }

        #endregion
        
        #region Interface

        public void Initialize()
        {
            CurrentDeviceStateDescription = string.Empty;
        }

        public void UpdateDeviceState(string state)
        {
            CurrentDeviceStateDescription = state ?? string.Empty;
        }


        /// <summary>
        /// The argument is true for static. The mode is written to the copy only when one exists,
        /// both mode properties are notified, and the shared settings view model is marked changed.
        /// </summary>
        private void SettingsChanged(bool isStatic)
        {
            UseDynamicIp = !isStatic;
            if (_settingsToApply != null)
                _settingsToApply.Static = !UseDynamicIp;

            RaisePropertyChanged(() => UseDynamicIp);
            RaisePropertyChanged(() => UseStaticIp);

            SimpleIoc.Default.GetInstance<PendantSettingsViewModel>().SettingsChanged = true;
        }


        public void UpdateSettings(object settings)
        {
            // Any other object type leaves the previous descriptor and copy in place.
            var deviceSettings = settings as IPDevDescr;
            if (deviceSettings == null)
            {
                return;
            }
            _deviceSettings = deviceSettings;

            // A fresh copy on every call discards edits that were not applied.
            _settingsToApply = new IPData
            {
                Gate = IPAddress.Parse("0.0.0.0"), /*For future ability to use static IP address*/
                Static = !_deviceSettings.DHCP
            };

            // Assigned through the setters so the text is parsed and the view is notified.
            IpAddress = _deviceSettings.Address.ToString();
            IpMask = _deviceSettings.DevSubnetMask.ToString();
            // Static was already taken from DHCP when the edited copy was built; both mode
            // properties are notified so the view follows.
            UseDynamicIp = _deviceSettings.DHCP;
            RaisePropertyChanged(() => UseDynamicIp);
            RaisePropertyChanged(() => UseStaticIp);
        }


        public object GetSettingsToApply()
        {
            // null means there is nothing to apply.
            return !SettingsAreEqual(_deviceSettings, _settingsToApply)
                ? _settingsToApply
                : null;
        }

        #endregion
        
        #region Private helpers

        private static bool SettingsAreEqual(IPDevDescr curSettings, IPData newSettings)
        {
            // Static is built as the opposite of DHCP, so equal values mean the mode was switched:
            // DHCP true with Static true is a change from dynamic to static.
            if (curSettings.DHCP.Equals(newSettings.Static))
                return false;

            return curSettings.Address.Equals(newSettings.Address)
                   && curSettings.DevSubnetMask.Equals(newSettings.Mask);
        }

        /// <summary>
        /// Goes through the setters, so the constants are parsed like typed input; the
        /// static/dynamic mode is left as it is.
        /// </summary>
        private void SetFactoryDefaultSettings()
        {
                IpAddress = PluginConstants.PlPendantFactoryDefaultIp;
                IpMask = PluginConstants.PlPendantFactoryDefaultMask;
        }

        #endregion
    }
}
