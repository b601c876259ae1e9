/*
 * Exposes the configuration view model's axis, motor, server and device selections, plus a few
 * settings values, as bindable properties. Most setters store into a backing field but raise
 * change notifications only while _clientVisualState.SettingsAreOpen is true, so changes made
 * while settings are closed update state without notifying the view. Choosing a tab through
 * SelectedIndex selects the matching AxesInfo entry. That loads the temporary steps and velocity
 * values, defaults the selected motor and asks the SettingsViewModel from the SimpleIoc container
 * to redraw its plot. Changing the selected device notifies IsSimulatorSelected, sends a messenger
 * message and informs the licence manager.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;


using Ui.Models;
using Ui.Abstract;
using Ui.XmlConfiguration.Models;

namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Properties

        /// <summary>
        /// Null assignments are ignored, and so is reassigning the same axis, so the temporary
        /// values and the motor choice are not reset.
        /// </summary>
        public AxisInfo SelectedAxis
        {
            get
            {
                return _selectedAxis;
            }
            internal set
            {
                if (value == null)
                    return;

                if (_selectedAxis == value)
                    return;

                _selectedAxis = value;

                // These copies are refreshed on every real axis change, even with settings closed.
                TempStepsPer = _selectedAxis.Axis.StepsPerUnit;
                TempVelocity = _selectedAxis.Axis.Velocity;

                // The first motor becomes the selection only when the axis has at least one motor;
                // otherwise the previous motor selection is kept.
                if (AxesInfo != null && _selectedAxis != null && _selectedAxis.MotorsArray.Count > 0)
                    AxisSelectedMotor = _selectedAxis.MotorsArray.First();

                // With settings closed, the field, temporary values and motor are already updated,
                // but no notification or plot redraw happens.
                if (!_clientVisualState.SettingsAreOpen)
                    return;

                RaisePropertyChanged(() => SelectedAxis);
                RaisePropertyChanged(() => AxisVisibility);

                SimpleIoc.Default.GetInstance<SettingsViewModel>().UpdatePlot();
            }
        }


        /// <summary>
        /// Maps the selected axis Id to one show-on-work-tab flag in
        /// ClientSettingsLocalCopy.Visual: 0 to 8 give X, Y, Z, A, B, C, U, V, W, so Id 3 reads
        /// ShowAxisAonWorkTab. The getter returns true when no axis is selected or the Id is
        /// outside 0 to 8.
        /// </summary>
        public bool AxisVisibility
        {
            get 
            {
                var res = true;

                var selectedAxis = SelectedAxis; 
                int? axisId = selectedAxis != null ? selectedAxis.Axis.Id : (int?)null;
                
                if (axisId.HasValue)
                    switch (axisId.Value)
                    {
                        case 0:
                            res = ClientSettingsLocalCopy.Visual.ShowAxisXonWorkTab;
                            break;
                        case 1:
                            res = ClientSettingsLocalCopy.Visual.ShowAxisYonWorkTab;
                            break;
                        case 2:
                            res = ClientSettingsLocalCopy.Visual.ShowAxisZonWorkTab;
                            break;
                        case 3:
                            res = ClientSettingsLocalCopy.Visual.ShowAxisAonWorkTab;;
                            break;
                        case 4:
                            res = ClientSettingsLocalCopy.Visual.ShowAxisBonWorkTab;;
                            break;
                        case 5:
                            res = ClientSettingsLocalCopy.Visual.ShowAxisConWorkTab;;
                            break;
                        case 6:
                            res = ClientSettingsLocalCopy.Visual.ShowAxisUonWorkTab;;
                            break;
                        case 7:
                            res = ClientSettingsLocalCopy.Visual.ShowAxisVonWorkTab;;
                            break;
                        case 8:
                            res = ClientSettingsLocalCopy.Visual.ShowAxisWonWorkTab;
                            break;
                    }
                
                return res; }
            // Writes the flag for the selected axis. With no axis selected or an unmapped Id, the
            // value is dropped, and no change notification is raised.
            set 
            {
                var selectedAxis = SelectedAxis;
                int? axisId = selectedAxis != null ? selectedAxis.Axis.Id : (int?)null;
                
                if (axisId.HasValue)
                    switch (axisId.Value)
                    {
                        case 0:
                            ClientSettingsLocalCopy.Visual.ShowAxisXonWorkTab = value;
                            break;
                        case 1:
                            ClientSettingsLocalCopy.Visual.ShowAxisYonWorkTab = value;
                            break;
                        case 2:
                            ClientSettingsLocalCopy.Visual.ShowAxisZonWorkTab = value;
                            break;
                        case 3:
                            ClientSettingsLocalCopy.Visual.ShowAxisAonWorkTab = value;
                            break;
                        case 4:
                            ClientSettingsLocalCopy.Visual.ShowAxisBonWorkTab = value;
                            break;
                        case 5:
                            ClientSettingsLocalCopy.Visual.ShowAxisConWorkTab = value;
                            break;
                        case 6:
                            ClientSettingsLocalCopy.Visual.ShowAxisUonWorkTab = value;
                            break;
                        case 7:
                            ClientSettingsLocalCopy.Visual.ShowAxisVonWorkTab = value;
                            break;
                        case 8:
                            ClientSettingsLocalCopy.Visual.ShowAxisWonWorkTab = value;
                            break;
                    }
            }
        }

        /// <summary>
        /// Accepts any value, including null or the current motor, and always raises a
        /// notification.
        /// </summary>
        public MotorInfo AxisSelectedMotor
        {
            get { return _selectedMotor; }
            set
            {
                _selectedMotor = value;
                RaisePropertyChanged(() => AxisSelectedMotor);
            }
        }

        /// <summary>
        /// Read-only; SelectedIndex indexes this collection directly, so tab order must match the
        /// collection order.
        /// </summary>
        public ObservableCollection<AxisInfo> AxesInfo
        { 
            get
            { 
                return _axes; 
            }
        }

        /// <summary>
        /// The result text is stored regardless, but the view hears of it only while settings are
        /// open.
        /// </summary>
        public string ServerDetectionResult
        {
            get { return _serverDetectionResult; }
            set
            {
                _serverDetectionResult = value;

                if (_clientVisualState.SettingsAreOpen)
                    RaisePropertyChanged(() => ServerDetectionResult);
            }
        }
        public string ServerCheckResult
        {
            get { return _serverCheckResult; }
            set { _serverCheckResult = value;

            if (_clientVisualState.SettingsAreOpen)
                RaisePropertyChanged(() => ServerCheckResult);
            }

        }

        public ICollectionView AllServers
        {
            get { return _serversView; }
            private set { _serversView = value; }
        }

        /// <summary>
        /// Null and equal servers are ignored.
        /// </summary>
        public ServerInfo SelectedServer
        {
            get { return _selectedServer; }

            set
            {
                if (value == null)
                    return;

                if (value.Equals(_selectedServer))
                    return;

                _selectedServer = value;

                RaisePropertyChanged(() => SelectedServer);

                // AllDevicesView is notified as well, so bindings re-read the device view after a
                // server change.
                RaisePropertyChanged(() => AllDevicesView);
            }
        }

        public ICollectionView AllDevicesView
        {
            get { return _allDevicesView; }
            // The value is stored only when a view is already held; while the field is null,
            // assignments are dropped.
            set
            {
                if (_allDevicesView != null)
                {
                    _allDevicesView = value;
                    RaisePropertyChanged(() => AllDevicesView);
                }
            }
        }

        public DeviceInfo SelectedDevice
        {
            get { return _selectedDevice; }

            set
            {
                // Set returns true only when the value actually changed, so the follow-up
                // notifications fire once per real change.
                if (Set(() => SelectedDevice, ref _selectedDevice, value))
                {
                    RaisePropertyChanged(() => IsSimulatorSelected);

                    // Broadcasts a bool change from false to true under the SelectedDeviceProperty
                    // name to messenger listeners.
                    Messenger.Default.Send(new PropertyChangedMessage<bool>(false, true, SelectedDeviceProperty));
                    // The licence window's request and apply buttons follow the selected device.
                    Models.Licensing.LicenceManager.Current.RaiseDeviceChanged();
                }
            }
        }

        /// <summary>
        /// True when no device is selected or the selected device is not physical.
        /// </summary>
        public bool IsSimulatorSelected 
        { 
            get 
            { 
                return _selectedDevice == null || !_selectedDevice.IsPhysicalDevice; 
            } 
        }


        public string GCodeExtensions
        {
            get { return _gCodeExtensions; }
            // Any real change marks the settings as changed, even with settings closed. The value
            // is copied into ClientSettingsLocalCopy.File only when settings are open and that
            // copy exists.
            set
            {
                if (value == _gCodeExtensions)
                    return;

                _gCodeExtensions = value;
                IsChanged = true;

                if (!_clientVisualState.SettingsAreOpen)
                    return;

                if (ClientSettingsLocalCopy != null)
                    ClientSettingsLocalCopy.File.GCodeExtensions = value;

                RaisePropertyChanged("GCodeExtensions");
            }
        }

        /// <summary>
        /// Negative indexes are ignored. A non-negative index must be less than AxesInfo.Count,
        /// because the indexer below throws otherwise. The index is stored before the AxesInfo null
        /// check.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                if (value < 0)
                    return;

                _selectedTabIndex = value;

                if (AxesInfo == null)
                    return;

                SelectedAxis = AxesInfo[_selectedTabIndex];
                // Example: velocity 6000 and 200 steps per unit give 6000 / 60000.0 * 200 = 20.
                StepsFrequency = SelectedAxis.Axis.Velocity / 60000.0 * SelectedAxis.Axis.StepsPerUnit;

                if (!_clientVisualState.SettingsAreOpen)
                    return;

                RaisePropertyChanged(() => SelectedIndex);
            }
        }

        public ObservableCollection<SpindleModeName> SpindleModeNames { get { return _spindleModeNames; } }


        /// <summary>
        /// Null is ignored. Unlike the other setters, this one does not skip an unchanged value.
        /// </summary>
        public ServerConfig ServerSettingsLocalCopy
        {
            get { return _serverConfig; }
            set
            {
                if (value == null)
                    return;

                _serverConfig = value;
                if (_clientVisualState.SettingsAreOpen)
                {
                    // Derived step rates and server settings are refreshed only while settings are
                    // open, but the PM constants are always updated.
                    UpdateCalculatedStepsPerSecond();
                    RefreshServerSettings();
                }

                UpdatePmConstants();
                // An empty property name tells WPF bindings that every property may have changed.
                RaisePropertyChanged(string.Empty);
                // The event is raised last, so subscribers see the constants and notifications
                // already updated.
                ServerSettingsLocalCopyUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion Properties
    }
}
