// Stand-in for the PL pendant vendor library's network settings.
using System.Net;

namespace Plugins.Pendant.PLPendantModule {
    /// <summary>
    /// Network settings to give a PL pendant; Static false means it takes its address by DHCP.
    /// </summary>
    public class IPData {
        public IPAddress Address { get; set; }
        public IPAddress Mask { get; set; }
        public IPAddress Gate { get; set; }
        public bool Static { get; set; }
    }
}
