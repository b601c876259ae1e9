using System;
using System.Collections.Generic;
using Common.EventArgs;
using Common.Helpers.Methods;
using Shared.Models;
using Ui._Internal;
using Ui.Enumerations;

namespace Ui.Core
{
    /// <summary>
    /// The parts of the core that the controller link, its teardown and the file handling call.
    /// </summary>
    public partial class MainCore
    {
        /// <summary>
        /// Warns when the server speaks another protocol version.
        /// </summary>
        private ProtocolVersionAlert _protocolVersionAlert;

        /// <summary>
        /// Puts the pin-state diff, the edit timestamps and the version alert in their start state.
        /// </summary>
        private void InitializeDefaults()
        {
            _PinState = PinStateUpdated.None;
            _gCodeWriteTime = DateTime.MinValue;
            _gCodeWriteTimeAfterEdit = DateTime.MinValue;
            _protocolVersionAlert = new ProtocolVersionAlert();
        }

        /// <summary>
        /// Detaches and closes the controller link, so its handlers stop reaching this core.
        /// </summary>
        private void ReleaseConnection()
        {
            if (_controller != null)
            {
                _controller.OutputDataReady -= _tcpClient.HandleSendRequest;
                _controller = null;
            }

            if (_uiHandler != null)
            {
                _uiHandler.NotificationSent -= HandleNotifications;
                _uiHandler.ClientActionReceived -= OnControllerDataReceived;
                _tcpClient.OnMessage -= _uiHandler.UartOnSerialActionReceived;
                _uiHandler = null;
            }

            if (_tcpClient != null)
            {
                _tcpClient.OnConnectionStatusChanged -= ConnectionStatus_Changed;
                _tcpClient.Close();
                _tcpClient = null;
            }
        }

        /// <summary>
        /// Detaches the panels registered in <see cref="RegisterCoreEvents"/> from the core.
        /// </summary>
        private void UnregisterViewModels()
        {
            UnregisterControlsUpdatedEventSubscribers();
            UnregisterControlActionEventPublishers();
        }

        /// <summary>
        /// Detaches the notification handlers that <see cref="RegisterNotificationHandlers"/> attached.
        /// </summary>
        private void UnregisterNotificationHandlers()
        {
            if (_GCodeControlViewModel != null && GCodeControlNotificationsEventHandler != null)
            {
                _GCodeControlViewModel.NotificationSent -= GCodeControlNotificationsEventHandler;
                GCodeControlNotificationsEventHandler = null;
            }

            if (_PreviewControlViewModel != null)
            {
                _PreviewControlViewModel.NotificationSent -= HandleNotifications;
            }
        }

        /// <summary>
        /// Sets the line counters of the file back to zero and reports them with the new file name.
        /// </summary>
        private void ResetFileControls()
        {
            _Controls.SetValue(PMID.CurStringNumberId, 0);
            _Controls.SetValue(PMID.TotalStringsCountId, 0);
            OnControlsUpdated(new HashSet<CompositeID> { PMID.CurStringNumberId, PMID.TotalStringsCountId, PMID.FilePathId });
        }

        /// <summary>
        /// Receives the model of the loaded file from the server again.
        /// </summary>
        private void RefreshVisualization()
        {
            HelperMethods.StartNewTask(StartReceiving3DFile, null);
        }

        /// <summary>
        /// Hands a change of the server protocol version to the version alert.
        /// </summary>
        private void NotifyProtocolVersionChanged()
        {
            _protocolVersionAlert.ControlsUpdatedEventHandler(this, new EventArgs<HashSet<CompositeID>>(new HashSet<CompositeID> { PMID.ServerProtocolVersion }));
        }
    }
}
