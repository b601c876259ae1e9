// Stand-in for the PL pendant vendor library's device descriptors.
using System.Net;

namespace Plugins.Pendant.PLPendantModule.Devices {
    /// <summary>
    /// Describes a found PL device. FullDescription lists comma-separated fields.
    /// </summary>
    public class DevDescr {
        public string FullDescription { get; set; }
        public DevFamily Family { get; set; }
        public DevMediaType MediaType { get; set; }
        public uint Serial { get; set; }
        public string SerialStr { get; set; }
        public string VerStr { get; set; }
    }

    /// <summary>
    /// A PL device found on the network, with its address settings.
    /// </summary>
    public class IPDevDescr : DevDescr {
        public IPAddress Address { get; set; }
        public IPAddress DevSubnetMask { get; set; }
        public bool DHCP { get; set; }
    }
}
