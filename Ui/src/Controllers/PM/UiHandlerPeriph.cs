 /*
  * Decodes byte packets from a serial peripheral into typed UI events, with one command byte
  * choosing how the rest is read. UartOnSerialActionReceived is the entry point: it reads the
  * command, copies the payload that follows DataToParseOffset into a fresh buffer and passes it to
  * a per-command parser, then raises ClientActionReceived with the result. Device-log and license
  * packets go to singletons instead of raising an event, and a RequestHash packet only raises
  * NotificationSent. The parsers catch their own exceptions, log them and return null. Pin-state
  * decoding reads device settings from the PmControls instance resolved at construction.
  */
 using System;
 using System.Collections.Generic;
 using System.Linq;
 using System.Text;
 using Common;
 using Common.EventArgs;
 using GalaSoft.MvvmLight.Ioc;
 using Shared.Core;
 using Shared.Enumerations;
 using Ui.Constants;
 using Ui.Core;
 using Ui.IO.Batching;
 using Ui.Models;
 using Ui.Models.Licensing;

 namespace Ui.Controllers.PM
 {
     /// <summary>
     /// Turns raw serial packets into ClientActionData events for the UI. Handlers run on the caller's
     /// thread, so the UART's receive thread when wired to its event.
     /// </summary>
     internal class UiHandlerPeriph : Ui.Controllers.PM.IUiHandler
     {
         private readonly object _uart;
         private readonly StateDataParser _stateDataParser;
         private readonly PmControls _pmControls;
         public event EventHandler<Common.EventArgs.EventArgs<ClientActionData>> ClientActionReceived;
         public event EventHandler<Common.EventArgs.EventArgs<string>> NotificationSent;

         /// <summary>
         /// The delegate is copied to a local first so that a subscriber leaving between the null
         /// check and the call cannot turn it null.
         /// </summary>
         protected void OnClientActionReceived(ClientActionData data)
         {
             EventHandler<Common.EventArgs.EventArgs<ClientActionData>> handler = ClientActionReceived;
             if (handler != null)
             {
                 handler(this, new Common.EventArgs.EventArgs<ClientActionData>(data));
             }
         }
 
         protected void OnNotificationSent(string message)
         {
             EventHandler<Common.EventArgs.EventArgs<string>> handler = NotificationSent;
             handler?.Invoke(this, new Common.EventArgs.EventArgs<string>(message) );
         }

         public UiHandlerPeriph(Ui.Controllers.PM.IUart uart)
         {
             _uart = uart;
             _stateDataParser = new StateDataParser();
             // Resolved from the default SimpleIoc container, so PmControls must be registered
             // before this handler is built.
             _pmControls = SimpleIoc.Default.GetInstance<PmControls>();
         }

         /// <summary>
         /// The command position is PMConstants.CMDOffset shifted back by PacketLengthSize before
         /// indexing. A non-byte[] argument or a too-short array throws here, and the caller's try
         /// block catches it.
         /// </summary>
         private static PMCommand GetCommand(object receivedData)
         {
             return (PMCommand) Convert.ToByte(((byte[]) receivedData)[PMConstants.CMDOffset - PMConstants.PacketLengthSize]);
         }

         internal void UartOnSerialActionReceived(object sender, Common.EventArgs.EventArgs<byte[]> serialActionReceivedEventArgs)
         {
             // A packet with null data is dropped without a log entry.
             if (serialActionReceivedEventArgs.Data == null) return;
             try
             {
                 var command = GetCommand(serialActionReceivedEventArgs.Data);
                 // This can be zero or negative when the packet holds no bytes past
                 // DataToParseOffset.
                 var payloadSize = serialActionReceivedEventArgs.Data.Length - PMConstants.DataToParseOffset;

                 // RequestHash is checked before the payload-size test, so it produces the
                 // notification even when the packet carries no payload.
                 if (command == PMCommand.RequestHash)
                 {
                     OnNotificationSent(Core.Resources.Strings.UiHandlerPeriph_UartOnSerialActionReceived_ERROR__Device_response_to_REQUEST_HASH_command_is_invalid_);
                 }
                 else
                 {
                     // Every other command, including unknown ones, is dropped here without
                     // logging when there is no payload. The default warning therefore only
                     // appears for packets that have data.
                     if (payloadSize <= 0)
                     {
                         return;
                     }
                     var buffer = new byte[payloadSize];
                     // Copying the payload to offset zero lets every parser use offsets measured
                     // from the start of the payload.
                     Array.Copy(serialActionReceivedEventArgs.Data, PMConstants.DataToParseOffset, buffer, 0, payloadSize);
                     switch (command)
                     {
                         case PMCommand.NotifyControlChanged:
 
                             var controlChangeInfos = GetControlChangeInfos(buffer);
 
                             // Null means parsing failed and was already logged. An empty list,
                             // from a payload shorter than one record, is still raised as an
                             // event.
                             if (controlChangeInfos == null) return;
                             OnClientActionReceived(new ClientActionData(PMCommand.NotifyControlChanged, controlChangeInfos));
                             break;
 
                         case PMCommand.PinStateChanged:
 
                             // Pin-state packets are discarded until server settings with a device
                             // are available, because the parser needs that device's input and
                             // output pin lists.
                             if (_pmControls.ServerSettings?.Device == null)
                             {
                                 return;
                             }
 
                             var pinStates = _stateDataParser.Parse(buffer, _pmControls.GetMotorsMappingData(),
                                 _pmControls.ServerSettings.Device.InputPins, _pmControls.ServerSettings.Device.OutputPins, _pmControls.PeriphConfig.MotorPeriphs);
                             OnClientActionReceived(new ClientActionData(PMCommand.PinStateChanged, pinStates));
                             break;
 
                         case PMCommand.FileNeeded:
 
                             // The event is raised even when the size check fails and the hash is
                             // null, so subscribers receive null data in that case.
                             var hash = ParseHashResponse(buffer);
                             OnClientActionReceived(new ClientActionData(PMCommand.FileNeeded, hash));
                             break;
 
                         case PMCommand.CloseFile:
 
                             var hashReset = ParseResetHashResponse(buffer);
                             OnClientActionReceived(new ClientActionData(PMCommand.CloseFile, hashReset));
                             break;
 
                         case PMCommand.ChangeStrVal:
                             var strValAction = ParsePeriphControl(buffer);
                             if (strValAction == null) return;
                             OnClientActionReceived(new ClientActionData(PMCommand.ChangeStrVal, strValAction));
                             break;
 
                         case PMCommand.AccessControlStatus:
                             var eventArgs = ReceiveAccControlData(buffer);
                             OnClientActionReceived(new ClientActionData(PMCommand.AccessControlStatus, eventArgs));
                             break;

                         case PMCommand.DeviceLog:
                             // Log and license payloads are handed off here and raise no
                             // ClientActionReceived event.
                             DeviceLogHandler.GetInstance().HandleData(buffer);
                             break;

                         case PMCommand.LicenseData:
                             LicenceManager.Current.ProcessLicenseInfo(buffer);
                             break;
                         default:
                             // The warning lists the command and the payload bytes joined with the
                             // Common_Space string.
                             Logger.LogWarn(
                                 string.Format(
                                     Core.Resources.Strings.UiHandlerPeriph_UartOnSerialActionReceived__Payload_or_Command_is_not_valid_,
                                     command, string.Join(Core.Resources.Strings.Common_Space, buffer)));
                             break;
                     }
                 }
             }
             catch (Exception ex)
             {
                 // Critical exceptions go back up to whoever raised the serial event. All other
                 // exceptions are logged and the packet is dropped.
                 if (Logger.IsCritical(ex)) throw;
                 Logger.Log(ex, Logger.Level.Error, "");
             }
         }
         /// <summary>
         /// Returns null when the payload is shorter than AccControlStatusDataSize, and the caller
         /// still raises the event with that null. The status is read with BitConverter, so it uses
         /// the machine's byte order, and it is cast straight to StateFlags. Unlike the other
         /// parsers, the catch here does not rethrow critical exceptions.
         /// </summary>
         private static ClientState ReceiveAccControlData(object data)
         {
 
             try
             {
                 if (((Array) data).Length < PMConstants.AccControlStatusDataSize)
                 {
                     Logger.LogMessage(Core.Resources.Strings.Common_Error_, Logger.Level.Warn,
                         Core.Resources.Strings.Common_InvalidControlData);
                     return null;
                 }
                 var status = BitConverter.ToInt32((byte[]) data, PMConstants.AccControlStatusOffset);
                 return new ClientState { State = (ClientState.StateFlags)status };
             }
             catch (Exception ex)
             {
                 Logger.Log(ex, Logger.Level.Error, Core.Resources.Strings.Common_InvalidControlData);
             }
             return null;
         }

         /// <summary>
         /// Reads the payload as back-to-back fixed records of ControlInfoSize bytes, each yielding
         /// a UInt16 index, a type byte, a flags byte and a double value. The record count uses
         /// integer division, so trailing bytes are ignored. For example, a 30-byte payload with a
         /// 12-byte record size would yield 2 records and skip the last 6 bytes.
         /// </summary>
         private List<ControlChangeInfo> GetControlChangeInfos(byte[] data)
         {
             try
             {
                 var controlChangesInfo = new List<ControlChangeInfo>();
                 var length = data.Length/PMConstants.ControlInfoSize;
                 for (var i = 0; i < length; i++)
                 {
                    var controlIndex = BitConverter.ToUInt16(data, PMConstants.ControlInfoSize*i + PMConstants.IndexNumberOffset);
                    var controlType = (PMControlType) Convert.ToByte(data[PMConstants.ControlInfoSize*i + PMConstants.ControlTypeOffset]);
                    var controlFlags = data[PMConstants.ControlInfoSize * i + PMConstants.ControlFlagsOffset]; 
                    // Only bit 0 of the flags byte is used; it becomes the boolean passed to
                    // ControlId.
                    var controlInfo = new ControlId(controlIndex, controlType, (controlFlags & 0x01) != 0);
                    var value = BitConverter.ToDouble(data, PMConstants.ControlInfoSize*i + PMConstants.ControlValueOffset);

                    var info = new ControlChangeInfo(controlInfo, value);

                    Logger.LogTrace( $"Control change info parsed. Type: '{info.controlInfo.Type}', Index: '{info.controlInfo.IndexNumber}', Value: '{info.ControlValue}'");
                    controlChangesInfo.Add(info);
                 }
                 return controlChangesInfo;
             }
             catch (Exception ex)
             {
                 // A non-critical failure discards any records already parsed and returns null,
                 // not a partial list.
                 if(Logger.IsCritical(ex))
                 {
                     throw;
                 }

                 Logger.Log(ex, Logger.Level.Error, "");
                 return null;

             }
         }

         /// <summary>
         /// Reads one control's index and type from the same offsets as a change record. The
         /// remaining bytes are decoded as a UTF-8 string whose length is the payload length minus
         /// ControlIDSize. A span running past the array throws, and that failure is returned as
         /// null.
         /// </summary>
         public StrValAction ParsePeriphControl(byte[] data)
         {
             try
             {
                 var indexNumber = BitConverter.ToUInt16(data, (int)PMConstants.IndexNumberOffset);
                 var type = (PMControlType) Convert.ToByte(data[(int)PMConstants.ControlTypeOffset]);
                 var controlId = new ControlId(indexNumber, type, false);

                 string value;

                 value = Encoding.UTF8.GetString(data,
                     (int) PMConstants.ControlValueOffset,
                     data.Length - PMConstants.ControlIDSize);

                 // The action gets a new default CMDHeader, and its ControlId always has the flag
                 // set to false.
                 return new StrValAction(new CMDHeader(), controlId, value);
             }
             catch (Exception ex)
             {
                 if (Logger.IsCritical(ex)) throw;
                 Logger.Log(ex, Logger.Level.Error, "");
                 return null;
             }
         }

         /// <summary>
         /// Returns the same buffer it was given, with no copy, when its length equals HashSize
         /// exactly; any other length gives null.
         /// </summary>
         public byte[] ParseHashResponse(byte[] data)
         {
             try
             {
                 if (data.Length == PMConstants.HashSize)
                 {
                     return data;

                 }
                 return null;
             }
             catch (Exception ex)
             {
                 if (Logger.IsCritical(ex)) throw;
                 Logger.Log(ex, Logger.Level.Error, "");
                 return null;
             }
         }

         /// <summary>
         /// Applies the same exact-HashSize check as ParseHashResponse and is used for CloseFile
         /// packets.
         /// </summary>
         public byte[] ParseResetHashResponse(byte[] data)
         {
             try
             {
                 if (data.Length == PMConstants.HashSize)
                 {
                     return data;
                 }
                 return null;
             }
             catch (Exception ex)
             {
                 if (Logger.IsCritical(ex)) throw;
                 Logger.Log(ex, Logger.Level.Error, "");
                 return null;
             }
         }
     }
 }
