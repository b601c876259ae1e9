using System.ComponentModel;
using Common.Cloneable;
using Common.Helpers.Methods;
using Ui.Constants;

namespace Ui.Models
{
    /// <summary>
    /// Connection settings for the machine controller to be persisted by PM
    /// </summary>
    public class NetworkSettings : IDeepCloneable<NetworkSettings>, INotifyPropertyChanged
    {
        private string srvAddress;
        private int srvPort;
        private string srvName;
        private int reconnectInterval;

        /// <summary>
        /// Whether any setting changed since the last save.
        /// </summary>
        public bool AreChanged { get; set; }

        /// <summary>
        /// IP address of the controller.
        /// </summary>
        public string SrvAddress
        {
            get => srvAddress;
            set
            {
                if (srvAddress != value)
                {
                    srvAddress = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(SrvAddress));
                }
            }
        }

        /// <summary>
        /// Command port of the controller.
        /// </summary>
        public int SrvPort
        {
            get => srvPort;
            set
            {
                if (srvPort != value)
                {
                    srvPort = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(SrvPort));
                }
            }
        }

        /// <summary>
        /// Host name of the controller, as found by the search.
        /// </summary>
        public string SrvName
        {
            get => srvName;
            set
            {
                if (srvName != value)
                {
                    srvName = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(SrvName));
                }
            }
        }

        /// <summary>
        /// Time between two connection attempts, in milliseconds.
        /// </summary>
        public int ReconnectInterval
        {
            get => reconnectInterval;
            set
            {
                if (reconnectInterval != value)
                {
                    reconnectInterval = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(ReconnectInterval));
                }
            }
        }

        #region Constructors
        public NetworkSettings()
        {
            srvAddress = PMConstants.DefaultServerIp.ToString();
            srvPort = PMConstants.DefaultCmdPort;
            srvName = string.Empty;
            reconnectInterval = PMConstants.DefaultCmdReconnectInterval;
        }

        private NetworkSettings(NetworkSettings obj)
        {
            srvAddress = obj.SrvAddress;
            srvPort = obj.SrvPort;
            srvName = obj.SrvName;
            reconnectInterval = obj.ReconnectInterval;
            AreChanged = false;
        }
        #endregion

        public NetworkSettings DeepClone()
        {
            return new NetworkSettings(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
