namespace Ui.Models
{
    /// <summary>
    /// One answer to the server search: where it came from and the '&amp;'-separated descriptor
    /// text (name, version, port, clients connected).
    /// </summary>
    public class ServerDescriptor
    {
        public string IpAddress { get; set; }

        public string DnsName { get; set; }

        public string Descriptor { get; set; }
    }
}
