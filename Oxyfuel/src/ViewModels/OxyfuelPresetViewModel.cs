using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;

using Common.EventArgs;
using Ui.Models;

using Ui.Core;
using Ui.ViewModels;

using Oxyfuel.Models;
using Oxyfuel.Services;

namespace Oxyfuel.ViewModels
{
    public partial class OxyfuelPresetViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Fields
        private readonly PmControls parent;
        private readonly ClientVisualState clientVisualState;
        private readonly ConfigurationDataViewModel configurationDataViewModel;
        
        private readonly ParametersViewModel parametersViewModel;
        private readonly PreheatViewModel preheatViewModel;
        private readonly CuttingViewModel cuttingViewModel;
        private readonly IOxyfuelPresetService oxyfuelPresetImportExportService;
        private readonly AccessControlViewModel accessControlViewModel;

        private OxyfuelPresetApplyForEachViewModel presetApplyForEachViewModel;
        /// <summary>
        /// The preset library view
        /// </summary>
        private FrameworkElement presetLibraryView;

        /// <summary>
        /// Occurs when [preset selected].
        /// </summary>
        public event EventHandler<EventArgs<OxyPreset>> PresetSelected;

        /// <summary>
        /// The reference never changes after construction, but the list contents can still be added
        /// to or removed from.
        /// </summary>
        private readonly List<OxyPreset> presetLibrary;

        /// <summary>
        /// The preset window opened
        /// </summary>
        private bool presetWindowOpened;

        public bool PresetWindowOpened
        {
            get { return presetWindowOpened; }
            set
            {
                // The string must match the property name or bound views will not refresh. Set
                // raises PropertyChanged only when the new value differs from the stored one.
                Set("PresetWindowOpened", ref presetWindowOpened, value);
            }
        }

        private string presetMouseOverName;
        /// <summary>
        /// The preset mouse over tool tip
        /// </summary>
        private string presetMouseOverToolTip;
        /// <summary>
        /// The preset automatic size
        /// </summary>
        private bool presetAutoSize;
       
        /// <summary>
        /// The undo redo enabled
        /// </summary>
        private bool undoRedoEnabled;

        private bool presetNameEditing;

        /// <summary>
        /// Assigned once, and AllPresetsView always exposes this same view instance.
        /// </summary>
        private readonly ICollectionView allPresetsView;

        /// <summary>
        /// The reference is fixed for the lifetime of this object, so views bound to it stay
        /// attached. Updates must change its contents rather than replace it.
        /// </summary>
        private readonly ObservableCollection<string> displayedPresetNames;
        #endregion

        #region Equipment
        /// <summary>
        /// Occurs when [preset library changed].
        /// </summary>
        public event EventHandler PresetLibraryChanged;
        #endregion

        #region Event Handlers
        /// <summary>
        /// The replace parameters handler
        /// </summary>
        private readonly EventHandler<EventArgs<List<Enum>>> replaceParametersHandler;
        /// <summary>
        /// Gets the replace parameters handler.
        /// </summary>
        /// <value>
        /// The replace parameters handler.
        /// </value>
        public EventHandler<EventArgs<List<Enum>>> ReplaceParametersHandler
        {
            // Backed by a readonly field, so each read returns the same delegate instance. A
            // subscriber can detach with -= using the value it attached with +=.
            get { return replaceParametersHandler; }
        }
        /// <summary>
        /// The settings updated event handler
        /// </summary>
        private readonly EventHandler<SettingsUpdatedEventArgs> settingsUpdatedEventHandler;
        /// <summary>
        /// Gets the settings updated event handler.
        /// </summary>
        /// <value>
        /// The settings updated event handler.
        /// </value>
        public EventHandler<SettingsUpdatedEventArgs> SettingsUpdatedEventHandler
        {
            // Same delegate on every read, so detaching with this value removes exactly what was
            // attached.
            get { return settingsUpdatedEventHandler; }
        }
        #endregion

        #region Commands
        #region Load & Unload
        /// <summary>
        /// The loaded library window command
        /// </summary>
        private ICommand loadedLibraryWindowCommand;
        /// <summary>
        /// The unloaded library window command
        /// </summary>
        private ICommand unloadedLibraryWindowCommand;
        /// <summary>
        /// The import command
        /// </summary>
        private ICommand importCommand;
        /// <summary>
        /// The export command
        /// </summary>
        private ICommand exportCommand;
        /// <summary>
        /// Gets the loaded library window command.
        /// </summary>
        /// <value>
        /// The loaded library window command.
        /// </value>
        public ICommand LoadedLibraryWindowCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance. The Loaded event's RoutedEventArgs is passed through as the command
                // parameter.
                return loadedLibraryWindowCommand ??
                    (loadedLibraryWindowCommand = new RelayCommand<RoutedEventArgs>(OnWindowLoaded));
            }
        }
        /// <summary>
        /// Gets the unloaded library window command.
        /// </summary>
        /// <value>
        /// The unloaded library window command.
        /// </value>
        public ICommand UnloadedLibraryWindowCommand
        {
            get
            {
                return unloadedLibraryWindowCommand ??
                    (unloadedLibraryWindowCommand = new RelayCommand(OnWindowClosed));
            }
        }

        /// <summary>
        /// Gets the import command.
        /// </summary>
        /// <value>
        /// The import command.
        /// </value>
        public ICommand ImportCommand
        {
            get
            {
                return importCommand ??
                    (importCommand = new RelayCommand(ImportPresetFile));
            }
        }

        /// <summary>
        /// Gets the export command.
        /// </summary>
        /// <value>
        /// The export command.
        /// </value>
        public ICommand ExportCommand
        {
            get
            {
                return exportCommand ??
                    (exportCommand = new RelayCommand(ExportPresetFile));
            }
        }
        #endregion

        #region Select & Cancel
        /// <summary>
        /// The select command
        /// </summary>
        private ICommand selectCommand;
        /// <summary>
        /// The cancel command
        /// </summary>
        private ICommand cancelCommand;
        /// <summary>
        /// Gets the select command.
        /// </summary>
        /// <value>
        /// The select command.
        /// </value>
        public ICommand SelectCommand
        {
            get
            {
                return selectCommand ??
                    (selectCommand = new RelayCommand<object>(Select));
            }
        }
        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public ICommand CancelCommand
        {
            get
            {
               return cancelCommand ??
                (cancelCommand = new RelayCommand<object>(Cancel));
            }
        }
        #endregion

        #region Preset ListBox Select Preset/Line Position
        /// <summary>
        /// The presetLBToFirstline command
        /// </summary>
        private ICommand presetLbToFirstLineCommand;
        /// <summary>
        /// The presetLBLineUp command
        /// </summary>
        private ICommand presetLbLineUpCommand;
        /// <summary>
        /// The presetLBLineDown command
        /// </summary>
        private ICommand presetLbLineDownCommand;
        /// <summary>
        /// The presetLBToLastline command
        /// </summary>
        private ICommand presetLbToLastLineCommand;
        /// <summary>
        /// Gets the presetLBToFirstLine command.
        /// </summary>
        /// <value>
        /// The presetLBToFirstLine command.
        /// </value>
        public ICommand PresetLbToFirstLineCommand
        {
            get
            {
                return presetLbToFirstLineCommand ??
                    (presetLbToFirstLineCommand = new RelayCommand<object>(MoveCurrentToFirst));
            }
        }
        /// <summary>
        /// Gets the presetLBLineUp command.
        /// </summary>
        /// <value>
        /// The presetLBLineUp command.
        /// </value>
        public ICommand PresetLbLineUpCommand
        {
            get
            {
                return presetLbLineUpCommand ??
                    (presetLbLineUpCommand = new RelayCommand<object>(MoveCurrentToPrevious));
            }
        }
        /// <summary>
        /// Gets the presetLBLineDown command.
        /// </summary>
        /// <value>
        /// The presetLBLineDown command.
        /// </value>
        public ICommand PresetLbLineDownCommand
        {
            get
            {
                return presetLbLineDownCommand ??
                    (presetLbLineDownCommand = new RelayCommand<object>(MoveCurrentToNext));
            }
        }
        /// <summary>
        /// Gets the presetLBToLastLine command.
        /// </summary>
        /// <value>
        /// The presetLBToLastLine command.
        /// </value>
        public ICommand PresetLbToLastLineCommand
        {
            get
            {
               return presetLbToLastLineCommand ??
                (presetLbToLastLineCommand = new RelayCommand<object>(MoveCurrentToLast));
            }
        }
        #endregion

        #region Preset Library
        /// <summary>
        /// The preset delete command
        /// </summary>
        private ICommand presetDeleteCommand;
        /// <summary>
        /// The preset save command
        /// </summary>
        private ICommand presetSaveCommand;
        /// <summary>
        /// The preset create empty command
        /// </summary>
        private ICommand presetCreateEmptyCommand;
        /// <summary>
        /// The preset create copy command
        /// </summary>
        private ICommand presetCreateCopyCommand;
        /// <summary>
        /// The show preset apply for each window command
        /// </summary>
        private ICommand showPresetApplyForEachWindowCommand;
        /// <summary>
        /// Gets the preset delete command.
        /// </summary>
        /// <value>
        /// The preset delete command.
        /// </value>
        public ICommand PresetDeleteCommand
        {
            get
            {
                return presetDeleteCommand ??
                    (presetDeleteCommand = new RelayCommand(DeletePreset));
            }
        }
        /// <summary>
        /// Gets the preset save command.
        /// </summary>
        /// <value>
        /// The preset save command.
        /// </value>
        public ICommand PresetSaveCommand
        {
            get
            {
               return presetSaveCommand ??
                (presetSaveCommand = new RelayCommand(SaveCurrentSettings));
            }
        }
        /// <summary>
        /// Gets the preset create empty command.
        /// </summary>
        /// <value>
        /// The preset create empty command.
        /// </value>
        public ICommand PresetCreateEmptyCommand
        {
            get
            {
               return presetCreateEmptyCommand ??
                (presetCreateEmptyCommand = new RelayCommand<string>(CreatePreset));
            }
        }
        /// <summary>
        /// Gets the preset create copy command.
        /// </summary>
        /// <value>
        /// The preset create copy command.
        /// </value>
        public ICommand PresetCreateCopyCommand
        {
            get
            {
               return presetCreateCopyCommand ??
                (presetCreateCopyCommand = new RelayCommand(DuplicatePreset));
            }
        }
        /// <summary>
        /// Gets the show preset apply for each window command.
        /// </summary>
        /// <value>
        /// The show preset apply for each window command.
        /// </value>
        public ICommand ShowPresetApplyForEachWindowCommand
        {
            get
            {
               return showPresetApplyForEachWindowCommand ??
                (showPresetApplyForEachWindowCommand = new RelayCommand(ApplyToEachBtnClick));
            }
        }
        #endregion

        #region PresetNameTextBox Editing
        /// <summary>
        /// The preset name text box got focus command
        /// </summary>
        private ICommand presetNameTextBoxGotFocusCommand;
        /// <summary>
        /// The preset name text box lost focus command
        /// </summary>
        private ICommand presetNameTextBoxLostFocusCommand;
        /// <summary>
        /// The preset text box edit name value entered command
        /// </summary>
        private ICommand presetTextBoxEditNameValueEnteredCommand;
        /// <summary>
        /// The preset new name box text changed command
        /// </summary>
        private ICommand presetNewNameBoxTextChangedCommand;
        /// <summary>
        /// The preset new name box lost focus command
        /// </summary>
        private ICommand presetNewNameBoxLostFocusCommand;
        /// <summary>
        /// The preset new name box value entered command
        /// </summary>
        private ICommand presetNewNameBoxValueEnteredCommand;
        /// <summary>
        /// Gets the preset name text box got focus command.
        /// </summary>
        /// <value>
        /// The preset name text box got focus command.
        /// </value>
        public ICommand PresetNameTextBoxGotFocusCommand
        {
            get
            {
               return presetNameTextBoxGotFocusCommand ??
                (presetNameTextBoxGotFocusCommand = new RelayCommand<RoutedEventArgs>(PresetNameTextBox_GotFocus));
            }
        }
        /// <summary>
        /// Gets the preset name text box lost focus command.
        /// </summary>
        /// <value>
        /// The preset name text box lost focus command.
        /// </value>
        public ICommand PresetNameTextBoxLostFocusCommand
        {
            get
            {
               return presetNameTextBoxLostFocusCommand ??
                (presetNameTextBoxLostFocusCommand = new RelayCommand<RoutedEventArgs>(PresetNameTextBox_LostFocus));
            }
        }
        /// <summary>
        /// Gets the preset text box edit name value entered command.
        /// </summary>
        /// <value>
        /// The preset text box edit name value entered command.
        /// </value>
        public ICommand PresetTextBoxEditNameValueEnteredCommand
        {
            get
            {
               return presetTextBoxEditNameValueEnteredCommand ??
                (presetTextBoxEditNameValueEnteredCommand = new RelayCommand<TextBox>(PresetTextBoxEditNameValueEntered));
            }
        }
        /// <summary>
        /// Gets the preset new name box text changed command.
        /// </summary>
        /// <value>
        /// The preset new name box text changed command.
        /// </value>
        public ICommand PresetNewNameBoxTextChangedCommand
        {
            get
            {
               return presetNewNameBoxTextChangedCommand ??
                (presetNewNameBoxTextChangedCommand = new RelayCommand<RoutedEventArgs>(CbbNewName_TextChanged));
            }
        }
        /// <summary>
        /// Gets the preset new name box lost focus command.
        /// </summary>
        /// <value>
        /// The preset new name box lost focus command.
        /// </value>
        public ICommand PresetNewNameBoxLostFocusCommand
        {
            get
            {
               return presetNewNameBoxLostFocusCommand ??
                (presetNewNameBoxLostFocusCommand = new RelayCommand<RoutedEventArgs>(CbbNewName_LostFocus));
            }
        }
        /// <summary>
        /// Gets the preset new name box value entered command.
        /// </summary>
        /// <value>
        /// The preset new name box value entered command.
        /// </value>
        public ICommand PresetNewNameBoxValueEnteredCommand
        {
            get
            {
               return presetNewNameBoxValueEnteredCommand ??
                (presetNewNameBoxValueEnteredCommand = new RelayCommand<KeyEventArgs>(CbbNewName_KeyDown));
            }
        }
        #endregion

        #region Oxyfuel Parameters Adjustment
        /// <summary>
        /// The plus command
        /// </summary>
        private ICommand plusCommand;
        /// <summary>
        /// The minus command
        /// </summary>
        private ICommand minusCommand;
        /// <summary>
        /// Gets the plus command.
        /// </summary>
        /// <value>
        /// The plus command.
        /// </value>
        public ICommand PlusCommand
        {
            get
            {
               return plusCommand ??
                (plusCommand = new RelayCommand<Enum>(e => StepParameter(e, false), CanIncreaseParameter));
            }
        }
        /// <summary>
        /// Gets the minus command.
        /// </summary>
        /// <value>
        /// The minus command.
        /// </value>
        public ICommand MinusCommand
        {
            get
            {
               return minusCommand ??
                (minusCommand = new RelayCommand<Enum>(e => StepParameter(e, true), CanDecreaseParameter));
            }
        }
        #endregion
        #endregion

        #region Preset Views
        /// <summary>
        /// Gets the view over all presets.
        /// </summary>
        public ICollectionView AllPresetsView
        {
            get { return allPresetsView; }
        }

        /// <summary>
        /// Gets the names of the presets in the library.
        /// </summary>
        public List<string> PresetNames
        {
            // Builds a new list on every read, in library order, with duplicates kept. Changing
            // the returned list never alters the library. An empty library gives an empty list.
            get { return presetLibrary.Select(preset => preset.Metadata.Name).ToList(); }
        }
        #endregion
    }
}
