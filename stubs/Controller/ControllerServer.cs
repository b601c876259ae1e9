// Stand-in for the CNC controller that the Ui connects to (the controller is not part of this
// project), written from what the Ui's link sends and reads (SimpleTcpClient, UiHandlerPeriph,
// ControlBaseController, Network/TCPClient): the command port with its frames, the table of control
// values, the buttons, the pin report, the access control, the licence report and the file ports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Shared.Enumerations;
using Shared.Models;

namespace Controller
{
    /// <summary>
    /// A frame is a u16 LE length counting the whole frame, the command byte, byte 3 (the modifiers
    /// of a button, file or access command, else bits 16-23 of the length), then the payload. A
    /// control id is 4 bytes: index u16, flags, type; a value record is the id and a double.
    /// </summary>
    public sealed class ControllerServer
    {
        private const int HeaderSize = 4;
        private const int IdSize = 4;
        private const int HashSize = 16;
        private const int ModelInfoSize = 52;
        private const double JogStep = 0.5;
        private const int JogPeriodMs = 50;

        /// <summary>
        /// The access flags as the Ui's ClientState reads them.
        /// </summary>
        private const int PassRequiredFlag = 2;
        private const int ReadOnlyFlag = 4;

        /// <summary>
        /// The licence report: generation 2 in the first word, then the feature bits, none set.
        /// </summary>
        private static readonly byte[] LicenseData = new byte[HeaderSize + 16];

        private readonly object _sync = new object();
        private readonly ControlValues _values;
        private readonly int _requestedPort;
        private readonly List<Session> _sessions = new List<Session>();
        private readonly List<TcpListener> _listeners = new List<TcpListener>();
        private readonly Dictionary<CompositeID, Timer> _heldJogs = new Dictionary<CompositeID, Timer>();
        private readonly Dictionary<CompositeID, AxisButton> _jogButtons = AxisButtons(new Regex("^BtnJog([A-Z])(Plus|Minus)Id$"));
        private readonly Dictionary<CompositeID, AxisButton> _homeButtons = AxisButtons(new Regex("^BtnHome([A-Z])Id$"));
        private readonly Dictionary<CompositeID, AxisButton> _zeroButtons = AxisButtons(new Regex("^BtnZero([A-Z])Id$"));
        private byte[] _passwordHash = new byte[HashSize];
        private bool _readOnly;
        private byte[] _program = new byte[0];

        /// <summary>
        /// The state of each input and output of the periph configuration, at its periph's id.
        /// </summary>
        private readonly bool[] _signals;

        static ControllerServer()
        {
            LicenseData[0] = 2;
        }

        /// <param name="valuesPath">The data file of the initial values.</param>
        /// <param name="port">The command port; 0 takes a free one.</param>
        public ControllerServer(string valuesPath, int port)
        {
            _values = ControlValues.Load(valuesPath);
            _requestedPort = port;
            var signalIds = XElement.Parse(_values.GetText(PMID.Periphs) ?? "<periph_config/>").Descendants("periph")
                .Where(periph => periph.Attribute("direction") != null).Select(periph => (int)periph.Attribute("id"));
            _signals = new bool[signalIds.DefaultIfEmpty(-1).Max() + 1];
        }

        /// <summary>
        /// The command port listened on.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// Listens on the command port and on the three file ports; a file port of 0 in the values
        /// takes a free one, whose number the controller then publishes.
        /// </summary>
        public void Start()
        {
            lock (_sync)
            {
                var listener = Listen(_requestedPort);
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                Run(() => Accept(listener));
                ServeFilePort(PMID.FileGCodeOutPortId, TakeProgram);
                ServeFilePort(PMID.FileGCodeInPortId, stream => stream.Write(_program, 0, _program.Length));
                ServeFilePort(PMID.File3DPortId, stream => stream.Write(new byte[ModelInfoSize], 0, ModelInfoSize));
            }
        }

        /// <summary>
        /// Stops listening and closes every link.
        /// </summary>
        public void Stop()
        {
            lock (_sync)
            {
                _listeners.ForEach(listener => listener.Stop());
                _listeners.Clear();
                _sessions.ForEach(session => session.Client.Close());
                _sessions.Clear();
                foreach (var jog in _heldJogs.Values)
                {
                    jog.Dispose();
                }

                _heldJogs.Clear();
            }
        }

        private TcpListener Listen(int port)
        {
            var listener = new TcpListener(IPAddress.Any, port);
            // A restarted controller takes its port again at once.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            _listeners.Add(listener);
            return listener;
        }

        private void ServeFilePort(CompositeID portId, Action<NetworkStream> serve)
        {
            var listener = Listen((int)_values.GetNumber(portId));
            _values.SetNumber(portId, ((IPEndPoint)listener.LocalEndpoint).Port);
            Run(() =>
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    Run(() =>
                    {
                        using (client)
                        {
                            serve(client.GetStream());
                        }
                    });
                }
            });
        }

        /// <summary>
        /// The upload is the program's hash followed by the program, up to the close.
        /// </summary>
        private void TakeProgram(NetworkStream stream)
        {
            var upload = new MemoryStream();
            stream.CopyTo(upload);
            if (upload.Length >= HashSize)
            {
                lock (_sync)
                {
                    SetProgram(upload.ToArray().Skip(HashSize).ToArray());
                }

                Console.WriteLine("Program received: {0} bytes.", upload.Length - HashSize);
            }
        }

        /// <summary>
        /// Keeps the program and reports its line count, counted as the Ui counts its lines.
        /// </summary>
        private void SetProgram(byte[] program)
        {
            _program = program;
            var lines = 0;
            using (var reader = new StreamReader(new MemoryStream(program), Encoding.UTF8))
            {
                while (reader.ReadLine() != null)
                {
                    lines++;
                }
            }

            _values.SetNumber(PMID.TotalStringsCountId, lines);
            Notify(PMID.TotalStringsCountId);
        }

        private void Accept(TcpListener listener)
        {
            while (true)
            {
                var session = new Session(listener.AcceptTcpClient());
                lock (_sync)
                {
                    _sessions.Add(session);
                }

                Console.WriteLine("Client connected: {0}", session.Client.Client.RemoteEndPoint);
                Run(() => Read(session));
            }
        }

        private void Read(Session session)
        {
            try
            {
                var header = new byte[HeaderSize];
                while (ReadFully(session.Stream, header))
                {
                    var command = (PMCommand)header[2];
                    var length = header[0] | header[1] << 8 | (CarriesModifiers(command) ? 0 : header[3] << 16);
                    var payload = new byte[Math.Max(length - HeaderSize, 0)];
                    if (!ReadFully(session.Stream, payload))
                    {
                        break;
                    }

                    lock (_sync)
                    {
                        Handle(session, command, payload);
                    }
                }
            }
            finally
            {
                lock (_sync)
                {
                    _sessions.Remove(session);
                }

                session.Client.Close();
                Console.WriteLine("Client disconnected.");
            }
        }

        private static bool CarriesModifiers(PMCommand command)
        {
            return command == PMCommand.ButtonPressed || command == PMCommand.ButtonReleased || command == PMCommand.FileReady
                || command == PMCommand.AccessControlSetReadOnly || command == PMCommand.AccessControlChangePwd;
        }

        private void Handle(Session session, PMCommand command, byte[] payload)
        {
            switch (command)
            {
                case PMCommand.Subscribe:
                    Subscribe(session, payload);
                    break;
                case PMCommand.ChangeNumVal:
                    var numberId = ReadId(payload, 0);
                    var number = BitConverter.ToDouble(payload, IdSize);
                    _values.SetNumber(numberId, number);
                    Notify(numberId);
                    if ((numberId.Equals(PMID.ActivateOutputId) || numberId.Equals(PMID.DeactivateOutputId)) && number >= 0 && number < _signals.Length)
                    {
                        // The diagnostics panel sets an output by its periph's id.
                        _signals[(int)number] = numberId.Equals(PMID.ActivateOutputId);
                        _sessions.ForEach(SendPinStates);
                    }

                    break;
                case PMCommand.ChangeStrVal:
                    var textId = ReadId(payload, 0);
                    var text = Encoding.UTF8.GetString(payload, IdSize, payload.Length - IdSize);
                    if (textId.Equals(PMID.SrvConfigId) || textId.Equals(PMID.ConfigDumpForced))
                    {
                        // The Ui writes its configuration with the hidden placeholder names, which
                        // it reads back as an empty one: the controller keeps its own.
                        Console.WriteLine("Configuration received: {0} characters; the controller keeps its own.", text.Length);
                        if (textId.Equals(PMID.ConfigDumpForced))
                        {
                            // A forced dump (the calibration pages' Apply) is answered in their
                            // OperationResult form: not applied, as the controller kept its own.
                            _values.SetText(PMID.OperationResult, "<operation_result><operation_type>ConfigDumpForced</operation_type><result>false</result></operation_result>");
                            Notify(PMID.OperationResult);
                        }

                        break;
                    }

                    if (textId.Equals(PMID.StrSelectedBackupConfig) && (_values.GetText(PMID.StrListBackupConfig) ?? string.Empty).Split('|').Contains(text))
                    {
                        // A chosen backup is answered with its name and its text: the backups are
                        // of the controller's own configuration.
                        text += "|" + _values.GetText(PMID.SrvConfigId);
                    }

                    _values.SetText(textId, text);
                    Notify(textId);
                    break;
                case PMCommand.ButtonPressed:
                    Press(ReadId(payload, 0));
                    break;
                case PMCommand.ButtonReleased:
                    Release(ReadId(payload, 0));
                    break;
                case PMCommand.FileReady:
                    // File size, hash, file length, path: the controller asks for the file by its hash.
                    Send(session, PMCommand.FileNeeded, Slice(payload, 4, HashSize));
                    break;
                case PMCommand.AccessControlSetReadOnly:
                    if (BitConverter.ToInt32(payload, HashSize) != 0)
                    {
                        _readOnly = true;
                    }
                    else if (PasswordMatches(Slice(payload, 0, HashSize)))
                    {
                        _readOnly = false;
                    }

                    SendAccessStatus(session);
                    break;
                case PMCommand.AccessControlChangePwd:
                    if (PasswordMatches(Slice(payload, 0, HashSize)))
                    {
                        _passwordHash = Slice(payload, HashSize, HashSize);
                    }

                    SendAccessStatus(session);
                    break;
            }
        }

        /// <summary>
        /// Remembers the ids and sends their values; once the configuration has gone out, the pin
        /// states too; then the licence report and the access state.
        /// </summary>
        private void Subscribe(Session session, byte[] payload)
        {
            var ids = new List<CompositeID>();
            for (var offset = 0; offset + IdSize <= payload.Length; offset += IdSize)
            {
                ids.Add(ReadId(payload, offset));
            }

            session.Subscribed.UnionWith(ids);
            SendValues(session, ids);
            if (ids.Contains(PMID.SrvConfigId))
            {
                SendPinStates(session);
            }

            Send(session, PMCommand.LicenseData, LicenseData);
            SendAccessStatus(session);
        }

        /// <summary>
        /// Jog buttons move their axis while held, home sets the machine coordinate to 0, zero the
        /// working one, close file drops the program; any other button toggles its checked bit.
        /// </summary>
        private void Press(CompositeID id)
        {
            AxisButton axis;
            if (_jogButtons.TryGetValue(id, out axis))
            {
                if (!_heldJogs.ContainsKey(id))
                {
                    _heldJogs[id] = new Timer(_ => Jog(axis), null, 0, JogPeriodMs);
                }
            }
            else if (_homeButtons.TryGetValue(id, out axis))
            {
                Move(axis, -_values.GetNumber(axis.Machine));
            }
            else if (_zeroButtons.TryGetValue(id, out axis))
            {
                _values.SetNumber(axis.Work, 0);
                Notify(axis.Work);
            }
            else if (id.Equals(PMID.BtnCloseGCodeId))
            {
                SetProgram(new byte[0]);
                _sessions.ForEach(session => Send(session, PMCommand.CloseFile, new byte[HashSize]));
            }
            else
            {
                _values.SetNumber(id, (uint)_values.GetNumber(id) ^ 1u);
                Notify(id);
            }
        }

        private void Release(CompositeID id)
        {
            Timer jog;
            if (_heldJogs.TryGetValue(id, out jog))
            {
                jog.Dispose();
                _heldJogs.Remove(id);
            }
        }

        private void Jog(AxisButton axis)
        {
            lock (_sync)
            {
                Move(axis, axis.Step);
            }
        }

        private void Move(AxisButton axis, double distance)
        {
            _values.SetNumber(axis.Work, _values.GetNumber(axis.Work) + distance);
            _values.SetNumber(axis.Machine, _values.GetNumber(axis.Machine) + distance);
            Notify(axis.Work, axis.Machine);
        }

        /// <summary>
        /// Once the configuration has gone out, the pin states in the layout StateDataParser reads:
        /// byte 0 the size in 4-byte words, 1 the motor bit arrays, 2 their size, 3 the digital
        /// signals, 4 the analog inputs, then from byte 8 the analog values, the signal bits and
        /// the motor bits. The signals are the inputs and outputs, each at its periph's id (where
        /// the Ui reads both); no motor bits, as the Ui reads each motor function's id as -1.
        /// </summary>
        private void SendPinStates(Session session)
        {
            if (!session.Subscribed.Contains(PMID.SrvConfigId) || _values.GetText(PMID.SrvConfigId) == null)
            {
                return;
            }

            var words = (_signals.Length + 31) / 32;
            var states = new byte[8 + words * 4];
            states[0] = (byte)(words + 2);
            states[3] = (byte)_signals.Length;
            for (var i = 0; i < _signals.Length; i++)
            {
                states[8 + i / 8] |= (byte)(_signals[i] ? 1 << i % 8 : 0);
            }

            Send(session, PMCommand.PinStateChanged, states);
        }

        private bool PasswordMatches(byte[] hash)
        {
            return _passwordHash.All(b => b == 0) || _passwordHash.SequenceEqual(hash);
        }

        private void SendAccessStatus(Session session)
        {
            var state = (_passwordHash.Any(b => b != 0) ? PassRequiredFlag : 0) | (_readOnly ? ReadOnlyFlag : 0);
            Send(session, PMCommand.AccessControlStatus, BitConverter.GetBytes(state));
        }

        /// <summary>
        /// Sends each subscriber the values of the ids it subscribed.
        /// </summary>
        private void Notify(params CompositeID[] ids)
        {
            _sessions.ForEach(session => SendValues(session, ids));
        }

        /// <summary>
        /// Numbers, buttons and LEDs go out as 12-byte records in one NotifyControlChanged, each
        /// text as a ChangeStrVal; a text the table lacks is not sent.
        /// </summary>
        private void SendValues(Session session, IEnumerable<CompositeID> ids)
        {
            var records = new List<byte>();
            foreach (var id in ids.Where(session.Subscribed.Contains))
            {
                switch (id.ControlType)
                {
                    case PMControlType.NumVal:
                    case PMControlType.Button:
                    case PMControlType.LED:
                        records.AddRange(IdBlock(id));
                        records.AddRange(BitConverter.GetBytes(_values.GetNumber(id)));
                        break;
                    case PMControlType.StrVal:
                        var text = _values.GetText(id);
                        if (text != null)
                        {
                            Send(session, PMCommand.ChangeStrVal, IdBlock(id).Concat(Encoding.UTF8.GetBytes(text)).ToArray());
                        }

                        break;
                }
            }

            if (records.Count > 0)
            {
                Send(session, PMCommand.NotifyControlChanged, records.ToArray());
            }
        }

        private static void Send(Session session, PMCommand command, byte[] payload)
        {
            var length = HeaderSize + payload.Length;
            var frame = new byte[length];
            frame[0] = (byte)length;
            frame[1] = (byte)(length >> 8);
            frame[2] = (byte)command;
            frame[3] = (byte)(length >> 16);
            Buffer.BlockCopy(payload, 0, frame, HeaderSize, payload.Length);
            try
            {
                session.Stream.Write(frame, 0, length);
            }
            catch (IOException)
            {
                // The link is gone; its reader drops the session.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static CompositeID ReadId(byte[] data, int offset)
        {
            return new CompositeID((PMControlType)data[offset + 3], BitConverter.ToUInt16(data, offset));
        }

        private static byte[] IdBlock(CompositeID id)
        {
            return new[] { (byte)id.IndexNumber, (byte)(id.IndexNumber >> 8), (byte)0, (byte)id.ControlType };
        }

        private static byte[] Slice(byte[] data, int offset, int count)
        {
            var slice = new byte[count];
            Buffer.BlockCopy(data, offset, slice, 0, count);
            return slice;
        }

        private static bool ReadFully(Stream stream, byte[] buffer)
        {
            for (var read = 0; read < buffer.Length;)
            {
                var count = stream.Read(buffer, read, buffer.Length - read);
                if (count <= 0)
                {
                    return false;
                }

                read += count;
            }

            return true;
        }

        /// <summary>
        /// Runs a loop on its own thread; it ends when its link or listener is closed.
        /// </summary>
        private static void Run(Action loop)
        {
            new Thread(() =>
            {
                try
                {
                    loop();
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The buttons of PMID whose name matches, each with its axis's working and machine
        /// coordinates (Axis{letter}CoordId, AxisMCoord{letter}Id) and, for a jog, the step.
        /// </summary>
        private static Dictionary<CompositeID, AxisButton> AxisButtons(Regex name)
        {
            var buttons = new Dictionary<CompositeID, AxisButton>();
            foreach (var property in typeof(PMID).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                var match = name.Match(property.Name);
                var work = match.Success ? ControlValues.FindId("Axis" + match.Groups[1].Value + "CoordId") : null;
                var machine = match.Success ? ControlValues.FindId("AxisMCoord" + match.Groups[1].Value + "Id") : null;
                if (work != null && machine != null)
                {
                    var step = match.Groups[2].Value == "Minus" ? -JogStep : JogStep;
                    buttons[(CompositeID)property.GetValue(null)] = new AxisButton { Work = work, Machine = machine, Step = step };
                }
            }

            return buttons;
        }

        private sealed class AxisButton
        {
            internal CompositeID Work;
            internal CompositeID Machine;
            internal double Step;
        }

        private sealed class Session
        {
            internal Session(TcpClient client)
            {
                Client = client;
                Client.NoDelay = true;
                Stream = client.GetStream();
            }

            internal TcpClient Client { get; }

            internal NetworkStream Stream { get; }

            internal HashSet<CompositeID> Subscribed { get; } = new HashSet<CompositeID>();
        }
    }
}
