/*
 * This view model backs a dialog for editing a tool table. It keeps a working list of tools and a
 * general tool change position, which the view edits through commands, and on OK it serializes
 * them to XML and publishes them as a control action for the tool table configuration ID. When the
 * controls report that ID as updated, ControlsUpdated reloads the config string through SetConfig,
 * converts its measures into the current client distance units, and rebuilds the list from a deep
 * copy. TNumbers and PNumbers mark which tool and pocket numbers are taken through their NotUsed
 * flags; adding, removing, combo selection changes and SetAllTNumbersInUse keep those flags in
 * step. Import and export read and write XML files on a background task, and an imported config
 * waits in backupConfig until OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Common.Collections;
using Common.Configurations;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Microsoft.Win32;
using Shared.Core;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Enumerations;
using Ui.External;
using Ui.Helpers;
using Ui.Models;
using GalaSoft.MvvmLight.CommandWpf;
using Wpf.DialogService.Abstract;

namespace Ui.ViewModels
{
	/// <summary>
	/// Subscribes to control updates through ControlsUpdatedEventHandler, publishes edits through
	/// ControlActionDone, and asks its dialog to close through CloseRequested.
	/// </summary>
	public class ToolTableViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
	{
		#region Events

		/// <summary>
		/// Raised only by Ok, carrying the tool table config ID and the serialized XML.
		/// </summary>
		public event EventHandler<EventArgs<ControlAction>> ControlActionDone;
	    /// <summary>
	    /// Raised with true by Ok and with false by Cancel.
	    /// </summary>
	    public event EventHandler<Wpf.DialogService.EventArgs.DialogCloseRequestedEventArgs> CloseRequested;

        private void OnCloseRequested(bool? dialogResult)
	    {
	        this.CloseRequested?.Invoke(this, new Wpf.DialogService.EventArgs.DialogCloseRequestedEventArgs(dialogResult));
	    }

        #endregion Events

        #region Fields

        #region Events

        /// <summary>
        /// Assigned once in the constructor to ControlsUpdated and exposed read-only, so
        /// subscribers always get the same handler.
        /// </summary>
        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> controlsUpdatedEventHandler;

		#endregion Events

		#region Attributes

		/// <summary>
		/// A new GUID for each process; SetConfig sends its notification under this token, so only
		/// recipients registered with it receive the message.
		/// </summary>
		public static readonly Guid MessengerToken = Guid.NewGuid();

		#endregion Attributes

		#region CommonFields

		/// <summary>
		/// Taken from the client settings at construction. Incoming config values are converted
		/// from this unit, and outgoing values are converted back to it.
		/// </summary>
		private readonly DistanceUnits physicalSizeUnit;
		/// <summary>
		/// Set when the pocket position window loads; PockerPositionWindowShow focuses it on every
		/// later show.
		/// </summary>
		private FrameworkElement focusedElement;

		#endregion CommonFields

		#region Dependencies

		/// <summary>
		/// Maps each watched composite ID to the names of the properties to re-raise when that ID
		/// appears in an update.
		/// </summary>
		private readonly Dictionary<CompositeID, string[]> propertiesDependantOnCompositeIdDictionary;
		private readonly PmControls controls;
		/// <summary>
		/// Resolved from the service locator; only its ServerAvailable and DataGridUpdating members
		/// are used here.
		/// </summary>
		private readonly ClientVisualState vs;

		#endregion Dependencies

		#region ViewModelProperties

		/// <summary>
		/// Holds an imported config until Ok adopts it or Cancel clears it; null when nothing was
		/// imported.
		/// </summary>
		private ToolTableConfig backupConfig;
		/// <summary>
		/// The last config loaded from the controls or committed by Ok, held in client units.
		/// </summary>
		private ToolTableConfig config;
		/// <summary>
		/// The working list bound to the view. It is built from a deep copy of config.Tools, so
		/// editing rows leaves config unchanged until Ok copies the list back.
		/// </summary>
		private ObservableSortedList<Tool> tools;
		private Tool selectedTool;
	    private GeneralToolChangePosition genToolChangePos;
        /// <summary>
        /// Starts out as PMConstants.ToolTableConfigToolNumbersInfo; an entry's NotUsed flag is
        /// false while some tool has that number.
        /// </summary>
        private Dictionary<ToolNumbers, ToolInfo> tNumbers;
		private Dictionary<PocketNumbers, PocketInfo> pNumbers;

		/// <summary>
		/// Staging copies of the selected tool's pocket coordinates; edits stay here until the
		/// pocket window's OK writes them to the tool.
		/// </summary>
		private double pocketX;
		private double pocketY;
		private double pocketZ;
		private double pocketA;
		private double pocketB;
		private double pocketC;
		private double pocketU;
		private double pocketV;
		private double pocketW;

		/// <summary>
		/// Set true by PockerPositionWindowShow and false by the pocket window's OK and Cancel.
		/// </summary>
		private bool pocketPositionWindowOpened;

		#endregion ViewModelProperties

		#region CommandImplementations

		private readonly ICommand dgTargetUpdatedCommand;
		private readonly ICommand dgLoadedCommand;
		private readonly ICommand toolNumberChangedCommand;
		private readonly ICommand pocketNumberChangedCommand;
		private readonly ICommand addToolCommand;
		private readonly ICommand removeToolCommand;
		private readonly ICommand okCommand;
		private readonly ICommand cancelCommand;
		private readonly ICommand pocketPositionWindowShowCommand;
		private readonly ICommand pocketPositionWindowLoadedCommand;
		private readonly ICommand pocketPositionWindowOkCommand;
		private readonly ICommand pocketPositionWindowCancelCommand;
		private readonly ICommand toolChangePosChangedCommand;
        private readonly ICommand exportToolConfigCommand;
        private readonly ICommand importToolConfigCommand;

        #endregion CommandImplementations

		#endregion Fields

		#region Methods

		#region Properties

		public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => controlsUpdatedEventHandler;

		public ICommand DataGridTargetUpdatedCommand => dgTargetUpdatedCommand;
		public ICommand DataGridLoadedCommand => dgLoadedCommand;
        
        public ICommand ToolNumberChangedCommand => toolNumberChangedCommand;
        public ICommand PocketNumberChangedCommand => pocketNumberChangedCommand;

        public ICommand AddToolCommand => addToolCommand;
		public ICommand RemoveToolCommand => removeToolCommand;

		public ICommand OkCommand => okCommand;
		public ICommand CancelCommand => cancelCommand;


		public ICommand PocketPositionWindowShowCommand => pocketPositionWindowShowCommand;
		public ICommand PocketPositionWindowLoadedCommand => pocketPositionWindowLoadedCommand;
		public ICommand PocketPositionWindowOkCommand => pocketPositionWindowOkCommand;
		public ICommand PocketPositionWindowCancelCommand => pocketPositionWindowCancelCommand;

        public ICommand ToolChangePosChangedCommand => toolChangePosChangedCommand;

        public ICommand ExportToolConfigCommand => exportToolConfigCommand;
        public ICommand ImportToolConfigCommand => importToolConfigCommand;        

        /// <summary>
        /// Equals here decides whether a notification is sent, so assigning the same list instance
        /// again raises nothing.
        /// </summary>
        public ObservableSortedList<Tool> Tools
		{
			get => tools;
			set
			{
				if (Equals(tools, value)) return;
				tools = value;
				RaisePropertyChanged(nameof(Tools));
			}
		}

		public Tool SelectedTool
		{
			get => selectedTool;
			set => Set(ref selectedTool, value);
		}

		/// <summary>
		/// Reads and writes config directly instead of a working copy, so a toggle changes config
		/// at once.
		/// </summary>
		public bool UseGeneralToolChangePos
        {
            get => config.UseGenToolChangePos;
            set
            {
                if (config.UseGenToolChangePos == value) return;

                config.UseGenToolChangePos = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// After SetConfig or Cancel this points to the same object as config.GenToolChangePos, not
        /// a copy of it.
        /// </summary>
        public GeneralToolChangePosition GenToolChangePos
        {
            get => genToolChangePos;
            set => Set(ref genToolChangePos, value);            
        }

        public Dictionary<ToolNumbers, ToolInfo> TNumbers
		{
			get => tNumbers;
			set
			{
				if (Equals(tNumbers, value)) return;
				tNumbers = value;
				RaisePropertyChanged(nameof(TNumbers));
			}
		}

		public Dictionary<PocketNumbers, PocketInfo> PNumbers
		{
			get => pNumbers;
			set
			{
				if (Equals(pNumbers, value)) return;
				pNumbers = value;
				RaisePropertyChanged(nameof(PNumbers));
			}
		}

		public bool PocketPositionWindowOpened
		{
			get => pocketPositionWindowOpened;
			set => Set(ref pocketPositionWindowOpened, value);
		}

		/// <summary>
		/// A write that differs from the stored value by less than
		/// CommonSharedConstants.DoubleValueDifference is dropped and raises no notification; the
		/// other eight axes follow the same rule.
		/// </summary>
		public double PocketX
		{
			get => pocketX;
			set
			{
				if (Math.Abs(pocketX - value) < CommonSharedConstants.DoubleValueDifference)
				{
					return;
				}
				pocketX = value;
				RaisePropertyChanged();
			}
		}

        public double PocketY
        {
            get => pocketY;
            set
            {
                if (Math.Abs(pocketY - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
                pocketY = value;
                RaisePropertyChanged();
            }
        }

        public double PocketZ
        {
            get => pocketZ;
            set
            {
                if (Math.Abs(pocketZ - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
                pocketZ = value;
                RaisePropertyChanged();
            }
        }

        public double PocketA
        {
            get => pocketA;
            set
            {
                if (Math.Abs(pocketA - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
                pocketA = value;
                RaisePropertyChanged();
            }
        }

        public double PocketB
        {
            get => pocketB;
            set
            {
                if (Math.Abs(pocketB - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
                pocketB = value;
                RaisePropertyChanged();
            }
        }

        public double PocketC
        {
            get => pocketC;
            set
            {
                if (Math.Abs(pocketC - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
                pocketC = value;
                RaisePropertyChanged();
            }
        }

        public double PocketU
        {
            get => pocketU;
            set
            {
                if (Math.Abs(pocketU - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
                pocketU = value;
                RaisePropertyChanged();
            }
        }

        public double PocketV
        {
            get => pocketV;
            set
            {
                if (Math.Abs(pocketV - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
                pocketV = value;
                RaisePropertyChanged();
            }
        }

        public double PocketW
        {
            get => pocketW;
            set
            {
                if (Math.Abs(pocketW - value) < CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }
                pocketW = value;
                RaisePropertyChanged();
            }
        }
        #endregion Properties

        #region Constructors    

        /// <summary>
        /// Creates the commands, an empty tool list and an empty config, then captures the services
        /// and the current distance unit. The config stays empty until the first control update
        /// reaches SetConfig.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        public ToolTableViewModel(PmControls controls)
		{
            GenToolChangePos = new GeneralToolChangePosition();

            dgTargetUpdatedCommand = new RelayCommand<DataTransferEventArgs>(DataGridTargetUpdated);
			dgLoadedCommand = new RelayCommand<DataGrid>(DataGridLoaded);
			toolNumberChangedCommand = new RelayCommand<SelectionChangedEventArgs>(ToolNumberChanged);
			pocketNumberChangedCommand = new RelayCommand<SelectionChangedEventArgs>(PocketNumberChanged);
			addToolCommand = new RelayCommand(AddTool);
			removeToolCommand = new RelayCommand(RemoveTool);
			okCommand = new RelayCommand(Ok);
			cancelCommand = new RelayCommand(Cancel);
			pocketPositionWindowShowCommand = new RelayCommand(PockerPositionWindowShow);
			pocketPositionWindowLoadedCommand = new RelayCommand<RoutedEventArgs>(PockerPositionWindowLoaded);
			pocketPositionWindowOkCommand = new RelayCommand(PockerPositionWindowOk);
			pocketPositionWindowCancelCommand = new RelayCommand(PockerPositionWindowCancel);
            toolChangePosChangedCommand = new RelayCommand(ToolChangePosChanged);
            exportToolConfigCommand = new RelayCommand(ExportToolConfig);
            importToolConfigCommand = new RelayCommand(ImportToolConfig);

            tools = new ObservableSortedList<Tool>();

            tNumbers = PMConstants.ToolTableConfigToolNumbersInfo;
            pNumbers = PMConstants.ToolTableConfigPocketNumbersInfo;

            config = new ToolTableConfig();

			vs = ServiceLocator.Current.GetInstance<ClientVisualState>();

			this.controls = controls;

			physicalSizeUnit = controls.ClientSettings.System.DistanceUnits;

			#region clientVisualStateEvents

			// Only the tool table config ID is watched; an update to it re-raises all three listed
			// properties.
			propertiesDependantOnCompositeIdDictionary = new Dictionary<CompositeID, string[]>
			{
				{PMID.ToolTableConfigId, new[] {"Tools", "GenToolChangePos", "UseGeneralToolChangePos"}}
			};

			controlsUpdatedEventHandler = ControlsUpdated;

			#endregion clientVisualStateEvents
		}

		#endregion Constructors

		#region ClientViewModelBaseRelated

		/// <summary>
		/// SetConfig assigns the tools and genToolChangePos fields without notifying, so for each
		/// watched ID in the update it reloads the config before raising each dependent property
		/// name, and bound views then read the new values.
		/// </summary>
		private void ControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> eventArgs)
		{
			foreach (var id in propertiesDependantOnCompositeIdDictionary.Keys)
			{
				if (eventArgs.Data.Contains(id))
				{
					for (var i = 0; i < propertiesDependantOnCompositeIdDictionary[id].Length; i++)
					{
						if (id.ID == PMID.ToolTableConfigId.ID)
						{
							SetConfig(controls.GetStringValue(id));
						}
						RaisePropertyChanged(propertiesDependantOnCompositeIdDictionary[id][i]);
					}
				}
			}
		}

        /// <summary>
        /// Reloads the localized names of all tool and pocket numbers from resources, then
        /// re-raises both dictionaries so combo boxes refresh.
        /// </summary>
        private void ClientSetupChanged(object sender, EventArgs<CultureInfo> eventArgs)
		{
			SetToolNumbersDictionaryNames();
			SetPocketNumbersDictionaryNames();

			RaisePropertyChanged(nameof(TNumbers));
			RaisePropertyChanged(nameof(PNumbers));
		}

		#endregion ClientViewModelBaseRelated

		#region NonCommandRelated

		/// <summary>
		/// Builds a map that watches only Tools, and throws InvalidOperationException if the field
		/// is already set.
		/// </summary>
		private Dictionary<CompositeID, string[]> CreatePropertiesDependantOnCompositeIdDictionary()
		{
			if (propertiesDependantOnCompositeIdDictionary != null)
			{
				throw new InvalidOperationException(string.Format("{0} already exists", GetType().Name));
			}

			return new Dictionary<CompositeID, string[]>
			{
				{PMID.ToolTableConfigId, new[] {"Tools"}}
			};
		}

		/// <summary>
		/// Skipped while the server is unavailable; otherwise DataGridUpdating takes whatever
		/// IsBindingUpdating reports for the binding of the property that changed.
		/// </summary>
		private void DataGridTargetUpdated(DataTransferEventArgs args)
		{
			if (!vs.ServerAvailable) return;
			var binding = BindingOperations.GetBindingExpression((DataGrid) args.Source, args.Property);

            vs.DataGridUpdating = binding.IsBindingUpdating(); 
        }

        /// <summary>
        /// Sets DataGridUpdating to true as soon as the grid loads, then replaces it with the state
        /// of the ItemsSource binding.
        /// </summary>
        private void DataGridLoaded(DataGrid dataGrid)
        {
			if (!vs.ServerAvailable) return;

            //Lock updating, because the view is loaded
            vs.DataGridUpdating = true;

            var binding = BindingOperations.GetBindingExpression(dataGrid, ItemsControl.ItemsSourceProperty);

            vs.DataGridUpdating = binding.IsBindingUpdating();
        }

        #endregion NonCommandRelated

        #region Commands

        /// <summary>
        /// The file dialog runs on the calling thread, and the read and deserialization run in the
        /// task. A file that is blank, too large or fails to deserialize shows the same size-error
        /// resource. Values are used as stored in the file, with no unit conversion.
        /// </summary>
        private void ImportToolConfig()
	    {
	        Logger.LogDebug("Opening tool table import dialog");

	        var mvvm = SimpleIoc.Default.GetInstance<MainWindowViewModel>();

	        OpenFileDialog dlg = new OpenFileDialog()
	        {
	            DefaultExt = ".xml",
	            Filter = Helpers.UtilityMethods.DefaultConfigFilterString()
	        };

	        var result = dlg.ShowDialog();
	        if (result != true) return;

	        HelperMethods.StartNewTask(() =>
	        {
	            string str = dlg.FileName;

	            Logger.LogDebug(String.Format("Loading tool table from {0}", str));

	            try
	            {
	                // The limit is 10485760 bytes, which is 10 × 1024 × 1024. The outer catch
	                // handles errors such as a FileInfo failure, while deserialization errors go
	                // to the inner catch.
	                if (new FileInfo(str).Length > 10485760L)
	                {
	                    Logger.LogWarn("Tool table file exceeds the maximum size");

	                    mvvm.ShowClientError(
	                        (string) Application.Current.TryFindResource(ApplicationWindows.ResourceKeyFileLoadSizeError),
	                        MessageBoxImage.Error);
	                    return;
	                }

	                try
	                {
	                    string content = File.ReadAllText(str, Encoding.UTF8);
	                    if (!string.IsNullOrWhiteSpace(content))
	                    {
	                        // The imported config is kept in backupConfig so Ok can adopt it.
	                        // Tools and GenToolChangePos are refreshed from it, but
	                        // UseGeneralToolChangePos still reads config, so raising it only
	                        // refreshes the current flag.
	                        backupConfig = SerializationOperations<ToolTableConfig>.DeserializeFromXMLString(content);

	                        Tools = new ObservableSortedList<Tool>(backupConfig.Tools);
	                        GenToolChangePos = backupConfig.GenToolChangePos;

	                        RaisePropertyChanged(nameof(UseGeneralToolChangePos));

	                        mvvm.ShowClientError(
	                            (string) Application.Current.TryFindResource(ApplicationWindows.ResourceKeyFileLoadInfo),
	                            MessageBoxImage.Information);
	                    }
	                    else
	                    {
	                        mvvm.ShowClientError(
	                            (string) Application.Current.TryFindResource(ApplicationWindows.ResourceKeyFileLoadSizeError),
	                            MessageBoxImage.Error);
	                    }
	                }
	                catch (Exception e)
	                {
	                    Logger.Log(e, Logger.Level.Error, "");
	                    mvvm.ShowClientError(
	                        (string) Application.Current.TryFindResource(ApplicationWindows.ResourceKeyFileLoadSizeError),
	                        MessageBoxImage.Error);
	                }

	                Logger.LogInfo(String.Format("Tool table loaded from {0}", str));
	            }
	            catch (Exception e)
	            {
	                Logger.LogWarn("Loading tool table failed");
	                Logger.Log(e, Logger.Level.Warn, "");
	            }
	        }, null);
	    }

	    /// <summary>
	    /// Builds a fresh config from the view's current state and writes it on a task.
	    /// SerializeToFile returning false shows the save-failed message, and success shows the
	    /// save-info message.
	    /// </summary>
	    private void ExportToolConfig()
	    {
	        Logger.LogDebug("Opening tool table export dialog");

	        var mvvm = SimpleIoc.Default.GetInstance<MainWindowViewModel>();

	        var dlg = new SaveFileDialog()
	        {
	            FileName = "ToolTable",
	            DefaultExt = ".xml",
	            Filter = Helpers.UtilityMethods.DefaultConfigFilterString()
	        };

	        var result = dlg.ShowDialog();
	        if (result != true) return;

	        HelperMethods.StartNewTask(() =>
	        {
	            Logger.LogDebug("Saving tool table to " + dlg.FileName);

	            string str = dlg.FileName;

	            // Tools.ToArray takes a snapshot of the list as it stands at this moment; values
	            // are written in client units.
	            if (
	                SerializationOperations<ToolTableConfig>.SerializeToFile(new ToolTableConfig()
	                {
	                    GenToolChangePos = GenToolChangePos,
	                    UseGenToolChangePos = UseGeneralToolChangePos,
	                    Tools = Tools.ToArray()
	                }, 
	                    str) == false)
	            {
	                Logger.LogWarn("Saving tool table failed");

	                mvvm.ShowClientError(
	                    (string) Application.Current.TryFindResource(ApplicationWindows.ResourceKeyFileSaveFailed),
	                    MessageBoxImage.Error);
	                return;
	            }

	            Logger.LogInfo("Tool table saved");

	            mvvm.ShowClientError(
	                (string) Application.Current.TryFindResource(ApplicationWindows.ResourceKeyFileSaveInfo),
	                MessageBoxImage.Information);
	        }, null);
	    }

        /// <summary>
        /// Bound to the check box or toggle for the general position, and flips the flag stored in
        /// config.
        /// </summary>
        private void ToolChangePosChanged()
        {
            UseGeneralToolChangePos = !UseGeneralToolChangePos;
        }

		/// <summary>
		/// Refuses to add once the count reaches MaxToolsCount − 1. Otherwise it takes the lowest
		/// free tool number and the lowest free pocket number, each counted upward from 1. For
		/// example, with tool numbers 1, 2 and 4 in use, counter stops at 3.
		/// </summary>
		private void AddTool()
		{
			if (Tools.Count >= PMConstants.MaxToolsCount - 1)
			{
				HelperMethods.ShowMessageWindowAsync(
						(string) (Application.Current.FindResource(ApplicationWindows.ResourceTooltablePocketLimitMessage)),
						(string) (Application.Current.FindResource(ApplicationWindows.ResourceDialogTitleInformation)),
						MessageButtons.OK, MessageBoxImage.Information);
				return;
			}

			var tool = new Tool();

			var counter = 1;
			while (counter < PMConstants.MaxToolsCount && Tools.Any(t => t.ToolNumber == counter))
			{
				counter++;
			}
			// If every number below the maximum is taken, the tool keeps the number its
			// constructor gave it.
			if (counter < PMConstants.MaxToolsCount)
			{
				tool.ToolNumber = counter;
			}

			counter = 1;
			while (counter < PMConstants.MaxPocketsCount && Tools.Any(t => t.PocketNumber == counter))
			{
				counter++;
			}
			if (counter < PMConstants.MaxPocketsCount)
			{
				tool.PocketNumber = counter;
			}

			// The numbers are cast to the enums to index the dictionaries, and the new tool's
			// numbers are marked as taken.
			TNumbers[(ToolNumbers) tool.ToolNumber].NotUsed = false;
			PNumbers[(PocketNumbers) tool.PocketNumber].NotUsed = false;

			Tools.Add(tool);

			SelectedTool = tool;
		}

		/// <summary>
		/// Frees the selected tool's numbers, removes it, and selects its neighbour. Removing index
		/// 3 selects the row now at index 2. Removing index 0 selects the new first row, since both
		/// branches pick Tools[0]. An index of −1, meaning the tool was not in the list, clears the
		/// selection.
		/// </summary>
		private void RemoveTool()
		{
			if (selectedTool == null) return;

			var tool = selectedTool;
			var index = Tools.IndexOf(tool);

			TNumbers[(ToolNumbers) tool.ToolNumber].NotUsed = true;
			PNumbers[(PocketNumbers) tool.PocketNumber].NotUsed = true;

			Tools.Remove(selectedTool);

			if (Tools.Count <= 0) return;

			if (index > 0)
			{
				SelectedTool = Tools[index - 1];
			}
			else if (index == 0)
			{
				SelectedTool = Tools.Count == 1 ? Tools[0] : Tools[index];
			}
			else
			{
				SelectedTool = null;
			}
		}

		private void Ok()
		{
			if (backupConfig != null)
			{
				// If a file was imported, its config replaces the current one before serializing,
				// so its general change position is sent with the flag as shown in the view.
				backupConfig.UseGenToolChangePos = UseGeneralToolChangePos;
				config = backupConfig;
				backupConfig = null;
			}

			// SerializeToolsIntoXML also copies the current list into config.Tools. If
			// serialization throws, it returns an empty string, and that string is still sent
			// before the dialog closes.
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(
				new ControlAction(PMID.ToolTableConfigId, SerializeToolsIntoXML())));

			OnCloseRequested(true);
		}

		/// <summary>
		/// Restores the working list from a deep copy of config, so edits made since the last load
		/// or Ok are discarded, and rebuilds the NotUsed flags from the restored list.
		/// </summary>
		private void Cancel()
		{
		    OnCloseRequested(false);
		    backupConfig = null;
		    Tools = new ObservableSortedList<Tool>(CopyConfig(config).Tools);
		    GenToolChangePos = config.GenToolChangePos;
		    SetAllTNumbersInUse();
		    RaisePropertyChanged(nameof(UseGeneralToolChangePos));
		}

		/// <summary>
		/// Copies the selected tool's nine pocket coordinates into the staging properties and opens
		/// the window. A null SelectedTool throws a NullReferenceException here.
		/// </summary>
		private void PockerPositionWindowShow()
		{			
			PocketX = SelectedTool.PocketX;
			PocketY = SelectedTool.PocketY;
			PocketZ = SelectedTool.PocketZ;
			PocketA = SelectedTool.PocketA;
			PocketB = SelectedTool.PocketB;
			PocketC = SelectedTool.PocketC;
			PocketU = SelectedTool.PocketU;
			PocketV = SelectedTool.PocketV;
			PocketW = SelectedTool.PocketW;

			PocketPositionWindowOpened = true;

			if (focusedElement != null)
			{
				focusedElement.Focus();
			}
		}

		/// <summary>
		/// Reads the DefaultFocusedElementProperty attached value from the event source. If the
		/// source is not a ContentControl, or the value is not a FrameworkElement, focusedElement
		/// becomes null.
		/// </summary>
		private void PockerPositionWindowLoaded(RoutedEventArgs args)
		{
			if (args != null)
			{
				focusedElement = (args.Source as ContentControl)?.GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;
			}
		}

		/// <summary>
		/// Writes the staged coordinates back to the selected tool, then closes the window; nothing
		/// reaches the controls until the dialog's Ok.
		/// </summary>
		private void PockerPositionWindowOk()
		{		    
            SelectedTool.PocketX = PocketX;
		    SelectedTool.PocketY = PocketY;
		    SelectedTool.PocketZ = PocketZ;

		    SelectedTool.PocketA = PocketA;
		    SelectedTool.PocketB = PocketB;
		    SelectedTool.PocketC = PocketC;

		    SelectedTool.PocketU = PocketU;
		    SelectedTool.PocketV = PocketV;
		    SelectedTool.PocketW = PocketW;
            
            PocketPositionWindowOpened = false;
		}

		/// <summary>
		/// Closes without copying anything, so the staged values are discarded and refilled on the
		/// next show.
		/// </summary>
		private void PockerPositionWindowCancel()
		{
			PocketPositionWindowOpened = false;
		}

		/// <summary>
		/// Ignores blank data and logs a config that fails to deserialize, leaving the current
		/// state unchanged in both cases. A valid config is converted to client units, becomes
		/// config, and is deep-copied into the tool list so rows and config never share Tool
		/// objects.
		/// </summary>
		private void SetConfig(string data)
		{
			if (string.IsNullOrWhiteSpace(data)) return;

			var newConfig = SerializationOperations<ToolTableConfig>.DeserializeFromXMLString(data);
			if (newConfig == null)
			{
				Logger.LogMessage("Deserialization of tool table config failed!", Logger.Level.Error, "");
				return;
			}

            ConvertToolsMeasures(newConfig, physicalSizeUnit, controls.ClientSettings.System.DistanceUnits);

			config = newConfig;

			tools = new ObservableSortedList<Tool>(CopyConfig(config).Tools);
            genToolChangePos = config.GenToolChangePos;

			// The flags are rebuilt from the new list before listeners are notified through the
			// messenger.
			SetAllTNumbersInUse();

			MessengerInstance.Send(new NotificationMessage(this, "ToolTableConfigUpdated"), MessengerToken);
		}

		/// <summary>
		/// Converts the config in place: all nine general change position axes, and for each tool
		/// its Dia, Length and nine pocket coordinates. Every value goes through
		/// controls.ConvertControlValue.
		/// </summary>
		private void ConvertToolsMeasures(ToolTableConfig config, DistanceUnits fromUnits, DistanceUnits toUnits)
		{
		    config.GenToolChangePos.PosX = controls.ConvertControlValue(fromUnits, toUnits, config.GenToolChangePos.PosX);
		    config.GenToolChangePos.PosY = controls.ConvertControlValue(fromUnits, toUnits, config.GenToolChangePos.PosY);
		    config.GenToolChangePos.PosZ = controls.ConvertControlValue(fromUnits, toUnits, config.GenToolChangePos.PosZ);
		    config.GenToolChangePos.PosA = controls.ConvertControlValue(fromUnits, toUnits, config.GenToolChangePos.PosA);
		    config.GenToolChangePos.PosB = controls.ConvertControlValue(fromUnits, toUnits, config.GenToolChangePos.PosB);
		    config.GenToolChangePos.PosC = controls.ConvertControlValue(fromUnits, toUnits, config.GenToolChangePos.PosC);
		    config.GenToolChangePos.PosU = controls.ConvertControlValue(fromUnits, toUnits, config.GenToolChangePos.PosU);
		    config.GenToolChangePos.PosV = controls.ConvertControlValue(fromUnits, toUnits, config.GenToolChangePos.PosV);
		    config.GenToolChangePos.PosW = controls.ConvertControlValue(fromUnits, toUnits, config.GenToolChangePos.PosW);

		    foreach (var tool in config.Tools)
		    {
		        tool.Dia = controls.ConvertControlValue(fromUnits, toUnits, tool.Dia);
		        tool.Length = controls.ConvertControlValue(fromUnits, toUnits, tool.Length);
		        tool.PocketX = controls.ConvertControlValue(fromUnits, toUnits, tool.PocketX);
		        tool.PocketY = controls.ConvertControlValue(fromUnits, toUnits, tool.PocketY);
		        tool.PocketZ = controls.ConvertControlValue(fromUnits, toUnits, tool.PocketZ);
		        tool.PocketA = controls.ConvertControlValue(fromUnits, toUnits, tool.PocketA);
		        tool.PocketB = controls.ConvertControlValue(fromUnits, toUnits, tool.PocketB);
		        tool.PocketC = controls.ConvertControlValue(fromUnits, toUnits, tool.PocketC);
		        tool.PocketU = controls.ConvertControlValue(fromUnits, toUnits, tool.PocketU);
		        tool.PocketV = controls.ConvertControlValue(fromUnits, toUnits, tool.PocketV);
		        tool.PocketW = controls.ConvertControlValue(fromUnits, toUnits, tool.PocketW);
		    }
        }

        /// <summary>
        /// With the physical unit P and the client unit C, SetConfig converted the incoming values
        /// from P to C, and this method converts the outgoing values from C back to P, so the
        /// controls always receive P.
        /// </summary>
        private string SerializeToolsIntoXML()
		{
			var data = string.Empty;
			try
			{
				// A deep copy is stored, so config does not share Tool objects with the rows the
				// grid keeps editing.
				config.Tools = CopyConfig(new ToolTableConfig { Tools = Tools.ToArray() }).Tools;

                // The conversion works on a separate copy, so the displayed rows and config keep
                // their values in client units.
                var sentConfig = CopyConfig(config);
                ConvertToolsMeasures(sentConfig, controls.ClientSettings.System.DistanceUnits, physicalSizeUnit);

				data = SerializationOperations<ToolTableConfig>.SerializeToXMLString(sentConfig, false);
			}
			catch (Exception e)
			{
				Logger.Log(e, Logger.Level.Error, "");
			}
			return data;
		}

		/// <summary>
		/// Makes a deep copy by serializing to XML and deserializing again; only what the XML
		/// serializer writes is carried into the copy.
		/// </summary>
		private static ToolTableConfig CopyConfig(ToolTableConfig source)
		{
			return SerializationOperations<ToolTableConfig>.DeserializeFromXMLString(
				SerializationOperations<ToolTableConfig>.SerializeToXMLString(source, false));
		}

		/// <summary>
		/// Each name comes from a resource key formatted with the enum value. FindResource throws
		/// if a key is missing.
		/// </summary>
		private void SetToolNumbersDictionaryNames()
		{
		    if (tNumbers == null)
		    {
		        tNumbers = PMConstants.ToolTableConfigToolNumbersInfo;
		    }

		    foreach (var toolNumber in HelperMethods.GetAllValuesOfEnum<ToolNumbers>())
			{
				tNumbers[toolNumber].Name =
						(string)Application.Current.FindResource(string.Format(
							PMConstants.ResourceKeyToolTableConfigToolNumberBaseName,
							toolNumber));
			}
		}

		/// <summary>
		/// Same as the tool number names, using the pocket enum and the pocket resource key.
		/// </summary>
		private void SetPocketNumbersDictionaryNames()
		{
		    if (pNumbers == null)
		    {
		        pNumbers = PMConstants.ToolTableConfigPocketNumbersInfo;
		    }
		    
            foreach (var pocketNumber in HelperMethods.GetAllValuesOfEnum<PocketNumbers>())
			{
				pNumbers[pocketNumber].Name =
						(string)Application.Current.FindResource(string.Format(
							PMConstants.ResourceKeyToolTableConfigPocketNumberBaseName,
							pocketNumber));
			}
		}

        /// <summary>
        /// Skip(1) leaves the first entry in enumeration order untouched, so its NotUsed flag is
        /// never set back to true here.
        /// </summary>
        private void ResetAllTNumbers()
        {
            foreach (var tNumber in TNumbers.Skip(1))
            {
                tNumber.Value.NotUsed = true;
            }
        }

        /// <summary>
        /// Same rule for pockets: the first entry keeps its flag.
        /// </summary>
        private void ResetAllPNumbers()
        {
            foreach (var pNumber in PNumbers.Skip(1))
            {
                pNumber.Value.NotUsed = true;
            }
        }

        /// <summary>
        /// Frees every number except the skipped first entries, then marks each tool's tool and
        /// pocket number as taken. This is the full rebuild used after loading or cancelling.
        /// </summary>
        private void SetAllTNumbersInUse()
		{
			ResetAllTNumbers();
			ResetAllPNumbers();

			foreach (var item in Tools)
			{
				TNumbers[(ToolNumbers)item.ToolNumber].NotUsed = false;
				PNumbers[(PocketNumbers)item.PocketNumber].NotUsed = false;
			}
		}

		/// <summary>
		/// The foreach casts each selection item to a dictionary entry, so the combo box must be
		/// bound to TNumbers entries. A newly selected number is marked taken and the previous one
		/// is freed.
		/// </summary>
		private void ToolNumberChanged(SelectionChangedEventArgs args)
		{
			if (args != null)
			{
				foreach (KeyValuePair<ToolNumbers, ToolInfo> item in args.AddedItems)
				{
					TNumbers[item.Key].NotUsed = false;
				}

				foreach (KeyValuePair<ToolNumbers, ToolInfo> item in args.RemovedItems)
				{
					TNumbers[item.Key].NotUsed = true;
				}
			}
		}

		/// <summary>
		/// Works the same way for pocket numbers against PNumbers.
		/// </summary>
		private void PocketNumberChanged(SelectionChangedEventArgs args)
		{
			if (args != null)
			{
				foreach (KeyValuePair<PocketNumbers, PocketInfo> item in args.AddedItems)
				{
					PNumbers[item.Key].NotUsed = false;
				}

				foreach (KeyValuePair<PocketNumbers, PocketInfo> item in args.RemovedItems)
				{
					PNumbers[item.Key].NotUsed = true;
				}
			}
		}

		#endregion Commands

		#endregion Methods
	}
}
