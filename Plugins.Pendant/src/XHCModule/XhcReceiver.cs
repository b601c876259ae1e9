using System;
using System.IO;
using System.Threading;
using Common.EventArgs;
using HidSharp;
using Plugins.Pendant.Constants;
using Shared.Core;

namespace Plugins.Pendant.XHCModule
{
    /// <summary>
    /// Reads the input reports of one XHC pendant on a background thread and turns each into the
    /// state packet of its model. A report holds the report id, a seed byte, the first and second
    /// key, the switch position(s) (WHB04B: jog mode switch, then axis switch) and the signed
    /// wheel count.
    /// </summary>
    public class XhcReceiver : IShuttleReceiver
    {
        private readonly HidDevice _inputChannel;
        private readonly ShuttleInfo _device;
        private HidStream _inputStream;
        private Thread _readThread;
        private volatile bool _running;

        public event EventHandler<EventArgs<ShuttleState>> DeviceStateChanged;

        public XhcReceiver(HidDevice inputDevice, ShuttleInfo device)
        {
            if (inputDevice == null)
            {
                throw new ArgumentNullException("Provided HidDevice can not be null");
            }

            _inputChannel = inputDevice;
            _device = device;
        }

        public void Start()
        {
            if (_running) return;
            if (!_inputChannel.TryOpen(out _inputStream))
            {
                throw new InvalidOperationException("Could not open input stream");
            }

            _inputStream.ReadTimeout = Timeout.Infinite;
            _running = true;
            _readThread = new Thread(ReadReports) { IsBackground = true, Name = "XHC pendant reader" };
            _readThread.Start();
        }

        public void Stop()
        {
            _running = false;
            _inputStream?.Close();
            _inputStream = null;
        }

        private void ReadReports()
        {
            var report = new byte[_inputChannel.GetMaxInputReportLength()];
            while (_running)
            {
                int length;
                try
                {
                    length = _inputStream.Read(report, 0, report.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is NullReferenceException)
                {
                    // The pendant was unplugged or the stream was closed by Stop.
                    break;
                }

                var packet = Decode(report, length, (XhcDevice)_device.ProductId, _device.Modification);
                if (packet == null) continue;

                // A failing handler must not end the reading thread, and with it the host.
                try
                {
                    DeviceStateChanged?.Invoke(this, new EventArgs<ShuttleState>(new ShuttleState(_device, packet)));
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
                }
            }
        }

        /// <summary>
        /// Decodes one input report; a report that is too short gives null.
        /// </summary>
        internal static ShuttleStatePacket Decode(byte[] report, int length, XhcDevice model, Whb04BModification modification)
        {
            if (model == XhcDevice.Whb04L && length >= 6)
            {
                return new WHB04LStatePacket((WHBPendantControl)report[2], (WHBPendantControl)report[3],
                    (WHBPendantControl)report[4], (sbyte)report[5]);
            }

            if (model != XhcDevice.Whb04B || length < 7)
            {
                return null;
            }

            if (modification == Whb04BModification.Orange)
            {
                return new Whb04BOrangeStatePacket((Whb04BOrangePendantButton)report[2], (Whb04BOrangePendantButton)report[3],
                    (Whb04BOrangeJogModeSwitch)report[4], (Whb04BOrangeAxisSwitch)report[5], (sbyte)report[6]);
            }

            return new Whb04BGrayStatePacket((WHB04BPendantControl)report[2], (WHB04BPendantControl)report[3],
                (WHB04BSwitchControl)report[4], (WHB04BSwitchControl)report[5], (sbyte)report[6]);
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
