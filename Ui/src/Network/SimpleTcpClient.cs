/*
 * Keeps one TCP connection to a fixed endpoint, sends raw byte arrays on it and splits the
 * incoming bytes into framed messages, which it raises through OnMessage. Connect makes a fresh
 * socket and starts an asynchronous connect. ConnectCallback retries after reconnectWaitTime until
 * the socket connects, then raises Connected and starts the receive loop. ReceiveCallback reads a
 * 4-byte header, then the body, and keeps re-arming itself until an error, a zero-byte read or
 * Close. The closed flag and the socket field are shared by the callbacks and by Close, and
 * syncRoot guards the liveness check and Close.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Common.EventArgs;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Threading;
using Shared.Core;
using Ui;
using Ui.Buffers;
using Ui.Controllers.PM;

namespace Ui.Network
{
    /// <summary>
    /// Simple TCP client that connects to a remote endpoint, sends raw data and
    /// receives length-prefixed messages.
    /// </summary>
    internal class SimpleTcpClient : IUart
    {
        /// <summary>
        /// Milliseconds that ConnectCallback sleeps on the callback thread before each new connect
        /// attempt.
        /// </summary>
        private int reconnectWaitTime;
        private int dstPort;
        private IPAddress dstAddress;
        private IPEndPoint dstEndPoint;
        /// <summary>
        /// Replaced by CreateSocket and set to null by Close, so callbacks use the socket carried
        /// in their async state rather than this field.
        /// </summary>
        private Socket socket;
        /// <summary>
        /// Lock shared by Connected and Close, so a liveness check cannot run while Close is
        /// disposing the socket.
        /// </summary>
        private object syncRoot;
        /// <summary>
        /// Set only by Close and cleared by ConnectCallback after a successful connect. While true,
        /// Connected reports false and ReceiveCallback stops.
        /// </summary>
        private bool closed;

        public event EventHandler<EventArgs<byte[]>> OnMessage;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnMessageBase(byte[] data)
        {
            // Copying the delegate to a local first means an unsubscribe on another thread cannot
            // null it between the check and the call.
            EventHandler<EventArgs<byte[]>> eventHandler = this.OnMessage;
            if (eventHandler != null)
            {
                eventHandler(this, new EventArgs<byte[]>(data));
            }
        }

        public event EventHandler<ConnectionStatusEventArgs> OnConnectionStatusChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnConnectionStatusChangedBase(ConnectionStatus status)
        {
            EventHandler<ConnectionStatusEventArgs> eventHandler = this.OnConnectionStatusChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new ConnectionStatusEventArgs(status));
            }
        }

        public bool Connected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Tested before taking the lock, so a null or closed socket never reaches Poll.
                if (this.socket == null || this.closed)
                {
                    return false;
                }
                lock (this.syncRoot)
                {
                    // Each Poll waits up to 200 microseconds. A socket that is readable and
                    // writable but has no bytes available is treated as closed by the peer,
                    // because an orderly shutdown makes it readable with nothing to read.
                    if (this.socket.Poll(200, SelectMode.SelectRead) && this.socket.Poll(200, SelectMode.SelectWrite) && this.socket.Available == 0)
                    {
                        return false;
                    }
                    return this.socket.Connected;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimpleTcpClient(IPAddress dstAddress, int dstPort, int reconnectWaitTime)
        {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.AGMEKOCNMAIFOKGEFIDDPJLEIDAMEPIBNCIC();
            this.syncRoot = new object();
            // Every log text here comes from GetText by numeric id.
            Logger.LogMessage(GetText(40), Logger.Level.Trace, "");
            this.dstAddress = dstAddress;
            this.dstPort = dstPort;
            this.reconnectWaitTime = reconnectWaitTime;
            // The endpoint is built once, so every reconnect goes to the same address and port.
            this.dstEndPoint = new IPEndPoint(this.dstAddress, this.dstPort);
            // Only creates the socket; nothing connects until Connect is called.
            this.CreateSocket();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateSocket()
        {
            Logger.LogMessage(GetText(98), Logger.Level.Trace, "");
            // Shuts down the previous socket first, but only if it is still connected and not
            // closed. Otherwise the old instance is just replaced.
            this.Disconnect();
            try
            {
                new SocketPermission(NetworkAccess.Connect, TransportType.Tcp, "", -1).Demand();
                this.socket = new Socket(this.dstAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // If any step here throws a SocketException, the error is logged and the field
                // keeps whatever socket it held before.
                this.socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 0);
                // Turns off Nagle's algorithm, so small sends go out at once instead of waiting to
                // be combined.
                this.socket.NoDelay = true;
            }
            catch (SocketException ex)
            {
                Logger.Log(ex, Logger.Level.Error, "");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect()
        {
            // A live connection is left alone, so calling Connect repeatedly does not drop it.
            if (this.Connected)
            {
                return;
            }
            Logger.LogMessage(GetText(152), Logger.Level.Trace, "");
            this.CreateSocket();
            AsyncCallback asyncCallback = new AsyncCallback(this.ConnectCallback);
            // This null check covers a socket that was closed and never recreated, because a
            // failed CreateSocket leaves the field as it was.
            if (this.socket == null)
            {
                return;
            }
            // The socket is passed as async state, so the callback ends the connect on this
            // instance even if the field is replaced meanwhile.
            this.socket.BeginConnect(this.dstEndPoint, asyncCallback, this.socket);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConnectCallback(IAsyncResult asyncResult)
        {
            try
            {
                Logger.LogMessage(GetText(216), Logger.Level.Trace, "");
                Socket socket = (Socket)asyncResult.AsyncState;
                // A failed attempt leads to a sleep and a recursive Connect, so retries go on
                // without limit, each one on a new socket.
                if (!socket.Connected)
                {
                    Thread.Sleep(this.reconnectWaitTime);
                    this.Connect();
                    return;
                }
                socket.EndConnect(asyncResult);
                // Clears the flag left by an earlier Close. Without this, Connected would report
                // false and no receive loop would start on the new connection.
                this.closed = false;
                if (this.Connected && !this.closed)
                {
                    this.OnConnectionStatusChangedBase(ConnectionStatus.Connected);
                    Logger.LogMessage(string.Concat(new object[]
                    {
                        GetText(270),
                        IPAddress.Parse(((IPEndPoint)socket.RemoteEndPoint).Address.ToString()),
                        GetText(300),
                        ((IPEndPoint)socket.RemoteEndPoint).Port.ToString(),
                        GetText(308)
                    }), Logger.Level.Debug, "");
                    this.StartReceiving();
                }
            }
            catch (SocketException ex)
            {
                // Only the IsConnected error closes the client. Any other socket error is just
                // logged.
                if (ex.SocketErrorCode == SocketError.IsConnected)
                {
                    this.Close();
                }
                Logger.Log(ex, Logger.Level.Debug, "");
            }
            catch (Exception ex2)
            {
                if (Logger.IsCritical(ex2))
                {
                    throw;
                }
                Logger.Log(ex2, Logger.Level.Error, "");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleSendRequest(object sender, EventArgs<byte[]> e)
        {
            this.Send(e.Data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Send(byte[] data)
        {
            // Logs the byte count, then starts sending the whole array. Completion is reported in
            // SendCallback.
            Logger.LogMessage(string.Concat(GetText(368), data.Length, GetText(400)), Logger.Level.Trace, "");
            AsyncCallback asyncCallback = new AsyncCallback(this.SendCallback);
            this.socket.BeginSend(data, 0, data.Length, SocketFlags.None, asyncCallback, this.socket);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendCallback(IAsyncResult asyncResult)
        {
            try
            {
                // EndSend returns the number of bytes sent, which is written into the trace
                // message.
                Logger.LogMessage(string.Concat(((Socket)asyncResult.AsyncState).EndSend(asyncResult), GetText(416)), Logger.Level.Trace, "");
            }
            catch (SocketException ex)
            {
                // A connection reset closes the client, so the Disconnected status is raised.
                // Other send errors are only logged.
                if (ex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    this.Close();
                }
                Logger.Log(ex, Logger.Level.Debug, "");
            }
            catch (Exception ex2)
            {
                if (Logger.IsCritical(ex2))
                {
                    throw;
                }
                Logger.Log(ex2, Logger.Level.Error, "");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartReceiving()
        {
            try
            {
                Logger.LogMessage(GetText(442), Logger.Level.Trace, "");
                // Each call starts with a new, empty frame state. ReceiveCallback then reuses this
                // one instance for every later read.
                ReadState state = new ReadState();
                if (this.socket != null)
                {
                    state.State = this.socket;
                    AsyncCallback callback = new AsyncCallback(this.ReceiveCallback);
                    this.socket.BeginReceive(state.Buffer, 0, state.Buffer.Length, SocketFlags.None, callback, state);
                }
            }
            catch (SocketException ex)
            {
                if (ex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    this.Close();
                }
                Logger.Log(ex, Logger.Level.Debug, "");
            }
            catch (Exception ex2)
            {
                if (Logger.IsCritical(ex2))
                {
                    throw;
                }
                // Disposal errors are not logged. They come from a socket that Close has already
                // disposed.
                if (!(ex2 is ObjectDisposedException))
                {
                    Logger.Log(ex2, Logger.Level.Error, "");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReceiveCallback(IAsyncResult asyncResult)
        {
            // Stops the loop once Close has run, so a read that completes late does not touch the
            // disposed socket.
            if (this.closed)
            {
                return;
            }
            try
            {
                ReadState state = (ReadState)asyncResult.AsyncState;
                Socket socket = (Socket)state.State;
                SocketError socketError;
                // The out parameter reports socket errors as a value instead of throwing them, and
                // both error and zero-byte results lead to Close.
                int received = socket.EndReceive(asyncResult, out socketError);
                int offset = 0;
                if (socketError != SocketError.Success)
                {
                    Logger.LogDebug(string.Concat(GetText(478), socketError.ToString()));
                    this.Close();
                    return;
                }
                // A zero-byte read means the peer shut down its side.
                if (received <= 0)
                {
                    Logger.LogDebug(string.Concat(GetText(508), socketError.ToString()));
                    this.Close();
                    return;
                }
                // One buffer can hold the end of one frame, several whole frames and the start of
                // another, so the loop runs until every received byte has been consumed.
                while (received > 0)
                {
                    int count;
                    if (!state.Completed)
                    {
                        // A header already partly read from an earlier buffer is topped up to 4
                        // bytes. Example: with 1 header byte stored and 10 received, count is
                        // min(3, 10) = 3.
                        if (state.Stream.Length > 0L)
                        {
                            count = Math.Min(4 - (int)state.Stream.Length, received);
                            state.Stream.Write(state.Buffer, offset, count);
                            received -= count;
                            offset += count;
                        }
                        else if (received >= 4)
                        {
                            state.Stream.Write(state.Buffer, offset, 4);
                            received -= 4;
                            offset += 4;
                        }
                        else
                        {
                            state.Stream.Write(state.Buffer, offset, received);
                            offset += received;
                            received = 0;
                        }
                        // Header layout: bytes 0-1 are a little-endian 16-bit value, byte 3 adds
                        // the bits above 16, and byte 2 is not read. Example: 0A 00 00 00 gives
                        // length 10.
                        if (state.Stream.Length == 4L)
                        {
                            byte[] header = state.Stream.GetBuffer();
                            byte highByte = header[3];
                            uint length = BitConverter.ToUInt16(header, 0) + (uint)highByte * 65536u;
                            // The declared length counts the whole frame, header included, so
                            // anything below 2 cannot be valid and the connection is closed.
                            if (length < 2u)
                            {
                                Logger.LogDebug(string.Concat("Invalid message length: ", length.ToString()));
                                this.Close();
                                return;
                            }
                            // Stores the size of the message that will be raised, which is the
                            // frame minus its first two bytes. Example: length 10 gives 8.
                            state.Length = length - 2u;
                            Logger.LogTrace(string.Format(GetText(552), state.Length));
                            state.Completed = true;
                        }
                        else
                        {
                            if (this.Connected)
                            {
                                socket.BeginReceive(state.Buffer, 0, state.Buffer.Length, SocketFlags.None, new AsyncCallback(this.ReceiveCallback), state);
                            }
                            else
                            {
                                // The peer has closed: Close raises Disconnected, so the link is set up again.
                                this.Close();
                            }
                            return;
                        }
                    }
                    // Checks whether the bytes held, minus the 2 skipped ones, plus the new bytes
                    // reach the message size. Example: length 10 with 4 bytes stored needs 6
                    // received bytes.
                    if (state.Stream.Length - 2L + received >= (long)state.Length)
                    {
                        // Takes only what is missing from the frame. Example: length 10 with 4
                        // header bytes gives count 6. A declared length of 2 or 3 makes count zero
                        // or negative, so nothing more is read.
                        count = (int)state.Length + 2 - (int)state.Stream.Length;
                        if (count > 0)
                        {
                            state.Stream.Write(state.Buffer, offset, count);
                        }
                        else
                        {
                            count = 0;
                        }
                        // The raised message skips the first two header bytes, so it begins with
                        // header bytes 2 and 3, followed by the body.
                        byte[] data = Enumerable.ToArray<byte>(Enumerable.Skip<byte>(state.Stream.ToArray(), 2));
                        this.OnMessageBase(data);
                        offset += count;
                        received -= count;
                        // Resets the frame state so that leftover bytes in the buffer start a new
                        // header on the next pass.
                        state.Stream.SetLength(0L);
                        state.Stream.Position = 0L;
                        state.Completed = false;
                        state.Length = 0u;
                        if (received == 0)
                        {
                            if (this.Connected)
                            {
                                socket.BeginReceive(state.Buffer, 0, state.Buffer.Length, SocketFlags.None, new AsyncCallback(this.ReceiveCallback), state);
                            }
                            else
                            {
                                // The peer has closed: Close raises Disconnected, so the link is set up again.
                                this.Close();
                            }
                            return;
                        }
                    }
                    else
                    {
                        // An incomplete body is kept, and Completed stays true, so the next read
                        // goes straight to the body without parsing a header again.
                        state.Stream.Write(state.Buffer, offset, received);
                        if (this.Connected)
                        {
                            socket.BeginReceive(state.Buffer, 0, state.Buffer.Length, SocketFlags.None, new AsyncCallback(this.ReceiveCallback), state);
                        }
                        else
                        {
                            this.Close();
                        }
                        // Ends the loop, because all received bytes have been stored.
                        received = 0;
                    }
                }
            }
            catch (SocketException ex)
            {
                if (ex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    this.Close();
                }
                Logger.Log(ex, Logger.Level.Debug, "");
            }
            catch (Exception ex2)
            {
                if (Logger.IsCritical(ex2))
                {
                    throw;
                }
                if (!(ex2 is ObjectDisposedException))
                {
                    Logger.Log(ex2, Logger.Level.Error, "");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Disconnect()
        {
            if (this.socket == null)
            {
                return;
            }
            // Also returns when the socket is already closed, so a second call does nothing. The
            // field is not cleared here; only Close sets it to null.
            if (!this.socket.Connected)
            {
                return;
            }
            if (this.closed)
            {
                return;
            }
            Logger.LogMessage(GetText(596), Logger.Level.Trace, "");
            // Shuts down both directions before the asynchronous disconnect. BeginDisconnect is
            // called with reuse set to true.
            this.socket.Shutdown(SocketShutdown.Both);
            AsyncCallback asyncCallback = new AsyncCallback(this.DisconnectCallback);
            this.socket.BeginDisconnect(true, asyncCallback, this.socket);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisconnectCallback(IAsyncResult asyncResult)
        {
            try
            {
                Logger.LogMessage(GetText(638), Logger.Level.Trace, "");
                Socket socket = (Socket)asyncResult.AsyncState;
                socket.EndDisconnect(asyncResult);
                if (!socket.Connected)
                {
                    Logger.LogMessage(GetText(698), Logger.Level.Debug, "");
                }
            }
            catch (SocketException ex)
            {
                Logger.Log(ex, Logger.Level.Error, "");
                // A failed disconnect falls back to Close, which disposes the socket and raises
                // Disconnected.
                this.Close();
            }
            catch (Exception ex2)
            {
                if (Logger.IsCritical(ex2))
                {
                    throw;
                }
                Logger.Log(ex2, Logger.Level.Error, "");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            lock (this.syncRoot)
            {
                // Close runs at most once per connection: the flag makes later calls return until
                // ConnectCallback clears it again.
                if (this.closed)
                {
                    return;
                }
                if (this.socket == null)
                {
                    return;
                }
                this.closed = true;
                this.socket.Close();
                // With the field null, Connected, StartReceiving and Connect all see that no
                // socket is present.
                this.socket = null;
                Logger.LogMessage(GetText(754), Logger.Level.Trace, "");
                // Raised while the lock is still held, so a handler that reads Connected on
                // another thread will wait until this call returns.
                this.OnConnectionStatusChangedBase(ConnectionStatus.Disconnected);
            }
        }

        private static string GetText(int id)
        {
            // The looked-up value is cast to string, so a value of any other type throws
            // InvalidCastException.
            return (string)MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);
        }
    }
}
