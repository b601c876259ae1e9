/*
 * Holds the application core's shared state and its outward notifications: events that other
 * components subscribe to for changed controls, Modbus registers, server connection state,
 * available software updates, server messages and pin state. A set of handler delegates is stored
 * in fields and exposed through read-only properties, so other objects can attach these exact
 * handlers to their own events. Several events are raised through small On-methods that copy the
 * delegate before calling it. The remaining fields hold the server address and ports, server and
 * editor processes, TCP clients, view models and timestamps.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using Common.EventArgs;
using Common.Resources;
using Common.Resources.Languages;
using Common.ViewModels;
using Ionic.Zip;
using Shared.Models;
using Ui.Enumerations;
using Ui.Models;
using Ui.Modbus;
using Ui.Modbus.Models;
using Ui.Network;
using Ui.Persistence;
using Ui.ViewModels;
using Ui.Views;
using Ui.XmlConfiguration;
using VisualizationControl;
using Ui.Controllers.PM;
using ViewModelLocator = Ui.ViewModels.ViewModelLocator;

#endregion

namespace Ui.Core
{
    public partial class MainCore
    {
        #region Public if any.

        /// <summary>
        /// Guid.NewGuid in a static readonly initializer yields a new value on every process start,
        /// so this token is unique per run and cannot be stored and matched across launches.
        /// </summary>
        public static readonly Guid MainWindowToken = Guid.NewGuid();
        /// <summary>
        /// Like the window token, this is regenerated on each run and set once per process.
        /// </summary>
        public static readonly Guid MainCoreToken = Guid.NewGuid();

        /// <summary>
        /// Raised by OnControlsUpdated with the set of control ids passed to it.
        /// </summary>
        public event EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdated;

        /// <summary>
        /// Its raiser OnModbusRegisterUpdated is private, so only MainCore code can fire this
        /// event.
        /// </summary>
        public event EventHandler<EventArgs<HashSet<ModbusRegister>>>
            ModbusRegisterUpdated;


        /// <summary>
        /// The bool is the value passed to OnServerConnected.
        /// </summary>
        public event EventHandler<EventArgs<bool>> ServerConnected;


        /// <summary>
        /// Raised by OnUpdateAvailable with the SoftwareInfo it receives.
        /// </summary>
        public event EventHandler<EventArgs<SoftwareInfo>> UpdateAvailable;


        public event EventHandler<EventArgs<StrValAction>> ServerMessageReceived;

        /// <summary>
        /// Carries a PinStateUpdated value, the same type as the _PinState field.
        /// </summary>
        public event EventHandler<EventArgs<PinStateUpdated>> PinStateInfoUpdated;

        #endregion

        #region Private if any.

        /// <summary>
        /// Being readonly, these handler fields can be assigned only in a constructor or
        /// initializer. Each is stored once, so every subscriber attaches the same delegate
        /// instance.
        /// </summary>
        private readonly EventHandler<EventArgs<ControlAction>>
            _ControlActionEventHandler;

        private readonly EventHandler<EventArgs<bool>>
            _UpdateRequestedEventHandler;

        private readonly EventHandler<EventArgs<string>>
            _UpdateConfirmedEventHandler;

        /// <summary>
        /// Not readonly, unlike its neighbours, because the property's private setter replaces it.
        /// </summary>
        private EventHandler<EventArgs<string>>
            _GCodeControlNotificationsEventHandler;


        private readonly EventHandler<ServerAddressEventArgs>
            _ServerAddressEnteredEventHandler;

        private readonly EventHandler<EventArgs<HashSet<CompositeID>>>
            _UpdateControlInsideClientEventHandler;


        private readonly EventHandler<EventArgs<HashSet<ModbusRegister>>>
            _ModbusRegistersUpdatedEventHandler;

        private readonly EventHandler<DistanceUnitsUpdatedEventArgs>
            _UpdateDistanceUnitsDependentControlEventHandler;

        /// <summary>
        /// Lazy&lt;T&gt; builds its value on the first read of Value and returns that same object
        /// afterwards.
        /// </summary>
        private static readonly Lazy<MainCore> _Instance;

        private PmControls _Controls;
        private ClientVisualState _ClientVisualState;
        private AccessControlViewModel _AccessControlViewModel;
        private LocalizationManager _LocalizationManager;
        private PluginManager _PluginManager;
        private XmlConfig _XmlConfig;
        private FileOperations _FileOperations;
        /// <summary>
        /// The server is addressed by this IP together with the primary and secondary ports below.
        /// </summary>
        private IPAddress _ServerIpAddress;
        private int _PrimaryPort;
        private int _SecondaryPort;
        private Process _ServerProcess;
        private Process _NewGCodeEditorProcess;
        private DateTime _LastServerResponse;
        private DateTime _LastUpdateCheck;
        private TCPClient _GCodeClient;
        private TCPClient _Render2DClient;
        private TCPClient _ModelClient;
        private Task _BackgroundTask;
        private MainWindowViewModel _MainWindowViewModel;
        private GCodeControlViewModel _GCodeControlViewModel;
        private ProgressView _ProgressView;
        private ProgressViewModel _ProgressViewModel;
        private PreviewControlViewModel _PreviewControlViewModel;
        private VisualizationUserControl _VisualizationControl;
        private PinStateUpdated _PinState;
        private object _SyncRoot;
        private bool Closing;
        private bool _Initialized;

        /// <summary>
        /// The controller link: the framed TCP transport, the parser of what it receives and the
        /// builder of what it sends.
        /// </summary>
        private SimpleTcpClient _tcpClient;
        private UiHandlerPeriph _uiHandler;
        private ControlBaseController _controller;
        private TransferListener _transferListener;
        private Process _gCodeEditorProcess;
        private DateTime _gCodeWriteTime;
        private DateTime _gCodeWriteTimeAfterEdit;
       
        #endregion

        /// <summary>
        /// Get-only, so callers can read and attach the handler but never replace it.
        /// </summary>
        public EventHandler<EventArgs<ControlAction>> ControlActionEventHandler
        {
            get { return _ControlActionEventHandler; }
        }

        public EventHandler<EventArgs<bool>> UpdateRequestedEventHandler
        {
            get { return _UpdateRequestedEventHandler; }
        }

        public EventHandler<EventArgs<string>> UpdateConfirmedEventHandler
        {
            get { return _UpdateConfirmedEventHandler; }
        }

        /// <summary>
        /// The private setter lets only MainCore swap this handler; outside code can only read it.
        /// </summary>
        public EventHandler<EventArgs<string>>
            GCodeControlNotificationsEventHandler
        {
            get { return _GCodeControlNotificationsEventHandler; }
            private set { _GCodeControlNotificationsEventHandler = value; }
        }

        public EventHandler<ServerAddressEventArgs> ServerAddressEnteredEventHandler
        {
            get { return _ServerAddressEnteredEventHandler; }
        }

        public EventHandler<EventArgs<HashSet<CompositeID>>>
            UpdateControlInsideClientEventHandler
        {
            get { return _UpdateControlInsideClientEventHandler; }
        }


        public EventHandler<EventArgs<HashSet<ModbusRegister>>>
            ModbusRegistersUpdatedEventHandler
        {
            get { return _ModbusRegistersUpdatedEventHandler; }
        }

        public EventHandler<DistanceUnitsUpdatedEventArgs>
            UpdateDistanceUnitsDependentControlEventHandler
        {
            get { return this._UpdateDistanceUnitsDependentControlEventHandler; }
        }

        /// <summary>
        /// Copying the event into a local before the null check means a subscriber removed on
        /// another thread between the check and the call cannot leave a null delegate to be
        /// invoked. With no subscribers, nothing is raised.
        /// </summary>
        protected void OnControlsUpdated(HashSet<CompositeID> data)
        {
            var handler = ControlsUpdated;
            if (handler != null)
                handler(this, new EventArgs<HashSet<CompositeID>>(data));
        }

        /// <summary>
        /// Same copy-then-invoke pattern, but private, unlike the protected raisers.
        /// </summary>
        private void OnModbusRegisterUpdated(HashSet<ModbusRegister> registers)
        {
            var handler = ModbusRegisterUpdated;
            if (handler != null)
                handler(this, new EventArgs<HashSet<ModbusRegister>>(registers));
        }

        /// <summary>
        /// OnServerConnected(false) hands every subscriber an EventArgs&lt;bool&gt; whose value is
        /// false.
        /// </summary>
        protected void OnServerConnected(bool available)
        {
            var handler = ServerConnected;
            if (handler != null)
                handler(this, new EventArgs<bool>(available));
        }

        /// <summary>
        /// The SoftwareInfo is wrapped in EventArgs without checks, so a null argument reaches
        /// subscribers as null.
        /// </summary>
        protected void OnUpdateAvailable(SoftwareInfo data)
        {
            var handler = UpdateAvailable;
            if (handler != null)
                handler(this, new EventArgs<SoftwareInfo>(data));
        }

        /// <summary>
        /// Forwards the StrValAction unchanged to ServerMessageReceived subscribers.
        /// </summary>
        protected void OnServerMessageReceived(StrValAction action)
        {
            var handler = ServerMessageReceived;
            if (handler != null)
                handler(this, new EventArgs<StrValAction>(action));
        }
    }
}
