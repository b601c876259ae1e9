/*
 * Manages the connection lifecycle between the UI and the core server: wiring view models and
 * notification handlers, tearing everything down on disconnect, and rebuilding after the server
 * address changes. On a settings update, handlers are unregistered, the new address and port are
 * stored, a new connection starts, and handlers are registered again. Teardown detaches each event
 * before dropping its reference, so later events cannot reach discarded objects. Closing the main
 * window runs the same teardown after stopping the progress view and transfer listener.
 * Registration resolves view models from SimpleIoc.Default and subscribes this class to their
 * events.
 */
using System;
using System.Linq;
using System.Windows;
using Ui.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Shared.Core;
using Common.EventArgs;
using Ui.Models;
using Ui.Modbus.ViewModels;

namespace Ui.Core
{
    public partial class MainCore
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HandleSettingsUpdated(object sender, Models.ServerAddressEventArgs args)
        {
            // The static object.Equals also handles null addresses; if both the IP and the port
            // match the current values, nothing is torn down or reconnected.
            if (Equals(args.ServerIp, SrvIP) && args.ServerPort == CmdPort)
                return;

            Shared.Core.Logger.Log("Nothing to reconfigure.", Shared.Core.Logger.Level.Info, "");
            // Handlers are detached before the address changes and reattached after
            // StartConnecting, so the view models end up bound to the newly connected objects
            // rather than the old ones.
            UnregisterCoreEvents(); // Unregister all events from REMOVED INSTANCES of Core objects
            // Settings may have changed
            SrvIP = args.ServerIp;
            // Update ports
            CmdPort = args.ServerPort;
            StartConnecting(SrvIP, CmdPort, CmdReconnectInterval);
            RegisterCoreEvents();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DisconnectFromCore()
        {
            Shared.Core.Logger.Log("", Shared.Core.Logger.Level.Info, "");
            // Update control state
            _Controls.Available = false;
            // Subscribers are told the server is unavailable before any connection objects are
            // released.
            OnServerConnected(_Controls.Available);

            if (_controller != null)
            {
                // Stops the controller's output from being routed to the TCP client's send handler
                // before the controller reference is dropped.
                _controller.OutputDataReady -= _tcpClient.HandleSendRequest;
                _controller = null;
            }

            // End main process
            if (_uiHandler != null)
            {
                _uiHandler.NotificationSent -= HandleNotifications;
                _uiHandler.ClientActionReceived -= OnControllerDataReceived;
                _uiHandler = null;
            }

            if (_tcpClient != null)
            {
                // Detaching the status handler before Close means any status change raised while
                // closing does not reach ConnectionStatus_Changed.
                _tcpClient.OnConnectionStatusChanged -= ConnectionStatus_Changed;
                _tcpClient.Close();
                _tcpClient = null;
            }

            // Close all observers
            if (_GCodeClient != null)
            {
                _GCodeClient.NotificationSent -= HandleNotifications;
                // Sets the close flag on each observer before dropping the reference; the model
                // client is only unsubscribed and gets no such flag.
                _GCodeClient.CanBeClosed = true;
                _GCodeClient = null;
            }
            if (_Render2DClient != null)
            {
                _Render2DClient.NotificationSent -= HandleNotifications;
                _Render2DClient.CanBeClosed = true;
                _Render2DClient = null;
            }
            if (_ModelClient != null)
            {
                _ModelClient.NotificationSent -= HandleNotifications;
                _ModelClient = null;
            }

            // ReadyClosed is set only after every client reference has been cleared.
            ReadyClosed = true;
            // Forces a collection of all generations so the objects released above are reclaimed
            // now rather than later.
            GC.Collect(GC.MaxGeneration);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegisterNotificationHandlers()
        {
            // The main window view model is stored here but is not otherwise used in this method.
            _MainWindowViewModel = SimpleIoc.Default.GetInstance<MainWindowViewModel>();
            _GCodeControlViewModel = SimpleIoc.Default.GetInstance<GCodeControlViewModel>();

            // The delegate is kept in a field so the exact same instance can be removed on the
            // next call; without this, each reconnect would add another subscription and every
            // notification would be handled several times.
            if (GCodeControlNotificationsEventHandler != null)
            {
                _GCodeControlViewModel.NotificationSent -= GCodeControlNotificationsEventHandler;
                GCodeControlNotificationsEventHandler = null;
            }
            GCodeControlNotificationsEventHandler = new EventHandler<EventArgs<string>>(HandleNotifications);
            _GCodeControlViewModel.NotificationSent += GCodeControlNotificationsEventHandler;

            _PreviewControlViewModel = SimpleIoc.Default.GetInstance<PreviewControlViewModel>();
            // Removing before adding keeps at most one HandleNotifications subscription; removing
            // a handler that was never added has no effect.
            _PreviewControlViewModel.NotificationSent -= HandleNotifications;
            _PreviewControlViewModel.NotificationSent += HandleNotifications;

            // Pushes the current control set only when the server is available, so newly
            // subscribed view models start in sync with the existing state.
            if (_Controls.Available)
            {
                OnControlsUpdated(_Controls.ControlsUsed);
            }
        }

        #region Event Handlers

        #region FormEventHandlers

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetGCodeExecuting(bool isExecutingNow)//Function for external usage
        {
            // If no visualization control exists yet, the call is silently ignored.
            if (_VisualizationControl != null)
                _VisualizationControl.SetGCodeExecuting(isExecutingNow);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MainWindowClosed(object sender, EventArgs e)
        {
            // The Closing flag is set first so code that runs during the teardown below can see
            // that the window is shutting down.
            this.Closing = true;
            if (_ProgressView != null)
            {
                EndProcessView();
            }
            if (_transferListener != null)
            {
                _transferListener.Stop();
            }
            // Disconnecting comes after stopping the progress view and the transfer listener, and
            // before the controls are reset with false.
            DisconnectFromCore();
            _Controls.ResetControls(false);
        }

        #endregion FormEventHandlers

        #region ViewModels Primary Registers

        /// <summary>
        /// Registers ViewModels from SimpleIOC
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegisterViewModels()
        {
            // Each view model is resolved from the container and handed to
            // RegisterControlsUpdatedEventSubscriber in this order; a new view model that needs
            // control updates must be added to this list.
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<KeyboardManager>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<AxisControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<FeedRateControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<GCodeControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ManualControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ProgramControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<mToolInfoControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<mProbingControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<RapidRateControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<SpindleControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<MainWindowViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ClientVisualState>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<PluginManager>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ToolTableViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<mTubeDiamControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<UserMacroControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<DiagnosticViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<SheetAlignmentViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<PreviewControlViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<MacrosSettingsViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ModbusViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<MacroDialogViewModel>());
            RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ProbingViewModel>());
        }

        #endregion ViewModels Primary Registers

        #region Register MainCore Events

        /// <summary>
        /// Registers events related to core
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterCoreEvents()
        {
            RegisterControlActionEventPublishers();//DO NOT MOVE IT, IT IS NEEDED TO PUT IT EARLIER!!!
            // View models are registered before the notification handlers, so
            // RegisterNotificationHandlers can push the current controls to subscribers that are
            // already registered.
            RegisterViewModels();
            RegisterNotificationHandlers();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UnregisterCoreEvents()
        {
            // Called from HandleSettingsUpdated before the address changes; it undoes the view
            // model and notification registrations so the following RegisterCoreEvents does not
            // leave duplicate subscriptions.
            UnregisterViewModels();
            UnregisterNotificationHandlers();
        }

        #endregion

        #endregion
    }
}
