/*
 * Runs one plugin and keeps it connected to the host over a duplex named-pipe service.
 * ActivatePlugin loads the assembly, creates the first exported IPlugin class, copies its identity
 * into Plugin, opens the channel, announces Initialized and starts a heartbeat timer that repeats
 * that announcement. Only after that does it subscribe to the plugin's state changes and pass
 * Activate to the dispatcher helper. State changes are forwarded to the host, and Deactivated
 * sends a final event, closes the channel and requests shutdown. When the host stops answering,
 * the plugin is asked to deactivate, while host information flows back through UpdateHostInfo.
 */
using System;
using System.ServiceModel;
using System.Xml;
using System.Reflection;
using System.Timers;
using System.Diagnostics;
using GalaSoft.MvvmLight.Messaging;
using Common.Helpers;
using Common.Helpers.Methods;
using Shared.Abstract;
using Shared.Models;
using Shared.Core;
using Shared.Constants;
using Shared.Enumerations;
using Shared.Helpers;
using Plugins.PluginHost.Constants;

namespace Plugins.PluginHost.Core
{
    public sealed class PluginStarterCore : IDisposable
    {
        /// <summary>
        /// Null before the channel opens and again after the Deactivated teardown; the state
        /// handler uses null to choose between forwarding and asking the plugin to deactivate.
        /// </summary>
        private IPluginService _pluginService = null;
        /// <summary>
        /// Built with the entry point and this core, and passed as the duplex callback object when
        /// the channel is created.
        /// </summary>
        private PluginManagerCallback _callback = null;        
        /// <summary>
        /// Set in ActivatePlugin; the state handler and PollHost call Deactivate on it when the
        /// host is unreachable.
        /// </summary>
        private IPlugin _pluginEntryPoint;
        /// <summary>
        /// Points at HandlePluginEventStateChanged from the constructor onward and is attached in
        /// ActivatePlugin once the channel is up.
        /// </summary>
        private EventHandler<Common.EventArgs.EventArgs<PluginState>> PluginStateChangedEventHandler { get; }
        /// <summary>
        /// Overwritten with each incoming state before any branch runs.
        /// </summary>
        private PluginEventType _currentPluginState = PluginEventType.Initialized;                
        /// <summary>
        /// Set by the first Deactivated event, so teardown runs once and later failure paths stop
        /// calling Deactivate again.
        /// </summary>
        private bool _pluginDeactivated = false;
        /// <summary>
        /// Heartbeat timer created in StartPluginConnectionChannel; PollHost disposes and clears it
        /// after a failed call.
        /// </summary>
        private Timer _pollingTimer = null;

        /// <summary>
        /// Filled once from the plugin's getters in ActivatePlugin; its name, version and ID are
        /// stamped on every event sent to the host.
        /// </summary>
        public IPluginContext Plugin { get; } = null;
        /// <summary>
        /// Creates the channel to the host for the callback and endpoint: a duplex named-pipe
        /// channel, which is also an IClientChannel.
        /// </summary>
        internal Func<PluginManagerCallback, string, IPluginService> CreateChannel { get; set; } = (callback, endpointString) =>
            new DuplexChannelFactory<IPluginService>(callback, CreateBinding(), new EndpointAddress(endpointString)).CreateChannel();

        /// <summary>
        /// The host's side of the pipe. The Ui's answers, such as the list of all its control
        /// actions, are larger than the default 64 KB, and the link stays open while the Ui has
        /// nothing to say, as on the Ui's side.
        /// </summary>
        internal static NetNamedPipeBinding CreateBinding() => new NetNamedPipeBinding
        {
            MaxReceivedMessageSize = int.MaxValue,
            MaxBufferSize = int.MaxValue,
            ReaderQuotas = XmlDictionaryReaderQuotas.Max,
            ReceiveTimeout = TimeSpan.MaxValue
        };

        /// <summary>
        /// _hostLock serialises heartbeat ticks and _pluginLock serialises plugin state events;
        /// both paths read _pluginService and _pluginDeactivated.
        /// </summary>
        private readonly object _hostLock = new object();
        private readonly object _pluginLock = new object();

        public PluginStarterCore()
        {
            Plugin = new PluginContext();
            // Stored once, so the same delegate instance is used when subscribing.
            PluginStateChangedEventHandler = HandlePluginEventStateChanged;
        }

        /// <summary>
        /// Example: the first Deactivated event with an open channel sends that state, closes and
        /// disposes the channel, clears it and requests shutdown. A later Deactivated event finds
        /// the flag set and the channel null, and does nothing. Any other state is forwarded while
        /// a channel exists. C# lock is re-entrant on one thread, so an event raised synchronously
        /// from inside Deactivate re-enters here without deadlock.
        /// </summary>
        private void HandlePluginEventStateChanged(object sender, Common.EventArgs.EventArgs<PluginState> args)
        {
            lock (_pluginLock)
            {
                try
                {
                    _currentPluginState = args.Data.PluginEvent;

                    if (args.Data.PluginEvent == PluginEventType.Deactivated && !_pluginDeactivated)
                    {
                        Logger.LogMessage("Deactivating plugin...", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                        _pluginDeactivated = true;

                        if (_pluginService != null)
                        {
                            Logger.LogMessage("Create plugin event", Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);
                            var eventContext = new PluginEventContext()
                            {
                                PluginGUID = Plugin.UniqueID,
                                PluginVersion = Plugin.Version,
                                PluginName = Plugin.Name,
                                PluginState = args.Data
                            };

                            // The final state is sent before the channel closes, so the host still
                            // receives it.
                            _pluginService.PluginEventReady(eventContext);

                            Logger.LogMessage("Try to close IClientChannel", Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);
                            ((IClientChannel)_pluginService).Close();

                            // Close ends the session normally before Dispose; clearing the field
                            // afterwards makes later events skip the forwarding branch.
                            Logger.LogMessage("Try to dispose plugin service", Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);
                            ((IDisposable)_pluginService).Dispose();
                            Logger.LogMessage("Plugin service disposed", Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);
                            _pluginService = null;
                        }
                        else
                            Logger.LogMessage("PluginService is null", Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);

                        Logger.LogMessage("AppShutdown.Start called", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                        // Shutdown is requested even when no channel existed.
                        HelperMethods.RunInDispatcherThread(AppShutdown.Start);
                    }
                    else if(_pluginService != null)
                    {
                        var eventContext = new PluginEventContext()
                        {
                            PluginGUID = Plugin.UniqueID,
                            PluginVersion = Plugin.Version,
                            PluginName = Plugin.Name,
                            PluginState = args.Data
                        };

                        _pluginService.PluginEventReady(eventContext);
                    }
                    else if(!_pluginDeactivated)
                    {
                        Logger.LogMessage("Host has been closed or no connection. Try to Deactivate plugin", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                        
                        // Reached only when no channel exists and deactivation has not begun.
                        _pluginEntryPoint.Deactivate();

                        Logger.LogMessage("Plugin deactivated", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                    }
                }
                catch(EndpointNotFoundException)
                {
                    // The host's pipe is gone; unless teardown has already begun, the add-in's own
                    // Deactivated event then drives the shutdown branch.
                    Logger.LogMessage("Lost connection to plugin server", Logger.Level.Error, PluginStarterConstants.PluginStarterLabel);
                    if (!_pluginDeactivated)
                        _pluginEntryPoint.Deactivate();
                    else
                    {
                        (_pluginService as IClientChannel)?.Abort();
                        // The channel is dropped with Abort rather than Close because the far end
                        // is gone; clearing it keeps later events from using it.
                        _pluginService = null;
                        HelperMethods.RunInDispatcherThread(AppShutdown.Start);
                    }
                }
                catch(Exception exception)
                {
                    // Any other failure, including one from Close, Dispose or Deactivate, ends in
                    // a shutdown request.
                    Logger.Log(exception, Logger.Level.Error, PluginStarterConstants.PluginStarterLabel);
                    HelperMethods.RunInDispatcherThread(AppShutdown.Start);
                }
            }

            // Logged after the lock is released.
            Logger.LogMessage("HandlePluginEventStateChanged exited", Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);
        }

        /// <summary>
        /// Returns true only if an IPlugin class was instantiated, the endpoint is non-empty, and
        /// the channel opened with its first call succeeding. Any exception, for example from
        /// LoadFrom or a type without a parameterless constructor, is logged and yields false.
        /// </summary>
        public bool ActivatePlugin(string pluginPath, string endpoint, string workingDirectory)
        {
            Logger.LogMessage("ActivatePlugin called", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
            try
            {
                bool success = false;

                Logger.LogMessage("Load plugin assembly and look for IPlugin implementation", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                var pluginAssembly = Assembly.LoadFrom(pluginPath);

                Logger.LogMessage("After Assembly.LoadFrom", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                Logger.LogMessage("Before foreach exported types...", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                // Only public types are scanned, and the loop stops at the first class
                // implementing IPlugin whether or not an instance results, so later
                // implementations are never tried.
                foreach (var exportedType in pluginAssembly.GetExportedTypes())
                {
                    if (exportedType.IsClass && typeof (IPlugin).IsAssignableFrom(exportedType))
                    {
                        Logger.LogMessage("IPlugin implementation detected", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                        var plugin = Activator.CreateInstance(exportedType) as IPlugin;
                        if (plugin != null)
                        {
                            Logger.LogMessage("Plugin entry point created", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                            _pluginEntryPoint = plugin;

                            // Identity is copied once; events read it from Plugin rather than
                            // calling the plugin's getters again.
                            Plugin.FilePath   = pluginPath;
                            Plugin.Name        = plugin.GetName();
                            Plugin.IsExecutable = plugin.GetIsExecutable();
                            Plugin.Description = plugin.GetDescription();
                            Plugin.Version = plugin.GetPluginVersion();
                            Plugin.UniqueID = plugin.GetPluginID();                            

                            success = true;
                            break;
                        }
                        else
                        {
                            Logger.LogMessage("Unable to create plugin entry point!", Logger.Level.Warn, PluginStarterConstants.PluginStarterLabel);
                            break;
                        }
                    }
                }

                Logger.LogMessage($"First stage completed: {success}", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                if (success)
                {
                    Logger.LogMessage("plugin entry point has been found - let's initialize connection channel to PM core AppDomain", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                    // An empty endpoint short-circuits before any callback or channel is created.
                    success = !String.IsNullOrEmpty(endpoint) && StartPluginConnectionChannel(endpoint, _pluginEntryPoint);
                }

                Logger.LogMessage($"Second stage completed: {success}", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                if (success)
                {
                    // The working directory is passed to Activate as the single element of its
                    // argument array.
                    object[] pluginActivationArgs = { workingDirectory };

                    Logger.LogMessage("Subscribe to PluginStateChanged event", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                    // Subscribed only after the channel is open, so the handler's forwarding
                    // branch has a channel for the plugin's first state changes.
                    _pluginEntryPoint.PluginStateChanged += PluginStateChangedEventHandler;
                    
                    HelperMethods.RunInDispatcherThread(() => 
                    {
                        Logger.LogMessage("Try to activate plugin", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                        // Activate is run through HelperMethods.RunInDispatcherThread rather than
                        // directly on the calling thread.
                        _pluginEntryPoint.Activate(pluginActivationArgs);
                    });
                }
                
                Logger.LogMessage($"ActivatePlugin completed with result: {success}", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

                return success;
            }
            catch (Exception exception)
            {
                Logger.Log(exception, Logger.Level.Error, PluginStarterConstants.PluginStarterLabel);
                return false;
            }
        }

        /// <summary>
        /// Creates the callback and the channel through CreateChannel, an internal property that
        /// can be replaced, then sends Initialized as the first call over the pipe. An unreachable
        /// endpoint fails at that call, so no timer is started and false is returned.
        /// </summary>
        private bool StartPluginConnectionChannel(string endpointString, IPlugin pluginEntryPoint)
        {
            Logger.LogMessage($"StartPluginConnectionChannel called with args: <{endpointString}>", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);

            try
            {
                Logger.LogMessage("Create new PluginManagerCallback", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                _callback = new PluginManagerCallback(pluginEntryPoint, this);
                
                Logger.LogMessage("Create new DuplexChannelFactory", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                Logger.LogMessage("Create channel", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                _pluginService = CreateChannel(_callback, endpointString);

                Logger.LogMessage("Fire new PluginEventContext", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                var pluginEventContext = new PluginEventContext()
                {
                    PluginGUID = Plugin.UniqueID,
                    PluginVersion = Plugin.Version,
                    PluginName = Plugin.Name,
                    PluginState = new PluginState(PluginEventType.Initialized)
                };

                _pluginService.PluginEventReady(pluginEventContext);
                Logger.LogMessage("Create plug-in polling timer", Logger.Level.Debug, PluginStarterConstants.PluginStarterLabel);
                // The System.Timers.Timer interval is in milliseconds; with AutoReset, Elapsed
                // fires repeatedly on thread-pool threads until the timer is disabled.
                _pollingTimer = new Timer(SharedConstants.HostPollInterval);
                _pollingTimer.Elapsed += PollHost;
                _pollingTimer.AutoReset = true;
                _pollingTimer.Enabled = true;

                Logger.LogMessage($"Return from StartPluginConnectionChannel with result: {true}", Logger.Level.Info, PluginStarterConstants.PluginStarterLabel);
                return true;
            }
            catch (Exception exception)
            {                
                Logger.Log(exception, Logger.Level.Error, PluginStarterConstants.PluginStarterLabel);
                return false;
            }
        }

        /// <summary>
        /// Each tick resends Initialized as a liveness check. Ticks can overlap when a call
        /// outlasts the interval, so _hostLock runs them one at a time. The first failing call
        /// stops, unhooks and disposes the timer and, unless deactivation has already begun, tells
        /// the plugin to Deactivate.
        /// </summary>
        private void PollHost(object sender, ElapsedEventArgs e)
        {
            lock(_hostLock)
            {
                try
                {
                    Logger.LogMessage("PollHost called", Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);
                    var pluginEventContext = new PluginEventContext()
                    {
                        PluginGUID = Plugin.UniqueID,
                        PluginVersion = Plugin.Version,
                        PluginName = Plugin.Name,
                        PluginState = new PluginState(PluginEventType.Initialized)
                    };

                    // Null-conditional because the state handler may have cleared the channel, in
                    // which case the tick does nothing.
                    _pluginService?.PluginEventReady(pluginEventContext);
                }
                catch(Exception exception)
                {
                    Logger.Log(exception, Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);
                    Logger.LogMessage("Exception thrown at PollHost. Deactivation process started", Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);

                    // Checked because a tick queued before the timer was cleared can still fail
                    // and arrive here.
                    if (_pollingTimer != null)
                    {
                        _pollingTimer.Enabled = false;
                        _pollingTimer.Elapsed -= PollHost;
                        _pollingTimer.Dispose();
                        _pollingTimer = null;
                    }

                    // Deactivate runs under _hostLock; any state event it raises takes
                    // _pluginLock, a different lock.
                    if (!_pluginDeactivated)
                        _pluginEntryPoint.Deactivate();

                    Logger.LogMessage("Deactivation process completed", Logger.Level.Trace, PluginStarterConstants.PluginStarterLabel);
                }
            }
        }

        /// <summary>
        /// Handles information pushed by the host. ControlActionsAvailable and ControlsState
        /// contexts pass through unchanged. For HostVisualState only the payload is kept, and a
        /// payload that is not a VisualStatePackage becomes null and is dropped.
        /// </summary>
        internal void UpdateHostInfo(HostInfoContext context)
        {
            switch (context.InfoType)
            {
                case HostInfoType.ControlActionsAvailable:
                    UpdateControlActionsInfo(context);
                    break;
                case HostInfoType.HostVisualState:
                    UpdateHostVisualState(context.Payload as VisualStatePackage);
                    break;
                case HostInfoType.ControlsState:
                    UpdateControlsState(context);
                    break;
                default:
                    Logger.LogMessage($"Unknown {nameof(HostInfoType)} received: {context.InfoType}", Logger.Level.Warn, PluginStarterConstants.PluginStarterLabel);
                    break;
            }
        }

        private void UpdateControlActionsInfo(HostInfoContext context)
        {
            if(context == null)
                return;

            // Does nothing when no entry point has been set.
            _pluginEntryPoint?.UpdateHostInfo(context);
        }

        private void UpdateHostVisualState(VisualStatePackage info)
        {
            if (info == null)
                return;

            // The payload is wrapped in a new HostInfoContext of the same type before being handed
            // to the plugin.
            _pluginEntryPoint?.UpdateHostInfo(new HostInfoContext(HostInfoType.HostVisualState, info));
        }

        private void UpdateControlsState(HostInfoContext context)
        {
            if (context == null)
                return;

            _pluginEntryPoint?.UpdateHostInfo(context);
        }

        /// <summary>
        /// Only the polling timer is released here. The method returns early when no timer exists,
        /// as when activation failed before the channel opened or PollHost already cleared the
        /// field.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // stop polling operations
            if (_pollingTimer == null)
            {
                return;
            }

            // Stop and Enabled = false both halt ticks; Dispose then releases the timer, though
            // the field keeps the reference.
            _pollingTimer.Stop();
            _pollingTimer.Enabled = false;
            _pollingTimer.Dispose();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
