using HidSharp;

using System;
using System.Collections.Generic;

namespace Plugins.Pendant.XHCModule
{
    /// <summary>
    /// Pushes a WHB04B display frame to the pendant as 8-byte feature reports: the reports of a
    /// WHB04BOutputFrame, or a list of ready reports.
    /// </summary>
    public class WHB04BTransmitter : IShuttleTransmitter, IDisposable
    {
        private HidDevice outputChannel;
        private HidStream outputStream;
        private bool disposed;

        public WHB04BTransmitter(HidDevice outputDevice)
        {
            if (outputDevice == null)
            {
                throw new ArgumentNullException("Provided HidDevice can not be null");
            }

            if (outputDevice.GetMaxFeatureReportLength() != 8)
            {
                throw new ArgumentException("Provided HidDevice can not be used as output channel");
            }

            outputChannel = outputDevice;

            if (!outputDevice.TryOpen(out outputStream))
            {
                throw new InvalidOperationException("Could not open output stream");
            }
        }

        public void SendPacket(Object packetToSend)
        {
            if (packetToSend == null)
            {
                throw new ArgumentNullException();
            }

            var reports = packetToSend is WHB04BOutputFrame frame ? frame.Bytes : (IEnumerable<byte[]>)packetToSend;

            if (outputStream == null)
            {
                if (outputChannel == null || !outputChannel.TryOpen(out outputStream))
                {
                    throw new InvalidOperationException("Could not open output stream");
                }
            }

            try
            {
                foreach (var report in reports)
                {
                    outputStream.SetFeature(report);
                }
            }
            catch (Exception) { }
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && outputStream != null)
                {
                    try
                    {
                        outputStream.Close();
                    }
                    catch (ObjectDisposedException) { }
                    outputStream = null;
                    outputChannel = null;
                }

                disposed = true;
            }
        }

        #endregion IDisposable
    }
}
