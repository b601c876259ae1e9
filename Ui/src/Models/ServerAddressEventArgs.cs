namespace Ui.Models
{
    using System;
    using System.Net;

    /// <summary>
    /// Address and command port of the controller, as entered in the settings.
    /// </summary>
    public class ServerAddressEventArgs : EventArgs
    {
        public ServerAddressEventArgs(IPAddress serverIp, int serverPort)
        {
            this.ServerIp = serverIp;
            this.ServerPort = serverPort;
        }

        public IPAddress ServerIp { get; }

        public int ServerPort { get; }
    }
}
