/*
 * Keeps a list of attached pendant input devices and drives the one controller bound to the device
 * the user chose. Controllers are factories registered in the MvvmLight SimpleIoc container under
 * their PendantInputType name. Rescans run on background tasks, rebuild SupportedDevices under a
 * static lock, and then raise PendantDeviceManagerEventFired. UpdateCurrentDeviceController swaps
 * the active controller and records the chosen device's path and VID/PID. Device removal and
 * arrival handlers compare against that record to deactivate the controller on unplug and
 * reactivate it on replug. Dispose tears down the active controller and removes every
 * IPendantController registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Controllers;
using Plugins.Pendant.Controllers.XHC;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Shared.Core;

namespace Plugins.Pendant.Core
{
    public class PendantDeviceManager : IDisposable
    {
        #region Fields

        /// <summary>
        /// Static, so it is shared by every instance; it guards SupportedDevices while the list is
        /// rebuilt, pruned or searched.
        /// </summary>
        private static readonly object DevicesSyncRoot = new object();
        /// <summary>
        /// Identity of the last device passed to ActivateDeviceController. It is kept after that
        /// device is unplugged so that AddToSupportedDevices can recognise it when it returns.
        /// </summary>
        private readonly PendantDevice _currentDeviceInfo = new PendantDevice();

        private IPendantController _currentController;
        private PendantProfile _currentProfile;
        private PendantCore _pluginCore;
        /// <summary>
        /// Set false when the remembered device is removed and true when AddToSupportedDevices
        /// reactivates it. Only AddToSupportedDevices reads it, so a replug triggers activation at
        /// most once.
        /// </summary>
        private bool _currentIsActive;
        private bool disposed;

        #endregion

        #region Properties

        /// <summary>
        /// Replaced wholesale by GetSupportedDevices on each rescan rather than patched.
        /// </summary>
        public List<PendantDevice> SupportedDevices { get; } = new List<PendantDevice>();

        #endregion

        /// <summary>
        /// Raised with true from the background task after every rescan or removal, whether or not
        /// anything changed.
        /// </summary>
        public event EventHandler<EventArgs<bool>> PendantDeviceManagerEventFired;


        #region Construct/Destruct

        /// <summary>
        /// Retypes the first entry whose InterfacePath exactly equals the given path (ordinal,
        /// case-sensitive). If no entry matches, nothing happens.
        /// </summary>
        internal void ChangeDeviceType(ChangeDeviceTypeEventArgs args)
        {
            foreach (PendantDevice t in SupportedDevices)
            {
                if (!t.InterfacePath.Equals(args.InterfacePath))
                {
                    continue;
                }
                t.Type = args.NewType;
                return;
            }
        }
        #endregion
        
        /// <summary>
        /// The core must be set before the scan because GetSupportedDevices asks it for the last
        /// known device.
        /// </summary>
        public void Start(PendantCore core)
        {
            Logger.LogMessage("Starting pendant device manager", Logger.Level.Debug);
            _pluginCore = core;
            UpdateSupportedDevices();
        }

        /// <summary>
        /// Returns at once; the scan and the event happen on the started task.
        /// </summary>
        public void UpdateSupportedDevices()
        {
            Logger.LogMessage("Update supported devices", Logger.Level.Debug);

            HelperMethods.StartNewTask(() =>
            {
                GetSupportedDevices();
                Logger.LogMessage($"Found {SupportedDevices.Count} supported devices", Logger.Level.Debug, PluginConstants.PluginLabel);
                PendantDeviceManagerEventFired.Raise(this, new EventArgs<bool>(true));
            });
        }

        /// <summary>
        /// Matches an entry whose path contains the removed path's instance GUID (ignoring case)
        /// and whose VID/PID equals the one parsed from the removed path. Only the first such entry
        /// is dropped. The event is raised even when nothing matched or an exception was logged.
        /// </summary>
        public void RemoveFromSupportedDevices(string devicePath)
        {
            HelperMethods.StartNewTask(() =>
            {
                lock (DevicesSyncRoot)
                {
                    try
                    {
                        PendantDevice device = null;
                        var deviceIsCurrentlyActive = false;
                        var vidPid = new DeviceId(devicePath.GetVid(), devicePath.GetPid());
                        var instanceGuid = devicePath.GetInstanceGuidString();

                        foreach (var x in SupportedDevices)
                        {
                            if (x.InterfacePath.IndexOf(instanceGuid, StringComparison.OrdinalIgnoreCase) <= -1)
                            {
                                continue;
                            }
                            if (!x.DeviceID.Equals(vidPid))
                            {
                                continue;
                            }
                            device = x;

                            // Decides whether the removed device is the one the active controller
                            // was built for, using the same GUID-plus-VID/PID test.
                            string currentInstanceGuid = _currentDeviceInfo.InterfacePath.GetInstanceGuidString();
                            deviceIsCurrentlyActive = instanceGuid.Equals(currentInstanceGuid, StringComparison.OrdinalIgnoreCase)
                                                      && vidPid.Equals(_currentDeviceInfo.DeviceID);
                            break;
                        }

                        if (device != null)
                        {
                            if (SupportedDevices.Contains(device))
                            {
                                SupportedDevices.Remove(device);
                            }
                            // Only the controller is torn down; _currentDeviceInfo is left intact
                            // so a later arrival of the same device can restore it.
                            if (deviceIsCurrentlyActive)
                            {
                                _currentIsActive = false;
                                DeactivateCurrentController();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
                    }
                }

                PendantDeviceManagerEventFired.Raise(this, new EventArgs<bool>(true));
            });
        }

        /// <summary>
        /// Does not insert the new path directly: it rescans everything, then checks whether the
        /// arrival is the remembered device.
        /// </summary>
        public void AddToSupportedDevices(string devicePath)
        {
            HelperMethods.StartNewTask(() =>
            {
                try
                {
                    GetSupportedDevices();
                    Logger.LogMessage($"New device has arrived. Found {SupportedDevices.Count} supported devices", Logger.Level.Debug, PluginConstants.PluginLabel);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
                }

                var instanceGuid = devicePath.GetInstanceGuidString();
                var vidPid = new DeviceId(devicePath.GetVid(), devicePath.GetPid());

                // InterfacePath is null until a device has first been activated, and the coalesce
                // avoids passing null to GetInstanceGuidString.
                var currentInstanceGuid = (_currentDeviceInfo.InterfacePath ?? string.Empty).GetInstanceGuidString();
                // Reactivates only when instance GUID and VID/PID both match the remembered device
                // and it is currently marked inactive.
                if (instanceGuid.Equals(currentInstanceGuid, StringComparison.OrdinalIgnoreCase)
                    && vidPid.Equals(_currentDeviceInfo.DeviceID)
                    && !_currentIsActive)
                {
                    _currentIsActive = true;
                    ActivateDeviceController(_currentDeviceInfo.InterfacePath);
                }

                PendantDeviceManagerEventFired.Raise(this, new EventArgs<bool>(true));
            });
        }

        #region External Controllers API

        /// <summary>
        /// Both forwarding methods do nothing while no controller is active.
        /// </summary>
        public void HandleControlsUpdate()
        {
            _currentController?.UpdateControlState();
        }

        public void ApplyDeviceSettings(object settingsObj)
        {
            _currentController?.SetRegisteredDeviceSettings(settingsObj);
        }

        #endregion

        #region Devices management

        /// <summary>
        /// Builds the list in order: PL pendant devices first, then classified and filtered HID
        /// devices, then XHC pendants taken from their own controllers. Trace for a Whb04L pendant:
        /// the HID pass types it Whb04LPendant and it passes the filter. It is then removed at the
        /// RemoveAll, so it enters the list only once, through whb04LController.
        /// </summary>
        private void GetSupportedDevices()
        {
            // Makes sure every keyed factory exists before the instances below are resolved by
            // name.
            RegisterAllControllers();

            var plCmR1Controller = SimpleIoc.Default.GetInstance<IPendantController>(PendantInputType.PlPendant.ToString());
            var hidController = SimpleIoc.Default.GetInstance<IPendantController>(PendantInputType.GenericHid.ToString());
            var xInputController = SimpleIoc.Default.GetInstance<IPendantController>(PendantInputType.XInput.ToString());
            var whb04LController = SimpleIoc.Default.GetInstance<IPendantController>(PendantInputType.Whb04LPendant.ToString());
            var whb04BGrayController = SimpleIoc.Default.GetInstance<IPendantController>(PendantInputType.Whb04BGray.ToString());

            lock (DevicesSyncRoot)
            {
                SupportedDevices.Clear();
                var plcm = plCmR1Controller.GetAvailableDevices().ToList();
                SupportedDevices.AddRange(plcm);
                Logger.LogMessage($"Found {plcm.Count} PLCM-R1 deivces", Logger.Level.Debug, PluginConstants.PluginLabel);

                var hidDevices = hidController.GetAvailableDevices().ToList();
                Logger.LogMessage($"Found {hidDevices.Count} HID devices", Logger.Level.Debug, PluginConstants.PluginLabel);

                var xBoxFound = false;
                var XhcFound = false;

                foreach (var device in hidDevices)
                {
                    // Order matters: the path test for XInput wins over the VID/PID tests. Entries
                    // matching none of the three keep the type the HID controller gave them.
                    if (device.InterfacePath.IsXInputDevice())
                    {
                        device.Type = PendantInputType.XInput;
                        xBoxFound = true;
                    }
                    else if (device.DeviceID.IsWhb04LDevice())
                    {
                        device.Type = PendantInputType.Whb04LPendant;
                        XhcFound = true;
                    }
                    else if (device.DeviceID.IsWhb04BDevice())
                    {
                        device.Type = PendantInputType.Whb04BPendant;
                        XhcFound = true;
                    }
                }
                // Keeps only types accepted by DeviceIsSupported. HID entries typed Whb04BPendant
                // are dropped here, because that type is not in the accepted set.
                hidDevices = hidDevices.Where(x => DeviceIsSupported(x.Type)).ToList();
                Logger.LogMessage($"Filtered HID devices: {hidDevices.Count}", Logger.Level.Debug,
                    PluginConstants.PluginLabel);
                //Xbox controllers can have multiple instances
                //we need to make sure, that device' names are uniq
                if (xBoxFound)
                {
                    var xBoxDevices = xInputController.GetAvailableDevices().ToList();
                    // Each XInput entry takes the next gamepad, and the counter starting at 1
                    // gives names such as "Name, #1" and "Name, #2".
                    int counter = 1;
                    // Take limits the walk to the number of gamepads the XInput controller
                    // reports, so xBoxDevices[counter - 1] stays in range. With three XInput HID
                    // entries and two gamepads, the third entry keeps its original name and device
                    // object.
                    foreach (var device in hidDevices.Where(d => d.Type == PendantInputType.XInput).Take(xBoxDevices.Count))
                    {
                        device.Device = xBoxDevices[counter - 1].Device;
                        device.Name = $"{device.Name}, #{counter++}";
                    }
                }
                // Only Whb04L entries can still be present at this point; B entries were already
                // filtered out above.
                hidDevices.RemoveAll(x => x.Type.Equals(PendantInputType.Whb04LPendant) || x.Type.Equals(PendantInputType.Whb04BPendant));
                SupportedDevices.AddRange(hidDevices);
                // Without an XHC match among HID devices, neither XHC controller is queried;
                // returning here also releases the lock.
                if (!XhcFound)
                {
                    return;
                }
                var whb04LDevices = whb04LController.GetAvailableDevices().ToList();

                var whb04BDevices = whb04BGrayController.GetAvailableDevices().ToList();
                // Every device from the Whb04BGray controller starts with the generic
                // Whb04BPendant type and the undefined-modification name.
                foreach (var x in whb04BDevices)
                {
                    x.Name = PluginConstants.Whb04BUndefinedModificationDeviceName;
                    x.Type = PendantInputType.Whb04BPendant;
                }
                var lastDevice = _pluginCore.GetLastKnownDevice();
                // If the core's last known device has the same path (ignoring case), its saved
                // Type replaces the generic one; for example, a saved Whb04BOrange restores that
                // type.
                if (!string.IsNullOrEmpty(lastDevice?.InterfacePath))
                {
                    foreach (var device in whb04BDevices)
                    {
                        if (lastDevice.InterfacePath.Equals(device.InterfacePath, StringComparison.OrdinalIgnoreCase))
                        {
                            device.Type = lastDevice.Type;
                        }
                    }
                }

                SupportedDevices.AddRange(whb04LDevices);
                SupportedDevices.AddRange(whb04BDevices);
            }
        }

        /// <summary>
        /// GenericHid and Whb04BPendant both return false, so neither appears in the list through
        /// the HID pass.
        /// </summary>
        private static bool DeviceIsSupported(PendantInputType type)
        {
            return type.Equals(PendantInputType.XInput)
                   || type.Equals(PendantInputType.PlPendant)
                   || type.Equals(PendantInputType.Whb04LPendant)
                   || type.Equals(PendantInputType.Whb04BGray)
                   || type.Equals(PendantInputType.Whb04BOrange);
        }

        /// <summary>
        /// Enum values without a case in RegisterController get no factory; Whb04BPendant is one of
        /// them.
        /// </summary>
        private void RegisterAllControllers()
        {
            foreach (var item in HelperMethods.GetAllValuesOfEnum<PendantInputType>())
            {
                RegisterController(item);
            }
        }

        /// <summary>
        /// Each branch checks IsRegistered first, so repeated rescans never register the same key
        /// twice.
        /// </summary>
        private void RegisterController(PendantInputType type)
        {
            switch (type)
            {
                case PendantInputType.GenericHid:
                    if (!SimpleIoc.Default.IsRegistered<IPendantController>(PendantInputType.GenericHid.ToString()))
                    {
                        SimpleIoc.Default.Register<IPendantController>(() => new GenericHIDController(),
                                                                       PendantInputType.GenericHid.ToString());
                    }
                    break;
                case PendantInputType.XInput:
                    if (!SimpleIoc.Default.IsRegistered<IPendantController>(PendantInputType.XInput.ToString()))
                    {
                        SimpleIoc.Default.Register<IPendantController>(() => new XInputController(),
                                                                       PendantInputType.XInput.ToString());
                    }
                    break;

                case PendantInputType.PlPendant:
                    if (!SimpleIoc.Default.IsRegistered<IPendantController>(PendantInputType.PlPendant.ToString()))
                    {
                        SimpleIoc.Default.Register<IPendantController>(() => new PLPendantController(),
                                                                       PendantInputType.PlPendant.ToString());
                    }
                    break;
                case PendantInputType.Whb04LPendant:
                    if (!SimpleIoc.Default.IsRegistered<IPendantController>(PendantInputType.Whb04LPendant.ToString()))
                    {
                        SimpleIoc.Default.Register<IPendantController>(() => new Whb04LPendantController(),
                                                                       PendantInputType.Whb04LPendant.ToString());
                    }
                    break;
                case PendantInputType.Whb04BGray:
                    if (!SimpleIoc.Default.IsRegistered<IPendantController>(PendantInputType.Whb04BGray.ToString()))
                    {
                        SimpleIoc.Default.Register<IPendantController>(() => new Whb04BGrayPendantController(),
                                                   PendantInputType.Whb04BGray.ToString());
                    }
                    break;

                case PendantInputType.Whb04BOrange:
                    if (!SimpleIoc.Default.IsRegistered<IPendantController>(
                            PendantInputType.Whb04BOrange.ToString()))
                    {
                        SimpleIoc.Default.Register<IPendantController>(() => new Whb04BOrangePendantController(),
                                                   PendantInputType.Whb04BOrange.ToString());
                    }
                    break;
            }
        }

        private void UnregisterAllControllers()
        {
            // Removes all IPendantController registrations, not a single key.
            SimpleIoc.Default.Unregister<IPendantController>();
        }

        private void UnregisterController(PendantInputType type)
        {
            string typeName = type.ToString();
            if (SimpleIoc.Default.IsRegistered<IPendantController>(typeName))
            {
                SimpleIoc.Default.Unregister<IPendantController>(typeName);
            }
        }

        /// <summary>
        /// Exact, case-sensitive path match; returns null when no entry matches.
        /// </summary>
        public PendantDevice GetDeviceByPath(string path)
        {
            Logger.LogMessage("GetDeviceByPath called", Logger.Level.Debug);

            lock (DevicesSyncRoot)
            {
                PendantDevice device = null;
                foreach (var t in SupportedDevices)
                {
                    if (!t.InterfacePath.Equals(path))
                    {
                        continue;
                    }
                    device = t;
                    break;
                }
                Logger.LogMessage($"GetDeviceByPath result {device?.ToString() ?? "null"}", Logger.Level.Debug);
                return device;
            }
        }

        /// <summary>
        /// The profile is stored first so ActivateDeviceController can push it to the new
        /// controller. Deactivating before activating detaches and disposes the old controller
        /// before a new one is wired to the core.
        /// </summary>
        public void UpdateCurrentDeviceController(string path, PendantProfile profile)
        {
            _currentProfile = profile;
            DeactivateCurrentController();
            ActivateDeviceController(path);
        }

        /// <summary>
        /// Path and VID/PID are recorded even when the device is missing or no controller can be
        /// built. That lets a later arrival of that device trigger activation through
        /// AddToSupportedDevices.
        /// </summary>
        private void ActivateDeviceController(string path)
        {
            Logger.LogMessage($"ActivateDeviceController called for device: {path}", Logger.Level.Debug);
            var device = GetDeviceByPath(path);
            _currentDeviceInfo.InterfacePath = path;
            var vid = _currentDeviceInfo.InterfacePath.GetVid();
            var pid = _currentDeviceInfo.InterfacePath.GetPid();
            _currentDeviceInfo.DeviceID = new DeviceId(vid, pid);

            if (device == null)
            {
                Logger.LogMessage("Unable to create device instance. Returned", Logger.Level.Warn);
                return;
            }

            _currentController = GetPendantController(device.Device, device.Type);
            if (_currentController == null)
            {
                Logger.LogMessage("Unable to create device controller. Returned", Logger.Level.Warn);
                return;
            }

            // Removing before adding prevents a double subscription when the container hands back
            // an instance that is already wired.
            _currentController.ControllerEventFired -= _pluginCore.ControllerEventsHandler;
            _currentController.ControllerEventFired += _pluginCore.ControllerEventsHandler;
            _currentController.ActivateDevice();

            //update data from profile
            if (_currentProfile != null)
            {
                Logger.LogMessage("Try to update controller with new profile data", Logger.Level.Debug);
                UpdateCurrentControllerWithNewProfileData(_currentProfile);
            }
        }

        /// <summary>
        /// A device still typed Whb04BPendant gets no controller. The current controller is torn
        /// down, the gray and orange factories are removed, and null is returned, so
        /// ActivateDeviceController logs and stops. Other types register on demand, are resolved by
        /// name, and receive the device object through RegisterDevice.
        /// </summary>
        private IPendantController GetPendantController(object device, PendantInputType type)
        {
            if (type == PendantInputType.Whb04BPendant)
            {
                DeactivateCurrentController();
                UnregisterController(PendantInputType.Whb04BGray);
                UnregisterController(PendantInputType.Whb04BOrange);
                return null;
            }
            if (!SimpleIoc.Default.IsRegistered<IPendantController>(type.ToString()))
            {
                RegisterController(type);
            }
            var instance = SimpleIoc.Default.GetInstance<IPendantController>(type.ToString());
            instance.RegisterDevice(device);
            return instance;
        }

        /// <summary>
        /// The handler is detached before Dispose so events raised during disposal do not reach the
        /// core. Clearing the field turns the forwarding methods into no-ops.
        /// </summary>
        private void DeactivateCurrentController()
        {
            Logger.LogMessage("DeactivateCurrentController called", Logger.Level.Debug);

            if (_currentController == null)
            {
                return;
            }

            _currentController.ControllerEventFired -= _pluginCore.ControllerEventsHandler;
            _currentController.Dispose();
            _currentController = null;
        }
        
        private void DeactivateAllDevices()
        {
            DeactivateCurrentController();
            UnregisterAllControllers();
        }

        /// <summary>
        /// The profile is stored even when no controller exists, so the next activation applies it.
        /// </summary>
        private void UpdateCurrentControllerWithNewProfileData(PendantProfile profile)
        {
            _currentProfile = profile;

            if (_currentController == null || profile == null)
            {
                return;
            }

            Logger.LogMessage("UpdateDataFromProfile called for controller", Logger.Level.Debug);
            _currentController.UpdateDataFromProfile(profile);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing; controllers are released only on the
        /// disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    DeactivateAllDevices();
                }
                disposed = true;
            }
        }
        #endregion
    }
}
