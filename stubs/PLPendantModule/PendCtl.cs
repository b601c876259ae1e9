// Stand-in for the PL pendant vendor library's pendant link (USB, Ethernet, UART, FTDI), which is not
// served: it finds no pendant, so no pendant connects and no state is read.
using System;
using System.Collections.Generic;
using Plugins.Pendant.PLPendantModule.Devices;

namespace Plugins.Pendant.PLPendantModule {
    /// <summary>
    /// Finds PL pendants, connects to one, exchanges state and LED packets with it and changes its
    /// network address.
    /// </summary>
    public class PendCtl : IDisposable {
        private DevDescr _connected;

        public bool Connected {
            get { return _connected != null; }
        }

        public IEnumerable<DevDescr> GetDevices() {
            return new List<DevDescr>();
        }

        /// <summary>
        /// No pendant is ever listed, so none connects.
        /// </summary>
        public bool Connect(DevDescr device) {
            _connected = null;
            return false;
        }

        /// <summary>
        /// Sends the LED mask and the mask of the presses taken.
        /// </summary>
        public void SendPacket(uint leds, uint acknowledged) {
        }

        /// <summary>
        /// The last state the pendant sent; null while none has arrived.
        /// </summary>
        public PendState PeekPacket() {
            return null;
        }

        public void SetIP(IPData data) {
        }

        public void Dispose() {
            _connected = null;
        }
    }
}
