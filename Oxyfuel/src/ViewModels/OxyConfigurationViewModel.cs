/*
 * Presents the oxyfuel settings to a WPF view: which oxyfuel mode to use, and which hardware pin
 * drives or reads each oxyfuel signal. Each signal property reads and writes one entry of the
 * input or output pin map in the shared configuration data's local copy of the server settings,
 * and a separate filtered collection view of hardware pins backs each one. The mode picked in the
 * settings is staged in a field and marked unsaved; when settings are applied it is sent out once
 * as a control action and the mark is cleared. Control updates, settings updates and local-copy
 * replacement each refresh the mode, the display names or the pin views, with the view work done
 * through the dispatcher helpers.
 */
#pragma warning disable 1591

namespace Oxyfuel.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
    using System.Windows;
	using System.Windows.Data;
	using Common.Collections;
	using Common.EventArgs;
	using Common.Helpers.Methods;
	using GalaSoft.MvvmLight;
	using GalaSoft.MvvmLight.Ioc;
	using Oxyfuel.Enumerations;
	using Oxyfuel.Models;
	using Shared.Models;
	using Ui.Abstract;
	using Ui.Core;
	using Ui.IO.Models;
	using Ui.Models;
	using Ui.ViewModels;
	using Ui.XmlConfiguration.Models;

	public partial class OxyConfigurationViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
	{
		// Events
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => this._controlsUpdatedEventHandler;

        public EventHandler SettingsApplyingEventHandler => this._settingsApplyingEventHandler;

        public EventHandler<SettingsUpdatedEventArgs> SettingsUpdatedEventHandler => this._settingsUpdatedEventHandler;

        /// <summary>
        /// The oxyfuel mode currently chosen in the settings, which is not yet applied. Setting the
        /// same value again does nothing. A different value always sets the unsaved-settings flag,
        /// but it raises change notification only while the settings view is open, so bindings that
        /// are not visible are not refreshed.
        /// </summary>
        public OxyfuelMode CurrentOxyfuelModeOnSettings
        {
            get => this._currentOxyfuelModeOnSettings;
            set
            {
                if (this._currentOxyfuelModeOnSettings == value)
                {
                    return;
                }
                this._currentOxyfuelModeOnSettings = value;
                if (this._clientVisualState.SettingsAreOpen)
                {
                    this.RaisePropertyChanged("CurrentOxyfuelModeOnSettings");
                }
                this._changes |= OxyConfigurationViewModelChanges.UnsavedSettingsChanged;
            }
		}

        public List<OxyfuelModeName> OxyfuelModeNames
        {
            get => this._oxyfuelModeNames;
        }

        /// <summary>
        /// Pin views keyed by the same pin names that the signal properties use, so a view can look
        /// up the options for one signal by its key. The whole dictionary is replaced when the
        /// local settings copy changes, which is why a change for this property is raised at that
        /// point.
        /// </summary>
        public Dictionary<string, CollectionViewEntity> OxySignalsCollectionViewDictionary
        {
            get => this._oxySignalsCollectionViewDictionary;
        }

        /// <summary>
        /// Every signal property below follows the same pattern. With no local settings copy, the
        /// getter returns a fresh descriptor built only from the pin key, and the setter drops the
        /// value. With a copy, both go straight to that copy's pin map under the fixed key.
        /// Output-side signals use OutputPins, and the three sensing signals use InputPins.
        /// </summary>
        public SignalDescriptor IgnitionGasSignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Output0"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output0"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output0"] = value;
            }
        }

        public SignalDescriptor IgnitionSparkSignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Output1"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output1"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output1"] = value;
            }
        }

        public SignalDescriptor PreheatGasSignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Output2"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output2"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output2"] = value;
            }
        }

        public SignalDescriptor PreheatOxySignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Output4"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output4"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output4"] = value;
            }
        }

        public SignalDescriptor CuttingOxySignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Output5"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output5"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output5"] = value;
            }
        }

        /// <summary>
        /// Reads from the input pin map, not the output map, and pairs with the view that uses the
        /// input-pin filter.
        /// </summary>
        public SignalDescriptor OxyUpSignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Input0"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.InputPins["REG_2U32_Input0"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.InputPins["REG_2U32_Input0"] = value;
            }
        }

        public SignalDescriptor OxyDownSignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Input2"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.InputPins["REG_2U32_Input2"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.InputPins["REG_2U32_Input2"] = value;
            }
        }

        public SignalDescriptor OxyExternalZRegUpSignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Output6"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output6"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output6"] = value;
            }
        }

        public SignalDescriptor OxyExternalZRegDownSignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Output7"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output7"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output7"] = value;
            }
        }

        public SignalDescriptor OxyExternalZRegActiveSignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Output8"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output8"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.OutputPins["REG_2U32_Output8"] = value;
            }
        }

        /// <summary>
        /// Uses an input pin even though the nearby external Z signals use outputs. Its view also
        /// uses the input filter.
        /// </summary>
        public SignalDescriptor OxyExternalZCollisionSignal
        {
            get
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return new SignalDescriptor(new Periph("REG_2U32_Input3"));
                }
                return this._configurationData.ServerSettingsLocalCopy.Device.InputPins["REG_2U32_Input3"];
            }
            set
            {
                if (this._configurationData.ServerSettingsLocalCopy == null)
                {
                    return;
                }
                this._configurationData.ServerSettingsLocalCopy.Device.InputPins["REG_2U32_Input3"] = value;
            }
        }

        public OxyConfigurationViewModel()
        {
            // In the designer, this returns before any service lookup, so every field set below
            // stays null and nothing is subscribed.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }
            this._pmControls = SimpleIoc.Default.GetInstance<PmControls>();
            this._clientVisualState = SimpleIoc.Default.GetInstance<ClientVisualState>();
            this._configurationData = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
            // Builds one name entry per enum value with no display text yet. The call to
            // UpdateOxyfuelModeDisplayNames two lines later fills the text in, so this list must
            // exist first.
            this._oxyfuelModeNames = new List<OxyfuelModeName>(HelperMethods.GetAllValuesOfEnum<OxyfuelMode>().Select(mode => new OxyfuelModeName(mode)));
            // Assigned from a method that throws if the field is already set; at this point in the
            // constructor it is still null.
            this._signalPropertyNames = this.CreateSignalPropertyNames();
            this.UpdateOxyfuelModeDisplayNames();
            this.CreateSignalCollectionViews();
            // Handler delegates are created once and exposed through the read-only properties
            // above, so other code can attach these exact instances to their publishers.
            this._controlsUpdatedEventHandler = new EventHandler<EventArgs<HashSet<CompositeID>>>(this.HandleControlsUpdated);
            this._settingsApplyingEventHandler = new EventHandler(this.HandleSettingsApplying);
            this._settingsUpdatedEventHandler = new EventHandler<SettingsUpdatedEventArgs>(this.HandleSettingsUpdated);
            // Rebuilds the pin views each time the configuration data swaps its local settings
            // copy.
            this._configurationData.ServerSettingsLocalCopyUpdated += this.HandleServerSettingsLocalCopyUpdatedOxy;
        }

        public void HandleServerSettingsLocalCopyUpdatedOxy(object sender, System.EventArgs e)
        {
            // Replaces the views, tells bindings the dictionary instance changed, then refreshes
            // the new views and re-raises every signal property so they re-read from the new local
            // copy. The order matters: refreshing before the replacement would touch views that
            // are about to be dropped.
            HelperMethods.RunInDispatcherThread(delegate
            {
                this.CreateSignalCollectionViews();
                this.RaisePropertyChanged("OxySignalsCollectionViewDictionary");
                this.RefreshSignalCollectionViews();
            }, null);
        }

        /// <summary>
        /// Guards against being run a second time, once the map already exists. It returns an empty
        /// map from pin control ID to the property names that should be re-raised when that control
        /// changes.
        /// </summary>
        private Dictionary<CompositeID, string[]> CreateSignalPropertyNames()
        {
            if (this._signalPropertyNames != null)
            {
                throw new InvalidOperationException(string.Format(Translation.Oxyfuel_ViewModels_OxyConfigurationViewModel_AlreadyCreated_Exception, Translation.OxyConfigurationViewModel));
            }
            return new Dictionary<CompositeID, string[]>();
        }

        /// <summary>
        /// Looks up each enum value's entry in the list and sets its display text from an
        /// application resource. For a mode value named X, the key is "OxyfuelMode_X", because
        /// string.Format writes an enum by its name. Values with no entry in the list are skipped.
        /// </summary>
        private void UpdateOxyfuelModeDisplayNames()
        {
            OxyfuelModeName modeName = null;
            int index = 0;
            foreach (OxyfuelMode mode in HelperMethods.GetAllValuesOfEnum<OxyfuelMode>())
            {
                OxyfuelMode currentMode = mode;
                modeName = this._oxyfuelModeNames.SingleOrDefault(n => n.Mode == currentMode);
                if (modeName == null)
                {
                    continue;
                }
                index = this._oxyfuelModeNames.IndexOf(modeName);
                if (index < 0)
                {
                    continue;
                }
                // FindResource throws when the key is missing, and the cast expects the resource
                // to be a string, so each mode needs a string resource under its key.
                this._oxyfuelModeNames[index].DisplayName = (string)Application.Current.FindResource(string.Format("OxyfuelMode_{0}", currentMode));
            }
        }

        /// <summary>
        /// Each pin key gets its own CollectionViewSource over the same HardwarePins collection.
        /// Filtering, sorting and the current item therefore stay separate per signal while sharing
        /// one source. Output keys take the output-pin filter, and the three input keys take the
        /// input-pin filter. The keys must match the pin keys used by the signal properties.
        /// </summary>
        private void CreateSignalCollectionViews()
        {
            this._oxySignalsCollectionViewDictionary = new Dictionary<string, CollectionViewEntity>
		    {
			    {
				    "REG_2U32_Output0",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.OutputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Output1",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.OutputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Output2",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.OutputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Output4",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.OutputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Output5",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.OutputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Output6",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.OutputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Output7",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.OutputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Output8",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.OutputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Input3",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.InputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Input0",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.InputHardwarePinsFilter))
			    },
			    {
				    "REG_2U32_Input2",
				    new CollectionViewEntity(new CollectionViewSource
				    {
					    Source = this._configurationData.HardwarePins
				    }, new Predicate<object>(this._configurationData.InputHardwarePinsFilter))
			    }
		    };
        }

        /// <summary>
        /// The null check covers the case where no views were built, such as in design mode. The
        /// property names raised here must match the eleven signal properties exactly, because they
        /// are passed as strings.
        /// </summary>
        private void RefreshSignalCollectionViews()
        {
            if (this._oxySignalsCollectionViewDictionary != null)
            {
                foreach (KeyValuePair<string, CollectionViewEntity> entry in this._oxySignalsCollectionViewDictionary)
                {
                    entry.Value.View.Refresh();
                }
            }
            this.RaisePropertyChanged("IgnitionGasSignal");
            this.RaisePropertyChanged("IgnitionSparkSignal");
            this.RaisePropertyChanged("PreheatGasSignal");
            this.RaisePropertyChanged("PreheatOxySignal");
            this.RaisePropertyChanged("CuttingOxySignal");
            this.RaisePropertyChanged("OxyUpSignal");
            this.RaisePropertyChanged("OxyDownSignal");
            this.RaisePropertyChanged("OxyExternalZRegUpSignal");
            this.RaisePropertyChanged("OxyExternalZRegDownSignal");
            this.RaisePropertyChanged("OxyExternalZRegActiveSignal");
            this.RaisePropertyChanged("OxyExternalZCollisionSignal");
        }

        /// <summary>
        /// The event data is the set of control IDs that changed. When the oxyfuel mode control is
        /// among them, its value is converted to int and then to the enum, for example 2.0 becomes
        /// 2 and then the mode with value 2.
        /// </summary>
        private void HandleControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            if (e.Data.Contains(PMID.OxyMode))
            {
                // This assigns through the property, not the field. A value that differs from the
                // staged one therefore also sets the unsaved flag, and the next settings apply
                // sends it back as a control action.
                this.CurrentOxyfuelModeOnSettings = (OxyfuelMode)(int)this._pmControls.GetValue(PMID.OxyMode);
            }
            // For each registered control ID that changed, re-raises change notification for every
            // property name listed against that ID.
            foreach (CompositeID id in this._signalPropertyNames.Keys)
            {
                if (e.Data.Contains(id))
                {
                    for (int i = 0; i < this._signalPropertyNames[id].Length; i++)
                    {
                        this.RaisePropertyChanged(this._signalPropertyNames[id][i]);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the staged mode only when something marked it unsaved, so applying with no mode
        /// change emits nothing.
        /// </summary>
        private void HandleSettingsApplying(object sender, System.EventArgs e)
        {
            if (this._changes.HasFlag(OxyConfigurationViewModelChanges.UnsavedSettingsChanged))
            {
                // The control action carries the mode as a double through its integer value, for
                // example mode value 3 is sent as 3.0.
                this.ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyMode, (double)(int)this._currentOxyfuelModeOnSettings)));
                // The flag is cleared only after the event is raised, so a second apply without a
                // new change does not send the mode again.
                this._changes &= ~OxyConfigurationViewModelChanges.UnsavedSettingsChanged;
            }
        }

        /// <summary>
        /// Queued on the dispatcher because it touches bound collections and views. Display names
        /// are re-read on every settings update, while the pin views and signal properties are
        /// refreshed only when the event reports that data was updated.
        /// </summary>
        private void HandleSettingsUpdated(object sender, SettingsUpdatedEventArgs e)
        {
            HelperMethods.RunInDispatcherThreadAsync(delegate
            {
                this.UpdateOxyfuelModeDisplayNames();
                if (e.DataUpdated)
                {
                    this.RefreshSignalCollectionViews();
                }
            });
        }

        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> _controlsUpdatedEventHandler;

        private readonly EventHandler _settingsApplyingEventHandler;

        private readonly EventHandler<SettingsUpdatedEventArgs> _settingsUpdatedEventHandler;

        /// <summary>
        /// Map from control ID to the names of properties to re-raise when that control changes; it
        /// is read by HandleControlsUpdated.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _signalPropertyNames;

        /// <summary>
        /// Source of the current control values, read here for the oxyfuel mode.
        /// </summary>
        private readonly PmControls _pmControls;

        /// <summary>
        /// Shared UI state; only its flag for open settings is used, to decide whether mode changes
        /// are announced.
        /// </summary>
        private readonly ClientVisualState _clientVisualState;

        /// <summary>
        /// Shared configuration data that owns the local settings copy, the hardware pin collection
        /// and the pin filters.
        /// </summary>
        private readonly ConfigurationDataViewModel _configurationData;

        /// <summary>
        /// Bit flags of pending changes. Flags are added with |= and removed with &amp;= ~, so
        /// other flags kept in the same value are preserved.
        /// </summary>
        private OxyConfigurationViewModel.OxyConfigurationViewModelChanges _changes;

        /// <summary>
        /// The mode staged in the settings. It is changed only through
        /// CurrentOxyfuelModeOnSettings, so the unsaved flag stays in step with it.
        /// </summary>
        private OxyfuelMode _currentOxyfuelModeOnSettings;

        private readonly List<OxyfuelModeName> _oxyfuelModeNames;

        /// <summary>
        /// Not readonly because the dictionary is replaced each time the local settings copy
        /// changes.
        /// </summary>
        private Dictionary<string, CollectionViewEntity> _oxySignalsCollectionViewDictionary;
	}
}
