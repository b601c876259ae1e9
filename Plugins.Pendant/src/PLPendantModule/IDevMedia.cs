/*
 * Disposable device link: connect to a described device, read a given number of bytes, send
 * packets, flush and disconnect.
 */
using System;
using Plugins.Pendant.PLPendantModule.Devices;

namespace Plugins.Pendant.PLPendantModule {
    public interface IDevMedia : IDisposable {
        DevDescr Connected { get; }

        DevDescr Connect(DevDescr aDevice);
        void Disconnect();

        byte[] ReadData(uint aSize);

        void SendPacket(byte[] aBytes);

        void Flush();
    }
}
