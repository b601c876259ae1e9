using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ui.Network;
using Common.EventArgs;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The controller link's transport as MainCore wires it: what the packet builder hands to
    /// SimpleTcpClient goes out unchanged, and each frame the controller sends reaches the packet
    /// handler once, without its two length bytes, however the bytes arrive. A loopback listener
    /// stands for the controller.
    /// </summary>
    public class ControllerLinkTests
    {
        [Fact]
        public void FramesGoOutUnchangedAndComeBackWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new SimpleTcpClient(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port, 100);
            var messages = new BlockingCollection<byte[]>();
            var connected = new ManualResetEventSlim();
            client.OnMessage += (sender, e) => messages.Add(e.Data);
            client.OnConnectionStatusChanged += (sender, e) => { if (e.Status == ConnectionStatus.Connected) connected.Set(); };

            client.Connect();
            using (var device = listener.AcceptTcpClient())
            {
                var stream = device.GetStream();
                Assert.True(connected.Wait(5000));

                var button = new byte[] { 8, 0, 0, 0, 0x2D, 0x01, 0, 2 };
                client.HandleSendRequest(this, new EventArgs<byte[]>(button));
                var sent = new byte[button.Length];
                for (var read = 0; read < sent.Length; read += stream.Read(sent, read, sent.Length - read)) { }
                Assert.Equal(button, sent);

                // A value frame split after three bytes, then a header-only frame in the same write.
                var value = new byte[] { 16, 0, 5, 0, 7, 0, 0, 1, 0, 0, 0, 0, 0, 0x40, 0x45, 0x40 };
                var status = new byte[] { 4, 0, 13, 0 };
                stream.Write(value, 0, 3);
                stream.Flush();
                Thread.Sleep(100);
                stream.Write(value.Skip(3).Concat(status).ToArray(), 0, value.Length - 3 + status.Length);

                Assert.True(messages.TryTake(out var first, 5000));
                Assert.True(messages.TryTake(out var second, 5000));
                Assert.Equal(value.Skip(2), first);
                Assert.Equal(status.Skip(2), second);
            }

            client.Close();
            listener.Stop();
        }

        [Fact]
        public void AControllerThatClosesAfterItsLastFrameIsNoticed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new SimpleTcpClient(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port, 100);
            var statuses = new BlockingCollection<ConnectionStatus>();
            var closed = new ManualResetEventSlim();
            // The client starts reading once Connected is handled, so its first read sees the
            // controller's last frame and its close together.
            client.OnConnectionStatusChanged += (sender, e) =>
            {
                statuses.Add(e.Status);
                closed.Wait(5000);
            };

            client.Connect();
            using (var device = listener.AcceptTcpClient())
            {
                device.Client.Send(new byte[] { 8, 0, 13, 0, 0, 0, 0, 0 });
                device.Client.Shutdown(SocketShutdown.Both);
                closed.Set();
            }

            Assert.True(statuses.TryTake(out var connected, 5000));
            Assert.Equal(ConnectionStatus.Connected, connected);
            Assert.True(statuses.TryTake(out var lost, 5000));
            Assert.Equal(ConnectionStatus.Disconnected, lost);
            listener.Stop();
        }
    }
}
