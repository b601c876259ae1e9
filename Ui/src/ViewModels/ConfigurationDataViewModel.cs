/*
 * Holds the state behind the configuration tool's view model. This includes the XML, server and
 * client configuration objects, server and device lists with their selections, axis, jog-step,
 * gesture and pin collections, shortcut-capture buffers, distance-unit settings and the command
 * fields. The class derives from MvvmLight's ViewModelBase and implements the control-action
 * publisher and controls-updated subscriber interfaces, whose handlers and events are declared
 * under Publishers. Three static lock objects are shared by every instance, so locking on them
 * serializes work across all instances rather than within one. A private two-state enum records
 * whether the server dialog is open.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Input;
using Common.Collections;
using Common.EventArgs;
using Common.Resources.Languages;
using Common.Themes;
using GalaSoft.MvvmLight;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Enumerations;
using Ui.Models;
using Ui.XmlConfiguration;
using Ui.XmlConfiguration.Models;

namespace Ui.ViewModels
{
    /// <summary>
    /// Configuration tool view model.
    /// </summary>
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Fields

        /// <summary>
        /// Plain delegate fields rather than events, so they can be reassigned or invoked directly
        /// from inside the class.
        /// </summary>
        private EventHandler _settingsApplyingHandler;
        private EventHandler _settingsRestoredHandler;

        /// <summary>
        /// Static, so one lock object is shared by all instances of this view model; each of the
        /// three locks guards its own area and they do not exclude one another.
        /// </summary>
        private static readonly object _deviceLock = new object();
        private static readonly object _serverLock = new object();
        private static readonly object _settingsLock = new object();

        /// <summary>
        /// Being public static readonly with no initializer in its declaration, it can be assigned
        /// only in a static constructor; until then it holds null.
        /// </summary>
        public static readonly string SelectedDeviceProperty;

        private bool _isSettingsLoaded;
        private XmlConfig _xmlConfig;
        private PmControls _pmControls;
        private readonly ThemeManager _themeManager;
        private LocalizationManager _localizationManager;
        private KeyboardManager _keyboardManager;
        private ClientVisualState _clientVisualState;
        private List<ServerInfo> _servers;
        private ServerInfo _selectedServer;
        private ICollectionView _serversView;
        private List<DeviceInfo> _devices;
        private DeviceInfo _selectedDevice;
        private ServerConfig _serverConfig;
        private ClientConfig _clientConfig;
        private string _newServerName;
        private string _newServerIpAddress;
        /// <summary>
        /// Together with _addServerTimer, the timer state, _newServerName, _newServerIpAddress and
        /// _newServerPort back the add-server flow, and the _beginAddNewServerCommand and
        /// _endAddNewServerCommand fields sit with them.
        /// </summary>
        private AddServerTimerState _addServerTimerState;
        /// <summary>
        /// Starts as ServerDialogState.Closed, because that member is the enum's zero value and
        /// therefore the field's default.
        /// </summary>
        private ConfigurationDataViewModel.ServerDialogState _serverDialogState;
        private AxisInfo _selectedAxis;
        private DeviceConnectionState _deviceConnectionState;
        /// <summary>
        /// Fully qualified as System.Threading.Timer, whose callbacks run on thread-pool threads,
        /// not the UI thread, so any UI-bound state it touches must be marshalled back.
        /// </summary>
        private System.Threading.Timer _addServerTimer;
        private string _serverCheckResult;
        /// <summary>
        /// Keyed by CompositeID, the same key type carried in the HashSet passed through
        /// ControlsUpdatedEventHandler.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _controlPropertyNames;
        private ObservableCollection<InitStringParam> _initStringParams;
        private string _initString;
        private int _serverPort;
        /// <summary>
        /// The address is held as a parsed IPAddress next to the raw _serverIpText and
        /// _serverHostName, so these three fields can differ from one another at any moment.
        /// </summary>
        private IPAddress _serverIpAddress;
        private string _serverIpText;
        private string _serverHostName;
        private int _selectedTabIndex;
        private double _positionX;
        private double _positionY;
        private double _positionZ;
        private bool _isTabStripVisible;
        private List<TabStripPlacementVariant> _tabStripPlacementVariants;
        private List<VisualizationQualityVariant> _visualizationQualityVariants;
        private GestureInfo _selectedGesture;
        private CultureInfo _selectedCulture;
        private ObservableCollection<AxisOrderItem> _axisOrder;
        private AxisOrderItem _selectedAxisOrderItem;
        private int _selectedAxisOrderIndex;
        /// <summary>
        /// Readonly, so the collection instance is fixed once the constructor finishes; bound views
        /// see changes only through edits to its contents, never through a replaced reference.
        /// </summary>
        private readonly RangeEnabledObservableCollection<JogStep> _jogSteps;
        private JogStep _jogStep;
        private bool _isShortcutCompleted;
        /// <summary>
        /// Not readonly, unlike the collections around it, so the builder itself may be replaced as
        /// well as appended to.
        /// </summary>
        private StringBuilder _shortcutBuilder;
        private string _shortcutText;
        private Key _lastKey;
        private string _keyDownText;
        private string _keyUpText;
        private int _shortcutIndex;
        private string _shortcutDescription;
        private DistanceUnits _distanceUnit;
        /// <summary>
        /// A second field of the same DistanceUnits type, so two unit values can be held at once
        /// alongside the _distanceUnitChanged flag.
        /// </summary>
        private DistanceUnits _previousDistanceUnit;
        private bool _isPositionIncreaseInverted;
        private string _configFilePath;
        private string _configFileName;
        private ICommand _saveAllCommand;
        private ICommand _loadConfigFileCommand;
        private ICommand _saveConfigFileCommand;
        private ICommand _deviceFactoryResetCommand;
        private ICommand _applyResetCommand;
        private ICommand _undoChangesCommand;
        private ICommand _beginAddNewServerCommand;
        private ICommand _endAddNewServerCommand;
        private ICommand _deleteServerCommand;
        private ICommand _validateServerIpAddressCommand;
        /// <summary>
        /// The readonly collections from here on are assigned only during construction; rebinding
        /// depends on their contents changing, not the references.
        /// </summary>
        private readonly ObservableCollection<ProbeSensorTypeInfo> _probeSensorTypes;
        private readonly Dictionary<ShortcutGroup, string> _shortcutGroupNames;
        private readonly RangeEnabledObservableCollection<GestureInfo> _gestures;
        private readonly ICollectionView _gesturesView;
        private readonly Dictionary<CultureInfo, string> _availableCultures;
        private readonly List<DistanceUnitsModel> _distanceUnits;
        private readonly RangeEnabledObservableCollection<HardwarePin> _pins;
        private readonly List<CollectionViewEntity> _singleControllerVariants;
        /// <summary>
        /// A string-keyed dictionary over the same CollectionViewEntity type held in
        /// _singleControllerVariants, so lookups by key avoid scanning the list, but the two must
        /// be filled consistently.
        /// </summary>
        private readonly Dictionary<string, CollectionViewEntity> _singleControllerVariantsMap;
        /// <summary>
        /// A list of lists, which gives one inner list of CollectionViewEntity per group rather
        /// than a single flat list.
        /// </summary>
        private readonly List<List<CollectionViewEntity>> _controllerVariants;
        private readonly ObservableCollection<AxisInfo> _axes;
        private ICollectionView _axesView;
        private readonly ObservableCollection<SpindleModeName> _spindleModeNames;
        private ShortcutGroup _currentShortcutGroup;
        /// <summary>
        /// A plain array of Axis values kept beside the observable _axisOrder collection of
        /// AxisOrderItem, so the two orderings are separate objects.
        /// </summary>
        private Axis[] _axisOrderArray;
        private MotorInfo _selectedMotor;
        private EventHandler _macrosUpdatedHandler;
        private bool _distanceUnitChanged;
        private string _gestureTextBeforeEdit;
        private ICollectionView _allDevicesView;
        private string _editorPath;
        private int _newServerPort;
        private string _srvFileErrorMessage;
        private string _customReportTemplateFolder;
        private double _tempStepsPer;
        private double _tempVelocity;
        private double _stepsFrequency;
        private bool _isChanged;
        private bool _isSearchingServer;
        private string _gCodeExtensions;
        private ICommand _jogStepLineUpCommand;
        private ICommand _jogStepLineDownCommand;
        private ICommand _jogStepAddCommand;
        private ICommand _jogStepRemoveCommand;
        private ICommand _rpmMaxChangedCommand;
        private ICommand _rpmMinChangedCommand;
        private ICommand _checkRollgangLicCommand;
        private ICommand _gCodeInitStringChangedCommand;
        private ICommand _gCodeInitStringDistanceUnitsChangedCommand;

        #endregion

        #region Publishers

        /// <summary>
        /// Controls updated event handler.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

        /// <summary>
        /// Server connected event handler.
        /// </summary>
        public EventHandler<EventArgs<bool>> ServerConnectedEventHandler { get; private set; }

        /// <summary>
        /// Server disconnected event handler.
        /// </summary>
        public EventHandler ServerDisconnectedEventHandler { get; set; }

        /// <summary>
        /// Control action done event.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Settings updated event.
        /// </summary>
        public event EventHandler<SettingsUpdatedEventArgs> SettingsUpdated;

        /// <summary>
        /// Server address entered event.
        /// </summary>
        public event EventHandler<ServerAddressEventArgs> ServerAddressEntered;

        /// <summary>
        /// Device connection state changed event.
        /// </summary>
        public event EventHandler<EventArgs<DeviceConnectionState>> DeviceConnectionStateChanged;

        /// <summary>
        /// Server settings local copy updated event.
        /// </summary>
        public event EventHandler ServerSettingsLocalCopyUpdated;

        #endregion

        /// <summary>
        /// State of the server dialog.
        /// </summary>
        private enum ServerDialogState
        {
            /// <summary>
            /// Zero-valued member and therefore the default of _serverDialogState.
            /// </summary>
            Closed,
            Open
        }
    }
}
