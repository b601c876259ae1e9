namespace Ui.Models
{
    /// <summary>
    /// A machine server the client can connect to, as listed in the settings. Two entries are the
    /// same server when address and port agree.
    /// </summary>
    public class ServerInfo
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string IpAddress { get; set; }

        public string DnsName { get; set; }

        public int Port { get; set; }

        public int ClientsConnected { get; set; }

        public override bool Equals(object obj)
        {
            return obj is ServerInfo other && other.IpAddress == IpAddress && other.Port == Port;
        }

        public override int GetHashCode()
        {
            return (IpAddress?.GetHashCode() ?? 0) ^ Port;
        }
    }
}
