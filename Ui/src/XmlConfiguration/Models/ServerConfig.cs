/*
 * Holds the server, device and spindle settings as bindable properties that raise change
 * notifications when replaced. DeepClone passes the instance to the copy constructor, which clones
 * each of the three sections.
 */
using Common.Cloneable;
using GalaSoft.MvvmLight;
// ReSharper disable InconsistentNaming

namespace Ui.XmlConfiguration.Models
{
    public partial class ServerConfig : ObservableObject, IDeepCloneable<ServerConfig>
    {
        private ServerSettings _server;
        private DeviceSettings _device;
        private SpindleSettings _spindle;

        public ServerConfig()
        {
            _server = new ServerSettings();
            _device = new DeviceSettings();
            _spindle = new SpindleSettings();
        }

        /// <summary>
        /// A deep copy of another configuration.
        /// </summary>
        public ServerConfig(ServerConfig other)
        {
            // A null section in the source stays null in the copy instead of throwing, but other
            // itself must not be null.
            _server = other._server?.DeepClone();
            _device = other._device?.DeepClone();
            _spindle = other._spindle?.DeepClone();
        }

        public DeviceSettings Device {
            get => _device;
            // Set stores the value and raises PropertyChanged for Device only when it differs from
            // the current one.
            set => Set(() => Device, ref _device, value);
        }

        public ServerSettings Server {
            get => _server;
            set => Set(() => Server, ref _server, value);
        }

        public SpindleSettings Spindle {
            get => _spindle;
            set => Set(() => Spindle, ref _spindle, value);
        }

        public ServerConfig DeepClone()
        {
            return new ServerConfig(this);
        }
    }
}
