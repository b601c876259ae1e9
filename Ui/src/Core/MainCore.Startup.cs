/*
 * Startup and message-dispatch part of MainCore. The private constructor pulls shared services
 * from the SimpleIoc container, registers itself there and binds its handler delegates. Start then
 * applies the saved visual and network settings, begins connecting to the server, hooks
 * file-loading events and opens any startup file. Controller messages arrive in
 * OnControllerDataReceived, which routes each command to a handler that updates control, pin,
 * peripheral or access state, or answers file requests. An out-of-memory signal from the
 * visualization control shows an error and shuts the application down on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Net;
using System.Windows.Threading;
using Common.EventArgs;
using Shared.Models;
using Ui.IO.Models;
using Ui.Models;
using Ui.Persistence;
using Ui.XmlConfiguration;
using VisualizationControl;
using CommonServiceLocator;
using Shared.Enumerations;
using Ui.ViewModels;
using System.Windows.Media;
using Common.Resources.Languages;
using Common;
using Ui.Constants;
using GalaSoft.MvvmLight.Ioc;
using Ui.Helpers;
using Wpf.DialogService.Abstract;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using Ui.Enumerations;
using System.Runtime.CompilerServices;
using Ui.Views;
using Shared;
using Common.Configurations;

namespace Ui.Core
{
    public partial class MainCore
    {
        public bool ReadyClosed { get; set; }

        public VisualizationUserControl VisualControl
        {
            get { return _VisualizationControl; }
            // The old control's handler is removed before the new one is attached, so a replaced
            // control stops reporting here and reassigning the same control does not subscribe
            // twice. A null value simply leaves nothing subscribed.
            set
            {
                if (_VisualizationControl != null)
                    _VisualizationControl.RenderingOutofMemoryRaised -= OnRenderingOutOfMemory;
                _VisualizationControl = value;
                if (_VisualizationControl != null)
                    _VisualizationControl.RenderingOutofMemoryRaised += OnRenderingOutOfMemory;
            }
        }

        private void RaisePinStateChanged(PinStateUpdated obj)
        {
            // With no subscribers the call is skipped; otherwise obj is wrapped in EventArgs and
            // sent with this core as sender.
            if (PinStateInfoUpdated != null)
                PinStateInfoUpdated(this, new EventArgs<PinStateUpdated>(obj));
        }

        /// <summary>
        /// Port number for G-Code from file
        /// </summary>
        public int FileGCodeOutPort
        {
            // The value is read from the controls store on each get, and the setter is empty, so
            // assigning this property has no effect; the same holds for the two port properties
            // below.
            get { return (int)_Controls.GetValue(PMID.FileGCodeOutPortId); }
            set { }
        }

        /// <summary>
        /// Port number for G-Code as input
        /// </summary>
        public int FileGCodeInPort
        {
            get { return (int)_Controls.GetValue(PMID.FileGCodeInPortId); }
            set { }
        }

        /// <summary>
        /// Port number for 3D model file
        /// </summary>
        public int File3DPort
        {
            get { return (int)_Controls.GetValue(PMID.File3DPortId); }
            set { }
        }

        /// <summary>
        /// Server IP address
        /// </summary>
        public IPAddress SrvIP { get; set; }
        /// <summary>
        /// Server commands port
        /// </summary>
        public int CmdPort { get; set; }
        /// <summary>
        /// Server commands reconnection interval in seconds
        /// </summary>
        public int CmdReconnectInterval { get; set; }

        // private members
        MainCore()
        {
            InitializeDefaults();
            // Each of these types must already be registered in SimpleIoc when the core is
            // constructed, since they are resolved here rather than on first use.
            _Controls = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PmControls>();
            _ClientVisualState = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ClientVisualState>();
            _AccessControlViewModel = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<AccessControlViewModel>();
            _LocalizationManager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<LocalizationManager>();
            _PluginManager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PluginManager>();
            _XmlConfig = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<XmlConfig>();
            _FileOperations = FileOperations.Instance;
            SrvIP = PMConstants.DefaultServerIp;
            CmdPort = PMConstants.DefaultCmdPort;
            CmdReconnectInterval = PMConstants.DefaultCmdReconnectInterval;
            // DateTime.MinValue marks that no server response and no update check have happened
            // yet.
            _LastServerResponse = DateTime.MinValue;
            _LastUpdateCheck = DateTime.MinValue;
            _SyncRoot = new object();
            ReadyClosed = true;
            // Registering this instance makes later SimpleIoc lookups of MainCore return this same
            // object.
            SimpleIoc.Default.Register(() => this);

            // Holding each handler in a field gives one delegate reference that can be used both
            // to subscribe and to unsubscribe.
            _ControlActionEventHandler = OnControlActionDone;
            _ServerAddressEnteredEventHandler = HandleSettingsUpdated;
            _UpdateRequestedEventHandler = CheckForUpdateHandler;
            _UpdateConfirmedEventHandler = UpdaterHandler;
            _UpdateControlInsideClientEventHandler = ControlsUpdatedHandler;
            _UpdateDistanceUnitsDependentControlEventHandler = DistanceUnitsUpdatedHandler;
            _ModbusRegistersUpdatedEventHandler = ModbusRegistersReceivedHandler;
        }

        public void Start()
        {
            _ClientVisualState.VisualDisabled = _Controls.ClientSettings.Visual.DisableVisual;

            IPAddress srvIp;
            var isSrvAddressParsed = IPAddress.TryParse(_Controls.ClientSettings.Network.SrvAddress, out srvIp);
            // Address, port and reconnect interval are taken from the saved settings only when the
            // address parses; otherwise they keep the defaults set in the constructor.
            if (isSrvAddressParsed)
            {
                SrvIP = srvIp;
                CmdPort = _Controls.ClientSettings.Network.SrvPort;
                CmdReconnectInterval = _Controls.ClientSettings.Network.ReconnectInterval;
            }

            // IPAddress.TryParse does not resolve host names, so a saved name such as a DNS host
            // fails the parse above and the connection uses the constructor defaults.
            StartConnecting(SrvIP, CmdPort, CmdReconnectInterval);

            // These subscriptions are made before OpenFileAtStartup so that loading the startup
            // file already raises OnFileLoadingStarted and OnFileLoaded.
            FileOperations.Instance.FileLoading += OnFileLoadingStarted;
            FileOperations.Instance.FileLoadedEvent += OnFileLoaded;

            OpenFileAtStartup();
        }

        void OnRenderingOutOfMemory()
        {
            // The work is queued on the application dispatcher so the dialog, the window close and
            // the shutdown run on the UI thread whichever thread raised the event; the message is
            // shown first, then the main window closes, then shutdown is requested.
            Application.Current.Dispatcher.BeginInvoke(
                DispatcherPriority.Normal, new Action(() =>
                {
                    try
                    {
                        var localization = SimpleIoc.Default.GetInstance<LocalizationManager>();
                        SimpleIoc.Default.GetInstance<IDialogService>().ShowMessage(this,
                            localization.GetText("Core/ClientMainCore/RenderingOutOfMemoryErrorMessage"), localization.GetText("Common/Dialog/Error"), null);
                        Application.Current.MainWindow?.Close();
                        Application.Current.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
                    }
                    catch (Exception ex)
                    {
                        // Any failure during the message or shutdown is written to the console so
                        // it does not escape the dispatcher callback.
                        Console.WriteLine(ex.ToString());
                    }
                }));
        }

        // handler called by application processor as event
        void OnControllerDataReceived(object sender, EventArgs<ClientActionData> e)
        {
            // Payloads cast with "as" become null when the content has another type, which
            // OnFileNeeded and OnClientStateReceived then ignore; ChangeStrVal uses a direct cast
            // and throws instead. Commands not listed are ignored.
            switch (e.Data.Command)
            {
                case PMCommand.NotifyControlChanged:
                    var controlsList = e.Data.Content as List<ControlChangeInfo>;
                    HandleChangedControlsList(controlsList);
                    break;
                case PMCommand.PinStateChanged:
                    var pinState = e.Data.Content as PinStates;
                    OnPinStateChanged(pinState);
                    break;
                case PMCommand.FileNeeded:
                    var neededFileHash = e.Data.Content as byte[];
                    OnFileNeeded(neededFileHash);
                    break;
                case PMCommand.CloseFile:
                    var closingFileHash = e.Data.Content as byte[];
                    OnCloseFile(closingFileHash);
                    break;
                case PMCommand.ChangeStrVal:
                    var controlDataRaw = (StrValAction)e.Data.Content;

                    UpdateCurrentPmState(controlDataRaw);

                    // The peripherals control carries its value as an XML string, so it is also
                    // deserialized into a PeriphConfig and stored in the controls.
                    if (controlDataRaw.ControlInfo.IndexNumber == PMID.Periphs.IndexNumber)
                    {
                        UpdateGlobalPeriphs(controlDataRaw.Value);
                    }

                    break;
                case PMCommand.AccessControlStatus:
                    OnClientStateReceived(e.Data.Content as ClientState);
                    break;
                default:
                    // nothing at this moment
                    break;
            }
        }

        private void UpdateGlobalPeriphs(string controlDataRaw)
        {
            var doc = SerializationOperations<PeriphConfig>.DeserializeFromXMLString(controlDataRaw);

            _Controls.SetPeriphConfig(doc);
        }

        /// <summary>
        /// Device settings changed
        /// </summary>
        /// <param name="e"></param>
        void OnClientStateReceived(ClientState e)
        {
            if (e != null)
            {
                _Controls.ApplyClientState(e);
                _AccessControlViewModel.UpdateAccessRights();

                // While the device is in configuration mode the menu is disabled and nothing is
                // sent; otherwise the menu is enabled and the server is told the currently loaded
                // module type.
                var isDeviceConfiguration = e.State.HasFlag(ClientState.StateFlags.DeviceConfiguration);
                _ClientVisualState.MenuItemEnabled = !isDeviceConfiguration;
                if (!isDeviceConfiguration)
                    NotifyServer(new ControlAction(PMID.CurrentModuleTypeId, (int)_ClientVisualState.LoadedModuleGeneric));
            }
        }

        void OnPinStateChanged(PinStates state)
        {
            // The first pin state received, when none is stored yet, is stored directly and the
            // pending update flags reset to None; every later state is applied through
            // UpdatePinStates on the dispatcher thread.
            if (_Controls.PinState != null)
            {
                UtilityMethods.RunInDispatcherThread(() => UpdatePinStates(state));
                return;
            }

            _Controls.PinState = state;
            _PinState = PinStateUpdated.None;
        }

        void OnFileNeeded(byte[] fileHash)
        {
            // A null or all-zero hash means no specific file is requested, so nothing is sent.
            if (fileHash == null || UtilityMethods.IsZeroMD5Hash(fileHash))
                return;

            // G-code is sent only when the requested hash matches the currently loaded file's
            // hash.
            if (_Controls.CurrentFile.Hash.SequenceEqual(fileHash))
                SendGCodeToServer();
        }

        void OnCloseFile(byte[] fileHash)
        {
            // An all-zero hash closes the current file unconditionally. For any other hash the
            // method returns when no file is loaded or when the loaded file's hash equals it, so
            // the close only happens when a loaded file has a different hash.
            if (!UtilityMethods.IsZeroMD5Hash(fileHash))
            {
                if (!_FileOperations.FileLoaded || _Controls.CurrentFile.Hash.SequenceEqual(fileHash))
                    return;
            }

            CloseCurrentFile();
        }

        /// <summary>Main singleton static Instance </summary>
        public static MainCore Instance => _Instance.Value;
    }
}
