/*
 * Groups what is kept for one connected pendant: its HID input and output channels, the last state
 * packet read from it, and the receiver and transmitter objects assigned to it. All four are plain
 * settable properties with no logic of their own.
 */
namespace Plugins.Pendant.XHCModule
{
    public class ShuttleDeviceEntity
    {
        private HidChannels _IOChannels = null;
        private ShuttleStatePacket _lastState = null;
        private IShuttleTransmitter _transmitter = null;
        private IShuttleReceiver _receiver = null;

        public IShuttleReceiver Receiver
        {
            get { return this._receiver; }
            set { this._receiver = value; }
        }

        public IShuttleTransmitter Transmitter
        {
            get { return this._transmitter; }
            set { this._transmitter = value; }
        }

        public ShuttleStatePacket LastState
        {
            get { return this._lastState; }
            set { this._lastState = value; }
        }

        public HidChannels IOChannels
        {
            get { return this._IOChannels; }
            set { this._IOChannels = value; }
        }

        /// <summary>
        /// IOChannels and LastState start as empty, non-null objects, so callers can read them
        /// before a device is bound; Receiver and Transmitter stay null until assigned.
        /// </summary>
        public ShuttleDeviceEntity()
        {
            this._IOChannels = new HidChannels();
            this._lastState = new ShuttleStatePacket();
        }
    }
}
