/*
 * XHC shuttle access: find devices of a given model, track the active ones, activate or deactivate
 * them, push values, and report state changes.
 */
using System;
using System.Collections.Generic;
using Common.EventArgs;

namespace Plugins.Pendant.XHCModule {
    public interface IShuttleInterface {
        event EventHandler<EventArgs<ShuttleState>> DeviceStateChanged;

        IEnumerable<ShuttleInfo> GetAvailableDevices(XhcDevice devices);
        IEnumerable<ShuttleInfo> GetActiveDevices();

        void UpdateValues(ShuttleInfo device, ShuttleValue values);

        void Activate(ShuttleInfo device);
        void Deactivate(ShuttleInfo device = null);        
    }
}
