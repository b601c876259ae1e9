using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AGIGPBCNCADLAHFCFLOPJCDLPGKGKFGGAMPM;
using GalaSoft.MvvmLight.Ioc;
using Shared.Enumerations;
using Shared.Models;
using Ui.Controllers.PM;
using Ui.Core;
using Ui.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The controller link as MainCore wires it: ControlBaseController builds the frames that
    /// SimpleTcpClient sends, and what the controller sends reaches UiHandlerPeriph as packets.
    /// A loopback listener stands for the controller.
    /// </summary>
    public class ControllerLinkTests
    {
        [Fact]
        public void ButtonGoesOutAsAFrameAndControlChangesComeBackAsPackets()
        {
            if (!SimpleIoc.Default.IsRegistered<PmControls>())
            {
                SimpleIoc.Default.Register<PmControls>();
            }

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new SimpleTcpClient(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port, 100);
            var handler = new UiHandlerPeriph(client);
            var controller = new ControlBaseController();
            var packets = new BlockingCollection<ClientActionData>();
            var connected = new ManualResetEventSlim();
            handler.StrValActionReceived += (sender, e) => packets.Add(e.Data);
            client.OnMessage += handler.UartOnSerialActionReceived;
            client.OnConnectionStatusChanged += (sender, e) => { if (e.Status == ConnectionStatus.Connected) connected.Set(); };
            controller.OutputDataReady += client.HandleSendRequest;

            client.Connect();
            using (var device = listener.AcceptTcpClient())
            {
                var stream = device.GetStream();
                Assert.True(connected.Wait(5000));

                controller.PrepareNumValChange(new ControlAction(PMID.BtnMachineStartId, 1));
                var frame = new byte[8];
                for (var read = 0; read < frame.Length; read += stream.Read(frame, read, frame.Length - read)) { }
                var index = BitConverter.GetBytes(PMID.BtnMachineStartId.IndexNumber);
                Assert.Equal(new byte[] { 8, 0, (byte)PMCommand.ButtonPressed, 0, index[0], index[1], 0, (byte)PMControlType.Button }, frame);

                var change = new byte[16];
                BitConverter.GetBytes((ushort)change.Length).CopyTo(change, 0);
                change[2] = (byte)PMCommand.NotifyControlChanged;
                BitConverter.GetBytes(PMID.FrCurPercent.IndexNumber).CopyTo(change, 4);
                change[7] = (byte)PMID.FrCurPercent.ControlType;
                BitConverter.GetBytes(42.5).CopyTo(change, 8);
                stream.Write(change, 0, change.Length);

                Assert.True(packets.TryTake(out var packet, 5000));
                Assert.Equal(PMCommand.NotifyControlChanged, packet.Command);
                var info = Assert.Single((List<ControlChangeInfo>)packet.Content);
                Assert.Equal((PMID.FrCurPercent.IndexNumber, PMID.FrCurPercent.ControlType, 42.5), (info.controlInfo.IndexNumber, info.controlInfo.Type, info.ControlValue));
            }

            client.Close();
            listener.Stop();
        }
    }
}
