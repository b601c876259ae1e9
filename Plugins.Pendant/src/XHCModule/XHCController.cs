using System;
using System.Collections.Generic;
using System.Linq;
using Common.EventArgs;
using HidSharp;
using Plugins.Pendant.Constants;
using Shared.Core;

namespace Plugins.Pendant.XHCModule
{
    /// <summary>
    /// Finds the XHC pendants among the HID devices, reads their reports while they are active
    /// and sends the display frames. One instance serves every pendant; DeviceStateChanged names
    /// the pendant each state came from.
    /// </summary>
    public class XHCController : IShuttleInterface, IDisposable
    {
        /// <summary>
        /// The two bytes every display frame starts with.
        /// </summary>
        private const byte DisplayMagicMajor = 0xFE;
        private const byte DisplayMagicMinor = 0xFD;

        private readonly object _syncRoot = new object();
        private readonly Dictionary<ShuttleInfo, HidChannels> _availableDevices = new Dictionary<ShuttleInfo, HidChannels>();
        private readonly Dictionary<ShuttleInfo, ShuttleDeviceEntity> _activeDevices = new Dictionary<ShuttleInfo, ShuttleDeviceEntity>();
        private readonly byte _day = (byte)DateTime.Now.Day;

        public event EventHandler<EventArgs<ShuttleState>> DeviceStateChanged;

        /// <summary>
        /// Lists the pendants of one model. A pendant can show up as several HID collections: the
        /// one with input reports is read, the one with 8-byte feature reports takes the display.
        /// </summary>
        public IEnumerable<ShuttleInfo> GetAvailableDevices(XhcDevice devices)
        {
            var found = new List<ShuttleInfo>();
            var hidDevices = DeviceList.Local.GetHidDevices(PluginConstants.XhcVendorId, (int)devices).ToList();
            var inputs = hidDevices.Where(x => x.GetMaxInputReportLength() > 0).ToList();
            var outputs = hidDevices.Where(x => x.GetMaxFeatureReportLength() == 8).ToList();

            lock (_syncRoot)
            {
                for (var i = 0; i < inputs.Count; i++)
                {
                    var info = new ShuttleInfo(inputs[i].VendorID, inputs[i].ProductID, inputs[i].DevicePath);
                    _availableDevices[info] = new HidChannels(inputs[i], i < outputs.Count ? outputs[i] : null);
                    found.Add(info);
                }
            }

            return found;
        }

        public IEnumerable<ShuttleInfo> GetActiveDevices()
        {
            lock (_syncRoot)
            {
                return _activeDevices.Keys.ToList();
            }
        }

        public void Activate(ShuttleInfo device)
        {
            lock (_syncRoot)
            {
                if (device == null || _activeDevices.ContainsKey(device)) return;
                if (!_availableDevices.TryGetValue(device, out var channels)) return;

                var entity = new ShuttleDeviceEntity { IOChannels = channels };
                if (channels.OutputChannel != null)
                {
                    entity.Transmitter = device.ProductId == (int)XhcDevice.Whb04L
                        ? (IShuttleTransmitter)new WHB04LTransmitter(channels.OutputChannel, _day)
                        : new WHB04BTransmitter(channels.OutputChannel);
                }

                entity.Receiver = new XhcReceiver(channels.InputChannel, device);
                entity.Receiver.DeviceStateChanged += ReceiverStateChanged;
                _activeDevices[device] = entity;
                entity.Receiver.Start();
            }
        }

        /// <summary>
        /// Stops the given pendant, or every active pendant when none is given.
        /// </summary>
        public void Deactivate(ShuttleInfo device = null)
        {
            lock (_syncRoot)
            {
                var devices = device == null ? _activeDevices.Keys.ToList() : new List<ShuttleInfo> { device };
                foreach (var item in devices)
                {
                    if (!_activeDevices.TryGetValue(item, out var entity)) continue;
                    entity.Receiver.DeviceStateChanged -= ReceiverStateChanged;
                    entity.Receiver.Dispose();
                    entity.Transmitter?.Dispose();
                    _activeDevices.Remove(item);
                }
            }
        }

        public void UpdateValues(ShuttleInfo device, ShuttleValue values)
        {
            ShuttleDeviceEntity entity;
            lock (_syncRoot)
            {
                if (device == null || !_activeDevices.TryGetValue(device, out entity)) return;
            }

            var frame = CreateFrame(values, _day);
            if (frame == null || entity.Transmitter == null) return;

            try
            {
                entity.Transmitter.SendPacket(frame);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
            }
        }

        /// <summary>
        /// Builds the frame for a display value: a WHB04LOutputFrame, a WHB04BOutputFrame for the
        /// gray text, or the feature reports of the orange display. Other values give null.
        /// </summary>
        internal static object CreateFrame(ShuttleValue values, byte day)
        {
            switch (values)
            {
                case Whb04LValue l:
                    return new WHB04LOutputFrame(DisplayMagicMinor, DisplayMagicMajor, day,
                        l.WorkX, l.WorkY, l.WorkZ, l.MachineX, l.MachineY, l.MachineZ,
                        l.Fro, l.Sro, l.CurrentFeed, l.CurrentSpindle, l.StepValue, l.CurrentUnits);
                case Whb04BGrayValue gray:
                    return new WHB04BOutputFrame(DisplayMagicMinor, DisplayMagicMajor, day, gray.DisplayString ?? string.Empty);
                case Whb04BOrangeValue orange:
                    return CreateOrangeReports(orange, day);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The orange display takes the header, a flags byte (bit 0 incremental jog, bit 7
        /// machine coordinates) and three coordinates coded as on the WHB04L, split into 8-byte
        /// reports that each start with 0x06.
        /// </summary>
        private static List<byte[]> CreateOrangeReports(Whb04BOrangeValue value, byte day)
        {
            var coords = new WHB04LOutputFrame(DisplayMagicMinor, DisplayMagicMajor, day,
                value.CoordFirst, value.CoordSecond, value.CoordThird);
            var flags = (byte)((value.IsIncrementalJog ? 0x01 : 0x00) | (value.IsMachineCoords ? 0x80 : 0x00));
            var payload = new[]
            {
                coords.MagicMajor, coords.MagicMinor, coords.Day, flags,
                coords.XWCIntMajor, coords.XWCIntMinor, coords.XWCDivMajor, coords.XWCDivMinor,
                coords.YWCIntMajor, coords.YWCIntMinor, coords.YWCDivMajor, coords.YWCDivMinor,
                coords.ZWCIntMajor, coords.ZWCIntMinor, coords.ZWCDivMajor, coords.ZWCDivMinor
            };

            var reports = new List<byte[]>();
            for (var offset = 0; offset < payload.Length; offset += 7)
            {
                var report = new byte[8];
                report[0] = coords.TxLenFrame;
                Array.Copy(payload, offset, report, 1, Math.Min(7, payload.Length - offset));
                reports.Add(report);
            }

            return reports;
        }

        private void ReceiverStateChanged(object sender, EventArgs<ShuttleState> e)
        {
            lock (_syncRoot)
            {
                if (_activeDevices.TryGetValue(e.Data.SourceDevice, out var entity))
                {
                    entity.LastState = e.Data.DataPacket;
                }
            }

            DeviceStateChanged?.Invoke(this, e);
        }

        public void Dispose()
        {
            Deactivate();
        }
    }
}
