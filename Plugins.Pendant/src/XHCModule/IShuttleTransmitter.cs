/*
 * Disposable sender of untyped packets to a shuttle.
 */
using System;

namespace Plugins.Pendant.XHCModule {
    public interface IShuttleTransmitter : IDisposable {
        void SendPacket(object packetToSend);
    }
}
