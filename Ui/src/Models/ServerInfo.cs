namespace Ui.Models
{
    /// <summary>
    /// A controller found by the server search or taken from the network settings. Two entries
    /// are the same server when address and port match.
    /// </summary>
    public class ServerInfo
    {
        public string IpAddress { get; set; }

        public int Port { get; set; }

        public string DnsName { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }

        public int ClientsConnected { get; set; }

        /// <summary>
        /// Whether the server answered the last connection check.
        /// </summary>
        public bool IsAvailable { get; set; }

        public override bool Equals(object obj)
        {
            return obj is ServerInfo other && this.IpAddress == other.IpAddress && this.Port == other.Port;
        }

        public override int GetHashCode()
        {
            return (this.IpAddress?.GetHashCode() ?? 0) ^ this.Port;
        }
    }
}
