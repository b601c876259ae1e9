/*
 * Connects MainCore to the rest of the UI through events and builds its TCP link to the
 * controller. Publishers taken from the SimpleIoc container raise ControlActionDone into
 * MainCore's ControlActionEventHandler, while MainCore raises its own ControlsUpdated and
 * ModbusRegisterUpdated events out to subscribers. Each of the three public register methods has
 * an unregister counterpart, and calls should stay balanced, because a repeated += adds the same
 * handler again. StartConnecting rebuilds the link: the TCP client feeds received bytes to the
 * packet handler, the packet builder feeds send requests back to the TCP client, and Connect then
 * runs on a background task.
 */
using System;
using System.Runtime.CompilerServices;
using Common.EventArgs;
using Shared.Core;
using Ui.Abstract;
using Ui.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Controls;
using Shared.Models;
using System.Windows;
using EvlaRix;
using Ui.Network;
using Ui.Controllers.PM;
using static ProtectionRuntime.HiddenStrings;
using Ui.Modbus.ViewModels;
using Ui.Views;
using Ui.Persistence;

namespace Ui.Core
{
    public partial class MainCore
    {
        /// <summary>
        /// Hooks ControlActionEventHandler onto the ControlActionDone event of each listed
        /// container instance. Keyboard input, control panels, dialogs, the plugin manager and the
        /// settings views all feed that one handler. Calling this method a second time without
        /// UnregisterControlActionEventPublishers in between attaches the handler again, so every
        /// action would then be handled twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterControlActionEventPublishers()
        {
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<KeyboardManager>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<AxisControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<FeedRateControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<GCodeControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ManualControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ProgramControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<mToolInfoControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<mProbingControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<RapidRateControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<SpindleControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<MainWindowViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<PluginManager>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ToolTableViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<mTubeDiamControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<UserMacroControlViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<DiagnosticViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<SheetAlignmentViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<MacrosSettingsViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ModbusViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<MacroDialogViewModel>());
            RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ProbingViewModel>());
        }

        /// <summary>
        /// Detaches each listed object from ControlsUpdated. This list is not the same as the
        /// publisher lists: it also covers ClientVisualState and PreviewControlViewModel. Removing
        /// a handler that was never added leaves a C# event unchanged and raises no exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnregisterControlsUpdatedEventSubscribers()
        {
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<KeyboardManager>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<AxisControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<FeedRateControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<GCodeControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ManualControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ProgramControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<mToolInfoControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<mProbingControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<RapidRateControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<SpindleControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<MainWindowViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ClientVisualState>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<PluginManager>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ToolTableViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<mTubeDiamControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<UserMacroControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<Ui.ViewModels.DiagnosticViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<SheetAlignmentViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<PreviewControlViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<MacrosSettingsViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<Modbus.ViewModels.ModbusViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<MacroDialogViewModel>());
            UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ProbingViewModel>());
        }

        /// <summary>
        /// Mirrors RegisterControlActionEventPublishers entry for entry, with the same 22 types in
        /// the same order. The container returns the same instance for each type, so every
        /// publisher hooked there is unhooked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnregisterControlActionEventPublishers()
        {
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<KeyboardManager>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<AxisControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<FeedRateControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<GCodeControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ManualControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ProgramControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<mToolInfoControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<mProbingControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<RapidRateControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<SpindleControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<MainWindowViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<PluginManager>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ToolTableViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<mTubeDiamControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<UserMacroControlViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<DiagnosticViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<SheetAlignmentViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<MacrosSettingsViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<Modbus.ViewModels.ModbusViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<MacroDialogViewModel>());
            UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ProbingViewModel>());
        }

        /// <summary>
        /// Register the publisher for the control action event through <see cref="ControlActionEventHandler"/>.
        /// </summary>
        /// <param name="publisher">The instance that raises the control action done event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterControlActionEventPublisher(IControlActionEventPublisher publisher)
        {
            // A null publisher is skipped without an exception, so it simply adds no events.
            if (null != publisher)
            {
                // After this line the publisher's event holds a reference to this MainCore through
                // the delegate. That reference stays until the matching unregister call removes
                // it.
                publisher.ControlActionDone += ControlActionEventHandler;
            }
        }

        /// <summary>
        /// Register the subscriber that gets notified when the modbus registers are updated through <see cref="ModbusRegisterUpdated"/>.
        /// </summary>
        /// <param name="subscriber">The instance that is subscriber for the modbus register updated event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterModbusUpdatedEventSubscriber(IModbusRegisterUpdatedEventSubscriber subscriber)
        {
            if (null != subscriber)
            {
                // Here MainCore is the source. The subscriber's handler is added to MainCore's own
                // event, so it runs each time MainCore raises ModbusRegisterUpdated. Registering
                // the same subscriber twice makes its handler run twice for each update.
                ModbusRegisterUpdated += subscriber.RegisterStatusUpdatedEventHandler;
            }
        }

        /// <summary>
        /// Unregister the subscriber that gets notified when the modbus registers are updated through <see cref="ModbusRegisterUpdated"/>.
        /// </summary>
        /// <param name="subscriber">The instance that has subscribed for the modbus register updated event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnregisterModbusUpdatedEventSubscriber(IModbusRegisterUpdatedEventSubscriber subscriber)
        {
            if (null != subscriber)
            {
                // Removes one occurrence of the handler. If it was added twice, one copy remains;
                // if it was never added, the event is left as it was.
                ModbusRegisterUpdated -= subscriber.RegisterStatusUpdatedEventHandler;
            }
        }

        /// <summary>
        /// Register the subscriber that gets notified when the controls need to be updated visually through <see cref="ControlsUpdated"/>.
        /// </summary>
        /// <param name="subscriber">The instance that subscribes for the controls updated event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterControlsUpdatedEventSubscriber(IControlsUpdatedEventSubscriber subscriber)
        {
            if (null != subscriber)
            {
                // Works in the same direction as the Modbus event: MainCore raises
                // ControlsUpdated, and this subscriber's handler is called once for each raise and
                // each time it was added.
                ControlsUpdated += subscriber.ControlsUpdatedEventHandler;
            }
        }

        /// <summary>
        /// Unregisters the publisher for the control action event through <see cref="ControlActionEventHandler"/>.
        /// </summary>
        /// <param name="publisher">The instance that raises the control action done event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnregisterControlActionEventPublisher(IControlActionEventPublisher publisher)
        {
            if (null != publisher)
            {
                // Pass the same publisher instance that was registered. Removal matches both that
                // instance's event and this object's handler, so a different instance of the same
                // type would keep the original hook in place.
                publisher.ControlActionDone -= ControlActionEventHandler;
            }
        }

        /// <summary>
        /// Unregister the subscriber that gets notified when the controls need to be updated visually through <see cref="ControlsUpdated"/>.
        /// </summary>
        /// <param name="subscriber">The instance that subscribes for the controls updated event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnregisterControlsUpdatedEventSubscriber(IControlsUpdatedEventSubscriber subscriber)
        {
            if (null != subscriber)
            {
                // After this line MainCore stops calling the subscriber, and its event no longer
                // holds a reference to the subscriber's handler.
                ControlsUpdated -= subscriber.ControlsUpdatedEventHandler;
            }
        }

        /// <summary>
        /// Tears down any existing link and builds a fresh controller link for the given address,
        /// port and reconnect interval, then connects in the background.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartConnecting(IPAddress address, int port, int reconnectInterval)
        {
            Logger.Log(GetText(17394), Logger.Level.Info, "StartConnecting");
            // While Closing is set, no new link is built and no background connect is started.
            if (Closing)
            {
                return;
            }

            // Any loaded file is closed before the controller link is replaced, so no file stays
            // open across the switch to a new connection.
            if (_FileOperations.FileLoaded)
            {
                CloseCurrentFile();
            }

            // Runs before the fields below are overwritten. Once they are reassigned, the old
            // objects can no longer be reached through these fields.
            ReleaseConnection();
            // Every call builds a new TCP client, packet handler and controller, so the handlers
            // wired below apply only to this link. Nothing from the earlier link is reused.
            _tcpClient = new SimpleTcpClient(address, port, reconnectInterval);
            _uiHandler = new UiHandlerPeriph(_tcpClient);
            _controller = new ControlBaseController();
            // All event wiring is done before the background task starts. Status changes and
            // messages raised as soon as Connect runs therefore reach their handlers and are not
            // lost.
            _uiHandler.NotificationSent += HandleNotifications;
            _uiHandler.ClientActionReceived += OnControllerDataReceived;
            _tcpClient.OnConnectionStatusChanged += ConnectionStatus_Changed;
            // Received bytes go from the TCP client to the packet handler, which parses them and
            // raises the packet and notification events wired above.
            _tcpClient.OnMessage += _uiHandler.UartOnSerialActionReceived;
            // Send requests flow the other way, from the packet builder to the TCP client, which
            // writes them to the socket.
            _controller.OutputDataReady += _tcpClient.HandleSendRequest;

            if (_BackgroundTask != null)
            {
                _BackgroundTask = null;
            }

            // The task is created without starting it, so the fault continuation can be attached
            // first. Start then schedules Connect, and this method returns without waiting for the
            // connection to succeed.
            _BackgroundTask = new Task(_tcpClient.Connect);
            // Runs only if Connect throws. t.Exception is the AggregateException that wraps the
            // error, and logging it at Error level also reads it, which marks it as observed. When
            // Connect finishes normally, this continuation does not run, so nothing is logged.
            _BackgroundTask.ContinueWith(t => Logger.Log(t.Exception, Logger.Level.Error), TaskContinuationOptions.OnlyOnFaulted);
            _BackgroundTask.Start();
        }
    }
}
