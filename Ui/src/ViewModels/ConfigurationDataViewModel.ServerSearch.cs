/*
 * Finds and selects the server the client should connect to: it matches the current device by
 * serial number, lists known servers, and checks an address the user typed. AddToEthConnectionList
 * runs either DetectServers or AddNewServer as a task under _serverLock. AddNewServer resolves
 * SrvIpToFind to an address, looks for an already known match through GetServer, and otherwise
 * starts a timer that calls TickTimer and raises ServerAddressEntered. Once the timer state is
 * marked canceled, TickTimer can call AddNewSrv to build the found server from control values and
 * copy its address into the client settings. After ten uncanceled ticks it gives up instead. The
 * shared field _serverIpAddress uses IPAddress.Broadcast to mean "take the address from
 * SrvIpToFind".
 */
using System;
using System.Threading;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Shared.Models;
using System.Net;
using System.Net.Sockets;
using Ui.Constants;
using Ui.Core;
using Ui.Models;
using Ui.Abstract;
using System.Windows;
using Ui.XmlConfiguration.Models;

namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Server Search

        /// <summary>
        /// Select the device info that matches the equipment serial number
        /// </summary>
        private void GetDevices()
        {
            string serial = _pmControls.GetStringValue(PMID.CurDeviceId);

            // Index 0 is skipped here because it is the fallback entry chosen below. A device
            // matches when the current serial contains its serial number, ignoring case, so
            // "ABC123-X" matches device "abc123". The first match wins.
            for (int i = 1; i < _devices.Count; ++i)
            {
                if (serial.IndexOf(_devices[i].SerialNumber, StringComparison.OrdinalIgnoreCase) > -1)
                {
                    _selectedDevice = _devices[i];
                    _selectedDevice.LicenseState = _pmControls.GetStringValue(PMID.DevLicenseStateId);
                    break;
                }
            }

            // This runs after the loop, so an empty serial, or one containing "SRV", replaces any
            // match with _devices[0].
            if (string.IsNullOrEmpty(serial) || serial.IndexOf("SRV", StringComparison.OrdinalIgnoreCase) > -1)
            {
                _selectedDevice = _devices[0];
            }

            // This is raised before the null checks, so listeners hear of the change even when no
            // device was selected.
            Models.Licensing.LicenceManager.Current.RaiseDeviceChanged();

            if (_selectedDevice == null || ServerSettingsLocalCopy == null)
            {
                return;
            }

            // The IP counts as dynamic only when the configured device IP equals the default
            // address.
            _selectedDevice.IpIsDynamic =
                ServerSettingsLocalCopy.Device.CurDeviceIp == PMConstants.DefaultIpAddress;
            LoadSettings();
        }

        private void DetectServers()
        {
            // DetectServers runs on a background task, so changes to the UI-bound search state go
            // through the dispatcher.
            Application.Current.Dispatcher.Invoke(new Action(ResetServerSearch));
            ServerCheckResult = string.Empty;
            ServerDetectionResult = string.Empty;

            UpdateServerList();
            UpdateServerData();

            if (SelectedServer != null)
            {
                AddServer(SelectedServer);
                // Broadcast tells AddNewSrv to take the server address from SrvIpToFind rather
                // than from _serverIpAddress.
                _serverIpAddress = IPAddress.Broadcast;
                SrvIpToFind = SelectedServer.IpAddress;
                SrvPortToFind = SelectedServer.Port;
            }

            string format = (string)Application.Current.FindResource("ServerDetectionResultFormat");
            // The count includes the selected server, which was added just above.
            ServerDetectionResult = string.Format(format, _servers.Count);

            Application.Current.Dispatcher.Invoke(new Action(RefreshServerSearch));
        }

        /// <summary>
        /// Find server by ip and port
        /// </summary>
        /// <param name="deviceIP">The device's new IP address</param>
        /// <param name="srvPort">The server's port</param>
        /// <returns>True if a matching server is known</returns>
        private bool GetServer(string deviceIP, int srvPort)
        {
            bool retVal = false;
            if (AllServers == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(deviceIP))
            {
                return false;
            }
            // The fast path reports a match with the current selection through ServerCheckResult
            // without searching the list.
            if (SelectedServer != null)
            {
                if (SelectedServer.Port.Equals(srvPort) && SelectedServer.IpAddress == deviceIP)
                {
                    string format = (string)Application.Current.FindResource("ServerCheckResultFormat");
                    ServerCheckResult = string.Format(format, deviceIP, srvPort);
                    return true;
                }
            }

            // The list search compares ports against SrvPortToFind. Both callers pass that same
            // value as srvPort.
            foreach (ServerInfo si in _servers)
            {
                if (si.Port.Equals(SrvPortToFind))
                {
                    if (si.IpAddress == deviceIP)
                    {
                        // Selecting the matching known server and refreshing AllServers updates
                        // the view. No check-result message is set on this path.
                        SelectedServer = si;
                        AllServers.Refresh();
                        retVal = true;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Detect current server
        /// </summary>
        /// <param name="state">The timer state</param>
        private void TickTimer(Object state)
        {
            AddServerTimerState timerState = (AddServerTimerState)state;

            // Timer callbacks run on thread-pool threads and may overlap, so the tick count is
            // incremented atomically.
            Interlocked.Increment(ref timerState.Ticks);

            if (timerState.Canceled)
            {
                if (_addServerTimer != null)
                {
                    _addServerTimer.Dispose();
                    _addServerTimer = null;
                }

                // There is a half-second pause before the detecting flag is cleared and the found
                // server is built from the control values.
                Thread.Sleep(500); // 500 ms
                _clientVisualState.IsDetectingServer = false;

                if (timerState.AddFoundServer)
                {
                    AddNewSrv();
                }

                // The client settings copy is changed only while the settings are open. Otherwise
                // the found server is only selected.
                if (!_clientVisualState.SettingsAreOpen)
                {
                    return;
                }

                ClientSettingsLocalCopy.Network.SrvAddress = SrvIpToFind;
                ClientSettingsLocalCopy.Network.SrvPort = SrvPortToFind;
                IsChanged = true;

                // An empty property name tells bindings that every property may have changed.
                RaisePropertyChanged(string.Empty);
                return;
            }

            // The period is DefaultCmdReconnectInterval / 10, so ten ticks without cancellation
            // take about one reconnect interval. That is the timeout.
            if (timerState.Ticks < 10)
                return;

            timerState.Ticks = 0;

            if (_addServerTimer != null)
            {
                _addServerTimer.Dispose();
                _addServerTimer = null;
            }

            // The not-available handler is shown only when the controls still report unavailable
            // at timeout.
            if (!_pmControls.Available)
            {
                Application.Current.Dispatcher.Invoke(new Action(OnServerNotAvailable));
            }

            _clientVisualState.IsDetectingServer = false;
        }


        internal void AddToEthConnectionList(bool scanKnownServers)
        {

            // Both paths share _serverLock, so a scan and an add attempt run under the same lock.
            if (scanKnownServers)
            {
                HelperMethods.StartNewTask(DetectServers, _serverLock);
            }
            else
            {
                HelperMethods.StartNewTask(AddNewServer, _serverLock);
            }

        }

        private void AddNewServer()
        {
            string hostName = string.Empty;
            string ip = string.Empty;
            IPAddress tmpIp;

            // A literal IP is used as it is. Any other text is treated as a host name and resolved
            // below.
            if (IPAddress.TryParse(SrvIpToFind, out tmpIp))
            {
                ip = SrvIpToFind;
                if (ip == PMConstants.LocalhostIpAddress)
                {
                    // For localhost, the server is contacted at DefaultServerIp while the loopback
                    // address is displayed and searched for.
                    _serverIpAddress = PMConstants.DefaultServerIp;
                    ip = PMConstants.LocalhostIpAddress;
                    SrvIpToFind = PMConstants.LocalhostIpAddress;
                }
            }
            else
            {
                hostName = SrvIpToFind.Trim();
                if (string.Equals(hostName, PMConstants.LocalhostName, StringComparison.OrdinalIgnoreCase))
                {
                    _serverIpAddress = PMConstants.DefaultServerIp;
                    ip = PMConstants.LocalhostIpAddress;
                    SrvIpToFind = PMConstants.LocalhostIpAddress;
                }
            }

            // If the address is already a known server, no detection is started.
            if (GetServer(ip, SrvPortToFind))
            {
                return;
            }

            if (SelectedServer != null && SelectedServer.IpAddress == ip && SelectedServer.Port == SrvPortToFind)
            {
                string format = (string)Application.Current.FindResource("ServerCheckResultFormat");
                ServerCheckResult = string.Format(format, SrvIpToFind, SrvPortToFind);
                return;
            }

            _clientVisualState.IsDetectingServer = true;
            Application.Current.Dispatcher.Invoke(new Action(OnServerDetectionStarted));

            // An empty host name means a literal IP was parsed, so tmpIp holds the address.
            if (string.IsNullOrEmpty(hostName))
            {
                _serverIpAddress = tmpIp;
            }
            else
            {
                try
                {
                    // Comparing canonical host names maps the machine's own name to the local
                    // server, even when it is spelled differently from LocalhostName.
                    string localHostName = Dns.GetHostEntry(PMConstants.LocalhostName).HostName;
                    IPHostEntry host = Dns.GetHostEntry(hostName);

                    if (string.Equals(host.HostName, localHostName, StringComparison.OrdinalIgnoreCase))
                    {
                        _serverIpAddress = PMConstants.DefaultServerIp;
                        ip = PMConstants.LocalhostIpAddress;
                        SrvIpToFind = PMConstants.LocalhostIpAddress;
                    }
                    else
                    {
                        // The loop does not break, so the last IPv4 address wins. If there is no
                        // IPv4 address, ip and SrvIpToFind keep their earlier values.
                        foreach (IPAddress a in host.AddressList)
                        {
                            if (a.AddressFamily == AddressFamily.InterNetwork)
                            {
                                ip = a.ToString();
                                SrvIpToFind = ip;
                                _serverIpAddress = a;
                            }
                        }
                    }
                }
                catch (SocketException e)
                {
                    // Other socket errors are not handled here, so execution continues to the
                    // known-server check below with whatever ip was set.
                    if (e.ErrorCode == (int)SocketError.HostNotFound)
                    {
                        _clientVisualState.IsDetectingServer = false;
                        Application.Current.Dispatcher.Invoke(new Action(ErrorResolvingBox));
                        return;
                    }
                }
                catch (Exception)
                {
                    _clientVisualState.IsDetectingServer = false;
                    Application.Current.Dispatcher.Invoke(new Action(ErrorResolvingBox));
                    return;
                }

                // A resolved name may match a known server. In that case the detecting flag is
                // cleared and no timer is started.
                if (GetServer(ip, SrvPortToFind))
                {
                    _clientVisualState.IsDetectingServer = false;
                    return;
                }
            }

            // Each attempt gets fresh state with zero ticks, so a canceled earlier attempt does
            // not carry over.
            _addServerTimerState = new AddServerTimerState(true);

            // Only one detection timer exists at a time, so any earlier one is disposed first.
            if (_addServerTimer != null)
            {
                _addServerTimer.Dispose();
                _addServerTimer = null;
            }

            // A due time of 0 makes the first tick fire immediately.
            _addServerTimer = new Timer(TickTimer, _addServerTimerState, 0, PMConstants.DefaultCmdReconnectInterval / 10);

            // Listeners receive the address to contact, which can be DefaultServerIp for
            // localhost, together with the port.
            ServerAddressEntered.Raise(this, new ServerAddressEventArgs(_serverIpAddress, SrvPortToFind));
        }

        #endregion

        #region Found Server

        /// <summary>
        /// Create the server info of the found server
        /// </summary>
        private void AddNewSrv()
        {
            ServerInfo newSrv = new ServerInfo();

            // Broadcast means no specific address was stored, so the address from SrvIpToFind is
            // used.
            if (_serverIpAddress.Equals(IPAddress.Broadcast))
            {
                newSrv.IpAddress = SrvIpToFind;
            }
            else
            {
                newSrv.IpAddress = _serverIpAddress.ToString();
                // The field is reset to Broadcast so the next found server does not reuse this
                // address.
                _serverIpAddress = IPAddress.Broadcast;
            }

            newSrv.Port = SrvPortToFind;

            newSrv.Version = _pmControls.GetStringValue(PMID.SrvVersionId);

            newSrv.Name = _pmControls.GetStringValue(PMID.SrvNameId);

            newSrv.ClientsConnected = (int)_pmControls.GetValue(PMID.CurSrvClientsConnectedId);

            // SelectedServer is bound to the UI, so it is assigned on the dispatcher thread.
            Application.Current.Dispatcher.Invoke(new Action(() => SelectedServer = newSrv));
        }

        #endregion
    }
}
