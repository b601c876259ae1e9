/*
 * Disposable receiver that can be started and stopped and raises shuttle state changes.
 */
using System;
using Common.EventArgs;

namespace Plugins.Pendant.XHCModule {
    public interface IShuttleReceiver : IDisposable {
        event EventHandler<EventArgs<ShuttleState>> DeviceStateChanged;

        void Start();
        void Stop();
    }
}
