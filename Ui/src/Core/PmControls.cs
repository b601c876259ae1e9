#region

#region

using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Threading;
using Common.EventArgs;
using Common.Helpers.Methods;
using EvlaRix.Model;
using Shared.Abstract;
using Shared.Models;
using Ui.IO.Models;
using Ui.Models;
using Ui.Models.FileLogs;
using Ui.ViewModels;
using Ui.XmlConfiguration.Models;

#endregion

#endregion

namespace Ui.Core
{
    public sealed partial class PmControls
    {
        #region Private fields

        private readonly Dictionary<CompositeID, IControl> IControls;

        /// <summary>
        /// Fixed at construction to ControlIdAvailable and exposed read-only through
        /// PmControlsReadyEventHandler.
        /// </summary>
        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> PmControlsReady;
        private readonly Dictionary<CompositeID, ControlActionData> ControlActionData;

        private ClientVisualState _visualState;

        private bool _available;

        private ClientConfig _settings;

        private readonly HashSet<LicenseCode> _activeFeatures;

        private readonly HashSet<CompositeID> _controlsInMillimeters;

        /// <summary>
        /// The locks are static, so every PmControls instance shares them even though the
        /// collections they guard belong to each instance.
        /// </summary>
        private static readonly ReaderWriterLockSlim ControlsLock = new ReaderWriterLockSlim();

        private static readonly ReaderWriterLockSlim ControlActionDataLock = new ReaderWriterLockSlim();

        private static readonly ReaderWriterLockSlim ActiveFeaturesLock = new ReaderWriterLockSlim();

        #endregion Private fields

        #region CLIENT-SIDE Properties

        /// <summary>
        /// All controls that are in use.
        /// </summary>
        public HashSet<CompositeID> ControlsUsed { get; set; }

        private readonly EventHandler<EventArgs<string>> ThemeChangedEventHandler;

        internal EventHandler<EventArgs<string>> ThemeChangedHandler
        {
            get { return this.ThemeChangedEventHandler; }
        }

        public EventHandler<EventArgs<HashSet<CompositeID>>> PmControlsReadyEventHandler
        {
            get { return this.PmControlsReady; }
        }

        private PeriphConfig _periphConfig;

        public PeriphConfig PeriphConfig
        {
            get { return this._periphConfig; }
            private set { this._periphConfig = value; }
        }

        public HashSet<CompositeID> AllControls { get; }

        /// <summary>
        /// <see cref="Ui.Models.GCodeFile"/>
        /// </summary>
        public GCodeFile CurrentFile { get; set; }

        /// <summary>
        /// This class holds the console's open/close states of all pins
        /// </summary>
        public PinStates PinState { get; set; }

        /// <summary>
        /// The set itself is returned, not a copy, so callers that change it change the shared
        /// state directly.
        /// </summary>
        public HashSet<CompositeID> ControlsInMillimeters
        {
            get { return this._controlsInMillimeters; }
        }

        /// <summary>
        /// List the controls that are allowed to interact with the server, when running in demo mode. All other controls won't be able to interact.
        /// </summary>
        public HashSet<CompositeID> ControlsEnabledInDemoMode { get; set; }

        public HashSet<CompositeID> HomingDependentControls { get; set; }

        public SoftwareInfo UpdateInfo { get; set; }

        public event EventHandler ClientSettingsChanged;

        public event EventHandler ActiveFeaturesChanged;

        private void OnActiveFeaturesChanged()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null call.
            EventHandler handler = this.ActiveFeaturesChanged;
            if (handler == null)
            {
                return;
            }
            handler(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Client side settings
        /// </summary>
        public ClientConfig ClientSettings
        {
            get { return this._settings; }
            set
            {
                // The settings are stored before the event is raised, so handlers read the new
                // config.
                this._settings = value;
                // Raised on every assignment, even when the same config is assigned again.
                this.ClientSettingsChanged.Raise(this);
            }
        }

        /// <summary>
        /// Setting this property to a different value than <see cref="Ui.Core.PmControls.Available"/>
        /// will dictate (on the client side) whether or not some controls will be interactive
        /// </summary>
        public bool Available
        {
            get { return this._available; }
            set
            {
                // Acts only on a real change, so repeating the same value neither writes the
                // visual state again nor resets the controls a second time.
                if (this._available != value)
                {
                    this._available = value;
                    SimpleIoc.Default.GetInstance<ClientVisualState>().ServerAvailable = this._available;
                    // Only losing the server resets the controls; regaining it leaves them as they
                    // are until new states arrive.
                    if (!value)
                    {
                        // The reset must come before the pin lists are cleared, so that the
                        // refreshed states reflect the cleared controls.
                        this.ResetControls(false);
                        this.ClearPinStateList();
                    }
                }
            }
        }

        /// <summary>
        /// Whether the given <see cref="EvlaRix.Model.LicenseCode"/> is among the active features
        /// </summary>
        public bool FeatureIsActive(LicenseCode code)
        {
            // A read lock lets many callers check features at once while an update to the feature
            // set waits for them.
            ActiveFeaturesLock.EnterReadLock();
            try
            {
                return this._activeFeatures.Contains(code);
            }
            finally
            {
                ActiveFeaturesLock.ExitReadLock();
            }
        }

        public string WorkingDirectory { get; internal set; }

        /// <summary>
        /// Placeholder for all the startup arguments that were passed to the client when it was launched (through executable arguments)
        /// </summary>
        public IDictionary<string, string> StartupArgs { get; set; }

        public DeviceInfo CurrentDevice { get; set; }

        public ServerConfig ServerSettings { get; set; }

        #endregion CLIENT-SIDE Properties

        #region Constructor

        public PmControls()
        {
            // The handler delegates are created once and kept, so subscribers can detach with the
            // same instance they attached.
            this.ThemeChangedEventHandler = new EventHandler<EventArgs<string>>(this.ThemeSettingChanged);
            this.IControls = new Dictionary<CompositeID, IControl>();
            this.ControlActionData = new Dictionary<CompositeID, ControlActionData>();
            this._activeFeatures = new HashSet<LicenseCode>();
            this.ClientServerInteropLog = new LogControlLog();
            this.HomingDependentControls = new HashSet<CompositeID>();
            this.ControlsEnabledInDemoMode = new HashSet<CompositeID>();
            this.ControlsUsed = new HashSet<CompositeID>();
            this._controlsInMillimeters = new HashSet<CompositeID>();
            this.PinState = new PinStates();
            this.CurrentFile = new GCodeFile();
            this.PmControlsReady = new EventHandler<EventArgs<HashSet<CompositeID>>>(this.ControlIdAvailable);
            // The controls are registered before AllControls is captured, so it includes every
            // one of them.
            this.RegisterControls();
            // AllControls is a snapshot of IControls' keys taken here; controls added to IControls
            // later do not appear in it, so this line must stay after everything that fills
            // IControls.
            this.AllControls = new HashSet<CompositeID>(this.IControls.Keys);
            // Starts from the same reset state that losing the server produces, so a fresh
            // instance and a disconnected one look alike.
            this.ResetControls(false);
        }

        #endregion Constructor

        internal void SetPeriphConfig(PeriphConfig config)
        {
            this.PeriphConfig = config;
        }

        /// <summary>
        /// A log dedicated to gathering information about what happens on the client that is relevant to be seen from the server
        /// </summary>
        internal LogControlLog ClientServerInteropLog { get; set; }
    }
}
