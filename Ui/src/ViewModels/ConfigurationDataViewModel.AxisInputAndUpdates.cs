using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Common.Collections;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using Ui.XmlConfiguration;
using Ui.XmlConfiguration.Models;

namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region  Public Methods

        /// <summary>
        /// Called when the users input causes the Velocity property of the selected axis to change. 
        /// (I.e. the Velocity textBox has lost focus and the value was different).
        /// </summary>
        /// <param name="args">The Routed EventArgs</param>
        public void AxisVelocityChanged(RoutedEventArgs args)
        {
            var source = args.OriginalSource as TextBox;
            if (source == null)
            {
                throw new ArgumentException("Could not get event sender.", nameof(args));
            }

            var binding = source.GetBindingExpression(TextBox.TextProperty);
            if (binding == null)
            {
                throw new ArgumentException("Could not get binding expression.", nameof(args));
            }

            // The source is pushed first, so HasError reflects this input before it is read.
            binding.UpdateSource();
            double value = HelperMethods.GetDouble(source.Text, double.NaN);

            // Unparsable text leaves the axis, the temp value and the frequency untouched. Text
            // that parses but fails validation still updates the frequency below.
            if (double.IsNaN(value)) return;
            // Velocity is per minute and frequency per second; dividing by 60000 gives the same as
            // dividing by 60 and then by 1000. For example, 600 at 4000 steps per unit gives 600 /
            // 60000 * 4000 = 40.
            StepsFrequency = value / 60000 * SelectedAxis.Axis.StepsPerUnit;

            // Only input that passed binding validation reaches the axis model and the temp copy.
            if (binding.HasError) return;
            SelectedAxis.Axis.Velocity = value;
            TempVelocity = value;
        }

        /// <summary>
        /// Called when the users input causes the steps per unit property to changed. 
        /// (I.e. the StepsPerUnit textBox has lost focus and the value was different).
        /// </summary>
        /// <param name="args">The Routed EventArgs</param>
        public void AxisStepsPerUnitChanged(RoutedEventArgs args)
        {
            var source = args.OriginalSource as TextBox;
            if (source == null)
            {
                throw new ArgumentException("Could not get event sender.", nameof(args));
            }

            var binding = source.GetBindingExpression(TextBox.TextProperty);
            if (binding == null)
            {
                throw new ArgumentException("Could not get binding expression.", nameof(args));
            }

            binding.UpdateSource();
            double value = HelperMethods.GetDouble(source.Text, double.NaN);

            // Unparsable text leaves everything unchanged.
            if (double.IsNaN(value)) return;
            // The velocity comes from the axis and the new value is the one typed in. The
            // frequency is shown even when validation later stops the value from being stored.
            StepsFrequency = SelectedAxis.Axis.Velocity / 60000 * value;

            // Text that parses but fails validation updates only the displayed frequency.
            if (binding.HasError) return;
            SelectedAxis.Axis.StepsPerUnit = value;
            TempStepsPer = value;
        }

        #endregion Public Methods

        #region Private methods
        private void UpdateCalculatedStepsPerSecond()
        {
            // With no axis selected the previous frequency stays as it was.
            if (SelectedAxis != null)
            {
                StepsFrequency = SelectedAxis.Axis.Velocity / 60000 * SelectedAxis.Axis.StepsPerUnit;
            }
        }

        /// <summary>
        /// Updates the server parameters
        /// </summary>
        private void UpdateServerData()
        {
            // With an empty list there is nothing to choose from, so the current selection is kept
            // as it is.
            if (_servers.Count <= 0) return;

            var tempInfo = new ServerInfo();
            if (ClientSettingsLocalCopy != null)
            {
                tempInfo.IpAddress = ClientSettingsLocalCopy.Network.SrvAddress;
                tempInfo.Port = ClientSettingsLocalCopy.Network.SrvPort;
                tempInfo.DnsName = ClientSettingsLocalCopy.Network.SrvName;
            }

            bool useFirst = false;
            // With no selection, the server matching the client's saved network settings is
            // preferred. IndexOf depends on how ServerInfo defines equality.
            if (_selectedServer == null)
            {
                var found = _servers.IndexOf(tempInfo);
                if (found > -1)
                {
                    _selectedServer = _servers[found];
                }
                else
                {
                    useFirst = true;
                }
            }
            else if (_servers.IndexOf(_selectedServer) <= -1)
            {
                useFirst = true;
            }

            if (useFirst)
            {
                _selectedServer = _servers.First();
            }

            // Change notifications are raised only while the settings are open.
            if (!_clientVisualState.SettingsAreOpen) return;

            RaisePropertyChanged(nameof(SelectedServer));
            RaisePropertyChanged(nameof(AllServers));
        }


        /// <summary>
        /// Updates the local server configurations.
        /// </summary>
        private void UpdateServerSettings()
        {
            // The flag stays set while the copies are rebuilt and is cleared again at the end.
            _clientVisualState.IsUpdatingConfig = true;

            if (_pmControls.ServerSettings != null)
            {
                ServerSettingsLocalCopy =
                    _pmControls.ServerSettings.DeepClone();
            }

            // A server entry is built from the client settings only when there is neither a
            // selection nor a list. This reads ClientSettingsLocalCopy without a null check.
            if (SelectedServer == null && AllServers == null)
            {
                _selectedServer = new ServerInfo
                {
                    IpAddress = ClientSettingsLocalCopy.Network.SrvAddress,
                    Port = ClientSettingsLocalCopy.Network.SrvPort,
                    DnsName = ClientSettingsLocalCopy.Network.SrvName
                };

                if (ServerSettingsLocalCopy != null)
                {
                    // The name is left unset when no server settings have arrived yet.
                    _selectedServer.Name = ServerSettingsLocalCopy.Server.SrvName;
                }

                _selectedServer.Version = _pmControls.GetStringValue(PMID.SrvVersionId);
                // The cast to int assumes GetValue returns a boxed int for this control.
                _selectedServer.ClientsConnected = (int)_pmControls.GetValue(PMID.CurSrvClientsConnectedId);
                AddServerToList(_selectedServer);
            }

            _clientVisualState.IsUpdatingConfig = false;
        }

        /// <summary>
        /// Updates the local client settings copy and notifies that the macros changed.
        /// </summary>
        private void UpdateMacroData()
        {
            // The flag is held only around the clone. OnMacrosUpdated runs after it has been
            // cleared.
            _clientVisualState.IsUpdatingConfig = true;
            ClientSettingsLocalCopy = _pmControls.ClientSettings.DeepClone();
            _clientVisualState.IsUpdatingConfig = false;
            OnMacrosUpdated();
        }

        /// <summary>
        /// Updates the list of servers that are available to connect to.
        /// </summary>
        public void UpdateServerList()
        {
            // Another design's server search: no such search dialog or result parser here.
#if FOREIGN_DESIGN
            var searchResults = ServerCollection.SvrDialog.Search();
            var tempList = _xmlConfig.ParseServerResults(searchResults);
#endif
            // The first notification goes through the dispatcher, so it is raised even when the
            // settings are closed.
            UtilityMethods.RunInDispatcherThread(() =>
            {
                RaisePropertyChanged(nameof(AllServers));
            });

            if (!_clientVisualState.SettingsAreOpen) return;

            RaisePropertyChanged(nameof(SelectedServer));
            RaisePropertyChanged(nameof(AllServers));
        }

        /// <summary>
        /// Resets the device list to its single default entry.
        /// </summary>
        private void ResetDevices()
        {
            // The list and its view are replaced together under the lock, so no reader sees one
            // without the other.
            lock (_deviceLock)
            {
                // Entry 0 is always the "NoDevice" placeholder. UpdateDevices relies on this and
                // never removes index 0.
                _devices = new List<DeviceInfo>
                {
                    new DeviceInfo
                    {
                        ModelName = Properties.Resources.ResourceManager.GetString("NoDevice")
                    }
                };
                _allDevicesView = CollectionViewSource.GetDefaultView(_devices);
            }
        }

        /// <summary>
        /// Applies the local server settings copy in the dispatcher thread.
        /// </summary>
        private void RefreshServerSettings()
        {
            if (ServerSettingsLocalCopy == null) return;
            // Applying the copy touches bound properties, so it is marshalled to the UI thread. The
            // pin selectors' views are made over the pins it reads, so a copy that first arrives
            // while the window is open (connected from the General page) fills them too.
            HelperMethods.RunInDispatcherThread(() => { LoadSettings(); CreateHardwarePinViewsAndPinout(); }, null);
        }

        /// <summary>
        /// Fills the given collection with filtered views of the hardware pins.
        /// </summary>
        /// <param name="views">The collection to fill.</param>
        /// <param name="count">The number of views to create.</param>
        /// <param name="filter">The filter for each view.</param>
        private void CreatePinCollectionViews(ICollection<CollectionViewEntity> views, int count, Predicate<object> filter)
        {
            views.Clear();
            for (var i = 0; i < count; i++)
            {
                // Each entry gets its own CollectionViewSource, so every view filters and tracks
                // its current item separately over the same pins.
                var view = new CollectionViewEntity(new CollectionViewSource { Source = HardwarePins }, filter);
                view.View.Refresh();
                views.Add(view);
            }
        }

        /// <summary>
        /// Synchronizes the device list with the devices reported by the server.
        /// </summary>
        private void UpdateDevices()
        {
            bool isUpdating = false;
            // Empty segments are dropped, so an empty string or ";;" gives no descriptors and
            // therefore an empty device list.
            string[] descriptors = _pmControls.GetStringValue(PMID.AllDevicesId)
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            IEnumerable<DeviceInfo> devices;
            if (descriptors.Any())
            {
                // One parser, chosen from the first descriptor, parses every descriptor, so all of
                // them are expected to share its format.
                devices = _xmlConfig.DeviceFactory.CreateParser(descriptors.First()).ParseAllDevices(descriptors);
            }
            else
            {
                devices = new List<DeviceInfo>();
            }

            // The config is marked as updating only when there is no selection, or when a real
            // device (one with a descriptor) has vanished. A placeholder with no descriptor never
            // triggers it.
            if (SelectedDevice == null ||
                (!devices.Contains(SelectedDevice) && !string.IsNullOrEmpty(SelectedDevice.OriginalDescriptor)))
            {
                isUpdating = true;
            }

            if (isUpdating)
            {
                _clientVisualState.IsUpdatingConfig = true;
            }

            if (_devices != null && _devices.Count > 0)
            {
                var removedDevices = new List<DeviceInfo>();
                // The loop starts at 1 to keep the placeholder at index 0. Removals are collected
                // first because the list cannot be changed while it is being iterated.
                for (var i = 1; i < _devices.Count; i++)
                {
                    if (!devices.Contains(_devices[i]))
                    {
                        removedDevices.Add(_devices[i]);
                    }
                }

                foreach (var device in removedDevices)
                {
                    _devices.Remove(device);
                }

                // Devices are added only if missing, so existing instances keep their position and
                // identity.
                foreach (var device in devices)
                {
                    if (!_devices.Contains(device))
                    {
                        _devices.Add(device);
                    }
                }

                GetDevices();
            }

            if (_allDevicesView != null)
            {
                // The handler is detached so refreshing the view does not raise selection changes
                // back into the settings. RunInDispatcherThread is expected to complete before the
                // handler is reattached.
                _allDevicesView.CurrentChanged -= OnDeviceChanged;
                UtilityMethods.RunInDispatcherThread(new Action(SetupCollectionsAndViews));
                _allDevicesView.CurrentChanged += OnDeviceChanged;
            }

            if (isUpdating)
            {
                _clientVisualState.IsUpdatingConfig = false;
            }
        }
        #endregion Private methods
    }
}
