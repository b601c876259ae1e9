using System;
using System.Collections.Generic;
using Common.EventArgs;
using Plugins.Pendant.XHCModule;

namespace Plugins.Pendant.Tests
{
    /// <summary>
    /// An IShuttleInterface that lists one pendant, plays packets in as that pendant and keeps the
    /// display values sent to it.
    /// </summary>
    internal class FakeShuttle : IShuttleInterface
    {
        public FakeShuttle(ShuttleInfo device)
        {
            Device = device;
        }

        public ShuttleInfo Device { get; }

        public List<ShuttleValue> Values { get; } = new List<ShuttleValue>();

        public event EventHandler<EventArgs<ShuttleState>> DeviceStateChanged;

        public void Send(ShuttleStatePacket packet)
        {
            DeviceStateChanged?.Invoke(this, new EventArgs<ShuttleState>(new ShuttleState(Device, packet)));
        }

        public IEnumerable<ShuttleInfo> GetAvailableDevices(XhcDevice devices)
        {
            return Device.ProductId == (int)devices ? new[] { Device } : new ShuttleInfo[0];
        }

        public IEnumerable<ShuttleInfo> GetActiveDevices()
        {
            return new[] { Device };
        }

        public void UpdateValues(ShuttleInfo device, ShuttleValue values)
        {
            lock (Values)
            {
                Values.Add(values);
            }
        }

        public void Activate(ShuttleInfo device)
        {
        }

        public void Deactivate(ShuttleInfo device = null)
        {
        }
    }
}
