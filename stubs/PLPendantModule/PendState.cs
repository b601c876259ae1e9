// Stand-in for the PL pendant vendor library's state packet.
using System;

namespace Plugins.Pendant.PLPendantModule {
    /// <summary>
    /// One state packet of a PL pendant: button masks, selected axis, wheel count, FRO knob
    /// reading (0-4095) and the time it arrived.
    /// </summary>
    public class PendState {
        public uint ButPressed { get; set; }
        public uint ButActive { get; set; }
        public uint ActiveAxis { get; set; }
        public int EncPos { get; set; }
        public uint FRO { get; set; }
        public DateTime RecvTime { get; set; }
    }
}
