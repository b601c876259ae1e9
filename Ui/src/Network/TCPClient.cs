/*
 * Moves G-code and 3D model data between this application and a server over TCP. There are three
 * operations: an upload that writes the current file's hash and then the file bytes; a G-code
 * download that parses received text into the current file held by the shared PmControls; and a 3D
 * download that streams straight into a visualization control. Each operation opens a new
 * TcpClient in the one shared field, which replaces any connection already held. CloseSocket
 * releases that field. Critical exceptions are rethrown; others are logged and followed by the
 * same ready notification.
 */
namespace Ui.Network
{
    using System.Net.Sockets;
    using System;
    using System.IO;
    using System.Net;
    using Shared.Core;
    using VisualizationControl = VisualizationControl.VisualizationUserControl;
    using GalaSoft.MvvmLight.Ioc;
    using Ui.ViewModels;
    using Ui.Core;
    using Ui.Helpers;
    using Ui.Models;
    using Ui.Persistence;
    using System.Collections.Generic;
    using Common.EventArgs;

    public class TCPClient
    {
        #region Events

        /// <summary>
        /// Raised with a fixed ready message when an upload or G-code download finishes or fails
        /// non-critically, and after a failed 3D load.
        /// </summary>
        public event EventHandler<Common.EventArgs.EventArgs<string>> NotificationSent;

        protected void OnNotificationSent(string message)
        {
            this.NotificationSent?.Invoke(this, new Common.EventArgs.EventArgs<string>(message));
        }

        #endregion // Events

        /// <summary>
        /// Its ReceivingGCode flag is cleared whenever a G-code download ends, whichever way it
        /// ends.
        /// </summary>
        private ClientVisualState clientState;

        private PmControls pmControls;

        /// <summary>
        /// Connection of the latest operation; each send or receive overwrites it, and CloseSocket
        /// closes and nulls it.
        /// </summary>
        private TcpClient tcpClient;

        /// <summary>
        /// Guards only CloseSocket; SendBigGCodeToServer locks on the instance, so the two locks
        /// are independent.
        /// </summary>
        private object syncRoot;

        private VisualizationControl visualControl;

        /// <summary>
        /// When true, the G-code download stops at its next loop check and discards what it
        /// received; a Read already blocked is not interrupted.
        /// </summary>
        public bool CanBeClosed { get; set; }

        public VisualizationControl VisualControl { get => this.visualControl; set => this.visualControl = value; }


        public TCPClient()
        {
            this.pmControls = SimpleIoc.Default.GetInstance<PmControls>();

            this.clientState = SimpleIoc.Default.GetInstance<ClientVisualState>();

            this.syncRoot = new object();
        }

        /// <summary>
        /// The hash written first comes from pmControls.CurrentFile, not from bigGCode. No length
        /// prefix is sent, so the server sees hash bytes followed directly by file bytes, ended by
        /// the connection closing.
        /// </summary>
        public void SendBigGCodeToServer(IPAddress address, int port, GCodeFile bigGCode)
        {
            // only one thread should call this method
            lock (this)
            {
                try
                {
                    // I send hash
                    byte[] hash = this.pmControls.CurrentFile.Hash;

                    // An earlier connection still open is closed first so it is not lost when the
                    // field is overwritten.
                    if (this.tcpClient != null && this.tcpClient.Connected)
                    {
                        this.CloseSocket();
                    }

                    this.tcpClient = new TcpClient();
                    this.tcpClient.Connect(address, port);
                    Logger.LogMessage(string.Format("Connected to server {0}:{1}", address, port), Logger.Level.Info);
                    var client = this.tcpClient.GetStream();


                    client.Write(hash, 0, hash.Length);

                    client.Write(bigGCode.FileBytes, 0, bigGCode.FileBytes.Length);
                    client.Flush();

                    Logger.LogMessage(string.Concat(bigGCode.FileBytes.Length, "GCodes sent to server. Length: "), Logger.Level.Info);

                    // Closing the socket marks the end of the transmitted data.
                    this.CloseSocket();

                    OnNotificationSent("PMServer ready!");
                }
                catch (Exception ex)
                {
                    this.CloseSocket();
                    // Critical exceptions propagate after the socket is closed; any other is
                    // logged and still followed by the ready notice, so listeners learn the
                    // operation ended.
                    if (Logger.IsCritical(ex))
                    {
                        throw;
                    }
                    Logger.Log(ex, Logger.Level.Error);
                    OnNotificationSent("PMServer ready!");
                }
            }
        }

        /// <summary>
        /// Reads 1024-byte chunks until the server closes (Read returns 0) or CanBeClosed is set,
        /// buffering everything before splitting it into lines numbered from 0.
        /// </summary>
        public void ReceiveCodeFromServer(IPAddress address, int port)
        {
            MemoryStream stream = null;

            try
            {
                this.tcpClient = new TcpClient();
                this.tcpClient.Connect(address, port);
                Logger.LogMessage(string.Format("Connected to server {0}:{1}", address, port), Logger.Level.Info);

                using (var serverStream = this.tcpClient.GetStream())
                {
                    byte[] data = new byte[1024];

                    // start listening
                    stream = new MemoryStream();

                    int bytesRead;
                    while (!this.CanBeClosed && (bytesRead = serverStream.Read(data, 0, data.Length)) > 0)
                    {
                        stream.Write(data, 0, bytesRead);
                    }
                }

                // A cancelled download skips parsing, so the current file is left as it was.
                if (!this.CanBeClosed)
                {
                    // Writing left the position at the end; rewinding lets the reader start at the
                    // first byte.
                    stream.Position = 0;

                    StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);

                    List<GCodeString> FileTextLines = new List<GCodeString>();

                    int lineNumber = 0;
                    while (!reader.EndOfStream)
                    {
                        string stringLine = reader.ReadLine();

                        FileTextLines.Add(new GCodeString(lineNumber, stringLine));

                        // Indices of contour start lines are appended to the current file's list
                        // as found, e.g. a contour starting on the third line adds 2.
                        if (UtilityMethods.IsNewContourStartLine(stringLine))
                        {
                            this.pmControls.CurrentFile.ContourStartLines.Add(lineNumber);
                        }
                        lineNumber++;
                    }

                    // An empty response leaves lines, bytes and hash unchanged and does not mark a
                    // file as loaded.
                    if (FileTextLines.Count > 0)
                    {
                        this.pmControls.CurrentFile.Lines = FileTextLines;
                        this.pmControls.CurrentFile.LinesCount = FileTextLines.Count;
                        // Bytes and hash are taken from the raw received buffer rather than the
                        // decoded lines, so they match exactly what the server sent.
                        this.pmControls.CurrentFile.FileBytes = stream.ToArray();
                        this.pmControls.CurrentFile.Hash = UtilityMethods.GetHash(stream.ToArray());

                        FileOperations.Instance.FileLoaded = true;
                    }
                }

                stream.Close();
                stream = null;

                this.tcpClient?.Close();
                OnNotificationSent("PMServer ready!");
            }
            catch (Exception ex)
            {
                if (stream != null)
                {
                    stream.Close();
                }

                this.tcpClient?.Close();
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
                OnNotificationSent("PMServer ready!");
            }
            finally
            {
                // Runs even when a critical exception is rethrown, so the receiving flag cannot
                // stay set.
                this.clientState.ReceivingGCode = false;
            }
        }

        /// <summary>
        /// On success the connection is left open for LoadModel's stream and no notification is
        /// raised; closing is left to CloseSocket.
        /// </summary>
        public void Receive3DFromServer(IPAddress address, int port, VisualizationControl visualControl)
        {
            try
            {
                // Create the new client
                this.tcpClient = new TcpClient();

                this.tcpClient.Connect(address, port);
                Logger.LogMessage(string.Format("Connected to server {0}:{1}", address, port), Logger.Level.Info);

                this.VisualControl = visualControl;

                // Load the model directly from the tcp stream
                this.VisualControl.LoadModel(this.tcpClient.GetStream());
            }
            catch (Exception ex)
            {
                this.CloseSocket();
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
                OnNotificationSent("PMServer ready!");
            }
        }

        /// <summary>
        /// A second call finds the field null and does nothing, so repeated calls are harmless.
        /// </summary>
        public void CloseSocket()
        {
            lock (this.syncRoot)
            {
                if (this.tcpClient != null)
                {
                    this.tcpClient.Close();
                    this.tcpClient = null;
                    Logger.LogMessage("Connection to server closed", Logger.Level.Debug);
                }
            }
        }

    }
}
