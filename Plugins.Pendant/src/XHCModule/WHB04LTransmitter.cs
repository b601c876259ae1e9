/*
 * Sends WHB04L output frames to a HID device as six 8-byte feature reports written in a fixed
 * order. The constructor requires a device whose maximum feature report length is 8 and opens its
 * stream immediately, so a device that cannot be opened fails at construction. SendPacket reopens
 * the stream if it has been cleared. Dispose closes the stream and drops both references, after
 * which SendPacket throws.
 */
using HidSharp;

using System;

namespace Plugins.Pendant.XHCModule
{
    public class WHB04LTransmitter : IShuttleTransmitter, IDisposable
    {
        private HidDevice outputChannel;
        private HidStream outputStream;
        private byte day;
        private bool disposed;

        public WHB04LTransmitter(HidDevice outputDevice, byte day)
        {
            if (outputDevice == null)
            {
                throw new ArgumentNullException("Provided HidDevice can not be null");
            }

            // Every report written by SendPacket is exactly 8 bytes, so only devices with that
            // feature report length are accepted.
            if (outputDevice.MaxFeatureReportLength != 8)
            {
                throw new ArgumentException("Provided HidDevice can not be used as output channel");
            }

            outputChannel = outputDevice;
            this.day = day;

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

            WHB04LOutputFrame asFrame;

            try
            {
                // Any other object type causes an InvalidCastException here, which the catch
                // rethrows unchanged.
                asFrame = (WHB04LOutputFrame)packetToSend;
            }
            catch
            {
                throw;
            }

            // TxLenFrame leads every report, so a frame with it left at 0 is rejected before
            // anything is written.
            if (asFrame.TxLenFrame == 0)
            {
                throw new ArgumentException("Wrong packet provided to WHB04L transmitter");
            }

            // After Dispose both the stream and the channel are null, so this path throws "No
            // output channel provided" rather than reopening.
            if (outputStream == null)
            {
                if (outputChannel != null)
                {
                    if (!outputChannel.TryOpen(out outputStream))
                    {
                        throw new InvalidOperationException("Could not open output stream");
                    }
                }
                else
                {
                    throw new InvalidOperationException("No output channel provided");
                }
            }

            // Any exception from SetFeature is swallowed, so a failure partway through leaves the
            // earlier reports sent and the caller gets no signal.
            try
            {
                // Each report starts with TxLenFrame and carries the next seven frame bytes in
                // sequence; fields spill across report boundaries, as ZWCDivMinor does into the
                // third report, so reordering any field shifts everything after it.
                outputStream.SetFeature(new byte[] { asFrame.TxLenFrame, asFrame.MagicMajor, asFrame.MagicMinor, asFrame.Day, asFrame.XWCIntMajor, asFrame.XWCIntMinor, asFrame.XWCDivMajor, asFrame.XWCDivMinor });
                outputStream.SetFeature(new byte[] { asFrame.TxLenFrame, asFrame.YWCIntMajor, asFrame.YWCIntMinor, asFrame.YWCDivMajor, asFrame.YWCDivMinor, asFrame.ZWCIntMajor, asFrame.ZWCIntMinor, asFrame.ZWCDivMajor });
                outputStream.SetFeature(new byte[] { asFrame.TxLenFrame, asFrame.ZWCDivMinor, asFrame.XMCIntMajor, asFrame.XMCIntMinor, asFrame.XMCDivMajor, asFrame.XMCDivMinor, asFrame.YMCIntMajor, asFrame.YMCIntMinor });
                outputStream.SetFeature(new byte[] { asFrame.TxLenFrame, asFrame.YMCDivMajor, asFrame.YMCDivMinor, asFrame.ZMCIntMajor, asFrame.ZMCIntMinor, asFrame.ZMCDivMajor, asFrame.ZMCDivMinor, asFrame.FROMajor });
                outputStream.SetFeature(new byte[] { asFrame.TxLenFrame, asFrame.FROMinor, asFrame.SROMajor, asFrame.SROMinor, asFrame.FeedMajor, asFrame.FeedMinor, asFrame.SovMajor, asFrame.SovMinor });
                // The last report is padded out to 8 bytes with the five NA fields.
                outputStream.SetFeature(new byte[] { asFrame.TxLenFrame, asFrame.Multiplier, asFrame.Measure, asFrame.NA1, asFrame.NA2, asFrame.NA3, asFrame.NA4, asFrame.NA5 });
            }
            catch (Exception) { }
        }
        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls no-ops. An ObjectDisposedException from Close is
        /// ignored, and the channel reference is cleared only when a stream was still held.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (outputStream != null)
                    {
                        try
                        {
                            outputStream.Close();
                        }
                        catch (ObjectDisposedException) { }
                        outputStream = null;

                        if (outputChannel != null)
                        {
                            outputChannel = null;
                        }
                    }
                }

                disposed = true;
            }
        }

        #endregion IDisposable
    }
}
