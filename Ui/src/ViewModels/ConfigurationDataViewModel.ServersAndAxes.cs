/*
 * Keeps the settings view's server list and its axis and motor setup. Servers found on the network
 * are merged into a shared list under a lock, with duplicates judged by IP address and port. The
 * chosen server is copied into the client network settings. The placement move order is parsed
 * from the server's configured order string, falling back to the default order if parsing fails.
 * Per-axis motor lists are built from the device configuration. Most of these methods read
 * ServerSettingsLocalCopy or ClientSettingsLocalCopy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using Common.Collections;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Helpers;
using Ui.Models;
using Ui.XmlConfiguration.Models;
using Axis = Ui.XmlConfiguration.Models.ConfigAxis;

namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// A server counts as a duplicate when both its IpAddress and its Port match an entry, so
        /// the same IP with another port is added as a new server.
        /// </summary>
        private void AddServerToList(ServerInfo serverToAdd)
        {
            lock (_serverLock)
            {
                bool foundDup = false;
                if (_servers == null)
                    _servers = new List<ServerInfo>();

                for (int i = 0; i < _servers.Count; i++)
                {
                    if (_servers[i].IpAddress != serverToAdd.IpAddress) continue;
                    if (_servers[i].Port != serverToAdd.Port) continue;
                    foundDup = true;
                    break;
                }

                if (!foundDup)
                {
                    _servers.Add(serverToAdd);
                    // The bound view is replaced with a new ListCollectionView over the same list
                    // after each real addition.
                    AllServers = new ListCollectionView(_servers);
                    AllServers.Refresh();
                }
            }
            // This runs outside the lock and even when the server was a duplicate, so the current
            // SelectedServer is always written back into the client settings.
            if (SelectedServer != null)
                AddServer(SelectedServer);
        }

        internal void UpdatePmConstants()
        {
            if (ServerSettingsLocalCopy != null)
            {
                // The updating flag is raised before the dispatcher refresh and lowered at the end
                // of the method in every case.
                _clientVisualState.IsUpdatingConfig = true;
                UtilityMethods.RunInDispatcherThread(RefreshPmControls);
            }
            if (_clientVisualState.SettingsAreOpen)
                RaisePropertyChanged(string.Empty);
            _clientVisualState.IsUpdatingConfig = false;
        }

        private void PlcmntAxisOrder()
        {
            if (_axisOrder == null)
                _axisOrder = new ObservableCollection<AxisOrderItem>();
            else
                _axisOrder.Clear();

            // A failed parse may already have added some valid items, so the collection is cleared
            // before the default order is parsed.
            if (!ParseConfigListPlcmntAxisOrder(ServerSettingsLocalCopy.Server.PrepMoveOrder))
            {
                _axisOrder.Clear();
                ParseConfigListPlcmntAxisOrder(PMConstants.DefaultPrepMoveOrder);
            }

            // The selection goes back to the first item, and AxisToMove is set only when at least
            // one item was parsed.
            _selectedAxisOrderIndex = 0;

            if (AxisMoveOrder.Count > 0)
                AxisToMove = AxisMoveOrder[0];
        }

        /// <summary>
        /// Adds items in list order until it meets an id below zero or one missing from the
        /// device's axes; after that nothing more is added and false is returned. For example, ids
        /// 0, 1, 7 where 7 is unknown adds the items for 0 and 1 and returns false. If the list
        /// counts zero members, it returns true and adds nothing.
        /// </summary>
        private bool ParseConfigListPlcmntAxisOrder(string order)
        {
            bool result = false;

            var axisNames = new Dictionary<int, string>();
            // Dictionary.Add throws if two configured axes share an Id.
            foreach (Axis axis in ServerSettingsLocalCopy.Device.Axes)
                axisNames.Add(axis.Id, axis.AxisName);

            result = true;

            int numberOfItems = Common.Helpers.Methods.HelperMethods.CountListMembers(order);

            for(int i = 0; i < numberOfItems; i++)
            {
                int axisId = (Common.Helpers.Methods.HelperMethods.GetPlcmntOrderListItem(order, i));

                if (!result) continue;

                if(axisId > -1 && axisNames.ContainsKey(axisId))
                    AxisMoveOrder.Add(new AxisOrderItem(axisId, axisNames[axisId]));
                else
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// The first pass makes one AxisInfo per entry in _axisOrderArray, with a placeholder axis
        /// built from its number. The second pass swaps in the configured axis with the same Id and
        /// rebuilds its motor list. That rebuilt list keeps only motors mapped to the axis, so the
        /// motors from the first pass are discarded.
        /// </summary>
        internal void PrepMcCtrlSettings()
        {
            AxesInfo.Clear();

            foreach (var axis in _axisOrderArray)
            {
                var motors = new RangeEnabledObservableCollection<MotorInfo>();
                motors.AddRange(ServerSettingsLocalCopy.Device.Motors.Select(configMotor => new MotorInfo
                {
                    ID = configMotor.MotorId,
                    Name = configMotor.MotorName,
                    StepPerUnits = configMotor.Spu,
                    StepOverridden = configMotor.Spu > 0,
                    RollgangDiameter = configMotor.RollgangDiamBase,
                    BaseStepValue = configMotor.RollgangSpuBase,
                    IsRollgang = configMotor.RollgangDiamBase > 0 && configMotor.RollgangSpuBase > 0
                }));
                AxesInfo.Add(new AxisInfo(new Axis((int)axis), motors));
            }

            for (var i = 0; i < AxesInfo.Count; i++)
            {
                foreach (var axis in ServerSettingsLocalCopy.Device.Axes)
                {
                    // If no configured axis has this Id, the placeholder axis stays.
                    if (axis.Id != AxesInfo[i].Axis.Id) continue;
                    AxesInfo[i].Axis = axis;
                    break;
                }
                AxesInfo[i].MotorsArray.Clear();

                foreach (var configMotor in ServerSettingsLocalCopy.Device.Motors)
                {
                    var match = new MotorInfo
                    {
                        ID = configMotor.MotorId,
                        Name = configMotor.MotorName,
                        ParentAxisID = AxesInfo[i].Axis.Id,
                        AxisStepValue = AxesInfo[i].Axis.StepsPerUnit,
                        StepPerUnits = configMotor.Spu,
                        StepOverridden = configMotor.Spu > 0,
                        RollgangDiameter = configMotor.RollgangDiamBase,
                        BaseStepValue = configMotor.RollgangSpuBase,
                        IsRollgang = configMotor.RollgangDiamBase > 0 && configMotor.RollgangSpuBase > 0
                    };
                    // Each motor object is built before this check; only motors whose MappedToAxis
                    // equals this axis Id are kept and flagged as Mapped.
                    if (configMotor.MappedToAxis != AxesInfo[i].Axis.Id) continue;
                    match.Mapped = true;
                    AxesInfo[i].MotorsArray.Add(match);
                }
            }
        }

        private void PrepSrvComboSettings()
        {
            if (ClientSettingsLocalCopy == null) return;
            HelperMethods.RunInDispatcherThread(UpdateServerData, null);
        }

        /// <summary>
        /// Does nothing when the client settings are not loaded.
        /// </summary>
        private void AddServer(ServerInfo server)
        {
            if (ClientSettingsLocalCopy != null)
            {
                ClientSettingsLocalCopy.Network.SrvAddress = server.IpAddress;
                ClientSettingsLocalCopy.Network.SrvPort = server.Port;
                ClientSettingsLocalCopy.Network.SrvName = server.DnsName;
            }
        }

        internal void SaveRobocalcSettingInBackground()
        {
            HelperMethods.StartNewTask(SaveSettings, null);
        }

        internal void PopulateFromCache()
        {
            LoadCachedServers();
            // An empty saved address falls back to the default IP, and a port of zero or less
            // falls back to the default command port.
            SrvIpToFind = _pmControls.ClientSettings.Network.SrvAddress != string.Empty
                ? _pmControls.ClientSettings.Network.SrvAddress
                : PMConstants.DefaultIpAddress;
            SrvPortToFind = _pmControls.ClientSettings.Network.SrvPort > 0 ? _pmControls.ClientSettings.Network.SrvPort : PMConstants.DefaultCmdPort;
            if (_allDevicesView == null) return;
            // Removing the handler before adding it means repeated calls leave exactly one
            // subscription.
            _allDevicesView.CurrentChanged -= OnDeviceChanged;
            _allDevicesView.CurrentChanged += OnDeviceChanged;
        }
    }

}
