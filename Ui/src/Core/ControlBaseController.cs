/*
 * Turns control, subscription, file-transfer and access-control requests into binary command
 * packets and hands each finished packet to subscribers of OutputDataReady instead of sending it
 * itself. Every public or internal Prepare method fills in an action model and its CMDHeader,
 * passes it to the BuildPacket overload for that model type, and raises the event with the result.
 * Each BuildPacket overload allocates a zeroed buffer of exactly Header.PacketLength bytes, writes
 * the header fields at the PMConstants offsets, then writes the payload fields after the header.
 * The packet length must therefore be set on the header before BuildPacket runs, and it must cover
 * every byte the payload writes. Most Prepare methods rethrow critical exceptions and log the
 * rest, while the two access-control methods let exceptions propagate.
 */
using System;
using System.Text;
using GalaSoft.MvvmLight.Ioc;

namespace Ui.Core
{
    /// <summary>
    /// Stateless apart from the shared control service and the event, so one instance can serve any
    /// number of requests in sequence.
    /// </summary>
    internal class ControlBaseController
    {
        /// <summary>
        /// Resolved from the SimpleIoc default container when the instance is created; used only to
        /// convert numeric values and to read the client's configured distance units.
        /// </summary>
        private readonly PmControls pmControls = SimpleIoc.Default.GetInstance<PmControls>();

        /// <summary>
        /// Carries each finished packet; a Prepare call that fails or returns early raises nothing.
        /// </summary>
        public event EventHandler<Common.EventArgs.EventArgs<Byte[]>> OutputDataReady;

        protected void RaiseOutputDataReady(Byte[] data)
        {
            // Reading the delegate into a local first keeps a subscriber that detaches between the
            // null check and the call from causing a null invocation.
            var handler = this.OutputDataReady;

            if (handler != null)
            {
                handler(this, new Common.EventArgs.EventArgs<Byte[]>(data));
            }
        }

        /// <summary>
        /// Sends a button press or release for the control; packets are header plus control ID
        /// only, with no value bytes.
        /// </summary>
        public void PrepareNumValChange(Shared.Models.ControlAction controlAction)
        {
            if (controlAction == null)
            {
                return;
            }

            try
            {
                var action = new Models.ButtonAction();

                action.Header = new Models.CMDHeader
                {
                    PacketLength = (UInt16)(Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.ControlIDSize)
                };

                // Treats the value as a pressed flag with a tolerance: 1.0 gives a difference of 0
                // and so ButtonPressed, and any value whose distance from 1 is not below
                // DoubleValueDifference gives ButtonReleased.
                action.Header.Command = Math.Abs(controlAction.ControlValue - 1) < Common.Constants.CommonSharedConstants.DoubleValueDifference
                    ? Shared.Enumerations.PMCommand.ButtonPressed
                    : Shared.Enumerations.PMCommand.ButtonReleased;

                // Unlike the other control packets, the caller's modifiers are carried through and
                // written into the header by BuildPacket.
                action.Header.Modifiers = controlAction.Modifiers;
                action.ControlInfo = new Models.ControlId(controlAction.ControlID.IndexNumber, controlAction.ControlID.ControlType, false);

                var data = BuildPacket(action);
                this.RaiseOutputDataReady(data);
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown so they reach upper layers; all other failures
                // are only logged and the event is not raised.
                if (Shared.Core.Logger.IsCritical(ex))
                {
                    throw;
                }

                Shared.Core.Logger.Log(ex, Shared.Core.Logger.Level.Error);
            }
        }

        /// <summary>
        /// Sends a numeric value as a double after the control ID, with the header sized for
        /// header, control ID and value.
        /// </summary>
        public void PrepareNumValSendDouble(Shared.Models.ControlAction controlAction)
        {
            Double controlValue;
            Byte[] data;

            if (controlAction == null)
            {
                return;
            }

            try
            {
                // Controls flagged for conversion have their value converted from the client's
                // configured distance units to metric before sending, so the packet always carries
                // metric values for those controls; other values pass through unchanged.
                controlValue = controlAction.ControlID.UnitConversionNecessary
                    ? this.pmControls.ConvertControlValue(
                        this.pmControls.ClientSettings.System.DistanceUnits,
                        Common.Collections.DistanceUnits.Metric,
                        controlAction.ControlValue,
                        false)
                    : controlAction.ControlValue;

                data = BuildPacket(new Models.NumValAction
                {
                    Header = new Models.CMDHeader(
                        (UInt32)(Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.ControlIDSize + Constants.PMConstants.ControlValueSize),
                        Shared.Enumerations.PMCommand.ChangeNumVal,
                        Shared.Enumerations.CMDModifiers.None),
                    ControlInfo = new Models.ControlId(
                        controlAction.ControlID.IndexNumber,
                        controlAction.ControlID.ControlType,
                        false),
                    Value = controlValue
                });

                this.RaiseOutputDataReady(data);
            }
            catch (Exception ex)
            {
                if (Shared.Core.Logger.IsCritical(ex))
                {
                    throw;
                }

                Shared.Core.Logger.Log(ex, Shared.Core.Logger.Level.Error);
            }
        }

        /// <summary>
        /// Sends a string value whose length is variable, so the packet length is computed from the
        /// encoded text.
        /// </summary>
        public void PrepareStrValSend(Shared.Models.ControlAction controlAction)
        {
            UInt32 size;
            Byte[] data;

            if (controlAction == null)
            {
                return;
            }

            try
            {
                // Fixed part of the packet; the string bytes are added on top of this.
                size = (UInt32)(Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.ControlIDSize);
                data = BuildPacket(new Models.StrValAction
                {
                    Header = new Models.CMDHeader(
                        size + (UInt32)Encoding.UTF8.GetByteCount(controlAction.ControlStrValue),
                        Shared.Enumerations.PMCommand.ChangeStrVal,
                        Shared.Enumerations.CMDModifiers.None),
                    ControlInfo = new Models.ControlId(
                        controlAction.ControlID.IndexNumber,
                        controlAction.ControlID.ControlType,
                        false),
                    Value = controlAction.ControlStrValue
                });

                this.RaiseOutputDataReady(data);
            }
            catch (Exception ex)
            {
                if (Shared.Core.Logger.IsCritical(ex))
                {
                    throw;
                }

                Shared.Core.Logger.Log(ex, Shared.Core.Logger.Level.Error);
            }
        }

        /// <summary>
        /// The caller must already have set the action's header, including a PacketLength large
        /// enough for all listed controls; nothing here computes it.
        /// </summary>
        public void PrepareSubscribeAction(Models.SubscribeAction action)
        {
            if (action == null)
            {
                return;
            }

            try
            {
                var data = BuildPacket(action);
                this.RaiseOutputDataReady(data);
            }
            catch (Exception ex)
            {
                if (Shared.Core.Logger.IsCritical(ex))
                {
                    throw;
                }

                // Unlike the other Prepare methods, failures here are logged at Info level rather
                // than Error.
                Shared.Core.Logger.Log(ex, Shared.Core.Logger.Level.Info);
            }
        }

        /// <summary>
        /// Builds a header-only packet; the body of FileOpenedSize bytes stays zero because
        /// BuildPacket writes only the length and command.
        /// </summary>
        public void PrepareFileReadyToOpen()
        {
            try
            {
                var data = BuildPacket(new Models.FileReadyToOpen(
                    new Models.CMDHeader(
                        (UInt32)(Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.FileOpenedSize),
                        Shared.Enumerations.PMCommand.FileReadyToOpen,
                        Shared.Enumerations.CMDModifiers.None)));

                this.RaiseOutputDataReady(data);
            }
            catch (Exception ex)
            {
                if (Shared.Core.Logger.IsCritical(ex))
                {
                    throw;
                }

                Shared.Core.Logger.Log(ex, Shared.Core.Logger.Level.Error);
            }
        }

        /// <summary>
        /// Announces a file with its metadata only; the contents of readBuffer are not placed into
        /// this packet, only its length.
        /// </summary>
        public void PrepareFileReadyAction(
            String filePath,
            Byte[] readBuffer,
            Int32 length,
            Byte[] hash,
            Boolean isCompressed)
        {
            UInt16 size;
            Models.FileReadyAction action;
            Shared.Enumerations.CMDModifiers modifiers;

            try
            {
                // FileSize comes from the buffer's array length while FileLength comes from the
                // separate length argument, so the two can differ when the buffer is only partly
                // filled. A null readBuffer or filePath throws here and is logged.
                action = new Models.FileReadyAction
                {
                    FileSize = (UInt32)readBuffer.Length,
                    Hash = hash,
                    FileLength = (UInt32)length,
                    FilePathLength = (UInt32)Encoding.UTF8.GetByteCount(filePath),
                    FilePath = filePath
                };

                // Sum of the fixed fields plus the UTF-8 byte count of the path, narrowed to
                // UInt16 before being passed to the header.
                size = (UInt16)(Constants.PMConstants.CMDHeaderSize +
                                Constants.PMConstants.FileSizeFieldSize +
                                Constants.PMConstants.HashSize +
                                Constants.PMConstants.FileLengthFieldSize +
                                Constants.PMConstants.FilePathLengthSize +
                                action.FilePathLength);

                // The compressed flag travels only as a header modifier; the rest of the layout is
                // the same either way.
                if (isCompressed)
                {
                    modifiers = Shared.Enumerations.CMDModifiers.Compressed;
                }
                else
                {
                    modifiers = Shared.Enumerations.CMDModifiers.None;
                }

                    action.Header = new Models.CMDHeader(
                        size,
                        Shared.Enumerations.PMCommand.FileReady,
                        modifiers);

                var data = BuildPacket(action);
                this.RaiseOutputDataReady(data);
            }
            catch (Exception ex)
            {
                if (Shared.Core.Logger.IsCritical(ex))
                {
                    throw;
                }

                Shared.Core.Logger.Log(ex, Shared.Core.Logger.Level.Error);
            }
        }

        /// <summary>
        /// Mirrors PrepareFileReadyToOpen with the FileReadyToClose command, again producing a
        /// header with a zeroed FileOpenedSize body.
        /// </summary>
        public void PrepareFileReadyToClose()
        {
            try
            {
                var data = BuildPacket(new Models.FileReadyToClose(
                new Models.CMDHeader(
                    (UInt32)(Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.FileOpenedSize),
                    Shared.Enumerations.PMCommand.FileReadyToClose,
                    Shared.Enumerations.CMDModifiers.None)));
                this.RaiseOutputDataReady(data);
            }
            catch (Exception ex)
            {
                if (Shared.Core.Logger.IsCritical(ex))
                {
                    throw;
                }

                Shared.Core.Logger.Log(ex, Shared.Core.Logger.Level.Error);
            }
        }

        /// <summary>
        /// Has no try/catch, so any exception from BuildPacket reaches the caller.
        /// </summary>
        internal void PrepareAcControlRoAction(Models.AccessControlSetReadonlyAction action)
        {
            Byte[] data;

            if (action == null)
            {
                // A null action is only logged as a warning using resource strings, and nothing is
                // sent.
                Shared.Core.Logger.LogMessage(Resources.Strings.AccessControlOnlyInUi, Shared.Core.Logger.Level.Warn, Resources.Strings.AccessControlErrorHash);
                return;
            }

            action.Header = new Models.CMDHeader(
            (UInt32)(Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.HashSize + 4),
            Shared.Enumerations.PMCommand.AccessControlSetReadOnly,
            Shared.Enumerations.CMDModifiers.None);

            data = BuildPacket(action);

            this.RaiseOutputDataReady(data);
        }

        /// <summary>
        /// Also without exception handling; the packet holds the old and new hash, each HashSize
        /// bytes.
        /// </summary>
        internal void PrepareAcControlChangePwdAction(Models.AccessControlChangePwdAction action)
        {
            Byte[] data;

            if (action == null)
            {
                Shared.Core.Logger.LogMessage(Resources.Strings.AccessControlOnlyInUi, Shared.Core.Logger.Level.Warn, Resources.Strings.AccessControlErrorHash);
                return;
            }

            action.Header = new Models.CMDHeader(
                (UInt32)(Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.HashSize + Constants.PMConstants.HashSize),
                Shared.Enumerations.PMCommand.AccessControlChangePwd,
                Shared.Enumerations.CMDModifiers.None);

            data = BuildPacket(action);

            this.RaiseOutputDataReady(data);
        }

        /// <summary>
        /// Lays out any number of controls one after another: control i starts at CMDHeaderSize + i
        /// * ControlIDSize, with its index number at the start of that slot and its type at
        /// ControlTypeOffset inside it.
        /// </summary>
        private static Byte[] BuildPacket(Models.SubscribeAction action)
        {
            Byte[] packet;
            Byte[] packetLength;
            Byte[] indexNumber;

            if (action == null)
            {
                return null;
            }

            // Holds the action's monitor while its fields are read, so code that locks the same
            // object cannot change it during the build.
            lock (action)
            {
                packet = new Byte[(Int32)action.Header.PacketLength];
                packetLength = BitConverter.GetBytes(action.Header.PacketLength);
                // Copies every byte BitConverter produces for the length to the start of the
                // packet, then puts the command at byte 2.
                Array.Copy(packetLength, 0, packet, 0, packetLength.Length);
                packet[2] = Convert.ToByte(action.Header.Command);

                // The loop writes past the buffer if ControlsInfo has more entries than the
                // header's PacketLength allows, which throws and is logged by the caller.
                for (Int32 i = 0; i < action.ControlsInfo.Length; i++)
                {
                    indexNumber = BitConverter.GetBytes(action.ControlsInfo[i].IndexNumber);
                    Array.Copy(indexNumber, 0, packet, Constants.PMConstants.CMDHeaderSize + i * Constants.PMConstants.ControlIDSize, indexNumber.Length);
                    packet[Constants.PMConstants.CMDHeaderSize + i * Constants.PMConstants.ControlIDSize + Constants.PMConstants.ControlTypeOffset] =
                        Convert.ToByte(action.ControlsInfo[i].Type);
                }
            }

            return packet;
        }

        private static Byte[] BuildPacket(Models.StrValAction action)
        {
            Byte[] packet;
            Byte[] packetLength;
            Byte[] indexNumber;
            Byte[] value;

            if (action == null)
            {
                return null;
            }

            lock (action)
            {
                // Buffer starts zeroed, so any byte not written below is sent as 0.
                packet = new Byte[(Int32)action.Header.PacketLength];
                packetLength = BitConverter.GetBytes(action.Header.PacketLength);
                // Only PacketLengthSize bytes of the length go to the length slot.
                Array.Copy(packetLength, 0, packet, (Int32)Constants.PMConstants.PacketLengthOffset, (Int32)Constants.PMConstants.PacketLengthSize);
                packet[(Int32)Constants.PMConstants.CMDOffset] = Convert.ToByte(action.Header.Command);
                // Byte index 2 of the BitConverter output of the length goes into its own header
                // slot, PacketLengthHighByteOffset.
                packet[(Int32)Constants.PMConstants.PacketLengthHighByteOffset] = packetLength[2];

                indexNumber = BitConverter.GetBytes(action.ControlInfo.IndexNumber);
                Array.Copy(indexNumber, 0, packet, Constants.PMConstants.ControlIDOffset + Constants.PMConstants.IndexNumberOffset, indexNumber.Length);
                packet[Constants.PMConstants.ControlIDOffset + Constants.PMConstants.ControlTypeOffset] = Convert.ToByte(action.ControlInfo.Type);

                // Encoded with UTF-8 to match the byte count used for PacketLength, so the text
                // ends exactly at the end of the packet.
                value = Encoding.UTF8.GetBytes(action.Value);
                Array.Copy(value, 0, packet, Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.ControlIDSize, value.Length);
            }

            return packet;
        }

        /// <summary>
        /// Writes length, command and modifiers into the header, then the control ID; no value
        /// field follows.
        /// </summary>
        private static Byte[] BuildPacket(Models.ButtonAction action)
        {
            Byte[] packet;
            Byte[] packetLength;
            Byte[] indexNumber;

            if (action == null)
            {
                return null;
            }

            lock (action)
            {
                packet = new Byte[(Int32)action.Header.PacketLength];
                packetLength = BitConverter.GetBytes(action.Header.PacketLength);
                Array.Copy(packetLength, 0, packet, (Int32)Constants.PMConstants.PacketLengthOffset, packetLength.Length);
                packet[(Int32)Constants.PMConstants.CMDOffset] = Convert.ToByte(action.Header.Command);
                packet[(Int32)Constants.PMConstants.CMDHeaderModifiersOffset] = Convert.ToByte(action.Header.Modifiers);

                indexNumber = BitConverter.GetBytes(action.ControlInfo.IndexNumber);
                Array.Copy(indexNumber, 0, packet, Constants.PMConstants.ControlIDOffset + Constants.PMConstants.IndexNumberOffset, indexNumber.Length);
                packet[Constants.PMConstants.ControlIDOffset + Constants.PMConstants.ControlTypeOffset] = Convert.ToByte(action.ControlInfo.Type);
            }

            return packet;
        }

        /// <summary>
        /// Control ID followed by the double at ControlIDOffset + ControlValueOffset; BitConverter
        /// yields 8 bytes in the machine's byte order.
        /// </summary>
        private static Byte[] BuildPacket(Models.NumValAction action)
        {
            Byte[] packet;
            Byte[] packetLength;
            Byte[] indexNumber;
            Byte[] value;
            Int32 valueOffset;

            if (action == null)
            {
                return null;
            }

            lock (action)
            {
                packet = new Byte[(Int32)action.Header.PacketLength];
                packetLength = BitConverter.GetBytes(action.Header.PacketLength);
                Array.Copy(packetLength, 0, packet, (Int32)Constants.PMConstants.PacketLengthOffset, packetLength.Length);
                packet[(Int32)Constants.PMConstants.CMDOffset] = Convert.ToByte(action.Header.Command);

                indexNumber = BitConverter.GetBytes(action.ControlInfo.IndexNumber);
                Array.Copy(indexNumber, 0, packet, Constants.PMConstants.ControlIDOffset + Constants.PMConstants.IndexNumberOffset, indexNumber.Length);
                packet[Constants.PMConstants.ControlIDOffset + Constants.PMConstants.ControlTypeOffset] = Convert.ToByte(action.ControlInfo.Type);

                value = BitConverter.GetBytes(action.Value);
                valueOffset = Constants.PMConstants.ControlIDOffset + Constants.PMConstants.ControlValueOffset;
                Array.Copy(value, 0, packet, valueOffset, value.Length);
            }

            return packet;
        }

        /// <summary>
        /// Layout after the header is FileSize, Hash, FileLength, FilePathLength, then the UTF-8
        /// path; each field starts where the previous fixed-size field ends.
        /// </summary>
        private static Byte[] BuildPacket(Models.FileReadyAction action)
        {
            Byte[] packet;
            Byte[] filePath;

            if (action == null)
            {
                return null;
            }

            lock (action)
            {
                packet = new Byte[(Int32)action.Header.PacketLength];
                Array.Copy(
                    BitConverter.GetBytes(action.Header.PacketLength),
                    0,
                    packet,
                    (Int32)Constants.PMConstants.PacketLengthOffset,
                    (Int32)Constants.PMConstants.PacketLengthSize);
                packet[(Int32)Constants.PMConstants.CMDOffset] = Convert.ToByte(action.Header.Command);

                Array.Copy(
                    BitConverter.GetBytes(action.FileSize),
                    0,
                    packet,
                    (Int32)Constants.PMConstants.CMDHeaderSize,
                    (Int32)Constants.PMConstants.FileSizeFieldSize);

                // Exactly HashSize bytes are copied, so a hash shorter than HashSize throws and
                // the caller logs it without raising the event.
                Array.Copy(
                    action.Hash,
                    0,
                    packet,
                    Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.FileSizeFieldSize,
                    (Int32)Constants.PMConstants.HashSize);

                Array.Copy(
                    BitConverter.GetBytes(action.FileLength),
                    0,
                    packet,
                    Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.FileSizeFieldSize + Constants.PMConstants.HashSize,
                    (Int32)Constants.PMConstants.FileLengthFieldSize);

                Array.Copy(
                    BitConverter.GetBytes(action.FilePathLength),
                    0,
                    packet,
                    Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.FileSizeFieldSize + Constants.PMConstants.HashSize +
                    Constants.PMConstants.FileLengthFieldSize,
                    (Int32)Constants.PMConstants.FilePathLengthSize);

                // Path bytes fill the rest of the packet, matching the FilePathLength byte count
                // added to the size in PrepareFileReadyAction.
                filePath = Encoding.UTF8.GetBytes(action.FilePath);
                Array.Copy(
                    filePath,
                    0,
                    packet,
                    Constants.PMConstants.CMDHeaderSize + Constants.PMConstants.FileSizeFieldSize + Constants.PMConstants.HashSize +
                    Constants.PMConstants.FileLengthFieldSize + Constants.PMConstants.FilePathLengthSize,
                    filePath.Length);

                // Modifiers go into their own header slot, so writing them after the body does not
                // alter the earlier fields.
                packet[(Int32)Constants.PMConstants.CMDHeaderModifiersOffset] = Convert.ToByte(action.Header.Modifiers);
            }

            return packet;
        }

        /// <summary>
        /// Header-only packet: length and command, nothing else.
        /// </summary>
        private static Byte[] BuildPacket(Models.FileReadyToOpen action)
        {
            Byte[] packet;
            Byte[] packetLength;

            if (action == null)
            {
                return null;
            }

            lock (action)
            {
                packet = new Byte[(Int32)action.Header.PacketLength];
                packetLength = BitConverter.GetBytes(action.Header.PacketLength);
                Array.Copy(packetLength, 0, packet, (Int32)Constants.PMConstants.PacketLengthOffset, packetLength.Length);
                packet[(Int32)Constants.PMConstants.CMDOffset] = Convert.ToByte(action.Header.Command);
            }

            return packet;
        }

        /// <summary>
        /// Same layout as FileReadyToOpen, differing only in the command byte taken from the
        /// header.
        /// </summary>
        private static Byte[] BuildPacket(Models.FileReadyToClose action)
        {
            Byte[] packet;
            Byte[] packetLength;

            if (action == null)
            {
                return null;
            }

            lock (action)
            {
                packet = new Byte[(Int32)action.Header.PacketLength];
                packetLength = BitConverter.GetBytes(action.Header.PacketLength);
                Array.Copy(packetLength, 0, packet, (Int32)Constants.PMConstants.PacketLengthOffset, packetLength.Length);
                packet[(Int32)Constants.PMConstants.CMDOffset] = Convert.ToByte(action.Header.Command);
            }

            return packet;
        }

        /// <summary>
        /// Hash goes at AccControlFirstHashOffset and the 4-byte flag directly after it; the flag's
        /// position follows the actual hash array length, so the layout matches the header size
        /// only when the hash is HashSize bytes long.
        /// </summary>
        private static Byte[] BuildPacket(Models.AccessControlSetReadonlyAction action)
        {
            Byte[] packet;
            Byte[] packetLength;

            if (action == null)
            {
                return null;
            }

            lock (action)
            {
                packet = new Byte[(Int32)action.Header.PacketLength];
                packetLength = BitConverter.GetBytes(action.Header.PacketLength);
                Array.Copy(packetLength, 0, packet, (Int32)Constants.PMConstants.PacketLengthOffset, packetLength.Length);
                packet[(Int32)Constants.PMConstants.CMDOffset] = Convert.ToByte(action.Header.Command);
                packet[(Int32)Constants.PMConstants.CMDHeaderModifiersOffset] = Convert.ToByte(action.Header.Modifiers);

                Array.Copy(action.Hash, 0, packet, Constants.PMConstants.AccControlFirstHashOffset, action.Hash.Length);
                // Convert.ToInt32 turns true into 1 and false into 0, sent as a 32-bit integer.
                Array.Copy(
                    BitConverter.GetBytes(Convert.ToInt32(action.Readonly)),
                    0,
                    packet,
                    Constants.PMConstants.AccControlFirstHashOffset + action.Hash.Length,
                    4);
            }

            return packet;
        }

        /// <summary>
        /// Both hashes are copied at fixed offsets with a fixed HashSize length, so either array
        /// must hold at least HashSize bytes or the copy throws to the caller.
        /// </summary>
        private static Byte[] BuildPacket(Models.AccessControlChangePwdAction action)
        {
            Byte[] packet;
            Byte[] packetLength;

            if (action == null)
            {
                return null;
            }

            lock (action)
            {
                packet = new Byte[(Int32)action.Header.PacketLength];
                packetLength = BitConverter.GetBytes(action.Header.PacketLength);
                Array.Copy(packetLength, 0, packet, (Int32)Constants.PMConstants.PacketLengthOffset, packetLength.Length);
                packet[(Int32)Constants.PMConstants.CMDOffset] = Convert.ToByte(action.Header.Command);
                packet[(Int32)Constants.PMConstants.CMDHeaderModifiersOffset] = Convert.ToByte(action.Header.Modifiers);

                Array.Copy(action.OldHash, 0, packet, Constants.PMConstants.AccControlFirstHashOffset, (Int32)Constants.PMConstants.HashSize);
                Array.Copy(action.NewHash, 0, packet, Constants.PMConstants.AccControlSecondHashOffset, (Int32)Constants.PMConstants.HashSize);
            }

            return packet;
        }
    }
}
