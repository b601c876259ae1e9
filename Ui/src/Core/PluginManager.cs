/*
 * Starts plugins in separate starter processes, tracks them, and relays data between the host UI
 * and each plugin over callback channels. LookForPlugins and InstallPlugin fill PluginsAvailable
 * and start the plugins that the settings mark active. Each plugin then reports events through
 * HandlePluginEvent. Activation stores its callback, which every later send (visual state,
 * available controls, control values, execute, deactivate) requires. A single shared timer checks
 * check-in times, kills plugins that have gone silent and restarts them within a retry limit. Most
 * paths that walk or change PluginsAvailable hold myLockObject, and state changes are published
 * through PluginManagerStateChanged.
 */
using Common.EventArgs;
using GalaSoft.MvvmLight.Ioc;
using Shared.Abstract;
using Shared.Enumerations;
using Shared.Helpers;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Ui.Abstract;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using Ui.ViewModels;
using Shared.Core;
using Shared.Constants;
using Common.Constants;
using static Shared.Core.Logger;

namespace Ui.Core
{
    public partial class PluginManager : IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Interface IControlsUpdatedEventSubscriber implementation
        /// <summary>
        /// Set once in the constructor to ControlsUpdatedEventHandlerMethod, so a publisher can
        /// invoke this delegate with the set of changed control ids and have those values forwarded
        /// to subscribed plugins.
        /// </summary>
        public EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }
        #endregion Interface IControlsUpdatedEventSubscriber implementation

        /// <summary>
        /// Carries every plugin state transition, the published plugin list and installation
        /// failures to the UI, through a PluginManagerEventContext. With no subscribers, raising it
        /// does nothing.
        /// </summary>
        public event EventHandler<Common.EventArgs.EventArgs<PluginManagerEventContext>> PluginManagerStateChanged;
        protected void OnPluginManagerStateChanged(PluginManagerEventContext data)
        {
            this.PluginManagerStateChanged?.Invoke(this, new Common.EventArgs.EventArgs<PluginManagerEventContext>(data));
        }

        /// <summary>
        /// Raised for control actions from a plugin whose control id has no registered keyboard
        /// command, so subscribers can carry the action out.
        /// </summary>
        public event EventHandler<Common.EventArgs.EventArgs<ControlAction>> ControlActionDone;
        protected void OnControlActionDone(ControlAction action)
        {
            this.ControlActionDone?.Invoke(this, new Common.EventArgs.EventArgs<ControlAction>(action));
        }

        /// <summary>
        /// One entry per discovered plugin, found through the key's equality. The PluginStateData
        /// value holds the process, callback, subscriptions, check-in time and restart count that
        /// the other methods read and change.
        /// </summary>
        public Dictionary<IPluginContext, PluginStateData> PluginsAvailable { get; set; }
        /// <summary>
        /// Set to true each time UpdatePluginsActivityState publishes the plugin list.
        /// </summary>
        public bool PluginsUpdated { get; set; }
        public Dictionary<CompositeID, ControlActionData> PluginControls { get; set; }

        /// <summary>
        /// Guards PluginsAvailable and the per-plugin subscriptions against the timer thread and
        /// the service threads. C# locks are re-entrant, so a locked path that calls back into the
        /// alive check on the same thread does not block itself.
        /// </summary>
        private object myLockObject = null;

        /// <summary>
        /// Stays empty until LookForPlugins finds the shared module. It is then set to the plugins
        /// folder beside the executing assembly.
        /// </summary>
        private string pathToPluginsFolder = string.Empty;
        private PmControls pmControls;
        private ClientVisualState visualState;
        /// <summary>
        /// A single timer for all plugins. Each call to StartIsPluginAliveTimer disposes it and
        /// creates a new one, so the latest plugin start sets the schedule.
        /// </summary>
        private Timer isPluginAliveTimer;
        private PluginService pluginService;
        private KeyboardManager keyboardManager;

        /// <summary>
        /// Initializes a new instance of the PluginManager class.
        /// </summary>
        public PluginManager()
        {
            this.myLockObject = new object();
            this.pathToPluginsFolder = string.Empty;
            // These three instances come from the SimpleIoc default container, so they must be
            // registered before a PluginManager is built.
            this.pmControls = SimpleIoc.Default.GetInstance<PmControls>();
            this.visualState = SimpleIoc.Default.GetInstance<ClientVisualState>();
            this.PluginsAvailable = new Dictionary<IPluginContext, PluginStateData>();
            this.PluginControls = new Dictionary<CompositeID, ControlActionData>();
            this.keyboardManager = SimpleIoc.Default.GetInstance<KeyboardManager>();
            // The service gets this manager, and its ActualEndpointAddress is passed to each
            // starter process as the endpoint argument.
            this.pluginService = new PluginService(this);
            // Bound here so the delegate exists before any publisher can read
            // ControlsUpdatedEventHandler.
            this.ControlsUpdatedEventHandler = new EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>>(this.ControlsUpdatedEventHandlerMethod);
        }

        /// <summary>
        /// A parameter of None is dropped. Any other value, including several flags combined, is
        /// sent as visual state to every plugin, along with its last requested control list.
        /// </summary>
        internal void RaiseVisualStateChangeRequests(HostParameter hostParameter)
        {
            if (hostParameter != HostParameter.None)
            {
                this.NotifyHostClientProperty(hostParameter);
            }
        }

        /// <summary>
        /// Update subscribed controls for all plugins
        /// </summary>
        private void ControlsUpdatedEventHandlerMethod(object sender, Common.EventArgs.EventArgs<HashSet<CompositeID>> arg)
        {
            // Without plugins the lock is not taken at all. Otherwise every plugin's state is
            // updated under the lock, so subscriptions cannot be replaced partway through the
            // loop.
            if (this.PluginsAvailable.Count > 0)
            {
                lock (this.myLockObject)
                {
                    foreach (var pluginState in this.PluginsAvailable.Values)
                    {
                        this.UpdatePluginControls(pluginState, arg.Data);
                    }
                }
            }
        }

        /// <summary>
        /// Get controls that are subscribed by the plugin and send the updated data back to the plugin
        /// </summary>
        private void UpdatePluginControls(PluginStateData pluginState, IEnumerable<CompositeID> currentControlID)
        {
            // A plugin is skipped until it has activated and so has a callback, and also when it
            // has no subscriptions of either kind.
            if (pluginState == null)
            {
                return;
            }

            if (pluginState.ServiceCallback == null)
            {
                return;
            }

            if (pluginState.SubscribedControls == null)
            {
                return;
            }

            if (currentControlID == null)
            {
                return;
            }

            if (pluginState.SubscribedControls.Count == 0 && pluginState.SubscribedStringControls.Count == 0)
            {
                return;
            }


            var stringControls = new List<StringControlState>();
            var simpleControls = new List<ControlState>();
            // Only the changed controls this plugin subscribed to are sent. Plain ids are matched
            // by type and index, as the wire flag of an update may differ from the subscribed id's.
            foreach (var id in currentControlID)
            {
                var type = id.ControlType;
                // String-valued controls and plain controls are kept in separate subscription sets
                // and read through different getters. For example, a StrVal id that is present in
                // SubscribedStringControls is sent with its string value.
                if (type == PMControlType.StrVal)
                {
                    if (pluginState.SubscribedStringControls.Contains(id))
                        stringControls.Add(new StringControlState(id, this.pmControls.GetStringValue(id)));
                }
                else if (pluginState.SubscribedControls.Any(id.Equals))
                {
                    simpleControls.Add(new ControlState(id, this.pmControls.GetValue(id)));
                }
            }

            try
            {
                // One package carries both lists, even when one or both of them are empty.
                pluginState.ServiceCallback.UpdateHostInfo(new HostInfoContext(HostInfoType.ControlsState, new ControlStatePackage(simpleControls.ToArray(), stringControls.ToArray())));
            }
            catch (CommunicationException)
            {
                // A failed channel starts an immediate alive check on this thread. Any plugin
                // whose last check-in is older than the check period is killed, and it may be
                // restarted.
                Logger.LogWarn(Messages.PmUnableToCommunicateWithInstance, Constants.PMConstants.PluginManagerLabel);
                this.IsPluginAliveTimerEventHandler(null);
            }
            catch (Exception ex)
            {
                // Any other send failure is logged, and the update is dropped for this plugin
                // only.
                Logger.Log(ex, Level.Error, string.Empty);
                // ingest and continue;
            }
        }

        /// <summary>
        /// Starts a look for plugins process in the root plugin folder
        /// </summary>
        public void LookForPlugins()
        {
            // The shared module is expected next to the executing assembly and named from
            // SharedModuleName plus DefaultLibraryExtension. Without that file, the method returns
            // before any search and publishes no list.
            var applicationDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var sharedModulePath = Path.Combine(applicationDirectory, Constants.PMConstants.SharedModuleName + "." + Constants.PMConstants.DefaultLibraryExtension);

            if (!File.Exists(sharedModulePath))
            {
                return;
            }

            try
            {
                // The shared module is loaded into the process before the plugins folder is
                // searched.
                Assembly.LoadFrom(sharedModulePath);
                this.pathToPluginsFolder = Path.Combine(applicationDirectory, Constants.PMConstants.PluginsPath);
                Logger.LogMessage(Messages.InfoLookingForPluginsOnThread + Thread.CurrentThread.ManagedThreadId, Level.Debug, string.Empty);
                this.LoadPluginsFromFolder(this.pathToPluginsFolder);
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown. All others are logged, and the search ends
                // without publishing a list.
                if (Logger.IsCritical(ex))
                {
                    throw;
                }

                Logger.Log(ex, Level.Error, string.Empty);
            }
        }

        /// <summary>
        /// Adds the plugins found in the folder, starts those the settings mark active and
        /// publishes the list
        /// </summary>
        private void LoadPluginsFromFolder(string pluginsFolder)
        {
            // PluginProxy scans the folder. A null result or a null PluginsFound list adds
            // nothing, but the list is still published below.
            var proxyContext = new PluginProxy().SearchForPossiblePlugins(pluginsFolder);

            if (proxyContext?.PluginsFound != null)
            {
                lock (this.myLockObject)
                {
                    foreach (var plugin in proxyContext.PluginsFound)
                    {
                        // Plugins that are already known keep their existing state, so calling
                        // this again after an install only adds and starts the new ones.
                        if (this.PluginsAvailable.ContainsKey(plugin))
                        {
                            continue;
                        }

                        this.PluginsAvailable.Add(plugin, new PluginStateData());

                        // Only plugins that the settings mark active get a starter process at load
                        // time. The others stay registered with an empty state until
                        // ChangePluginState activates them.
                        if (this.IsCheckBoxSelected(plugin))
                        {
                            this.PluginsAvailable[plugin].StarterProcess = this.InitiatePluginProcess(plugin);
                        }
                    }
                }
            }

            // Runs even when nothing new was found, so the UI always gets the full list again.
            this.UpdatePluginsActivityState();
        }

        /// <summary>
        /// Copies a plugin file into the plugins folder and adds it to the available plugins. A
        /// file without a plugin, a plugin already available or a failed copy is reported as
        /// PluginInstallationFailed.
        /// </summary>
        public void InstallPlugin(string path)
        {
            // Only the first plugin found in the file is considered. A file that yields no plugin
            // ends as InvalidAssembly, and the failure event then carries a null plugin.
            var plugin = new PluginProxy().GetSpecificPluginInfo(path)?.PluginsFound?.FirstOrDefault();
            FailureReason? failure = null;

            if (plugin == null)
            {
                failure = FailureReason.InvalidAssembly;
            }
            else if (this.PluginsAvailable.ContainsKey(plugin))
            {
                failure = FailureReason.AlreadyExists;
            }
            else
            {
                try
                {
                    // The folder is created when missing. File.Copy does not overwrite, so a file
                    // with the same name already in the folder throws and is reported as
                    // GeneralFailure.
                    Directory.CreateDirectory(Constants.PMConstants.PluginsPath);
                    File.Copy(path, Path.Combine(Constants.PMConstants.PluginsPath, Path.GetFileName(path)));
                    this.LoadPluginsFromFolder(Constants.PMConstants.PluginsPath);
                }
                catch (Exception ex)
                {
                    if (Logger.IsCritical(ex))
                    {
                        throw;
                    }

                    Logger.Log(ex, Level.Error, Constants.PMConstants.PluginManagerLabel);
                    failure = FailureReason.GeneralFailure;
                }
            }

            // A successful install raises no event here, because LoadPluginsFromFolder has already
            // published the updated list.
            if (failure.HasValue)
            {
                this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginInstallationFailed, plugin, failure.Value));
            }
        }

        /// <summary>
        /// Dispatches an event sent by a registered plugin to its handler
        /// </summary>
        internal bool HandlePluginEvent(PluginEventContext pluginEvent)
        {
            var isHandled = false;
            // The event must name a plugin whose UniqueID and Version both match a known one.
            // Otherwise it is ignored and false is returned, without logging.
            var pluginContext = this.FindRegisteredPlugin(pluginEvent);

            if (pluginContext == null)
            {
                return isHandled;
            }

            Logger.LogTrace(string.Format(Messages.InfoPluginEventReceived, pluginEvent.PluginState.PluginEvent));

            switch (pluginEvent.PluginState.PluginEvent)
            {
                case PluginEventType.Activated:
                    // The WCF callback channel can be taken only from OperationContext.Current,
                    // which exists on the service call's thread. So activation must be processed
                    // during the plugin's own call.
                    var callback = OperationContext.Current.GetCallbackChannel<IPluginManagerCallback>();
                    isHandled = this.OnPluginActivated(pluginContext, callback);
                    break;
                case PluginEventType.Executed:
                    isHandled = this.OnPluginExecuted(pluginContext);
                    break;
                case PluginEventType.Deactivated:
                    isHandled = this.OnPluginDeactivated(pluginContext);
                    break;
                case PluginEventType.ControlActionDone:
                    isHandled = this.ControlActionEventHandler(pluginContext, pluginEvent.PluginState.Payload as ControlAction);
                    break;
                case PluginEventType.RequestAvailableControls:
                    isHandled = this.AvailableControlsRequestEventHandler(pluginContext, pluginEvent.PluginState.Payload as PluginAvailableControlsRequest);
                    break;
                case PluginEventType.SubscribeForUpdates:
                    isHandled = this.ControlSubscriptionEventHandler(pluginContext, pluginEvent.PluginState.Payload as ControlsSubscriptionPackage);
                    break;
                // Polling and Initialized carry no data. Finding the plugin has already refreshed
                // its check-in time, which is what keeps the alive check from killing it.
                case PluginEventType.Polling:
                case PluginEventType.Initialized:
                    isHandled = this.OnPluginAlive(pluginContext);
                    break;
                default:
                    break;
            }

            return isHandled;
        }

        /// <summary>
        /// A null payload is replaced by a package built from null before the subscription is
        /// updated. The method returns isHandled, which stays false on every path.
        /// </summary>
        private bool ControlSubscriptionEventHandler(IPluginContext pluginContext, ControlsSubscriptionPackage controlsToSubscribe)
        {
            var isHandled = false;

            if (pluginContext == null)
            {
                return isHandled;
            }

            if (controlsToSubscribe == null)
            {
                controlsToSubscribe = new ControlsSubscriptionPackage(null);
            }

            this.UpdateControlSubscription(pluginContext, controlsToSubscribe);

            return isHandled;
        }

        private bool AvailableControlsRequestEventHandler(IPluginContext pluginContext, PluginAvailableControlsRequest availableControlsRequest)
        {
            if (pluginContext == null)
            {
                return false;
            }

            if (availableControlsRequest == null)
            {
                // A request without payload falls back to the button controls of all modules.
                // This is the same default UpdateControlSubscription uses when nothing was
                // requested.
                availableControlsRequest = new PluginAvailableControlsRequest(PMControlType.Button, ModuleType.All);
            }

            this.SendAvailableControls(pluginContext, availableControlsRequest);

            return true;
        }

        private bool OnPluginAlive(IPluginContext pluginContext)
        {
            PluginStateData pluginState = null;

            if (this.PluginsAvailable.TryGetValue(pluginContext, out pluginState) && pluginState != null && pluginState.StarterProcess != null)
            {
                _ = pluginState.StarterProcess.HasExited;
            }

            return true;
        }

        private bool ControlActionEventHandler(IPluginContext pluginContext, ControlAction controlAction)
        {
            ICommand command;

            // Controls bound to a registered keyboard command run that command once, on the press;
            // their release (0) runs nothing. All others are published through ControlActionDone
            // for subscribers to carry out.
            if (this.keyboardManager.RegisteredCommands.TryGetValue(controlAction.ControlID, out command))
            {
                if (controlAction.ControlValue > 0)
                {
                    command.Execute(null);
                }
            }
            else
            {
                this.OnControlActionDone(controlAction);
            }

            return true;
        }

        /// <summary>
        /// Sends the host parameter and the requested controls to all plugins
        /// </summary>
        private void NotifyHostClientProperty(HostParameter hostParameter)
        {
            // Each plugin gets the visual state first. Plugins that have asked for a control list
            // before then get that list again, filtered with their saved type and module.
            if (this.PluginsAvailable == null)
            {
                return;
            }

            foreach (var element in this.PluginsAvailable)
            {
                this.SendVisualState(element.Key, hostParameter);

                if (element.Value.ControlsAvailableRequested != null)
                {
                    this.SendAvailableControls(element.Key, element.Value.ControlsAvailableRequested);
                }
            }
        }

        /// <summary>
        /// Plugins that are unknown or have no callback yet are skipped. The visual state values
        /// are read from ClientVisualState for the requested parameters.
        /// </summary>
        private void SendVisualState(IPluginContext pluginContext, HostParameter hostParameter)
        {
            PluginStateData pluginState;

            if (this.PluginsAvailable == null)
            {
                return;
            }

            if (!this.PluginsAvailable.TryGetValue(pluginContext, out pluginState))
            {
                return;
            }

            if (pluginState.ServiceCallback == null)
            {
                return;
            }

            var visualStatePackage = new VisualStatePackage(this.visualState.GetVisualStateParameters(hostParameter));

            try
            {
                pluginState.ServiceCallback.UpdateHostInfo(new HostInfoContext(HostInfoType.HostVisualState, visualStatePackage));
            }
            catch (CommunicationException)
            {
                Logger.LogWarn(Messages.PmUnableToSendVisualState, Constants.PMConstants.PluginManagerLabel);
                this.IsPluginAliveTimerEventHandler(null);
            }
        }

        /// <summary>
        /// Update a list of subscribed controls from plugin components 
        /// </summary>
        private void UpdateControlSubscription(IPluginContext pluginContext, ControlsSubscriptionPackage controlsToSubscribe)
        {
            // Each call replaces the plugin's subscriptions completely, under the lock. Plugins
            // without a callback are left unchanged.
            lock (this.myLockObject)
            {
                if (this.PluginsAvailable != null && this.PluginsAvailable.TryGetValue(pluginContext, out PluginStateData pluginStateData) && pluginStateData.ServiceCallback != null)
                {
                    if (pluginStateData.SubscribedControls == null)
                    {
                        pluginStateData.SubscribedControls = new HashSet<CompositeID>();
                    }
                    else
                    {
                        pluginStateData.SubscribedControls.Clear();
                    }

                    if (pluginStateData.SubscribedStringControls == null)
                    {
                        pluginStateData.SubscribedStringControls = new HashSet<CompositeID>();
                    }
                    else
                    {
                        pluginStateData.SubscribedStringControls.Clear();
                    }

                    // The set of available controls uses the type and module from the plugin's
                    // last available-controls request. Without one it uses Button and All.
                    PMControlType controlType = PMControlType.Button;
                    ModuleType module = ModuleType.All;
                    if (pluginStateData.ControlsAvailableRequested != null)
                    {
                        controlType = pluginStateData.ControlsAvailableRequested.ControlTypeNeeded;
                        module = pluginStateData.ControlsAvailableRequested.ModuleNeeded;
                    }

                    var availableControls = this.pmControls.GetControlsAvailableData(ControlActionFilter.AvailableToPlugins, controlType, module);

                    // An empty list subscribes the plugin to every available control of that type
                    // and module. The current values are then pushed at once, so the plugin does
                    // not wait for the next change.
                    if (controlsToSubscribe.Data.Length == 0)
                    {
                        foreach (var control in availableControls)
                        {
                            if (control.ID.ControlType == PMControlType.StrVal)
                            {
                                //Send data for the controls that needs urgent updates
                                pluginStateData.SubscribedStringControls.Add(control.ID);
                            }
                            else
                            {
                                //Send all the other data
                                pluginStateData.SubscribedControls.Add(control.ID);
                            }
                        }

                        var controlIndentifications = availableControls.Select(x => x.ID);

                        // The full available list is passed as the changed set, so each subscribed
                        // control's current value is sent once.
                        this.UpdatePluginControls(pluginStateData, controlIndentifications);
                    }
                    else
                    {
                        foreach (var control in controlsToSubscribe.Data)
                        {
                            if (control.ControlType == PMControlType.StrVal)
                            {
                                //Send data for the controls that needs urgent updates
                                pluginStateData.SubscribedStringControls.Add(control);
                            }
                            else
                            {
                                //Send all the other data
                                pluginStateData.SubscribedControls.Add(control);
                            }
                        }

                        // With an explicit list, only those ids are subscribed and have their
                        // current values pushed. They are not checked against the available
                        // controls.
                        this.UpdatePluginControls(pluginStateData, controlsToSubscribe.Data);
                    }
                }
            }
        }

        /// <summary>
        /// Sends all the available controls and his proper definition
        /// </summary>
        private void SendAvailableControls(IPluginContext pluginContext, PluginAvailableControlsRequest availableControlsRequest)
        {
            if (this.PluginsAvailable != null)
            {
                if (this.PluginsAvailable.TryGetValue(pluginContext, out PluginStateData pluginStateData))
                {
                    if (pluginStateData.ServiceCallback != null)
                    {
                        // The list is filtered to controls available to plugins, by the requested
                        // type and module. The request is saved before the send, so it is kept
                        // even if the send fails.
                        ControlActionsPackage controlActions = new ControlActionsPackage(this.pmControls.GetControlsAvailableData(ControlActionFilter.AvailableToPlugins, availableControlsRequest.ControlTypeNeeded, availableControlsRequest.ModuleNeeded).ToArray());

                        //Save control type or module requested
                        pluginStateData.ControlsAvailableRequested = availableControlsRequest;

                        //Send all the available controls
                        try
                        {
                            pluginStateData.ServiceCallback.UpdateHostInfo(new HostInfoContext(HostInfoType.ControlActionsAvailable, controlActions));
                        }
                        catch (CommunicationException)
                        {
                            Logger.LogWarn(Messages.PmUnableToCommunicateWithInstance, Constants.PMConstants.PluginManagerLabel);
                            this.IsPluginAliveTimerEventHandler(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retreieve the PluginContext associated with the plugin requesting info services
        /// </summary>
        private IPluginContext FindRegisteredPlugin(PluginEventContext pluginEvent)
        {
            // UniqueID and Version are both compared ordinally and ignoring case. A matching id
            // with a different version counts as unregistered.
            foreach (var element in this.PluginsAvailable)
            {
                var isSamePlugin = string.Equals(element.Key.UniqueID, pluginEvent.PluginGUID, StringComparison.OrdinalIgnoreCase);
                var isProperVersion = string.Equals(element.Key.Version, pluginEvent.PluginVersion, StringComparison.OrdinalIgnoreCase);

                if (isSamePlugin)
                {
                    if (isProperVersion)
                    {
                        // Every event from a registered plugin refreshes its check-in time. This
                        // is the only place it is set, and IsPluginAliveTimerEventHandler measures
                        // silence from it.
                        element.Value.LastCheckInTime = DateTime.Now;
                        return element.Key;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Update the status of the plugin
        /// </summary>
        private bool OnPluginActivated(IPluginContext pluginContext, IPluginManagerCallback callback)
        {
            PluginStateData pluginState;

            if (this.PluginsAvailable.TryGetValue(pluginContext, out pluginState))
            {
                // The stored callback is what every later send to this plugin uses. Resetting
                // RestartAttempts makes the next restart delay start again from 20000 ms.
                pluginState.ServiceCallback = callback;
                pluginState.RestartAttempts = 0;
                pluginState.State = PluginActualState.Activated;
                this.StopIsPluginAliveTimer(this.isPluginAliveTimer);
            }

            // The new plug-in gets every host parameter it follows: font size, culture, module, theme.
            this.SendVisualState(pluginContext, HostParameter.FontSize | HostParameter.CurrentCulture | HostParameter.LoadedModule | HostParameter.CurrentTheme);
            // Activated is published and logged even when the lookup above found no state for the
            // plugin.
            this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginStateChanged, pluginContext, PluginActualState.Activated));
            Logger.LogInfo(string.Format(CultureInfo.InvariantCulture, Messages.InfoManagerPipeRegistered, pluginContext.Name), Constants.PMConstants.PluginManagerLabel);

            return true;
        }

        /// <summary>
        /// Update the status of the plugin
        /// </summary>
        private bool OnPluginExecuted(IPluginContext pluginContext)
        {
            PluginStateData pluginState;

            if (this.PluginsAvailable.TryGetValue(pluginContext, out pluginState))
            {
                if (pluginState.StarterProcess != null)
                {
                    // The handle is read before the 100 ms pause, and that window of the starter
                    // process is then brought to the foreground.
                    IntPtr handle = pluginState.StarterProcess.MainWindowHandle;
                    Thread.Sleep(100);
                    UtilityMethods.SetForegroundWindow(handle);
                }

                pluginState.State = PluginActualState.Executed;
            }

            //Sending notofications about manager status
            this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginStateChanged, pluginContext, PluginActualState.Executed));
            Logger.LogInfo(string.Format(CultureInfo.InvariantCulture, Messages.InfoPluginExecuted, pluginContext.Name), Constants.PMConstants.PluginManagerLabel);

            return true;
        }

        /// <summary>
        /// Update the status of the plugin
        /// </summary>
        private bool OnPluginOffline(IPluginContext pluginContext)
        {
            return true;
        }

        /// <summary>
        /// Update the status of the plugin
        /// </summary>
        private bool OnPluginDeactivated(IPluginContext pluginContext)
        {
            //Cleaning up process
            try
            {
                // StopPluginProcess clears the callback and kills the starter process if it still
                // runs. The Deactivated state is published only after both succeed. A non-critical
                // exception publishes Failed instead.
                this.StopPluginProcess(pluginContext);

                Logger.LogInfo(string.Format(CultureInfo.InvariantCulture, Messages.InfoManagerPipeDisconnected, pluginContext.Name), Constants.PMConstants.PluginManagerLabel);

                this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginStateChanged, pluginContext, PluginActualState.Deactivated));
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }

                Logger.Log(ex, Level.Error, string.Empty);
                this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginStateChanged, pluginContext, PluginActualState.Failed));
            }

            return true;
        }

        private void IsPluginAliveTimerEventHandler(object sender)
        {
            // Runs on the timer's thread-pool thread, and directly with a null sender after failed
            // sends. Plugins without a starter process are skipped, so deactivated or
            // never-started plugins are not restarted.
            lock (this.myLockObject)
            {
                foreach (var elem in this.PluginsAvailable)
                {
                    if (elem.Value.StarterProcess == null)
                    {
                        continue;
                    }

                    var lastCheckInTime = elem.Value.LastCheckInTime;

                    if (lastCheckInTime.HasValue)
                    {
                        var timeSpanSinceLastAlive = DateTime.Now.Subtract(elem.Value.LastCheckInTime.Value);
                        var sele = timeSpanSinceLastAlive.TotalMilliseconds;

                        Logger.LogTrace(string.Format(Messages.InfoPluginLastCheckIn, sele), Constants.PMConstants.PluginManagerLabel);
                        // A plugin that checked in within the last PluginAliveCheckPeriodMs()
                        // milliseconds is left alone. A plugin that has never checked in since its
                        // start or last stop always counts as dead.
                        if (sele < Constants.PMConstants.PluginAliveCheckPeriodMs())
                        {
                            continue;
                        }
                    }
                    else
                    {
                        Logger.LogWarn(Messages.WarnPluginNeverCheckedIn, Constants.PMConstants.PluginManagerLabel);
                    }

                    Logger.LogWarn(Messages.ErrorPluginIsNotRunning, Constants.PMConstants.PluginManagerLabel);
                    // The dead plugin is stopped and reported as Failed before any restart, so the
                    // UI sees Failed even when a restart follows.
                    this.StopPluginProcess(elem.Key);
                    this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginStateChanged, elem.Key, PluginActualState.Failed));

                    bool isEnable;

                    //Update plugin activity state
                    if (!this.pmControls.ClientSettings.Plugins.PluginsActivity.TryGetValue(elem.Key, out isEnable))
                    {
                        // A restart happens only when the settings have an entry for this plugin
                        // and that entry is true.
                        continue;
                    }

                    if (!isEnable)
                    {
                        continue;
                    }

                    // Once the limit is reached, the counter is reset and the plugin is switched
                    // off in the settings. It stays stopped until it is activated again.
                    if (this.PluginsAvailable[elem.Key].RestartAttempts >= Constants.PMConstants.MaxPluginRestartAttempts)
                    {
                        Logger.LogMessage(string.Format(Messages.ErrorPluginMaxRestartAttemptsReached, elem.Key.UniqueID), Level.Warn, Constants.PMConstants.PluginManagerLabel);
                        this.PluginsAvailable[elem.Key].RestartAttempts = 0;
                        this.pmControls.ClientSettings.Plugins.PluginsActivity[elem.Key] = false;
                        continue;
                    }

                    Logger.LogMessage(string.Format(Messages.InfoPluginAttemptingToRestart, elem.Key.UniqueID), Level.Warn, Constants.PMConstants.PluginManagerLabel);
                    // For example, a plugin that fails for the first time goes from 0 to 1
                    // attempt, and its new timer waits 20000 × 2 = 40000 ms before the first
                    // check.
                    this.PluginsAvailable[elem.Key].RestartAttempts = (byte)(this.PluginsAvailable[elem.Key].RestartAttempts + 1);
                    // InitiatePluginProcess disposes and replaces the shared timer, including the
                    // timer whose callback is running now.
                    this.PluginsAvailable[elem.Key].StarterProcess = this.InitiatePluginProcess(elem.Key);
                }
            }
        }

        private void StopPluginProcess(IPluginContext pluginKey)
        {
            if (!this.PluginsAvailable.TryGetValue(pluginKey, out PluginStateData pluginState))
            {
                return;
            }

            // Clearing the callback stops all sends to the plugin. Clearing the check-in time
            // makes the next alive check treat the plugin as never checked in.
            pluginState.ServiceCallback = null;
            pluginState.LastCheckInTime = null;
            if (pluginState.StarterProcess == null)
            {
                return;
            }

            // Kill is called only on a process that has not exited. The reference is then dropped,
            // so the alive check skips this plugin from now on.
            if (!pluginState.StarterProcess.HasExited)
            {
                pluginState.StarterProcess.Kill();
            }

            pluginState.StarterProcess = null;
        }

        private void StartIsPluginAliveTimer(PluginStateData pluginState)
        {
            try
            {
                // A dispose failure is logged as a warning and does not prevent the new timer from
                // being created.
                var isTimerRunning = this.isPluginAliveTimer != null;
                if (isTimerRunning)
                {
                    Logger.LogInfo(Messages.InfoDisposingPluginAliveTimer, Constants.PMConstants.PluginManagerLabel);
                    this.isPluginAliveTimer.Dispose();
                    this.isPluginAliveTimer = null;
                    Logger.LogInfo(Messages.InfoPluginAliveTimerDisposed, Constants.PMConstants.PluginManagerLabel);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Level.Warn, string.Empty);
            }

            // Delay before the first alive check grows with the restart count, so a plugin that
            // keeps failing gets more time to come up. With 0 attempts the first check runs after
            // 20000 ms; after 2 attempts, after 60000 ms. Checks then repeat every
            // PluginAliveCheckPeriodMs() ms.
            var dueTime = 20000 * (pluginState.RestartAttempts + 1);
            var period = Constants.PMConstants.PluginAliveCheckPeriodMs();
            // The callback gets a null state, and this instance is the only reference to the
            // timer.
            this.isPluginAliveTimer = new Timer(new TimerCallback(this.IsPluginAliveTimerEventHandler), null, dueTime, period);
            Logger.LogInfo(string.Format(Messages.InfoPluginAliveCheckScheduled, DateTime.Now, dueTime, period), Constants.PMConstants.PluginManagerLabel);
        }

        private void StopIsPluginAliveTimer(Timer timer)
        {
            Logger.LogDebug(Messages.InfoStoppingPluginAliveCheck, Constants.PMConstants.PluginManagerLabel);

            if (timer != null)
            {
                timer.Change(0, Constants.PMConstants.PluginAliveCheckPeriodMs());
            }

            Logger.LogInfo(Messages.InfoStopCheckPluginAliveTimer, Constants.PMConstants.PluginManagerLabel);
        }

        public void ChangePluginState(PluginInfo plugInfo)
        {
            Logger.LogMessage(Messages.InfoPluginStateChangeRequested, Level.Debug, Constants.PMConstants.PluginManagerLabel);

            if (plugInfo == null)
            {
                return;
            }
            else
            {
                //Looking for Plugin information to update activity state
                foreach (var plugin in this.PluginsAvailable.Keys)
                {
                    // Plugins are matched by UniqueID only, unlike FindRegisteredPlugin, which
                    // also compares the version. The loop stops at the first match.
                    var arePluginIdentifiersEqual = plugin.UniqueID.Equals(plugInfo.UniqueID);
                    if (arePluginIdentifiersEqual)
                    {
                        Logger.LogMessage(Messages.InfoPluginIdentifierFound, Level.Debug, Constants.PMConstants.PluginManagerLabel);

                        if (plugInfo.IsActive)
                        {
                            Logger.LogMessage(Messages.InfoPluginActivationRequested, Level.Debug, Constants.PMConstants.PluginManagerLabel);
                            PluginStateData pluginState;

                            if (this.PluginsAvailable.TryGetValue(plugin, out pluginState) && pluginState.StarterProcess == null)
                            {
                                // Activation starts the starter process and the alive timer, unless
                                // one already runs. The plugin counts as Activated only once it
                                // sends its Activity event.
                                pluginState.StarterProcess = this.InitiatePluginProcess(plugin);
                            }
                        }
                        else
                        {
                            Logger.LogMessage(Messages.InfoPluginDeactivationRequested, Level.Debug, Constants.PMConstants.PluginManagerLabel);

                            // Deactivation only asks a running plugin to stop through its
                            // callback. The process is ended later, when the plugin reports
                            // Deactivated.
                            if (this.PluginsAvailable[plugin].StarterProcess != null)
                            {
                                Logger.LogMessage(Messages.InfoPluginInstanceRunning, Level.Debug, Constants.PMConstants.PluginManagerLabel);
                                this.DeactivatePlugin(plugin);
                            }
                        }

                        try
                        {
                            // The requested IsActive is saved in the settings even when no process
                            // was started or stopped. That value decides whether the plugin starts
                            // at the next load or restarts after a failure.
                            this.pmControls.ClientSettings.Plugins.PluginsActivity[plugin] = plugInfo.IsActive;
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(ex, Level.Warn, Constants.PMConstants.PluginManagerLabel);
                        }

                        break;
                    }
                }
            }
        }

        private Process InitiatePluginProcess(IPluginContext plugin)
        {
            var arguments = new StringBuilder();

            Logger.LogInfo(Constants.PMConstants.StartingPluginHostMessage, Constants.PMConstants.PluginManagerLabel);

            // A missing plugin file returns null without raising any state event, so the plugin
            // keeps its last published state.
            if (!File.Exists(plugin.FilePath))
            {
                return null;
            }

            try
            {
                // Activating is published before the arguments are built. If the start then fails,
                // no other state follows here, and null is returned.
                this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginStateChanged, plugin, PluginActualState.Activating));

                // The arguments are name/value pairs built from the shared templates: the plugin
                // path, the service endpoint, and the working directory's plugins folder.
                arguments.Append(string.Format(CultureInfo.InvariantCulture, Common.Constants.CommonSharedConstants.ArgTemplate, Shared.Constants.SharedConstants.PluginPathArg));
                arguments.Append(string.Format(CultureInfo.InvariantCulture, Common.Constants.CommonSharedConstants.ArgValueTemplate, plugin.FilePath));
                arguments.Append(string.Format(CultureInfo.InvariantCulture, Common.Constants.CommonSharedConstants.ArgTemplate, Shared.Constants.SharedConstants.EndpointArg));
                arguments.Append(string.Format(CultureInfo.InvariantCulture, Common.Constants.CommonSharedConstants.ArgValueTemplate, this.pluginService.ActualEndpointAddress));
                arguments.Append(string.Format(CultureInfo.InvariantCulture, Common.Constants.CommonSharedConstants.ArgTemplate, Common.Constants.CommonSharedConstants.WorkingDirectoryArg));
                arguments.Append(string.Format(CultureInfo.InvariantCulture, Common.Constants.CommonSharedConstants.ArgValueTemplate, Path.Combine(this.pmControls.WorkingDirectory, Shared.Constants.SharedConstants.PluginsFolder)));

                var pluginsFolder = Shared.Constants.SharedConstants.PluginsFolder;
                // The starter's path is the plugin's FilePath cut right after the first occurrence
                // of PluginsFolder, joined with PluginStarterName. For example, from a\P\b\c.dll
                // with P as the folder, it becomes a\P\ followed by the starter name.
                var pluginStarterName = Path.Combine(plugin.FilePath.Substring(0, plugin.FilePath.IndexOf(pluginsFolder) + pluginsFolder.Length), Shared.Constants.SharedConstants.PluginStarterName);
                var argumentsText = arguments.ToString();
                Logger.LogDebug(string.Format(Messages.InfoPluginStarterProcess, argumentsText), Constants.PMConstants.PluginManagerLabel);
                var pluginStarterProcess = Process.Start(pluginStarterName, argumentsText);

                if (pluginStarterProcess != null)
                {
                    Logger.LogDebug(string.Format(Messages.InfoPluginHostProcessId, pluginStarterProcess.Id), Constants.PMConstants.PluginManagerLabel);
                }

                // The alive timer is restarted even when Process.Start returned null. Its first
                // check is delayed according to this plugin's RestartAttempts.
                this.StartIsPluginAliveTimer(this.PluginsAvailable[plugin]);

                return pluginStarterProcess;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Level.Error, string.Empty);

                if (Logger.IsCritical(ex))
                {
                    throw;
                }

                return null;
            }
        }

        private bool DeactivatePlugin(IPluginContext plugin)
        {
            Logger.LogMessage(Messages.InfoPluginDeactivationInitiated, Level.Info, Constants.PMConstants.PluginManagerLabel);

            try
            {
                // Deactivating is published first. The result is true only when a callback existed
                // and Deactivate returned without an exception.
                this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginStateChanged, plugin, PluginActualState.Deactivating));

                var isDeactivationComplete = false;
                PluginStateData pluginState;
                if (this.PluginsAvailable.TryGetValue(plugin, out pluginState))
                {
                    if (pluginState.ServiceCallback != null)
                    {
                        pluginState.ServiceCallback.Deactivate();
                        isDeactivationComplete = true;
                    }
                }

                return isDeactivationComplete;
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                else if (ex is CommunicationException)
                {
                    return false;
                }

                Logger.Log(ex, Level.Error, Constants.PMConstants.PluginManagerLabel);
                return false;
            }
        }

        public void ExecutePlugin(PluginInfo plugInfo)
        {
            Logger.LogMessage(Messages.InfoPluginExecutionInitiated, Level.Info, Constants.PMConstants.PluginManagerLabel);

            if (plugInfo == null)
            {
                return;
            }
            //Looking for Plugin information to execute
            foreach (var plugin in this.PluginsAvailable.Keys)
            {
                // The first key that Equals the given info is executed. Info that matches no key
                // does nothing.
                if (plugin.Equals(plugInfo))
                {
                    this.ExecuteRequest(plugin);
                    return;
                }
            }
        }

        private bool ExecuteRequest(IPluginContext plugin)
        {
            try
            {
                // Executing is published before the lookup, so it is raised even when the plugin
                // is unknown or has no callback.
                this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginStateChanged, plugin, PluginActualState.Executing));

                bool isExecutionComplete = false;
                PluginStateData pluginState;

                if (!this.PluginsAvailable.TryGetValue(plugin, out pluginState))
                {
                    return isExecutionComplete;
                }

                if (pluginState.ServiceCallback == null)
                {
                    return isExecutionComplete;
                }

                // Executed state comes later, when the plugin reports it through HandlePluginEvent
                // and OnPluginExecuted.
                pluginState.ServiceCallback.Execute(null);
                isExecutionComplete = true;

                return isExecutionComplete;
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                else if (ex is CommunicationException)
                {
                    return false;
                }

                Logger.Log(ex, Level.Error, Constants.PMConstants.PluginManagerLabel);
                return false;
            }
        }

        private bool IsCheckBoxSelected(IPluginContext context)
        {
            var isSelected = false;

            try
            {
                // Settings entries are compared by UniqueID, and the last matching entry decides.
                // No match, or an exception while reading the settings, gives false.
                foreach (var isChecked in this.pmControls.ClientSettings.Plugins.PluginsActivity)
                {
                    var isProperControl = context.UniqueID.Equals(isChecked.Key.UniqueID);
                    if (isProperControl)
                    {
                        isSelected = isChecked.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }

                Logger.Log(ex, Level.Error, Constants.PMConstants.PluginManagerLabel);
            }

            return isSelected;
        }

        /// <summary>
        /// Insert lastet checkbox setting in the lis of plugin available
        /// </summary>
        public void UpdatePluginsActivityState()
        {
            PluginInfo tempInfoPlugin;

            try
            {
                // The published list is a new dictionary of PluginInfo copies, each with IsActive
                // read from the settings. Receivers therefore never get PluginsAvailable itself.
                var newCollection = new Dictionary<IPluginContext, bool>();
                foreach (var item in this.PluginsAvailable.Keys)
                {
                    tempInfoPlugin = new PluginInfo(item);
                    tempInfoPlugin.IsActive = this.IsCheckBoxSelected(item);

                    newCollection.Add(tempInfoPlugin, tempInfoPlugin.IsActive);
                }

                // Both flags are set before the event is raised, so subscribers see them already
                // updated.
                this.PluginsUpdated = true;
                this.visualState.PluginsAvailable = true;
                this.OnPluginManagerStateChanged(new PluginManagerEventContext(PluginManagerEventType.PluginsAvailable, null, newCollection));
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }

                Logger.Log(ex, Level.Error, Constants.PMConstants.PluginManagerLabel);
            }
        }

        private bool Command_CanExecute(IPluginContext plugin)
        {
            if (plugin == null)
            {
                return false;
            }
            else
            {
                return plugin != null;
            }
        }

        internal void EndDetectedPluginHandles()
        {
            Logger.LogDebug(PMConstants.EndingPluginHostsMessage, PMConstants.PluginManagerLabel);

            try
            {
                if (this.PluginsAvailable != null)
                {
                    if (this.PluginsAvailable.Count > 0)
                    {
                        // The keys are copied to a list first, and each plugin is then asked to
                        // deactivate. A plugin without a callback is simply skipped.
                        var plugings = new List<IPluginContext>(this.PluginsAvailable.Keys);
                        foreach (var key in plugings)
                        {
                            this.DeactivatePlugin(key);
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }

                Logger.Log(ex, Level.Error, Constants.PMConstants.PluginManagerLabel);
            }
            finally
            {
                // The finally block runs even after the early return when PluginsAvailable is
                // null. Starter processes are therefore killed on every path.
                this.TerminateHostingProcesses();
            }
        }

        private void TerminateHostingProcesses()
        {
            // GetProcessesByName takes a name without extension, so the extension is removed from
            // PluginStarterName. Every process with that name is killed, including ones this
            // instance did not start.
            var existingProcesses = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Shared.Constants.SharedConstants.PluginStarterName));

            for (int i = 0; i < existingProcesses.Length; i++)
            {
                var currentProcess = existingProcesses[i];
                Logger.LogWarn(string.Format(Shared.Constants.Messages.InfoKillPluginMessage, currentProcess.Id), PMConstants.PluginManagerLabel);
                currentProcess.Kill();
            }
        }
    }
}
