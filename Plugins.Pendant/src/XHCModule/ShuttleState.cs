/*
 * Pairs a state packet with the ShuttleInfo of the device it came from; ShuttleState cannot be
 * changed once built, and ShuttleStatePacket is the base that carries only the device model.
 */
namespace Plugins.Pendant.XHCModule
{
    public class ShuttleState
    {
        private ShuttleInfo _sourceDevice = null;
        private ShuttleStatePacket _dataPacket = null;

        public ShuttleStatePacket DataPacket
        {
            get { return this._dataPacket; }
        }

        public ShuttleInfo SourceDevice
        {
            get { return this._sourceDevice; }
        }

        public ShuttleState( ShuttleInfo sourceDevice, ShuttleStatePacket state )
        {
            this._sourceDevice = sourceDevice;
            this._dataPacket = state;
        }
    }

    public class ShuttleStatePacket
    {
        /// <summary>
        /// Set by each derived packet's constructor; a plain ShuttleStatePacket keeps the enum's
        /// default value.
        /// </summary>
        public XhcDevice DeviceModel;
    }
}
