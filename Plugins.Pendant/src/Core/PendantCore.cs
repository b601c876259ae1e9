/*
 * Turns raw pendant input into host control actions and keeps the plugin's mappings, device list
 * and window in step with the host. UpdateControlsData picks a profile from saved settings or from
 * the settings view model and, under ShortcutLock, rebuilds the lookup tables from it.
 * HandleControllerState reads those tables under the same lock, folds held modifier buttons into
 * each control's combination, and routes switches, the encoder, analog axes and buttons to
 * handlers that send actions through the plugin entry point. Start must run before input arrives,
 * because it sets that entry point, loads the configuration and starts the device manager and USB
 * monitoring. Host messages come in through HandleHostInfoUpdates, and changes go out through
 * CoreEventFired.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Common.Constants;
using Common.EventArgs;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Plugins.Pendant.Persistence;
using Plugins.Pendant.UsbNotificationModule;
using Plugins.Pendant.ViewModels;
using Plugins.Pendant.Views;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;
using EventHandler = System.EventHandler;

namespace Plugins.Pendant.Core
{
    /// <summary>
    /// Holds one profile's tables at a time. UpdateCurrentProfileData clears and refills the same
    /// dictionary objects instead of replacing them, so any entry found in a table belongs to the
    /// profile loaded last.
    /// </summary>
    public class PendantCore : IUserEventsSubscriber, ICoreEventsPublisher, IControllerEventsSubscriber
    {
        #region Types and Enumerations

        /// <summary>
        /// Records what the first rotary switch is currently driving, which decides the table
        /// ProcessEncoder reads: Jog uses the current jog-mode table, AnalogAxis uses the analog
        /// axis table, and NotDefined makes encoder turns do nothing.
        /// </summary>
        private enum FirstSwitchMode
        {
            NotDefined = 0,
            Jog = 1,
            AnalogAxis = 2
        }

        #endregion

        /// <summary>
        /// Both locks are static, so every PendantCore instance shares them. ActionsInProgressLock
        /// guards _actionsInProgress, which encoder turns add to and switch changes read.
        /// ShortcutLock keeps a profile reload from running while an input report is half
        /// processed.
        /// </summary>
        private static readonly object
            ShortcutLock = new object(), // Used to provide atomic access to data that could be changed within multiple threads
            ActionsInProgressLock = new object();

        private readonly PendantControls _controls;
        private readonly PendantVisualState _visualState;
        private readonly UsbNotification _usbNotification;
        private readonly PendantVisualState _pendantState;
        private readonly XMLConfig _config;
        /// <summary>
        /// Not readonly because Shutdown disposes it and sets it to null. Several later uses
        /// null-check it for that reason, and the device manager event is subscribed in the
        /// constructor, before Start calls _pendantManager.Start, so the first device event reaches
        /// HandlePendantDeviceManagerEvents.
        /// </summary>
        private PendantDeviceManager _pendantManager;
        private PluginMain _pluginEntryPoint;
        /// <summary>
        /// Stays false until the device manager raises its first event. Until then
        /// HandleHostVisualState does not reload profile data; the first event performs that load
        /// exactly once.
        /// </summary>
        private bool _devicesDetectedForTheFirstTime;
        /// <summary>
        /// True while the main window is open. MainWindowClosing clears it, so the next
        /// RequestMainWindow builds a new window instead of activating a closed one.
        /// </summary>
        private bool _mainViewShown;
        /// <summary>
        /// Lets HandleControlsAvailable send the subscription request once per instance, even
        /// though it rebuilds the available-actions list every time the host sends it.
        /// </summary>
        private bool _subscriptionRequested;

        /// <summary>
        /// The first switch's function supplies the selected control (its Control property), which
        /// the encoder and the generic "current axis" buttons both read. The second switch's
        /// function is used to send the current jog mode.
        /// </summary>
        private PendantFunction _currentFunctionForFirstSwitch, _currentFunctionForSecondSwitch;
        /// <summary>
        /// Starts as Mpg and is replaced whenever the host reports CurrentJogModeId. The second
        /// switch sends its numeric value as the action value.
        /// </summary>
        private PendantJogMode _currJogMode;
        /// <summary>
        /// IDs of host actions that are sent on release as well as on press. The set is refilled
        /// from the host's list each time available actions arrive.
        /// </summary>
        private readonly HashSet<CompositeID> _pressAndReleaseActions;
        /// <summary>
        /// IDs the encoder has switched on and not yet reported back at zero.
        /// StopAllActionInProgress sends a zero value for each of them when the first switch moves.
        /// </summary>
        private readonly List<CompositeID> _actionsInProgress;

        /// <summary>
        /// Rebuilt for each input report: every non-modifier control in the report is paired with
        /// the modifiers held in that same report. The button and axis handlers read it with the
        /// indexer, so it must be filled before they run.
        /// </summary>
        private readonly Dictionary<PendantControl, ControlCombination> _controlCombinations;
        /// <summary>
        /// Keyed by control plus modifiers, so one physical button can map to different functions
        /// depending on which modifier buttons are held with it.
        /// </summary>
        private readonly Dictionary<Models.ControlCombination, PendantFunction> _buttonsMapping;
        /// <summary>
        /// One table per jog mode, keyed by the first switch's position. A table is filled only
        /// when the profile supports that mode and stays empty otherwise.
        /// </summary>
        private readonly Dictionary<PendantControl, PendantFunction> _jogContMapping, _jogStepMapping, _jogMpgMapping;
        /// <summary>
        /// Stick mappings keyed by control plus modifiers. When an axis input's combination is
        /// found here, ProcessAnalogAxis takes its function from this table instead of the analog
        /// axis table.
        /// </summary>
        private readonly Dictionary<Models.ControlCombination, PendantFunction> _jogGamepadMapping;
        /// <summary>
        /// Points at one of the three jog tables, chosen in ControlUpdated. It stays null until the
        /// host reports a jog mode, and becomes null again after an unrecognised mode.
        /// </summary>
        private Dictionary<PendantControl, PendantFunction> _jogCurrentMapping;
        /// <summary>
        /// Used when the first switch points at an analog axis, and for axis inputs whose
        /// combination has no gamepad stick mapping.
        /// </summary>
        private readonly Dictionary<PendantControl, PendantFunction> _analogAxisMapping;
        /// <summary>
        /// Maps the second switch's position to the function that sends the current jog mode.
        /// </summary>
        private readonly Dictionary<PendantControl, PendantFunction> _jogModeCurrentMapping;
        private FirstSwitchMode _firstSwitchMode;

        /// <summary>
        /// Buttons that act as modifiers. Their flags are ORed into each combination, and they are
        /// removed from the input before dispatch, so they never fire actions of their own.
        /// </summary>
        private readonly Dictionary<PendantControl, ModifierButtons> _supportedModifiers;
        /// <summary>
        /// Filled with the controller's mapped buttons minus those used as modifiers. Every value
        /// starts as false.
        /// </summary>
        private readonly Dictionary<PendantControl, bool> _supportedButtons;

        /// <summary>
        /// Turns a generic "current axis" action into the per-axis action for the control the first
        /// switch points at. For example, BtnHalfCurrentAxis with the switch on Axis2 becomes
        /// BtnHalfZId. Only Axis0 through Axis5 have entries, so a switch on any other axis drops
        /// the action.
        /// </summary>
        private readonly Dictionary<CompositeID, Dictionary<PendantControl, CompositeID>>
            _genericFuncToSwitchPosFuncMapping;

        /// <summary>
        /// Whether each analog axis was last seen away from zero through the analog-axis path.
        /// ProcessAnalogAxis uses it to send one stop action when the same axis turns up under a
        /// gamepad stick mapping.
        /// </summary>
        private readonly Dictionary<PendantControl, bool> _analogAxisStates;

        public EventHandler<EventArgs<UserEventContext>> UserEventsHandler { get; }

        public event EventHandler<EventArgs<CoreEventContext>> CoreEventFired;

        public EventHandler<EventArgs<ControllerEventContext>> ControllerEventsHandler { get; }

        /// <summary>
        /// Collaborators are resolved from the SimpleIoc default container, so they must be
        /// registered before construction. In the designer the constructor returns at once, leaving
        /// every field and both handler properties null.
        /// </summary>
        public PendantCore()
        {
            if(LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            // Provides access to registered IoC containers
            _config = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<XMLConfig>();
            _controls = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PendantControls>();
            _visualState = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PendantVisualState>();
            _usbNotification = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<UsbNotification>();
            _pendantState = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PendantVisualState>();
            _pendantManager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PendantDeviceManager>();

            // Initialize dictionaries
            _jogContMapping = new Dictionary<PendantControl, PendantFunction>();
            _jogStepMapping = new Dictionary<PendantControl, PendantFunction>();
            _jogMpgMapping = new Dictionary<PendantControl, PendantFunction>();
            _jogGamepadMapping = new Dictionary<Models.ControlCombination, PendantFunction>(); // Sticks map
            _analogAxisMapping = new Dictionary<PendantControl, PendantFunction>();
            _jogModeCurrentMapping = new Dictionary<PendantControl, PendantFunction>();
            _analogAxisStates = new Dictionary<PendantControl, bool>();
            _actionsInProgress = new List<CompositeID>();
            _supportedButtons = new Dictionary<PendantControl, bool>();
            _supportedModifiers = new Dictionary<PendantControl, ModifierButtons>();
            _pressAndReleaseActions = new HashSet<CompositeID>();
            _buttonsMapping = new Dictionary<Models.ControlCombination, PendantFunction>();
            _devicesDetectedForTheFirstTime = false;
            // Default mode until the host reports one. _jogCurrentMapping is still null at this
            // point, so jog switch positions are not recognised until ControlUpdated runs.
            _currJogMode = PendantJogMode.Mpg;
            _controlCombinations = new Dictionary<PendantControl, ControlCombination>();

            // This maps our generic shortcuts to host ones
            _genericFuncToSwitchPosFuncMapping = new Dictionary<CompositeID, Dictionary<PendantControl, CompositeID>>
            {
                // half current axis -> half axis
                {
                    PMID.BtnHalfCurrentAxis,
                    new Dictionary<PendantControl, CompositeID>
                    {
                        {PendantControl.Axis0, PMID.BtnHalfXId},
                        {PendantControl.Axis1, PMID.BtnHalfYId},
                        {PendantControl.Axis2, PMID.BtnHalfZId},
                        {PendantControl.Axis3, PMID.BtnHalfAId},
                        {PendantControl.Axis4, PMID.BtnHalfBId},
                        {PendantControl.Axis5, PMID.BtnHalfCId}
                    }
                },

                // zero current axis -> zero axis
                {
                    PMID.BtnZeroCurrentAxisId,
                    new Dictionary<PendantControl, CompositeID>
                    {
                        {PendantControl.Axis0, PMID.BtnZeroXId},
                        {PendantControl.Axis1, PMID.BtnZeroYId},
                        {PendantControl.Axis2, PMID.BtnZeroZId},
                        {PendantControl.Axis3, PMID.BtnZeroAId},
                        {PendantControl.Axis4, PMID.BtnZeroBId},
                        {PendantControl.Axis5, PMID.BtnZeroCId}
                    }
                }
            };

            // Initialize events handlers
            UserEventsHandler = HandleUserEvents;
            // Both handlers are exposed as properties so the host side can attach them directly.
            ControllerEventsHandler = HandleControllerEvents;
            _pendantManager.PendantDeviceManagerEventFired += HandlePendantDeviceManagerEvents;
        }

        #region IUserEventsSubscriber methods

        /// <summary>
        /// Order matters here. The config is initialised with the working directory before
        /// GetConfig reads it, and PendantSettings is set before the manager starts, because
        /// UpdateControlsData, which can run from a manager event, reads PendantSettings. The USB
        /// handler is attached before monitoring begins, so no arrival event is missed.
        /// </summary>
        public void Start(PluginMain entryPoint, string workingDirectory)
        {
            _pluginEntryPoint = entryPoint;
            _controls.WorkingDirectory = workingDirectory;
            _config.Init(workingDirectory);
            _controls.PendantSettings = _config.GetConfig();
            _pendantManager.Start(this);

            // Event Handlers
            _controls.ControlUpdated += ControlUpdated;
            _usbNotification.UsbDeviceEventFired += HandleUsbDeviceConnectivityEvents;

            // Monitoring runs on a separate task, so Start returns without waiting for it.
            HelperMethods.StartNewTask(() => _usbNotification.StartMonitoring(), null);
        }

        /// <summary>
        /// Rebuilds every lookup table from the profile; callers hold ShortcutLock. Because the
        /// tables are cleared first, a null profile, an unknown device type or an unregistered
        /// controller leaves them all empty. A profile may implement any mix of the holder
        /// interfaces, and each one it implements adds its own tables.
        /// </summary>
        private void UpdateCurrentProfileData(PendantProfile info)
        {
            Logger.LogMessage("Update core controls from profile", Logger.Level.Debug, PluginConstants.PluginLabel);
            ClearPendantControls();

            // If the profile object is null return
            if(info == null)
            {
                Logger.LogMessage("Pendant profile instance is null!", Logger.Level.Warn, PluginConstants.PluginLabel);
                return;
            }

            // No device selected in Machine Setup
            if(info.DeviceType == PendantInputType.Unknown)
                return;

            // Check whether the controller supports requested mappings
            if(!GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.IsRegistered<IPendantController>(info.DeviceType.ToString()))
                return;

            // Any exception is logged and swallowed, leaving whatever tables were already filled.
            // For example, Dictionary.Add throws on a button the controller lists twice, which
            // stops the remaining tables from loading.
            try
            {
                // Populate controls with buttons data
                foreach(var button in GalaSoft.MvvmLight.Ioc.SimpleIoc.Default
                    .GetInstance<IPendantController>(info.DeviceType.ToString()).GetMappedButtons())
                    _supportedButtons.Add(button, false);

                // A modifier button is taken out of _supportedButtons, so it is treated only as a
                // modifier and never as an ordinary button.
                if(info is IButtonHolder buttonHolder)
                {
                    Logger.LogMessage("Pendant is button holder", Logger.Level.Debug, PluginConstants.PluginLabel);
                    foreach(var ms in buttonHolder.Modifiers)
                    {
                        _supportedModifiers[ms.Button] = ms.Modifier;
                        _supportedButtons.Remove(ms.Button);
                    }

                    // Keyed by control and applied modifiers; a later shortcut with the same pair
                    // replaces an earlier one.
                    foreach(var pb in buttonHolder.ButtonShortcuts)
                        _buttonsMapping[new ControlCombination(pb.Control, pb.ModifiersApplied)] = pb;
                }

                if(info is IShuttleJogger jogger)
                {
                    Logger.LogMessage("Pendant is shuttle wheel holder", Logger.Level.Debug, PluginConstants.PluginLabel);
                    // Each jog table is filled only when its bit is set in SupportedJogModes. If
                    // the host later selects an unsupported mode, its table is empty and no switch
                    // position matches.
                    if(jogger.SupportedJogModes.HasFlag(PendantJogMode.Mpg))
                        foreach(var pair in jogger.MpgJogMappings)
                            _jogMpgMapping[pair.Control] = pair;
                    if(jogger.SupportedJogModes.HasFlag(PendantJogMode.Continuous))
                        foreach(var z in jogger.ContJogMappings)
                            _jogContMapping[z.Key] = z.Value;
                    if(jogger.SupportedJogModes.HasFlag(PendantJogMode.Step))
                        foreach(var b in jogger.StepJogMappings)
                            _jogStepMapping[b.Key] = b.Value;
                }

                // Populate controls with analog axes data
                if(info is IAnalogAxisHolder axisHolder)
                {
                    Logger.LogMessage("Pendant is analog axes holder", Logger.Level.Debug, PluginConstants.PluginLabel);
                    foreach(var pair in axisHolder.AnalogAxisMappings)
                    {
                        _analogAxisMapping[pair.Control] = pair;
                        // Every mapped axis starts out inactive.
                        _analogAxisStates[pair.Control] = false;
                    }
                }

                // Populate controls with jog mode switch data
                if(info is IJogModeSwitchHolder jogModeSwitchHolder)
                {
                    Logger.LogMessage("Pendant has jog mode switch", Logger.Level.Debug, PluginConstants.PluginLabel);
                    foreach(var z in jogModeSwitchHolder.JogModeMapping) _jogModeCurrentMapping[z.Key] = z.Value;
                }

                // Populate controls with gamepad jogging
                if(info is IGamepadJogger gamepadJogger)
                {
                    Logger.LogMessage("Pendant is game pad jogger", Logger.Level.Debug, PluginConstants.PluginLabel);
                    foreach(var z in gamepadJogger.StickMapping) _jogGamepadMapping[z.Key] = z.Value;
                }
            }
            catch(Exception ex)
            {
                Logger.LogMessage(ex.Message, Logger.Level.Error, PluginConstants.PluginLabel);
            }
        }

        /// <summary>
        /// Also resets both switches, so after a reload the first switch counts as off until it
        /// next reports a position. _jogCurrentMapping is left alone: it still points at one of
        /// these dictionaries, and the reload refills that dictionary in place.
        /// </summary>
        private void ClearPendantControls()
        {
            // Clean profile data
            _currentFunctionForFirstSwitch = null;
            _currentFunctionForSecondSwitch = null;
            _firstSwitchMode = FirstSwitchMode.NotDefined;
            _supportedButtons.Clear();
            _supportedModifiers.Clear();
            _buttonsMapping.Clear();
            _jogMpgMapping.Clear();
            _jogContMapping.Clear();
            _jogStepMapping.Clear();
            _jogGamepadMapping.Clear();
            _jogModeCurrentMapping.Clear();
            _analogAxisMapping.Clear();
            _analogAxisStates.Clear();
        }

        #endregion
        #region IControllerEventsSubscriber methods

        /// <summary>
        /// The payload is cast according to the event type, and any other event type is ignored. A
        /// payload of a different type would throw InvalidCastException here.
        /// </summary>
        private void HandleControllerEvents(object sender, EventArgs<ControllerEventContext> args)
        {
            switch(args.Data.EventType)
            {
                case ControllerEventType.ControlsChanged:
                    HandleControllerState((Dictionary<PendantControl, float>) args.Data.Payload);
                    break;
                case ControllerEventType.DeviceConnectionStateChanged:
                    HandleDeviceConnectionState((PendantConnectionState) args.Data.Payload);
                    break;
            }
        }

        /// <summary>
        /// Handle changes in Plugin core object
        /// </summary>
        /// <param name="state">Plugin state</param>
        private void HandleDeviceConnectionState(PendantConnectionState state)
        {
            // On disconnect the device list is refreshed before the state is reported. The event
            // is raised through the dispatcher, so subscribers receive it on the UI thread.
            if(state == PendantConnectionState.Disconnected) _pendantManager?.UpdateSupportedDevices();
            HelperMethods.RunInDispatcherThread(() =>
                CoreEventFired.Raise(this,
                    new EventArgs<CoreEventContext>(
                        new CoreEventContext(CoreEventType.DeviceStateUpdated, state))));
        }

        /// <summary>
        /// Every device manager event republishes the current supported-device list. The first one
        /// also loads profile data, because HandleHostVisualState skips that load until
        /// _devicesDetectedForTheFirstTime is set.
        /// </summary>
        private void HandlePendantDeviceManagerEvents(object sender, EventArgs<bool> args)
        {
            if(!_devicesDetectedForTheFirstTime)
            {
                _devicesDetectedForTheFirstTime = true;
                Logger.LogMessage("Call UpdateControlsData from HandlePendantDeviceManagerEvents(...)", Logger.Level.Debug);
                UpdateControlsData();
            }

            CoreEventFired.Raise(this,
                new EventArgs<CoreEventContext>(new CoreEventContext(CoreEventType.SupportedDevices,
                    _pendantManager.SupportedDevices)));
        }

        /// <summary>
        /// The whole report is handled under ShortcutLock, so a profile reload cannot swap tables
        /// partway through. Modifier entries are removed from the caller's own dictionary, not from
        /// a copy.
        /// </summary>
        private void HandleControllerState(Dictionary<PendantControl, float> states)
        {
            lock(ShortcutLock)
            {
                // Is ctrl pressed?
               
                _controlCombinations.Clear();
                var modifiers = ModifierButtons.None;

                // Iterates over a snapshot, because removing keys from a dictionary while
                // enumerating it throws.
                foreach (var pair in states.ToArray())
                {
                    if (_supportedModifiers.TryGetValue(pair.Key, out var foundButton))
                    {
                        // Example: a report holding a modifier button and Button3 leaves modifiers
                        // set to that modifier's flag and states holding only Button3. Button3 is
                        // then looked up as the combination (Button3, that modifier).
                        modifiers |= foundButton;
                        
                        states.Remove(pair.Key);
                    }
                }

                // no need to process if no buttons and encoders pressed
                if (states.IsEmpty()) 
                    return;

                // Every combination is stored before dispatch, because ProcessAnalogAxis and
                // ProcessButton read this dictionary with the indexer.
                foreach (var entry in states)
                    _controlCombinations[entry.Key] = new ControlCombination(entry.Key, modifiers);

                foreach(var state in states)
                {
                    var controlId = state.Key;
                    var value = state.Value;

                    switch(controlId)
                    {
                        case PendantControl.Switch0:
                            // A switch reports its position as a control number in a float.
                            // Casting through int drops any fraction, and the result is read as a
                            // PendantControl.
                            ProcessSwitch0((PendantControl) (int) value);
                            break;
                        case PendantControl.Switch1:
                            ProcessSwitch1((PendantControl) (int) value);
                            break;
                        case PendantControl.Encoder0:
                            ProcessEncoder(value);
                            break;
                        case PendantControl.Axis0:
                        case PendantControl.Axis1:
                        case PendantControl.Axis2:
                        case PendantControl.Axis3:
                        case PendantControl.Axis4:
                        case PendantControl.Axis5:
                        case PendantControl.Axis6:
                        case PendantControl.Axis7:
                        case PendantControl.Axis8:
                        case PendantControl.Axis9:
                        case PendantControl.Axis10:
                        case PendantControl.Axis11:
                        case PendantControl.Axis12:
                        case PendantControl.Axis13:
                        case PendantControl.Axis14:
                        case PendantControl.Axis15:
                        case PendantControl.Axis16:
                        case PendantControl.Axis17:
                        case PendantControl.Axis18:
                        case PendantControl.Axis19:
                            ProcessAnalogAxis(controlId, value);
                            break;
                        case PendantControl.Button0:
                        case PendantControl.Button1:
                        case PendantControl.Button2:
                        case PendantControl.Button3:
                        case PendantControl.Button4:
                        case PendantControl.Button5:
                        case PendantControl.Button6:
                        case PendantControl.Button7:
                        case PendantControl.Button8:
                        case PendantControl.Button9:
                        case PendantControl.Button10:
                        case PendantControl.Button11:
                        case PendantControl.Button12:
                        case PendantControl.Button13:
                        case PendantControl.Button14:
                        case PendantControl.Button15:
                        case PendantControl.Button16:
                        case PendantControl.Button17:
                        case PendantControl.Button18:
                        case PendantControl.Button19:
                        case PendantControl.Button20:
                        case PendantControl.Button21:
                        case PendantControl.Button22:
                        case PendantControl.Button23:
                        case PendantControl.Button24:
                        case PendantControl.Button25:
                        case PendantControl.Button26:
                        case PendantControl.Button27:
                        case PendantControl.Button28:
                        case PendantControl.Button29:
                        case PendantControl.Button30:
                        case PendantControl.Button31:
                        case PendantControl.Button32:
                        case PendantControl.Button33:
                        case PendantControl.Button34:
                        case PendantControl.Button35:
                        case PendantControl.Button36:
                        case PendantControl.Button37:
                        case PendantControl.Button38:
                        case PendantControl.Button39:
                        case PendantControl.Button40:
                        case PendantControl.Button41:
                        case PendantControl.Button42:
                        case PendantControl.Button43:
                        case PendantControl.Button44:
                        case PendantControl.Button45:
                        case PendantControl.Button46:
                        case PendantControl.Button47:
                        case PendantControl.Button48:
                        case PendantControl.Button49:
                        case PendantControl.Button50:
                        case PendantControl.Button51:
                        case PendantControl.Button52:
                        case PendantControl.Button53:
                        case PendantControl.Button54:
                        case PendantControl.Button55:
                        case PendantControl.Button56:
                        case PendantControl.Button57:
                        case PendantControl.Button58:
                        case PendantControl.Button59:
                        case PendantControl.Button60:
                        case PendantControl.Button61:
                        case PendantControl.Button62:
                        case PendantControl.Button63:
                        case PendantControl.Button64:
                        case PendantControl.Button65:
                        case PendantControl.Button66:
                        case PendantControl.Button67:
                        case PendantControl.Button68:
                        case PendantControl.Button69:
                        case PendantControl.Button70:
                        case PendantControl.Button71:
                        case PendantControl.Button72:
                        case PendantControl.Button73:
                        case PendantControl.Button74:
                        case PendantControl.Button75:
                        case PendantControl.Button76:
                        case PendantControl.Button77:
                        case PendantControl.Button78:
                        case PendantControl.Button79:
                        case PendantControl.Button80:
                        case PendantControl.Button81:
                        case PendantControl.Button82:
                        case PendantControl.Button83:
                        case PendantControl.Button84:
                        case PendantControl.Button85:
                        case PendantControl.Button86:
                        case PendantControl.Button87:
                        case PendantControl.Button88:
                        case PendantControl.Button89:
                        case PendantControl.Button90:
                        case PendantControl.Button91:
                        case PendantControl.Button92:
                        case PendantControl.Button93:
                        case PendantControl.Button94:
                        case PendantControl.Button95:
                        case PendantControl.Button96:
                        case PendantControl.Button97:
                        case PendantControl.Button98:
                        case PendantControl.Button99:
                        case PendantControl.Button100:
                        case PendantControl.Button101:
                        case PendantControl.Button102:
                        case PendantControl.Button103:
                        case PendantControl.Button104:
                        case PendantControl.Button105:
                        case PendantControl.Button106:
                        case PendantControl.Button107:
                        case PendantControl.Button108:
                        case PendantControl.Button109:
                        case PendantControl.Button110:
                        case PendantControl.Button111:
                        case PendantControl.Button112:
                        case PendantControl.Button113:
                        case PendantControl.Button114:
                        case PendantControl.Button115:
                        case PendantControl.Button116:
                        case PendantControl.Button117:
                        case PendantControl.Button118:
                        case PendantControl.Button119:
                        case PendantControl.Button120:
                        case PendantControl.Button121:
                        case PendantControl.Button122:
                        case PendantControl.Button123:
                        case PendantControl.Button124:
                        case PendantControl.Button125:
                        case PendantControl.Button126:
                        case PendantControl.Button127:
                        case PendantControl.Button128:
                            ProcessButton(controlId, value);
                            break;
                        // None is ignored; any control not listed above is only logged.
                        case PendantControl.None: break;
                        default:
                            Logger.LogMessage($"Handler not found for control {controlId.ToString()}",
                                Logger.Level.Warn, PluginConstants.PluginLabel);
                            break;
                    }
                }

                // The manager is notified once per report, after all controls have been handled.
                _pendantManager?.HandleControlsUpdate();
            }
        }

        /// <summary>
        /// There are two paths. If the combination has a gamepad stick mapping, the function comes
        /// from that table, and an axis last marked active by the other path first gets a zero
        /// action from its analog-axis function and is marked inactive. Otherwise the analog axis
        /// table supplies the function, and the axis is marked active when its magnitude exceeds
        /// the float threshold. In both paths the found function's action is sent with the raw
        /// value. Example: an analog-only axis at 0.5 is marked active and sends 0.5; if the same
        /// axis later arrives with a stick combination, a zero goes to the analog function before
        /// the stick action is sent.
        /// </summary>
        private void ProcessAnalogAxis(PendantControl control, float value)
        {
            var combination = _controlCombinations[control];
            PendantFunction function;
            if (_jogGamepadMapping.TryGetValue(combination, out function))
            {
                bool wasActive;
                if (_analogAxisStates.ContainsKey(control) && _analogAxisStates.TryGetValue(control, out wasActive) &&
                    wasActive)
                {
                    // If the analog axis changed to the OFF position -> trigger jogs stop
                    var action = _analogAxisMapping[control].CreateAction(0);
                    _pluginEntryPoint.SendControlAction(action);
                    _analogAxisStates[control] = false;
                }
            }
            else if (_analogAxisMapping.TryGetValue(control, out function))
            {
                _analogAxisStates[control] = Math.Abs(value) > CommonSharedConstants.FloatValueDifference;
            }

            var controlAction = function?.CreateAction(value);
            if(controlAction == null) return;
            _pluginEntryPoint.SendControlAction(controlAction);
        }

        /// <summary>
        /// Any position change first sends a zero value for every encoder action still in progress.
        /// A position is checked against the current jog table before the analog axis table, so a
        /// control present in both is treated as jog. An unmatched position leaves the switch
        /// undefined, and the encoder does nothing.
        /// </summary>
        private void ProcessSwitch0(PendantControl value)
        {
            // There was a switch position update.
            // All actions in progress should be stopped immediately.
            StopAllActionInProgress();

            if (value == PendantControl.None)
            {
                Logger.LogMessage("The switch #0 in the OFF position", Logger.Level.Info, PluginConstants.PluginLabel);
                _currentFunctionForFirstSwitch = null;
                _firstSwitchMode = FirstSwitchMode.NotDefined;
                return;
            }

            if (_jogCurrentMapping != null && _jogCurrentMapping.TryGetValue(value, out var currentJogFunction))
            {
                Logger.LogMessage($"The switch #0 in the jogging mode: {value}", Logger.Level.Info, PluginConstants.PluginLabel);
                _currentFunctionForFirstSwitch = currentJogFunction;
                _firstSwitchMode = FirstSwitchMode.Jog;
                return;
            }

            if (_analogAxisMapping.TryGetValue(value, out currentJogFunction))
            {
                Logger.LogMessage($"The switch #0 in the analog mode: {value}", Logger.Level.Info, PluginConstants.PluginLabel);
                _currentFunctionForFirstSwitch = currentJogFunction;
                _firstSwitchMode = FirstSwitchMode.AnalogAxis;
                return;
            }

            _currentFunctionForFirstSwitch = null;
            _firstSwitchMode = FirstSwitchMode.NotDefined;
            Logger.LogMessage("The switch #0 function is not recognized!", Logger.Level.Warn, PluginConstants.PluginLabel);
        }

        /// <summary>
        /// Unlike the first switch, this one does not stop actions in progress. A mapped position
        /// sends the current jog mode's numeric value; for example, with Continuous selected, the
        /// action value is (int)PendantJogMode.Continuous. An unmapped position clears the
        /// function, and only non-None positions are logged.
        /// </summary>
        private void ProcessSwitch1(PendantControl value)
        {
            if (!_jogModeCurrentMapping.TryGetValue(value, out var jogFunction))
            {
                _currentFunctionForSecondSwitch = null;

                if (value == PendantControl.None) return;

                Logger.LogMessage($"Jog mode switch: mapped function is not found for control {value.ToString()}",
                    Logger.Level.Warn, PluginConstants.PluginLabel);
                return;
            }

            _currentFunctionForSecondSwitch = jogFunction;
            var action = _currentFunctionForSecondSwitch.CreateAction((int)_currJogMode);
            if(action == null) return;
            _pluginEntryPoint.SendControlAction(action);
        }

        /// <summary>
        /// The function is looked up again by the switch function's Control instead of being used
        /// directly. That way a jog-mode change made after the switch moved picks the function from
        /// the new mode's table. The action is recorded as in progress before it is sent, so a
        /// later switch change can send its zero value.
        /// </summary>
        private void ProcessEncoder(float value)
        {
            // Do not do anything if the first switch is NULL
            // or if the switch is in the OFF position
            if(_currentFunctionForFirstSwitch == null || _firstSwitchMode == FirstSwitchMode.NotDefined) return;

            // Encoders are continuous devices and will trigger shortcut in any case
            // without the state checking
            PendantFunction function = null;
            if(_firstSwitchMode == FirstSwitchMode.Jog)
                _jogCurrentMapping?.TryGetValue(_currentFunctionForFirstSwitch.Control, out function);
            else
                _analogAxisMapping.TryGetValue(_currentFunctionForFirstSwitch.Control, out function);
            var action = function?.CreateAction(value);
            if(action == null) return;
            UpdateActionInProgress(action);
            _pluginEntryPoint.SendControlAction(action);
        }

        /// <summary>
        /// An unmapped combination does nothing. A mapped one is either rewritten to a per-axis
        /// action, turned into an encoder step, or sent as is.
        /// </summary>
        private void ProcessButton(PendantControl control, float value)
        {
            var combination = _controlCombinations[control];
            if (!_buttonsMapping.TryGetValue(combination, out var pendantButton)) return;

            var controlAction = pendantButton.CreateAction(value);

            // Example: BtnZeroCurrentAxisId with the first switch's function on Axis3 is sent as
            // BtnZeroAId. With no switch function, or with the switch on an axis that has no
            // entry, the press is dropped.
            if(_genericFuncToSwitchPosFuncMapping.ContainsKey(controlAction.ControlID))
            {
                if(_currentFunctionForFirstSwitch == null) return;
                var axis = _currentFunctionForFirstSwitch.Control;

                if(!_genericFuncToSwitchPosFuncMapping[controlAction.ControlID].TryGetValue(axis, out var id)) return;

                controlAction.ControlID = id;
            }
            else
            {
                // Check whether the increase / decrease value buttons are pressed
                if(controlAction.ControlID.Equals(PMID.BtnIncreaseValue))
                {
                    // The increase and decrease buttons act as a single encoder step: pressing
                    // sends +1 or -1 and releasing sends 0, which also removes the ID from the
                    // in-progress list. Because this goes through ProcessEncoder, nothing happens
                    // unless the first switch is in a defined mode.
                    ProcessEncoder(value > 0 ? 1 : 0);
                    return;
                }

                if(controlAction.ControlID.Equals(PMID.BtnDecreaseValue))
                {
                    ProcessEncoder(value > 0 ? -1 : 0);
                    return;
                }
            }

            // Press-and-release actions are sent on both press and release. All others are sent
            // only while ControlValue is above zero, that is, on press.
            if(_pressAndReleaseActions.Contains(controlAction.ControlID))
                _pluginEntryPoint.SendControlAction(controlAction);
            else if(controlAction.ControlValue > 0) _pluginEntryPoint.SendControlAction(controlAction);
        }

        #endregion

        #region Internal Events Handlers

        /// <summary>
        /// The null-propagating chain returns null if the settings, the system section or the
        /// device is missing.
        /// </summary>
        internal PendantDevice GetLastKnownDevice() => _controls?.PendantSettings?.System?.LastKnownDevice;

        /// <summary>
        /// Each event is handed to its own StartNewTask call, so these handlers run off the calling
        /// thread.
        /// </summary>
        private void HandleUserEvents(object sender, EventArgs<UserEventContext> args)
        {
            // User events are handled in a separate thread in 
            // order to prevent the utility from locking the UI
            HelperMethods.StartNewTask(() =>
            {
                switch(args.Data.EventType)
                {
                    case UserEventType.ApplyPluginSettings:
                        ApplySettings();
                        break;
                    case UserEventType.SupportedDevicesRequested:
                        _pendantManager?.UpdateSupportedDevices();
                        break;
                    case UserEventType.ApplyDeviceSettings:
                        _pendantManager.ApplyDeviceSettings(args.Data.Payload);
                        break;
                    case UserEventType.ChangeDeviceType:
                        _pendantManager.ChangeDeviceType((ChangeDeviceTypeEventArgs)args.Data.Payload);
                        break;
                }
            });
        }

        /// <summary>
        /// Ensures atomic access to the _actionsInProgress array
        /// to avoid its modification within multiple threads
        /// </summary>
        /// <param name="action">Control Action passed from handler</param>
        private void UpdateActionInProgress(ControlAction action)
        {
            // Example: an ID first seen with 1 is added; the same ID with 0.5 stays listed; the
            // same ID with 0 is removed. An ID not yet listed is added whatever its value,
            // including zero.
            lock(ActionsInProgressLock)
            {
                // If the list contains this control - it means that the control state should be changed to OFF
                // else the control state should be changed to ON
                if(_actionsInProgress.Contains(action.ControlID))
                {
                    if(Math.Abs(action.ControlValue) < CommonSharedConstants.DoubleValueDifference)
                        _actionsInProgress.Remove(action.ControlID);
                } // This control is not in the list - so we are going to change its state to the ON
                else _actionsInProgress.Add(action.ControlID);
            }
        }

        /// <summary>
        /// There was changes in the utility state and we should
        /// stop all actions in progress
        /// </summary>
        private void StopAllActionInProgress()
        {
            // Sends a zero value for each listed ID but leaves the list as it is; entries are
            // removed only when UpdateActionInProgress receives a zero for them.
            lock(ActionsInProgressLock)
            {
                foreach(var control in _actionsInProgress)
                    _pluginEntryPoint.SendControlAction(new ControlAction(control, 0));
            }
        }

        /// <summary>
        /// Handle events received from profile settings object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlUpdated(object sender, EventArgs<CompositeID> e)
        {
            // Only changes to the host's current jog mode matter here. The host value is cast
            // through int to PendantJogMode.
            if(!PMID.CurrentJogModeId.Equals(e.Data)) return;

            var value = _controls.GetHostControlValue(e.Data);
            _currJogMode = (PendantJogMode) (int) value;
            Dictionary<PendantControl, PendantFunction> newMapping = null;
            switch(_currJogMode)
            {
                case PendantJogMode.Mpg:
                    newMapping = _jogMpgMapping;
                    break;

                case PendantJogMode.Continuous:
                    newMapping = _jogContMapping;
                    break;

                case PendantJogMode.Step:
                    newMapping = _jogStepMapping;
                    break;

                // An unknown mode leaves newMapping null, so _jogCurrentMapping becomes null. Jog
                // positions then match nothing in ProcessSwitch0, while _currJogMode still holds
                // the new value for the second switch to send.
                default:
                    Logger.LogMessage($"Unable to process Switch #0 in current jog mode <{_currJogMode}>",
                        Logger.Level.Warn, PluginConstants.PluginLabel);
                    break;
            }

            // Only a reference to an existing table is stored. Because reloads clear and refill
            // the same dictionaries, this reference stays valid across profile changes.
            _jogCurrentMapping = newMapping;
        }

        #endregion

        #region Usb Connectivity Handler

        private void HandleUsbDeviceConnectivityEvents(object sender, EventArgs<UsbDeviceEventData> e)
        {
            UpdateAvailableDevices(e.Data);
        }

        /// <summary>
        /// Update the list of available USB devices e.g: Pendants
        /// </summary>
        /// <param name="deviceUpdateData">The notification details</param>
        private void UpdateAvailableDevices(UsbDeviceEventData deviceUpdateData)
        {
            // Skipped once Shutdown has nulled the manager. Arrivals and removals pass the device
            // path, and other event types are ignored.
            if(_pendantManager == null) return;

            switch(deviceUpdateData.Type)
            {
                case DeviceEventType.Arrived:
                    _pendantManager.AddToSupportedDevices(deviceUpdateData.DevicePath);
                    break;
                case DeviceEventType.Removed:
                    _pendantManager.RemoveFromSupportedDevices(deviceUpdateData.DevicePath);
                    break;
            }
        }

        #endregion

        #region ICoreEventsSubscriber methods

        /// <summary>
        /// Handle Host to Plugin interactions
        /// </summary>
        /// <param name="context">Provides the info type and data</param>
        public void HandleHostInfoUpdates(HostInfoContext context)
        {
            // Payloads are cast with as, so a payload of the wrong type becomes null, and each
            // handler returns early on null.
            switch(context.InfoType)
            {
                case HostInfoType.ControlActionsAvailable:
                    HandleControlsAvailable(context.Payload as ControlActionsPackage);
                    break;
                case HostInfoType.HostVisualState:
                    HandleHostVisualState(context.Payload as VisualStatePackage);
                    break;
                case HostInfoType.ControlsState:
                    HandleControlsState(context.Payload as ControlStatePackage);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Handle event indicates that the host has values to be visualized.
        /// Nothing to return.
        /// </summary>
        /// <param name="info"></param>
        private void HandleControlsState(ControlStatePackage info)
        {
            if(info == null) return;

            // Runs on a task. The subscribed control values are updated first, so the manager and
            // the event subscribers both see the new values.
            HelperMethods.StartNewTask(() =>
            {
                _controls.UpdateSubscribedControls(info);
                _pendantManager?.HandleControlsUpdate();
                var context = new CoreEventContext(CoreEventType.SubscribedControlsUpdated, info);
                CoreEventFired.Raise(this, new EventArgs<CoreEventContext>(context));
            });
        }

        /// <summary>
        /// Handle available controls from the host.
        /// As a result it requests the subscription to the host controls.
        /// </summary>
        /// <param name="info"></param>
        private void HandleControlsAvailable(ControlActionsPackage info)
        {
            if(info == null) return;

            // The list is rebuilt from scratch on every call. Entry 0 is a "not selected"
            // placeholder with an empty CompositeID, so a mapping can point at nothing.
            // TryFindResource returns null for a missing resource, and the placeholder then gets
            // null text.
            _pressAndReleaseActions.Clear();
            _controls.ActionsAvailable.Clear();
            // Add a blank and 'Unassigned' option by default
            var header = Application.Current.TryFindResource("StrNotSelected") as string;
            var tabDesc = Application.Current.TryFindResource("StrNotSelectedTt") as string;
            _controls.ActionsAvailable.Add(new ControlActionData(header, tabDesc, 0, ModuleType.All, 0));
            _controls.ActionsAvailable[0].ID = new CompositeID();
            // An action is kept when it needs no module, or when its ModuleRequired contains every
            // bit of the loaded module. For example, a requirement with bits A and B is kept when
            // only A is loaded.
            foreach(var availableControl in info.Data)
                if(availableControl.ModuleRequired == 0 ||
                   availableControl.ModuleRequired.HasFlag(_pendantState.LoadedModule))
                {
                    _controls.ActionsAvailable.Add(availableControl);
                    if(availableControl.ActionType == Common.Collections.ShortcutActionType.PressAndRelease)
                        _pressAndReleaseActions.Add(availableControl.ID);
                }

            // The subscription is requested only on the first call; later calls just refresh the
            // list and raise the event.
            if(!_subscriptionRequested)
            {
                RequestSubscription(PluginConstants.SubscribedHostControls.ToArray());
                _subscriptionRequested = true;
            }

            var context = new CoreEventContext(CoreEventType.AvailableControlsUpdated, null);
            CoreEventFired.Raise(this, new EventArgs<CoreEventContext>(context));
        }

        private void RequestSubscription(CompositeID[] controls)
        {
            _pluginEntryPoint.SubscribeToControlsChanges(controls);
        }

        private void HandleHostVisualState(VisualStatePackage info)
        {
            Logger.LogMessage("HandleHostVisualState called", Logger.Level.Debug);
            if(info == null) return;
            _visualState.UpdateVisualState(info.Data);
            // Machine Profile selected may change
            if(_devicesDetectedForTheFirstTime)
                UpdateControlsData();

            // Update the Core visual state after data was updated
            var visualState =
                info.Data.Aggregate((HostParameter) 0, (current, param) => current | param.ParameterKey);
            CoreEventFired.Raise(this, new EventArgs<CoreEventContext>(
                new CoreEventContext(CoreEventType.VisualStateUpdated, visualState)));
        }

        #endregion

        #region Public Methods

        public void RequestMainWindow()
        {
            // The supported devices are republished on the calling thread before the window is
            // built, so an open view gets the current list.
            if(_pendantManager?.SupportedDevices != null)
                CoreEventFired.Raise(this, new EventArgs<CoreEventContext>(
                    new CoreEventContext(CoreEventType.SupportedDevices, _pendantManager.SupportedDevices)));

            HelperMethods.RunInDispatcherThread(() =>
            {
                // Create the window object and populate it with required
                // controls before the window opens
                if(!_mainViewShown)
                {
                    var vm = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PendantMainViewModel>();
                    var wnd = new PendantMainWindow {WindowStartupLocation = WindowStartupLocation.CenterScreen, DataContext = vm};
                    // Making it the application's main window lets a later call reactivate it
                    // through Application.Current.MainWindow.
                    Application.Current.MainWindow = wnd;
                    wnd.Closing += MainWindowClosing;
                    wnd.Show();
                    _mainViewShown = true;
                    _visualState.UpdateWindowVisualState(wnd);
                    wnd.Activate();
                }
                else Application.Current.MainWindow?.Activate();
            });
        }

        /// <summary>
        /// Current settings are saved first, then the tables are rebuilt from them.
        /// </summary>
        private void ApplySettings()
        {
            Logger.LogMessage("Apply settings called", Logger.Level.Debug);
            SaveAllSettings();
            UpdateControlsData();
            Logger.LogMessage("Apply settings finished", Logger.Level.Debug);
        }

        /// <summary>
        /// Update data to be visualized on the plugin UI
        /// </summary>
        private void UpdateControlsData()
        {
            // Profile selected in Machine Profile combobox
            Logger.LogMessage("UpdateControlsData called", Logger.Level.Debug);
            // Selection order: first the last-used profile for the loaded module's general type,
            // accepted only if its device type matches the last known device; then the settings
            // view model's choice. If neither yields a profile, the method returns and the
            // previous tables and controller stay in place.
            PendantProfile profile = null;
            var currentModule = PendantHelpers.GetGeneralModuleType(_visualState.LoadedModule);
            var lastDevType = _controls.PendantSettings.System.LastKnownDevice.Type;
            if(_controls.PendantSettings.System.LastUsedProfiles.TryGetValue(currentModule,
                out var lastUsedMachineProfile))
            {
                // check if the selected profile matches the last device type
                profile = _controls.PendantSettings.Input.Profiles
                    .FirstOrDefault(p => p.Id.Equals(lastUsedMachineProfile) && p.DeviceType.Equals(lastDevType));
                Logger.LogMessage(
                    profile != null
                        ? "Last selected profile retrived from config"
                        : "Last selected profile not retrived from config", Logger.Level.Debug);
            }

            if(profile == null) profile = GetProfileSelectedInSettings(lastDevType);

            // Verify whether the Core has any mappings defined
            if(profile == null) return;
            var interfacePath = _controls.PendantSettings.System.LastKnownDevice.InterfacePath;
            Logger.LogMessage($"InterfacePath: {interfacePath}", Logger.Level.Debug);
            if(_pendantManager != null)
            {
                Logger.LogMessage("Update current device controller", Logger.Level.Debug);
                _pendantManager.UpdateCurrentDeviceController(interfacePath, profile);
            }
            else
            {
                Logger.LogMessage("Unable to update current device controller. Pendant manager is null",
                    Logger.Level.Warn);
            }
            // The tables are rebuilt under ShortcutLock after the device controller is updated, so
            // an input report never sees half-cleared tables.
            lock(ShortcutLock) UpdateCurrentProfileData(profile);
        }

        /// <summary>
        /// Falls back to the profile selected in the settings view model, but only once that
        /// view model has been created; a generic profile is accepted regardless of device
        /// type. A method of its own, so that UpdateControlsData runs without loading the view
        /// model's WPF types.
        /// </summary>
        private static PendantProfile GetProfileSelectedInSettings(PendantInputType lastDevType)
        {
            PendantProfile profile = null;
            // ContainsCreated only checks for an instance that already exists, so this call never
            // constructs the view model.
            if(GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.ContainsCreated<PendantMainViewModel>())
            {
                var vm = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PendantMainViewModel>();
                if(vm.SelectedProfile is GenericProfile)
                {
                    profile = vm.SelectedProfile;
                    Logger.LogMessage("No profile selected", Logger.Level.Debug);
                }
                else if(vm.SelectedProfile.DeviceType.Equals(lastDevType))
                {
                    profile = vm.SelectedProfile;
                    Logger.LogMessage("Profile automatically selected", Logger.Level.Debug);
                }
            }
            return profile;
        }

        private void MainWindowClosing(object sender, CancelEventArgs e)
        {
            // Unsubscribing means a closed window is no longer referenced through this handler;
            // clearing the flag makes the next request build a new window.
            if(sender is PendantMainWindow wnd) wnd.Closing -= MainWindowClosing;

            _mainViewShown = false;
        }

        /// <summary>
        /// Save all plugin settings to the configuration
        /// </summary>
        private void SaveAllSettings()
        {
            // Writes the in-memory settings held by _controls to the configuration.
            _config.SaveConfig(_controls.PendantSettings);
        }

        /// <summary>
        /// Safe disposing all objects and setting their values to the NULL
        /// </summary>
        public void Shutdown()
        {
            // After this, handlers that null-check the manager skip their work.
            if(_pendantManager != null)
            {
                _pendantManager.Dispose();
                _pendantManager = null;
            }

            // The entry point is set in Start, so Shutdown relies on Start having run.
            _pluginEntryPoint.DeactivationComplete();
        }

        #endregion
    }
}
