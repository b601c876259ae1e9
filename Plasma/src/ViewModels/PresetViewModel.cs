/*
 * Holds the declarations of a WPF view model for a preset window, built on MVVM Light: two events,
 * two read-only handler properties, a set of ICommand properties and the fields behind them. Each
 * command property ties a view action to a method of the class: window load and unload, button
 * clicks, focus, text and key events of name text boxes, list box navigation and a parameter
 * increment. Each command is created on the first read of its property and cached in a private
 * field, so every later read returns that same instance. The other fields hold related view
 * models, a PresetStore, the preset list and its view, naming state for new or renamed presets,
 * and many bool flags.
 */
namespace Plasma.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Common;
    using Common.EventArgs;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using Ui.ViewModels;

    public partial class PresetViewModel : ViewModelBase
    {
        /// <summary>
        /// Subscribers receive the chosen Models.Preset wrapped in the generic EventArgs type from
        /// Common.EventArgs.
        /// </summary>
        public event EventHandler<EventArgs<Models.Preset>> PresetSelected;

        public event EventHandler PresetLibraryChanged;

        /// <summary>
        /// Returns the delegate stored in a readonly field, so it is fixed once the constructor has
        /// run. A caller can attach it to any source that raises events carrying a list of
        /// CuttingParameterType values.
        /// </summary>
        public EventHandler<EventArgs<List<Enumerations.CuttingParameterType>>> ReplaceParametersHandler
        {
            get { return _replaceParametersHandler; }
        }

        /// <summary>
        /// Same pattern as the handler above, but for a plain EventHandler with no payload.
        /// </summary>
        public EventHandler LicenseInfoChangedEventHandler
        {
            get { return _licenseInfoChangedEventHandler; }
        }

        /// <summary>
        /// Lazy creation: the null-coalescing assignment builds the RelayCommand on the first read
        /// and stores it, so bindings that read the property more than once share one command. The
        /// binding must pass RoutedEventArgs as the parameter.
        /// </summary>
        public ICommand PresetsWindowLoadedCommand
        {
            get { return _presetsWindowLoadedCommand ?? (_presetsWindowLoadedCommand = new RelayCommand<RoutedEventArgs>(PresetWindow_Loaded)); }
        }

        public ICommand PresetsWindowUnloadedCommand
        {
            get { return _presetsWindowUnloadedCommand ?? (_presetsWindowUnloadedCommand = new RelayCommand(PresetWindow_Closed)); }
        }

        public ICommand PresetSelectCommand
        {
            // Select and Cancel both take the Window as their parameter, so the bound method can
            // act on that window directly.
            get { return _presetSelectCommand ?? (_presetSelectCommand = new RelayCommand<Window>(ClosingPresetWindow)); }
        }

        public ICommand PresetCancelCommand
        {
            get { return _presetCancelCommand ?? (_presetCancelCommand = new RelayCommand<Window>(CloseWindow)); }
        }

        public ICommand PresetImportCommand
        {
            get { return _presetImportCommand ?? (_presetImportCommand = new RelayCommand(OpenPresetFile)); }
        }

        public ICommand PresetExportCommand
        {
            get { return _presetExportCommand ?? (_presetExportCommand = new RelayCommand(ExportPresetFile)); }
        }

        public ICommand PresetDeleteCommand
        {
            get { return _presetDeleteCommand ?? (_presetDeleteCommand = new RelayCommand(DeletePreset)); }
        }

        public ICommand PresetSaveCommand
        {
            get { return _presetSaveCommand ?? (_presetSaveCommand = new RelayCommand(SavePreset)); }
        }

        public ICommand PresetCreateEmptyCommand
        {
            // Unlike the copy command below, this command takes a string parameter from the
            // binding.
            get { return _presetCreateEmptyCommand ?? (_presetCreateEmptyCommand = new RelayCommand<string>(CreateNewPreset)); }
        }

        public ICommand PresetCreateCopyCommand
        {
            get { return _presetCreateCopyCommand ?? (_presetCreateCopyCommand = new RelayCommand(DuplicatePreset)); }
        }

        public ICommand PresetApplyForEachActivateCommand
        {
            get { return _presetApplyForEachActivateCommand ?? (_presetApplyForEachActivateCommand = new RelayCommand<object>(ShowApplyForEachWindow)); }
        }

        public ICommand PresetNameTextBoxGotFocusCommand
        {
            get { return _presetNameTextBoxGotFocusCommand ?? (_presetNameTextBoxGotFocusCommand = new RelayCommand<RoutedEventArgs>(OnPresetNameGotFocus)); }
        }

        public ICommand PresetNameTextBoxLostFocusCommand
        {
            // Losing focus on the name text box runs AddNewPreset, so this event is what the
            // command ties to adding a preset.
            get { return _presetNameTextBoxLostFocusCommand ?? (_presetNameTextBoxLostFocusCommand = new RelayCommand<RoutedEventArgs>(AddNewPreset)); }
        }

        public ICommand PresetTextBoxEditNameValueEnteredCommand
        {
            // The TextBox itself is passed, so MoveFocusIfValid has the control and not just its
            // text.
            get { return _presetTextBoxEditNameValueEnteredCommand ?? (_presetTextBoxEditNameValueEnteredCommand = new RelayCommand<TextBox>(MoveFocusIfValid)); }
        }

        public ICommand PresetNewNameBoxTextChangedCommand
        {
            // The new-name box has three commands: text changes go to ValidateNewName, lost focus
            // to UpdatePresetNewName, and key presses to OnNewNameKeyDown, which receives
            // KeyEventArgs.
            get { return _presetNewNameBoxTextChangedCommand ?? (_presetNewNameBoxTextChangedCommand = new RelayCommand<RoutedEventArgs>(ValidateNewName)); }
        }

        public ICommand PresetNewNameBoxLostFocusCommand
        {
            get { return _presetNewNameBoxLostFocusCommand ?? (_presetNewNameBoxLostFocusCommand = new RelayCommand<RoutedEventArgs>(UpdatePresetNewName)); }
        }

        public ICommand PresetNewNameBoxValueEnteredCommand
        {
            get { return _presetNewNameBoxValueEnteredCommand ?? (_presetNewNameBoxValueEnteredCommand = new RelayCommand<KeyEventArgs>(OnNewNameKeyDown)); }
        }

        public ICommand PresetLbToFirstLineCommand
        {
            // The four navigation commands for first, previous, next and last each receive the
            // target ListBox as their parameter.
            get { return _presetLbToFirstLineCommand ?? (_presetLbToFirstLineCommand = new RelayCommand<ListBox>(FirstItem)); }
        }

        public ICommand PresetLbLineUpCommand
        {
            get { return _presetLbLineUpCommand ?? (_presetLbLineUpCommand = new RelayCommand<ListBox>(PreviousItem)); }
        }

        public ICommand PresetLbLineDownCommand
        {
            get { return _presetLbLineDownCommand ?? (_presetLbLineDownCommand = new RelayCommand<ListBox>(NextItem)); }
        }

        public ICommand PresetLbToLastLineCommand
        {
            get { return _presetLbToLastLineCommand ?? (_presetLbToLastLineCommand = new RelayCommand<ListBox>(LastItem)); }
        }

        public ICommand ParameterPlusCommand
        {
            // This is the only command here with a CanExecute predicate. The CommandWpf
            // RelayCommand links CanExecuteChanged to CommandManager.RequerySuggested, so WPF
            // calls CanIncreaseParameter again after input events. The parameter is the
            // CuttingParameterType value to change.
            get { return _parameterPlusCommand ?? (_parameterPlusCommand = new RelayCommand<Enumerations.CuttingParameterType>(IncreaseParameter, CanIncreaseParameter)); }
        }

        private readonly bool _showIncrementBlock;
        /// <summary>
        /// An ICollectionView wraps a source collection, so bound controls share its current item
        /// and any sort or filter applied to it.
        /// </summary>
        private readonly ICollectionView _presetsView;
        private readonly ObservableCollection<string> _presetNames;

        private readonly System.EventHandler<EventArgs<System.Collections.Generic.List<Plasma.Enumerations.CuttingParameterType>>> _replaceParametersHandler;
        private readonly System.EventHandler _licenseInfoChangedEventHandler;

        /// <summary>
        /// Not readonly, unlike most collaborators, so it can be reassigned while the view model is
        /// alive.
        /// </summary>
        private System.Windows.FrameworkElement _focusElement;
        private readonly ClientVisualState _clientVisualState;

        /// <summary>
        /// Backing fields for the lazily created commands above. Each stays null until its property
        /// is first read.
        /// </summary>
        private ICommand _presetsWindowLoadedCommand;
        private ICommand _presetsWindowUnloadedCommand;
        private ICommand _presetSelectCommand;
        private ICommand _presetCancelCommand;
        private ICommand _presetImportCommand;
        private ICommand _presetExportCommand;
        private ICommand _presetDeleteCommand;
        private ICommand _presetSaveCommand;
        private ICommand _presetCreateEmptyCommand;
        private ICommand _presetCreateCopyCommand;
        private ICommand _presetApplyForEachActivateCommand;
        private ICommand _presetNameTextBoxGotFocusCommand;
        private ICommand _presetNameTextBoxLostFocusCommand;
        private ICommand _presetTextBoxEditNameValueEnteredCommand;
        private ICommand _presetNewNameBoxTextChangedCommand;
        private ICommand _presetNewNameBoxLostFocusCommand;
        private ICommand _presetNewNameBoxValueEnteredCommand;
        private ICommand _presetLbToFirstLineCommand;
        private ICommand _presetLbLineUpCommand;
        private ICommand _presetLbLineDownCommand;
        private ICommand _presetLbToLastLineCommand;
        private ICommand _parameterPlusCommand;
        private ICommand _parameterMinusCommand;

        /// <summary>
        /// These collaborators are readonly, so they are fixed after construction.
        /// </summary>
        private readonly MoveParamsViewModel _moveParamsViewModel;
        private readonly RegulationParamsViewModel _regulationParamsViewModel;
        /// <summary>
        /// The PresetStore is held under the name _parameterProvider.
        /// </summary>
        private readonly PresetStorage.PresetStore _parameterProvider;
        private readonly Ui.Core.PmControls _pmControls;
        private readonly AccessControlViewModel _accessControlViewModel;
        private readonly ConfigurationDataViewModel _configurationDataViewModel;

        /// <summary>
        /// Not readonly, so this view model can be created or replaced after construction.
        /// </summary>
        private PresetApplyForEachViewModel _presetApplyForEachViewModel;

        /// <summary>
        /// Naming state: a flag for whether a name is being edited, plus the edited and new name
        /// strings.
        /// </summary>
        private bool _isEditingName;
        private string _editedName;
        private string _newName;

        private bool _presetIsSelected;
        private bool _presetWindowOpened;
        private bool _btnApplyForEachState;
        /// <summary>
        /// Holds the result of new-name validation, separate from the name string itself.
        /// </summary>
        private bool _newNameIsValid;
        private readonly List<Models.Preset> _presets;
        /// <summary>
        /// Maps each CuttingParameterType to four PropertyInfo objects, so code can reach a
        /// parameter's properties by reflection through one key lookup. As a dictionary, it holds
        /// at most one tuple per parameter type.
        /// </summary>
        private readonly Dictionary<Enumerations.CuttingParameterType, Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>> _parameterProperties;
        /// <summary>
        /// Button enabled states for minus and plus on cut feed, probe start height and probe feed,
        /// plus minus on pierce height.
        /// </summary>
        private bool _btnCutFeedMinusState;
        private bool _btnCutFeedPlusState;
        private bool _btnProbeStartHeightMinusState;
        private bool _btnProbeStartHeightPlusState;
        private bool _btnProbeFeedMinusState;
        private bool _btnProbeFeedPlusState;
        private bool _btnPierceHeightMinusState;
        /// <summary>
        /// Thirty-three bool fields, _parameterFlag08 through _parameterFlag40.
        /// </summary>
        private bool _parameterFlag08;
        private bool _parameterFlag09;
        private bool _parameterFlag10;
        private bool _parameterFlag11;
        private bool _parameterFlag12;
        private bool _parameterFlag13;
        private bool _parameterFlag14;
        private bool _parameterFlag15;
        private bool _parameterFlag16;
        private bool _parameterFlag17;
        private bool _parameterFlag18;
        private bool _parameterFlag19;
        private bool _parameterFlag20;
        private bool _parameterFlag21;
        private bool _parameterFlag22;
        private bool _parameterFlag23;
        private bool _parameterFlag24;
        private bool _parameterFlag25;
        private bool _parameterFlag26;
        private bool _parameterFlag27;
        private bool _parameterFlag28;
        private bool _parameterFlag29;
        private bool _parameterFlag30;
        private bool _parameterFlag31;
        private bool _parameterFlag32;
        private bool _parameterFlag33;
        private bool _parameterFlag34;
        private bool _parameterFlag35;
        private bool _parameterFlag36;
        private bool _parameterFlag37;
        private bool _parameterFlag38;
        private bool _parameterFlag39;
        private bool _parameterFlag40;
    }
}
