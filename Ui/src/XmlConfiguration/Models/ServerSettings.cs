/*
 * Holds server settings as bindable properties, each backed by a private field whose initializer,
 * if any, supplies the default. Each setter stores a value and raises PropertyChanged only when it
 * changes. Bool, int, string and enum properties go through MvvmLight's Set, while most double
 * properties first compare with IsApproximatelyEqual. MaxCacheSize in bytes is the stored value,
 * and DisplayCacheSizeMb is a view derived from it, so both notify together. The copy constructor,
 * reached through DeepClone, copies fields directly and gives the copy its own probe position
 * point.
 */
using System.Xml.Linq;
using GalaSoft.MvvmLight;
using Common.Cloneable;
using Common.Helpers.Methods;
using Common.Models;
using Ui.Enumerations;

namespace Ui.XmlConfiguration.Models
{
    public partial class ServerSettings : ObservableObject, IDeepCloneable<ServerSettings>
    {
        #region Attributes

        /// <summary>
        /// Fields without an initializer start at the CLR default: 0, false, null, or the zero
        /// member of their enum, as with _homingType and _probeSensorType. Only the initialized
        /// ones below carry explicit defaults.
        /// </summary>
        private int _lookAhead;
        private string _deviceLastUsed;
        private string _thcLastUsed;
        private int _clientPort;
        private string _devicePins;
        private string _gCodeInitString;
        private string _srvName;
        /// <summary>
        /// Starts empty rather than null. Its property setter also mirrors every assignment into
        /// XmlManager, which the copy constructor skips because it writes this field directly.
        /// </summary>
        private string _curDevLicenseRequestKey = string.Empty;
        /// <summary>
        /// The default order is kept as one comma-separated string, and this model never splits or
        /// checks it.
        /// </summary>
        private string _prepMoveOrder = "THD,Z,X,Y";
        private double _prepMoveFeedrate = 100;
        private bool _ignoreToolchange = true;
        private bool _ignoreUnknownCodes = true;
        private bool _ignoreZMoves = true;
        private bool _stopOnToolChange = true;
        private bool _sendStat;
        private PrepMoveStrategy _prepMoveStrategy = PrepMoveStrategy.None;
        private double _firingSparkPrepDelay = 20.0;
        private double _firingSparkDelay = 3.0;
        private bool _oxyAutoprobing;
        private bool _multiplexerEnable;
        private double _probingSearchingStep = 2.2;
        /// <summary>
        /// Stored in bytes. DisplayCacheSizeMb has no field of its own and exposes this same value
        /// in megabytes.
        /// </summary>
        private long _maxCacheSize;
        private bool _useGCodeCaching;
        private double _probingSpeed = 100.0;
        private bool _autoCalcTime = true;
        private bool _autoRefForced = true;
        private double _probingPlateHeight;
        private double _generalProbingHeight;
        private bool _useGeneralProbePos;
        /// <summary>
        /// This is a reference type, so the default constructor creates an instance and the copy
        /// constructor builds a fresh one instead of sharing the source's.
        /// </summary>
        private BindablePoint2D _generalProbePos;
        private HomeType _homingType;
        private ProbeSensorType _probeSensorType;
        private double _inputStartDelay;
        private bool _initOnM30;
        private bool _isFixedMotors = false;
        private double _probingTipDiameter;
        private bool _autoSpindleStop;
        private SafeZType _safeZType = SafeZType.ProbingRoutine;
        private bool _g92Persistence;
        private bool _useSafeZ = true;
        private double _safeZHeight = 50;

        #endregion Attributes

        #region Settings

        public bool UseGeneralProbePos
        {
            get => _useGeneralProbePos;
            // Set compares old and new with the default equality comparer, stores the value and
            // raises PropertyChanged only on a real change. All the non-double properties below
            // follow this pattern.
            set => Set(nameof(UseGeneralProbePos), ref _useGeneralProbePos, value);
        }

        public BindablePoint2D GeneralProbePos
        {
            get => _generalProbePos;
            // Only an assignment that Set sees as a change notifies here. Edits to X or Y of the
            // point already held do not pass through this setter.
            set => Set(nameof(GeneralProbePos), ref _generalProbePos, value);
        }

        public ProbeSensorType ProbeSensorType
        {
            get => _probeSensorType;
            set => Set(nameof(ProbeSensorType), ref _probeSensorType, value);
        }

        public bool IsFixedMotors
        {
            get => _isFixedMotors;
            set => Set(nameof(IsFixedMotors), ref _isFixedMotors, value);
        }

        public double InputStartDelay
        {
            get => _inputStartDelay;
            set
            {
                // Doubles are compared with a tolerance rather than ==. A value that differs only
                // by rounding noise is dropped without updating the field or raising
                // PropertyChanged. Most of the double properties below repeat this guard.
                if (_inputStartDelay.IsApproximatelyEqual(value))
                    return;
                _inputStartDelay = value;

                RaisePropertyChanged(nameof(InputStartDelay));
            }
        }

        public bool InitOnM30
        {
            get => _initOnM30;
            set => Set(nameof(InitOnM30), ref _initOnM30, value);
        }

        public double ProbingTipDiameter
        {
            get => _probingTipDiameter;
            set
            {
                if (_probingTipDiameter.IsApproximatelyEqual(value))
                    return;
                _probingTipDiameter = value;

                RaisePropertyChanged(nameof(ProbingTipDiameter));
            }
        }

        public bool AutoSpindleStop
        {
            get => _autoSpindleStop;
            set => Set(nameof(AutoSpindleStop), ref _autoSpindleStop, value);
        }

        public long DisplayCacheSizeMb
        {
            // Computed from MaxCacheSize on every read, so it cannot drift from the byte value.
            get => HelperMethods.BytesToMegabytes(MaxCacheSize);
            // Writing goes through the MaxCacheSize setter, so the byte field and both change
            // notifications stay in step however the size is edited.
            set => MaxCacheSize = HelperMethods.MegabytesToBytes(value);
        }

        public long MaxCacheSize
        {
            get => _maxCacheSize;
            set
            {
                // Set returns true only when the byte count actually changed. The megabyte view is
                // then announced as well, so bindings to DisplayCacheSizeMb refresh. An unchanged
                // value raises neither notification.
                if (Set(nameof(MaxCacheSize), ref _maxCacheSize, value))
                    RaisePropertyChanged(nameof(DisplayCacheSizeMb));
            }
        }

        public SafeZType SafeZType
        {
            get => _safeZType;
            set => Set(nameof(SafeZType), ref _safeZType, value);
        }

        public bool G92Persistence
        {
            get => _g92Persistence;
            set => Set(nameof(G92Persistence), ref _g92Persistence, value);
        }

        public double ProbingPlateHeight
        {
            get => _probingPlateHeight;
            set
            {
                if (_probingPlateHeight.IsApproximatelyEqual(value))
                    return;

                _probingPlateHeight = value;

                RaisePropertyChanged(nameof(ProbingPlateHeight));
            }
        }

        public double ProbingSpeed
        {
            get => _probingSpeed;
            set
            {
                if (_probingSpeed.IsApproximatelyEqual(value))
                    return;

                _probingSpeed = value;

                RaisePropertyChanged(nameof(ProbingSpeed));
            }
        }

        public bool UseGCodeCaching
        {
            get => _useGCodeCaching;
            set => Set(nameof(UseGCodeCaching), ref _useGCodeCaching, value);
        }

        public bool OxyAutoprobing
        {
            get => _oxyAutoprobing;
            set => Set(nameof(OxyAutoprobing), ref _oxyAutoprobing, value);
        }

        public bool IgnoreZMoves
        {
            get => _ignoreZMoves;
            set => Set(nameof(IgnoreZMoves), ref _ignoreZMoves, value);
        }

        public bool StopOnToolChange
        {
            get => _stopOnToolChange;
            set => Set(nameof(StopOnToolChange), ref _stopOnToolChange, value);
        }

        public bool IgnoreUnknownCodes
        {
            get => _ignoreUnknownCodes;
            set => Set(nameof(IgnoreUnknownCodes), ref _ignoreUnknownCodes, value);
        }

        public double PrepMoveFeedrate
        {
            get => _prepMoveFeedrate;
            set
            {
                if (_prepMoveFeedrate.IsApproximatelyEqual(value))
                    return;

                _prepMoveFeedrate = value;

                RaisePropertyChanged(nameof(PrepMoveFeedrate));
            }
        }

        public string PrepMoveOrder
        {
            get => _prepMoveOrder;
            set => Set(nameof(PrepMoveOrder), ref _prepMoveOrder, value);
        }

        public string CurDevLicenseRequestKey
        {
            get => _curDevLicenseRequestKey;
            set
            {
                // The result of Set is ignored. XmlManager therefore receives the value on every
                // assignment, even when it equals the current one and no PropertyChanged is
                // raised.
                Set(nameof(CurDevLicenseRequestKey), ref _curDevLicenseRequestKey, value);
                XmlManager.CurDevLicenseRequestKey = value;
            }
        }

        public string SrvName
        {
            get => _srvName;
            set => Set(nameof(SrvName), ref _srvName, value);
        }

        public string GCodeInitString
        {
            get => _gCodeInitString;
            set => Set(nameof(GCodeInitString), ref _gCodeInitString, value);
        }

        public string DevicePins
        {
            get => _devicePins;
            set => Set(nameof(DevicePins), ref _devicePins, value);
        }

        public int ClientPort
        {
            get => _clientPort;
            // No range check is made: any int is stored and announced as given.
            set => Set(nameof(ClientPort), ref _clientPort, value);
        }

        public string DeviceLastUsed
        {
            get => _deviceLastUsed;
            set => Set(nameof(DeviceLastUsed), ref _deviceLastUsed, value);
        }

        public string ThcLastUsed
        {
            get => _thcLastUsed;
            set => Set(nameof(ThcLastUsed), ref _thcLastUsed, value);
        }

        public int LookAhead
        {
            get => _lookAhead;
            set => Set(nameof(LookAhead), ref _lookAhead, value);
        }

        public PrepMoveStrategy PrepMoveStrategy
        {
            get => _prepMoveStrategy;
            set => Set(nameof(PrepMoveStrategy), ref _prepMoveStrategy, value);
        }

        public bool UseSafeZ
        {
            get => _useSafeZ;
            set => Set(nameof(UseSafeZ), ref _useSafeZ, value);
        }

        public double SafeZHeight
        {
            get => _safeZHeight;
            set
            {
                if (_safeZHeight.IsApproximatelyEqual(value))
                    return;

                _safeZHeight = value;

                RaisePropertyChanged(nameof(SafeZHeight));
            }
        }

        public bool IgnoreToolchange
        {
            get => _ignoreToolchange;
            set => Set(nameof(IgnoreToolchange), ref _ignoreToolchange, value);
        }

        public double FiringSparkPrepDelay
        {
            get => _firingSparkPrepDelay;
            set
            {
                if (_firingSparkPrepDelay.IsApproximatelyEqual(value))
                    return;

                _firingSparkPrepDelay = value;

                RaisePropertyChanged(nameof(FiringSparkPrepDelay));
            }
        }

        public double FiringSparkDelay
        {
            get => _firingSparkDelay;
            set
            {
                if (_firingSparkDelay.IsApproximatelyEqual(value))
                    return;

                _firingSparkDelay = value;

                RaisePropertyChanged(nameof(FiringSparkDelay));
            }
        }

        public bool SendStat
        {
            get => _sendStat;
            set => Set(nameof(SendStat), ref _sendStat, value);
        }

        public bool AutoRefForced
        {
            get => _autoRefForced;
            set => Set(nameof(AutoRefForced), ref _autoRefForced, value);
        }

        public bool MultiplexerEnable
        {
            get => _multiplexerEnable;
            set => Set(nameof(MultiplexerEnable), ref _multiplexerEnable, value);
        }

        public bool AutoCalcTime
        {
            get => _autoCalcTime;
            set => Set(nameof(AutoCalcTime), ref _autoCalcTime, value);
        }

        public HomeType HomingType
        {
            get => _homingType;
            set => Set(nameof(HomingType), ref _homingType, value);
        }

        public double GeneralProbingHeight
        {
            get => _generalProbingHeight;
            set
            {
                if (_generalProbingHeight.IsApproximatelyEqual(value))
                    return;

                _generalProbingHeight = value;

                RaisePropertyChanged(nameof(GeneralProbingHeight));
            }
        }

        public double ProbingSearchingStep
        {
            get => _probingSearchingStep;
            set
            {
                if (_probingSearchingStep.IsApproximatelyEqual(value))
                    return;

                // Two guards apply here. The tolerance check drops near-equal values, and then Set
                // still does an exact comparison before it stores the value and notifies.
                Set(nameof(ProbingSearchingStep), ref _probingSearchingStep, value);
            }
        }

        #endregion Settings

        public ServerSettings()
        {
            // Field initializers have already applied the defaults. Only the probe position needs
            // an object created here, so it is not null right after construction.
            _generalProbePos = new BindablePoint2D();
        }

        /// <summary>
        /// A copy of other server settings.
        /// </summary>
        public ServerSettings(ServerSettings other)
        {
            // Fields are copied directly rather than through the properties. The new object
            // therefore raises no PropertyChanged and does not push CurDevLicenseRequestKey into
            // XmlManager. The copy throws NullReferenceException if other is null or if its probe
            // position is null. Strings are immutable, so sharing their references is enough.
            _lookAhead = other._lookAhead;
            _deviceLastUsed = other._deviceLastUsed;
            _thcLastUsed = other._thcLastUsed;
            _clientPort = other._clientPort;
            _devicePins = other._devicePins;
            _gCodeInitString = other._gCodeInitString;
            _srvName = other._srvName;
            _curDevLicenseRequestKey = other._curDevLicenseRequestKey;
            _prepMoveOrder = other._prepMoveOrder;
            _prepMoveFeedrate = other._prepMoveFeedrate;
            _ignoreToolchange = other._ignoreToolchange;
            _ignoreUnknownCodes = other._ignoreUnknownCodes;
            _ignoreZMoves = other._ignoreZMoves;
            _stopOnToolChange = other._stopOnToolChange;
            _sendStat = other._sendStat;
            _prepMoveStrategy = other._prepMoveStrategy;
            _firingSparkPrepDelay = other._firingSparkPrepDelay;
            _firingSparkDelay = other._firingSparkDelay;
            _oxyAutoprobing = other._oxyAutoprobing;
            _multiplexerEnable = other._multiplexerEnable;
            _probingSearchingStep = other._probingSearchingStep;
            _maxCacheSize = other._maxCacheSize;
            _useGCodeCaching = other._useGCodeCaching;
            _probingSpeed = other._probingSpeed;
            _autoCalcTime = other._autoCalcTime;
            _autoRefForced = other._autoRefForced;
            _probingPlateHeight = other._probingPlateHeight;
            _generalProbingHeight = other._generalProbingHeight;
            _useGeneralProbePos = other._useGeneralProbePos;
            // A new point with the same X and Y is created, so moving the clone's probe position
            // leaves the source's point untouched.
            _generalProbePos = new BindablePoint2D { X = other._generalProbePos.X, Y = other._generalProbePos.Y };
            _homingType = other._homingType;
            _probeSensorType = other._probeSensorType;
            _inputStartDelay = other._inputStartDelay;
            _initOnM30 = other._initOnM30;
            _isFixedMotors = other._isFixedMotors;
            _probingTipDiameter = other._probingTipDiameter;
            _autoSpindleStop = other._autoSpindleStop;
            _safeZType = other._safeZType;
            _g92Persistence = other._g92Persistence;
            _useSafeZ = other._useSafeZ;
            _safeZHeight = other._safeZHeight;
        }

        /// <summary>
        /// Satisfies IDeepCloneable by delegating to the copy constructor. Any field added to the
        /// class must be copied there too, or clones will carry that field's default instead of the
        /// source's value.
        /// </summary>
        public ServerSettings DeepClone()
        {
            return new ServerSettings(this);
        }
    }
}
