using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Ui.Network;
using Common.Configurations;
using Controller;
using GalaSoft.MvvmLight.Ioc;
using Shared.Enumerations;
using Shared.Models;
using Ui.Constants;
using Ui.Controllers.PM;
using Ui.Core;
using Ui.IO;
using Ui.IO.Models;
using Ui.Models;
using Ui.XmlConfiguration.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The controller link as MainCore.StartConnecting joins it (SimpleTcpClient, UiHandlerPeriph,
    /// ControlBaseController), against the stand-in controller of stubs/Controller on 127.0.0.1.
    /// </summary>
    public class StandInControllerLinkTests : IDisposable
    {
        private static readonly string ValuesPath =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ControlValues.txt");

        private readonly BlockingCollection<ClientActionData> _received = new BlockingCollection<ClientActionData>();
        private readonly BlockingCollection<ConnectionStatus> _statuses = new BlockingCollection<ConnectionStatus>();
        private ControllerServer _controller = new ControllerServer(ValuesPath, 0);
        private SimpleTcpClient _client;
        private ControlBaseController _sender;

        public StandInControllerLinkTests()
        {
            if (!SimpleIoc.Default.IsRegistered<PmControls>())
            {
                SimpleIoc.Default.Register<PmControls>();
            }

            _controller.Start();
        }

        public void Dispose()
        {
            _client?.Close();
            _controller.Stop();
        }

        [Fact]
        public void SubscribedValuesArrive()
        {
            Connect();
            Subscribe(PMID.ServerProtocolVersion, PMID.FrCurPercent, PMID.CurDeviceId);

            var device = Next(PMCommand.ChangeStrVal, data => ((StrValAction)data.Content).ControlInfo.IndexNumber == PMID.CurDeviceId.IndexNumber);
            var values = NextValues(PMID.FrCurPercent);

            Assert.StartsWith("Stand-in,", ((StrValAction)device.Content).Value);
            Assert.Equal(2, values[PMID.ServerProtocolVersion]);
            Assert.Equal(100, values[PMID.FrCurPercent]);
        }

        [Fact]
        public void AButtonPressComesBackAsItsNewValue()
        {
            Connect();
            Subscribe(PMID.BtnFloodToggleId);
            Assert.Equal(0, NextValues(PMID.BtnFloodToggleId)[PMID.BtnFloodToggleId]);

            // A button goes out as NotifyServer sends it: value 1 is a press.
            _sender.PrepareNumValChange(new ControlAction(PMID.BtnFloodToggleId, 1));

            Assert.Equal(1, NextValues(PMID.BtnFloodToggleId)[PMID.BtnFloodToggleId]);
        }

        [Fact]
        public void AnOutputTheDiagnosticsSetComesBackSetInTheNextPinReport()
        {
            Connect();
            Subscribe(PMID.Periphs);
            var periphs = Next(PMCommand.ChangeStrVal, data => ((StrValAction)data.Content).ControlInfo.IndexNumber == PMID.Periphs.IndexNumber);
            // The periphs as MainCore.UpdateGlobalPeriphs reads them; the configuration's output pin
            // is built by hand, as XmlConfig (WPF-typed fields) does not load under Mono.
            var controls = SimpleIoc.Default.GetInstance<PmControls>();
            controls.SetPeriphConfig(SerializationOperations<PeriphConfig>.DeserializeFromXMLString(((StrValAction)periphs.Content).Value));
            var output = new SignalDescriptor(controls.PeriphConfig.Periphs[SignalConstants.UserOutput0SignalKey]);
            controls.ServerSettings = new ServerConfig();
            controls.ServerSettings.Device.OutputPins.Add(output.PeriphInfo.ConfigName, output);
            controls.ServerSettings.Device.Motors.Add(new ConfigMotor(0) { MotorName = "Motor X", MappedToAxis = 0 });
            Subscribe(PMID.SrvConfigId);
            var report = (PinStates)Next(PMCommand.PinStateChanged, data => true).Content;
            Assert.False(report.OutputPins.Single().IsActive);
            // The motor is listed, its functions looked up in the stand-in's motor periphs.
            Assert.Equal("Motor X", report.MotorPins.Single().MotorName);

            // The diagnostics panel sets an output by its periph's id (DiagnosticViewModel.OnSetOutputsBtnState),
            // a number as NotifyServer sends it.
            _sender.PrepareNumValSendDouble(new ControlAction(PMID.ActivateOutputId, output.PeriphInfo.Id));

            Assert.True(((PinStates)Next(PMCommand.PinStateChanged, data => true).Content).OutputPins.Single().IsActive);
        }

        [Fact]
        public void TheLinkConnectsAgainAfterTheControllerRestarts()
        {
            Connect();
            Subscribe(PMID.FrCurPercent);
            NextValues(PMID.FrCurPercent);

            var port = _controller.Port;
            _controller.Stop();
            Assert.True(_statuses.TryTake(out var lost, 5000));
            Assert.Equal(ConnectionStatus.Disconnected, lost);

            // On Disconnected, MainCore builds a new link, which tries again until the controller
            // is back.
            Join();
            _controller = new ControllerServer(ValuesPath, port);
            _controller.Start();
            WaitConnected();
            Subscribe(PMID.FrCurPercent);

            Assert.Equal(100, NextValues(PMID.FrCurPercent)[PMID.FrCurPercent]);
        }

        private void Connect()
        {
            Join();
            WaitConnected();
        }

        /// <summary>
        /// Joins a new link and starts connecting.
        /// </summary>
        private void Join()
        {
            _client = new SimpleTcpClient(IPAddress.Loopback, _controller.Port, 100);
            var handler = new UiHandlerPeriph(_client);
            _sender = new ControlBaseController();
            handler.ClientActionReceived += (sender, e) => _received.Add(e.Data);
            _client.OnConnectionStatusChanged += (sender, e) => _statuses.Add(e.Status);
            _client.OnMessage += handler.UartOnSerialActionReceived;
            _sender.OutputDataReady += _client.HandleSendRequest;
            _client.Connect();
        }

        private void WaitConnected()
        {
            Assert.True(_statuses.TryTake(out var status, 10000));
            Assert.Equal(ConnectionStatus.Connected, status);
        }

        /// <summary>
        /// Subscribes as MainCore.GetSubscribeAction builds the request.
        /// </summary>
        private void Subscribe(params CompositeID[] ids)
        {
            var header = new CMDHeader((ushort)(PMConstants.CMDHeaderSize + PMConstants.ControlIDSize * ids.Length), PMCommand.Subscribe, CMDModifiers.Normal);
            _sender.PrepareSubscribeAction(new SubscribeAction(header, ids.Select(id => new ControlId(id.IndexNumber, id.ControlType, false)).ToArray()));
        }

        /// <summary>
        /// The values of the next value report that holds the id.
        /// </summary>
        private Dictionary<CompositeID, double> NextValues(CompositeID id)
        {
            var report = Next(PMCommand.NotifyControlChanged, data => ((List<ControlChangeInfo>)data.Content).Any(change =>
                change.controlInfo.Type == id.ControlType && change.controlInfo.IndexNumber == id.IndexNumber));
            return ((List<ControlChangeInfo>)report.Content).ToDictionary(
                change => new CompositeID(change.controlInfo.Type, change.controlInfo.IndexNumber), change => change.ControlValue);
        }

        private ClientActionData Next(PMCommand command, Func<ClientActionData, bool> match)
        {
            ClientActionData data;
            while (_received.TryTake(out data, 5000))
            {
                if (data.Command == command && match(data))
                {
                    return data;
                }
            }

            throw new TimeoutException(command + " did not arrive.");
        }
    }
}
