/*
 * Backs the settings window. It exposes lazily created commands that either forward to the shared
 * configuration view model or run local logic, filtered views of the non-virtual input and output
 * signals, a theme selector, and an OxyPlot speed profile of the selected axis. Edits land in
 * local copies held by the configuration view model. Apply and OK save them only after the main
 * window agrees, while Cancel discards them. Import and export run on background tasks and report
 * through the main window's client message. Cleanup undoes the two event subscriptions made in the
 * constructor and unregisters the motors settings view model.
 */
using Common.Themes;
using Microsoft.Win32;
using Ui.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using Common;
using OxyPlot;
using System.Text;
using Shared.Core;
using Common.Helpers;
using Common.Helpers.Methods;
using OxyPlot.Axes;
using OxyPlot.Series;
using Ui.Abstract;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using Ui.XmlConfiguration;
using Ui.XmlConfiguration.Models;
using System.IO;
using Common.EventArgs;
using Common.Collections;
using static Shared.Core.Logger;

namespace Ui.ViewModels
{
    // ReSharper disable once InconsistentNaming
    public sealed class SettingsViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber, IDisposable
    {
        #region Fields
        /// <summary>
        /// Shared configuration view model that holds the local copies of client and server
        /// settings. Most commands here forward to it, and save, cancel and import all act on its
        /// state.
        /// </summary>
        private readonly ConfigurationDataViewModel _configDataViewModel;
        /// <summary>
        /// Client visual state. This class reads ServerAvailable from it and writes
        /// DataGridUpdating and IsEditingGesture.
        /// </summary>
        private readonly ClientVisualState _controlSettingsVisibilityParams;
        /// <summary>
        /// Main window view model. SettingsApply asks it whether settings may change before
        /// anything is saved.
        /// </summary>
        private readonly MainWindowViewModel _mainWindow;
        private readonly ThemeManager _themeManager;
        /// <summary>
        /// Source of live parameter values. UsedCacheSize reads the cache size from it on every
        /// get.
        /// </summary>
        private readonly PmControls _pmController;
        /// <summary>
        /// Maps a parameter id to the property names whose PropertyChanged must be raised when that
        /// id appears in a controls-updated notification. Only UsedCacheSize is registered in the
        /// constructor.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _propertyChangedDependecies;
        /// <summary>
        /// Bound result of the settings dialog: true after OK, false after Cancel, null while the
        /// window is open.
        /// </summary>
        private bool? _dialogResult;
        private string _licenseOwner;
        /// <summary>
        /// Connection state saved by EditDeviceSettings before it switches to ShowSettings, so that
        /// CancelDeviceState can put it back.
        /// </summary>
        private DeviceConnectionState _previousDeviceConnectionState;
        private ICollectionView _inputSignalsView;
        private ICollectionView _outputSignalsView;
        /// <summary>
        /// Static, so every instance shares it. Only the value 1 makes SelectedServerChangedCommand
        /// return a command.
        /// </summary>
        private static int _serverSelectionMode;
        /// <summary>
        /// Backing fields for the commands. Each one is built on the first read of its property and
        /// reused after that.
        /// </summary>
        private ICommand _axisToMoveChangedCommand;
        private ICommand _axisOrderLineDownCommand;
        private ICommand _axisOrderLineUpCommand;
        private ICommand _settingsChangedCommand;
        private ICommand _settingsImportCommand;
        private ICommand _settingsExportCommand;
        private ICommand _defineEditorPathCommand;
        private ICommand _settingsOkCommand;
        private ICommand _settingsCancelCommand;
        private ICommand _settingsApplyCommand;
        private ICommand _axisVelocityChangedCommand;
        private ICommand _axisStepsPerUnitChangedCommand;
        private ICommand _selectedServerChangedCommand;
        private ICommand _editDeviceSettingsCommand;
        private ICommand _applyDeviceSettingsCommand;
        private ICommand _cancelDeviceStateCommand;
        private ICommand _serverAutoDetectionCommand;
        private ICommand _serverManualDetectionCommand;
        private ICommand _settingsWindowLoadedCommand;
        private ICommand _dataGridLoadedCommand;
        private ICommand _dataGridTargetUpdatedCommand;
        private ICommand _enterPressCommand;
        private ICommand _devStaticIpSelectedCommand;
        private ICommand _previewGestureKeyDownCommand;
        private ICommand _previewGestureKeyUpCommand;
        private ICommand _gestureControlLostFocusCommand;
        private ICommand _expandAllShortcutsCommand;
        private ICommand _expandShortcutGroupCommand;
        private ICommand _clearGCodeCacheCommand;
        private ICommand _editMotorsCommand;
        /// <summary>
        /// Index of the visible settings tab. EditMotors sets it to jump to the motors tab.
        /// </summary>
        private int _selectedTabIndex;
        /// <summary>
        /// Created eagerly in the constructor. Executing it refills the plot points from the
        /// selected axis.
        /// </summary>
        private readonly ICommand _updatePlotDataCommand;
        /// <summary>
        /// Default collection view over the theme manager's available themes. Its current item is
        /// the theme the user has picked.
        /// </summary>
        private readonly ICollectionView _allThemesView;
        /// <summary>
        /// Single plot model used for the instance's lifetime. Other methods reach its axes by
        /// index, 0 for X and 1 for Y, and its series at index 0, so GetPlotModel's insertion order
        /// matters.
        /// </summary>
        private readonly PlotModel _oxyPlotModel;
        #endregion //Fields

        #region Constructor
        /// <summary>
        /// Работает с локальными копиями настроек модели конфигурации.
        /// </summary>
        public SettingsViewModel(ConfigurationDataViewModel configDataViewModel, ClientVisualState clientVisualState, MainWindowViewModel mainWindow, ThemeManager themeManager, PmControls pmController)
        {
            _configDataViewModel = configDataViewModel;
            _controlSettingsVisibilityParams = clientVisualState;
            _mainWindow = mainWindow;
            _themeManager = themeManager;
            _pmController = pmController;
            // Each key is a parameter id and each value lists the properties to re-raise. To make
            // another bound property follow a parameter, add an entry here.
            _propertyChangedDependecies = new Dictionary<CompositeID, string[]>
            {
                { PMID.UsedCacheSize, new[] { nameof(UsedCacheSize) } }
            };

            // The handlers are only stored in read-only properties here. No subscription to any
            // source happens in this class.
            ControlsUpdatedEventHandler = ControlsUpaterHandler;
            ServerSettingsLocalCopyUdaptedHandler = OnSettingsDocumentUpdated;
            SettingsUpdatedEventHandler = OnSettingsUpdated;
            DeviceConnectionStateChangedEventHandler = DeviceConnectionStateChangedHandler;

            // The model must exist before UpdatePlotModel and UpdateDataPoints run, since both
            // index its axes and series.
            _oxyPlotModel = GetPlotModel();
            _updatePlotDataCommand = new RelayCommand(UpdatePlot);
            UpdatePlotModel();
            // With no axis selected, PrepareData returns null and the series starts empty.
            UpdateDataPoints();

            // The view is moved to the current theme before CurrentChanged is hooked. This way the
            // initial positioning does not write a theme id into the local settings copy.
            _allThemesView = CollectionViewSource.GetDefaultView(_themeManager.AvailableThemes);
            _allThemesView.MoveCurrentTo(_themeManager.CurrentTheme);
            _allThemesView.CurrentChanged += OnSettingsColorBrushUpdate;
            // Theme changes recolour the plot through MarkBrushUsed. The constructor does not call
            // it, so plot colours follow the theme only after the first ThemeChanged.
            _themeManager.ThemeChanged += ColorPickerThemesLoaderImplOnThemeChanged;

            // Builds the signal views from the server settings copy as it stands now.
            Update();
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised by ApplyDeviceSettings with a network settings control action.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; }

        /// <summary>
        /// Walks the dependency table, not the incoming set. Example: if e.Data holds
        /// PMID.UsedCacheSize, PropertyChanged fires for "UsedCacheSize" and the binding re-reads
        /// the value from the controller. Ids missing from the table are ignored.
        /// </summary>
        void ControlsUpaterHandler(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (CompositeID id in _propertyChangedDependecies.Keys)
            {
                if (!e.Data.Contains(id))
                    continue;
                for (int i = 0; i < _propertyChangedDependecies[id].Length; i++)
                    // посылает запрос на обновление значения соответствующего свойству.
                    RaisePropertyChanged(_propertyChangedDependecies[id][i]);
            }
        }

        /// <summary>
        /// Wired to OnSettingsDocumentUpdated, which rebuilds the signal views.
        /// </summary>
        public EventHandler ServerSettingsLocalCopyUdaptedHandler { get; }
        public EventHandler<SettingsUpdatedEventArgs> SettingsUpdatedEventHandler { get; }
        public EventHandler<EventArgs<DeviceConnectionState>> DeviceConnectionStateChangedEventHandler { get; }

        /// <summary>
        /// Empty handler. A connection state change triggers nothing in this class.
        /// </summary>
        static void DeviceConnectionStateChangedHandler(object sender, EventArgs<DeviceConnectionState> e)
        {
        }

        /// <summary>
        /// Data changes recompute the plot points and language changes re-read the localized
        /// titles. The signal views are rebuilt in every case, even when neither flag is set.
        /// </summary>
        private void OnSettingsUpdated(object sender, SettingsUpdatedEventArgs e)
        {
            if (e.DataUpdated)
                UpdateDataPoints();
            if (e.LanguageUpdated)
                UpdatePlotModel();
            Update();
        }
        #endregion //Events

        #region Commands
        /// <summary>
        /// The axis commands pass their command parameter straight to the configuration view model
        /// without checking it.
        /// </summary>
        public ICommand AxisToMoveChangedCommand => _axisToMoveChangedCommand ?? (_axisToMoveChangedCommand = new RelayCommand<object>(_configDataViewModel.MoveAxisSelected));

        public ICommand AxisOrderLineUpCommand => _axisOrderLineUpCommand ?? (_axisOrderLineUpCommand = new RelayCommand<object>(_configDataViewModel.MoveAxisUp));

        public ICommand AxisOrderLineDownCommand => _axisOrderLineDownCommand ?? (_axisOrderLineDownCommand = new RelayCommand<object>(_configDataViewModel.MoveAxisDown));

        public ICommand SettingsImportCommand => _settingsImportCommand ?? (_settingsImportCommand = new RelayCommand(SettingsImport));

        public ICommand SettingsExportCommand => _settingsExportCommand ?? (_settingsExportCommand = new RelayCommand(SettingsExport));

        public ICommand SettingsOkCommand => _settingsOkCommand ?? (_settingsOkCommand = new RelayCommand(SettingsOk));

        public ICommand SettingsCancelCommand => _settingsCancelCommand ?? (_settingsCancelCommand = new RelayCommand(SettingsCancel));

        public ICommand SettingsApplyCommand => _settingsApplyCommand ?? (_settingsApplyCommand = new RelayCommand(SettingsApply));

        public ICommand SettingsChangedCommand => _settingsChangedCommand ?? (_settingsChangedCommand = new RelayCommand<object>(SettingsChanged));

        public ICommand DefineEditorPathCommand => _defineEditorPathCommand ?? (_defineEditorPathCommand = new RelayCommand(DefineEditorPath));

        public ICommand AxisVelocityChangedCommand => _axisVelocityChangedCommand ?? (_axisVelocityChangedCommand = new RelayCommand<RoutedEventArgs>(_configDataViewModel.AxisVelocityChanged));

        public ICommand AxisStepsPerUnitChangedCommand => _axisStepsPerUnitChangedCommand ?? (_axisStepsPerUnitChangedCommand = new RelayCommand<RoutedEventArgs>(_configDataViewModel.AxisStepsPerUnitChanged));

        /// <summary>
        /// Returns null unless the static selection mode is 1, so the bound control then has no
        /// command. When the mode is 1, the command is created once and cached.
        /// </summary>
        public ICommand SelectedServerChangedCommand
        {
            get
            {
                if (_serverSelectionMode != 1)
                    return null;
                return _selectedServerChangedCommand ?? (_selectedServerChangedCommand = new RelayCommand<SelectionChangedEventArgs>(_configDataViewModel.SelectionChangedHandler));
            }
        }

        /// <summary>
        /// The bool parameter selects a static device address (true) or one derived from the server
        /// address (false); see EditDeviceSettings.
        /// </summary>
        public ICommand EditDeviceSettingsCommand => _editDeviceSettingsCommand ?? (_editDeviceSettingsCommand = new RelayCommand<bool>(EditDeviceSettings));

        public ICommand ApplyDeviceSettingsCommand => _applyDeviceSettingsCommand ?? (_applyDeviceSettingsCommand = new RelayCommand<bool>(ApplyDeviceSettings));

        public ICommand CancelDeviceStateCommand => _cancelDeviceStateCommand ?? (_cancelDeviceStateCommand = new RelayCommand(CancelDeviceState));

        /// <summary>
        /// Both detection commands ignore their bool parameter. Auto passes true and manual passes
        /// false to AddToEthConnectionList.
        /// </summary>
        public ICommand ServerAutoDetectionCommand => _serverAutoDetectionCommand ?? (_serverAutoDetectionCommand = new RelayCommand<bool>(ServerAutoSearch));

        public ICommand ServerManualDetectionCommand => _serverManualDetectionCommand ?? (_serverManualDetectionCommand = new RelayCommand<bool>(ServerManualSearch));

        public ICommand SettingsWindowLoadedCommand => _settingsWindowLoadedCommand ?? (_settingsWindowLoadedCommand = new RelayCommand<RoutedEventArgs>(SettingsWindowLoaded));

        public ICommand DataGridTargetUpdatedCommand => _dataGridTargetUpdatedCommand ?? (_dataGridTargetUpdatedCommand = new RelayCommand<DataTransferEventArgs>(DataGridTargetUpdated));

        public ICommand EnterPressCommand => _enterPressCommand ?? (_enterPressCommand = new RelayCommand(EnterPressed));

        public ICommand DevStaticIpSelectedCommand => _devStaticIpSelectedCommand ?? (_devStaticIpSelectedCommand = new RelayCommand<TextBox>(DevStaticIpSelected));

        public ICommand DataGridLoadedCommand => _dataGridLoadedCommand ?? (_dataGridLoadedCommand = new RelayCommand<DataGrid>(DataGridLoaded));

        public ICommand PreviewGestureKeyDownCommand => _previewGestureKeyDownCommand ?? (_previewGestureKeyDownCommand = new RelayCommand<KeyEventArgs>(PreviewGestureKeyDown));

        public ICommand PreviewGestureKeyUpCommand => _previewGestureKeyUpCommand ?? (_previewGestureKeyUpCommand = new RelayCommand<KeyEventArgs>(PreviewGestureKeyUp));

        public ICommand GestureControlLostFocusCommand => _gestureControlLostFocusCommand ?? (_gestureControlLostFocusCommand = new RelayCommand<RoutedEventArgs>(GestureControlLostFocus));

        public ICommand ExpandAllShortcutsCommand => _expandAllShortcutsCommand ?? (_expandAllShortcutsCommand = new RelayCommand(_configDataViewModel.ToggleAllShortcutGroups));

        public ICommand ExpandShortcutGroupCommand => _expandShortcutGroupCommand ?? (_expandShortcutGroupCommand = new RelayCommand<object>(_configDataViewModel.UpdateShortcutMask));

        public ICommand ClearGCodeCacheCommand => _clearGCodeCacheCommand ?? (_clearGCodeCacheCommand = new RelayCommand(_configDataViewModel.ClearGCodeCache));

        public ICommand EditMotorsCommand => _editMotorsCommand ?? (_editMotorsCommand = new RelayCommand(EditMotors));

        /// <summary>
        /// Returns the instance built in the constructor. It is never recreated.
        /// </summary>
        public ICommand UpdatePlotDataCommand => _updatePlotDataCommand;
        #endregion //Commands

        #region CollectionViews

        /// <summary>
        /// Индекс выбранной вкладки окна настроек.
        /// </summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
            // from the stored one.
            set => Set(() => SelectedTabIndex, ref _selectedTabIndex, value);
        }

        /// <summary>
        /// Представление коллекции входных сигналов.
        /// </summary>
        public ICollectionView InputSignalsView
        {
            get => _inputSignalsView;
            // Update replaces the whole view object each time. The setter announces the change so
            // bindings switch to the new view.
            private set
            {
                _inputSignalsView = value;
                RaisePropertyChanged(nameof(InputSignalsView));
            }
        }

        /// <summary>
        /// Представление коллекции выходных сигналов.
        /// </summary>
        public ICollectionView OutputSignalsView
        {
            get => _outputSignalsView;
            private set
            {
                _outputSignalsView = value;
                RaisePropertyChanged(nameof(OutputSignalsView));
            }
        }

        /// <summary>
        /// Current item changes are handled by OnSettingsColorBrushUpdate.
        /// </summary>
        public ICollectionView AllThemesView => _allThemesView;
        #endregion //CollectionViews

        #region Properties
        /// <summary>
        /// Используемое место в памяти для кеширования.
        /// </summary>
        public double UsedCacheSize => HelperMethods.BytesToMegabytes((long)_pmController.GetValue(PMID.UsedCacheSize));

        /// <summary>
        /// Текущий выбранный пин в списке DataGrid.
        /// </summary>
        public HardwarePin SelectedPinItem { get; set; }

        /// <summary>
        /// Результат диалогового окна, если оно результат вызова окна в диалоговом режиме.
        /// </summary>
        public bool? DialogResult
        {
            get => _dialogResult;
            set => Set(() => DialogResult, ref _dialogResult, value);
        }

        /// <summary>
        /// Модель холста, на который рисуется график.
        /// В качестве отрисовщика используется сторонний пакет OxyPlot.
        /// </summary>
        public PlotModel OxyPlotModel => _oxyPlotModel;

        /// <summary>
        /// Plain auto-properties with no change notification. EditDeviceSettings fills them and
        /// ApplyDeviceSettings sends them.
        /// </summary>
        public string IpAddress { get; set; }

        public string IpMask { get; set; }

        public string IpGate { get; set; }

        /// <summary>
        /// Taken from the window's DefaultFocusedElement attached property when the window loads.
        /// It is null before loading, or if the window does not set that property.
        /// </summary>
        public FrameworkElement DefaultFocusedControl { get; private set; }

        /// <summary>
        /// Отображает имя организации-обладателя текущей лицензии.
        /// </summary>
        public string LicenseOwner
        {
            get => _licenseOwner;
            set => Set(() => LicenseOwner, ref _licenseOwner, value);
        }

        void OnLicenseOwnerUpdated(object sender, EventArgs<string> e)
        {
            // Goes through the LicenseOwner setter, so bindings are notified only when the owner
            // text actually changes.
            LicenseOwner = e.Data;
        }

        /// <summary>
        /// Обработчик события обновления документа.
        /// </summary>
        void OnSettingsDocumentUpdated(object sender, System.EventArgs e)
        {
            // Any document update rebuilds both signal views from the current server settings
            // copy.
            Update();
        }

        /// <summary>
        /// Обработчик события выбора темы оформления.
        /// </summary>
        void OnSettingsColorBrushUpdate(object sender, System.EventArgs e)
        {
            // Stores the selected theme's id in the local client settings copy. If the current
            // item is not a ThemeEntity, or there is none, null is stored.
            _configDataViewModel.ClientSettingsLocalCopy.Visual.CurrentTheme = (AllThemesView.CurrentItem as ThemeEntity)?.ThemeId;
        }

        /// <summary>
        /// Обработчик события изменения темы.
        /// </summary>
        void ColorPickerThemesLoaderImplOnThemeChanged(object sender, EventArgs<string> e)
        {
            // The event data is ignored. Colours are re-read from application resources, which are
            // expected to hold the new theme's values by now.
            MarkBrushUsed();
        }
        #endregion // ViewModel properties

        #region Methods

        /// <summary>
        /// Обновляет информацию об используемых сигналах и параметрах.
        /// </summary>
        internal void Update()
        {
            // Every null step in the chain falls back to an empty list, so the views themselves
            // are never null. ToList takes a snapshot, so later changes to the pin dictionaries
            // appear only after the next Update. The filter hides virtual signals.
            InputSignalsView = new ListCollectionView(_configDataViewModel?.ServerSettingsLocalCopy?.Device?.InputPins?.Values.ToList() ?? new List<SignalDescriptor>())
            {
                Filter = item => !((SignalDescriptor)item).Virtual
            };
            OutputSignalsView = new ListCollectionView(_configDataViewModel?.ServerSettingsLocalCopy?.Device?.OutputPins?.Values.ToList() ?? new List<SignalDescriptor>())
            {
                Filter = item => !((SignalDescriptor)item).Virtual
            };
            // Refresh re-applies the filters. It goes through the dispatcher helper so that it
            // runs on the UI thread, whichever thread called Update.
            UtilityMethods.RunInDispatcherThread(() =>
            {
                InputSignalsView.Refresh();
                OutputSignalsView.Refresh();
            });
        }

        /// <summary>
        /// Устанавливает вкладку "Параметры двигателей" в качестве видимой.
        /// </summary>
        void EditMotors()
        {
            // Switches the visible tab only. No motor data is changed here.
            SelectedTabIndex = PMConstants.MotorTabIndex;
        }

        /// <summary>
        /// Обработчик события загрузки окна настроек.
        /// </summary>
        private void SettingsWindowLoaded(RoutedEventArgs args)
        {
            // The server search (auto mode) starts after the window data is loaded: it holds the
            // server list lock while it waits for this thread, and the load adds the configured
            // server to that list under the same lock.
            _configDataViewModel.SettingsWindowLoaded();
            // Passing true selects automatic search, the same call that ServerAutoSearch makes.
            _configDataViewModel.AddToEthConnectionList(true);

            // If the event source is not a Window, DefaultFocusedControl keeps its previous value.
            var wnd = args.Source as Window;
            if (wnd != null)
                DefaultFocusedControl = wnd.GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;

            // Focusing the default control lets Enter and Escape handling return focus to it
            // later.
            if (DefaultFocusedControl != null)
                DefaultFocusedControl.Focus();
        }

        /// <summary>
        /// Подготавливает начальную модель графика.
        /// </summary>
        OxyPlot.PlotModel GetPlotModel()
        {
            // Creating the PlotModel with plot options
            PlotModel plotModel = new PlotModel
            {
                TitlePadding = 15,
                IsLegendVisible = false,
                TitleHorizontalAlignment = TitleHorizontalAlignment.CenteredWithinPlotArea,
                PlotAreaBorderThickness = new OxyThickness(0),
            };

            // Create a new X-Axis
            LinearAxis xAxis = new LinearAxis
            {
                Position = AxisPosition.Bottom,
                AxisTitleDistance = 15,
                AxislineStyle = LineStyle.Solid,
                AxislineThickness = 2d,
                MinorGridlineThickness = 1d,
                MajorGridlineThickness = 1d,
                MinorGridlineStyle = LineStyle.None,
                MajorGridlineStyle = LineStyle.Dot,
                MinorTickSize = 0d,
                MajorTickSize = 7d,
                IsZoomEnabled = false
            };

            // Create a new Y-Axis
            LinearAxis yAxis = new LinearAxis
            {
                Position = AxisPosition.Left,
                AxisTitleDistance = 15,
                AxislineStyle = LineStyle.Solid,
                AxislineThickness = 2d,
                MinorGridlineThickness = 1d,
                MajorGridlineThickness = 1d,
                MinorGridlineStyle = LineStyle.None,
                MajorGridlineStyle = LineStyle.Dot,
                MinorTickSize = 0d,
                MajorTickSize = 7d,
                IsZoomEnabled = false,
            };
            // Order matters. X goes in first (index 0, titled as time) and Y second (index 1,
            // titled as frequency), matching how UpdatePlotModel addresses them.
            plotModel.Axes.Add(xAxis);
            plotModel.Axes.Add(yAxis);

            // With no interpolation the series draws straight segments between the four points of
            // PrepareData. The tracker snaps to real points instead of interpolated ones.
            LineSeries lineSeries = new LineSeries()
            {
                StrokeThickness = 2,
                InterpolationAlgorithm = null,
                CanTrackerInterpolatePoints = false,
            };
            // This is the only series added. UpdateDataPoints and UpdatePlotModel assume it sits
            // at index 0.
            plotModel.Series.Add(lineSeries);
            return plotModel;
        }

        /// <summary>
        /// Public entry point behind UpdatePlotDataCommand. It only refreshes the points, not
        /// titles or colours.
        /// </summary>
        public void UpdatePlot()
        {
            UpdateDataPoints();
        }

        /// <summary>
        /// Обновляет данные графика.
        /// </summary>
        void UpdateDataPoints()
        {
            ((LineSeries)OxyPlotModel.Series[0]).ItemsSource = PrepareData();
            // InvalidatePlot(true) makes OxyPlot re-read ItemsSource before redrawing. With false,
            // the new array would not be picked up.
            OxyPlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Обновляет метки осей графика и название графика в соответствии с выбранным языком.
        /// </summary>
        void UpdatePlotModel()
        {
            OxyPlotModel.Title = @"SettingsMotorsPlotTitle";
            // TryFindResource returns null for a missing key, and the as-cast also yields null for
            // a non-string resource, so the axis is then left untitled.
            OxyPlotModel.Axes[0].Title = Application.Current.TryFindResource(@"SystemPlotBorderTimeElement") as string;
            OxyPlotModel.Axes[1].Title = Application.Current.TryFindResource(@"SystemPlotBorderFreqElement") as string;
            ((LineSeries)OxyPlotModel.Series[0]).Title = Application.Current.TryFindResource(@"SystemPlotMotorFrequencyTitle") as string;
            OxyPlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Обновляет данные цветовой темы оформления графика в соответствии с текущей выбранной темой.
        /// </summary>
        void MarkBrushUsed()
        {
                // Unboxing casts: each key must resolve to a System.Windows.Media.Color. If it is
                // missing or of another type, the cast throws and the plot is not recoloured.
                var colorBack = (System.Windows.Media.Color)Application.Current.TryFindResource(@"SystemColorBack");
                var colorAxis = (System.Windows.Media.Color)Application.Current.TryFindResource(@"SystemColorTitle");
                var colorGraph = (System.Windows.Media.Color)Application.Current.TryFindResource("SystemColorPlot1");

                // OxyPlot has its own colour type, so each WPF colour is copied channel by
                // channel, alpha included.
                var backPlot = OxyColor.FromArgb(colorBack.A, colorBack.R, colorBack.G, colorBack.B);
                var otherElement = OxyColor.FromArgb(colorAxis.A, colorAxis.R, colorAxis.G, colorAxis.B);
                var mainPlot = OxyColor.FromArgb(colorGraph.A, colorGraph.R, colorGraph.G, colorGraph.B);

                // Every axis uses the title colour for its line, gridlines, ticks, labels and
                // title.
                foreach (var item in OxyPlotModel.Axes)
                {
                    item.AxislineColor = otherElement;
                    item.MinorGridlineColor = otherElement;
                    item.MajorGridlineColor = otherElement;
                    item.TicklineColor = otherElement;
                    item.TextColor = otherElement;
                    item.TitleColor = otherElement;
                }

                // Each series is assumed to be a LineSeries. GetPlotModel adds exactly one.
                foreach (var item in OxyPlotModel.Series)
                {
                    (item as LineSeries).Color = mainPlot;
                }

                // Background and title colour are set last, then InvalidatePlot(true) redraws with
                // all new colours.
                OxyPlotModel.Background = backPlot;
                OxyPlotModel.TitleColor = otherElement;
                OxyPlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Обработка события нажатия на клавишу Enter в окне настроек.
        /// </summary>
        void EnterPressed()
        {
            // Example: a device with IpIsDynamic false gives ApplyDeviceSettings(true), which
            // sends the typed address, mask and gateway. A dynamic device sends the default
            // address string instead.
            ApplyDeviceSettings(!_configDataViewModel.SelectedDevice.IpIsDynamic);
        }

        /// <summary>
        /// Получает данные для графика - координаты точек.
        /// </summary>
        DataPoint[] PrepareData()
        {
            // Returning null clears the series, so nothing is drawn until an axis is selected.
            if (_configDataViewModel.SelectedAxis == null)
                return null;
            try
            {
                // Four points form a trapezoid. Speed rises from zero to Velocity, holds for 10
                // units along X, and then falls back to zero in the same time it took to rise.
                DataPoint[] dataSet = new DataPoint[4];
                dataSet[0] = new DataPoint(0, 0);
                // скорость за время фазы разгона.
                var vkoef = _configDataViewModel.SelectedAxis.Axis.Velocity / (_configDataViewModel.SelectedAxis.Axis.Acceleration * 60);

                // Example: Velocity 600 and Acceleration 5 give 600 / (5 * 60) = 2. The points are
                // (0,0), (2,600), (12,600) and (14,0).
                dataSet[1] = new DataPoint(vkoef, _configDataViewModel.SelectedAxis.Axis.Velocity);

                dataSet[2] = new DataPoint(vkoef + 10, _configDataViewModel.SelectedAxis.Axis.Velocity);

                dataSet[3] = new DataPoint(vkoef * 2 + 10, 0);

                return dataSet;
            }
            catch (Exception e)
            {
                // Any exception is logged, and the null return leaves the series empty.
                Logger.Log(e, Level.Exception);
                return null;
            }
        }

        /// <summary>
        /// Открывает диалоговое окно для выбора исполняемого файла редактора.
        /// </summary>
        void DefineEditorPath()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.DefaultExt = @".exe";

            // Builds the "description|mask" pair that OpenFileDialog.Filter expects from two
            // localized resources.
            StringBuilder filter = new StringBuilder();
            filter.Append(Application.Current.TryFindResource(@"SystemExecFilesFilter") as string);
            filter.Append(@"|");
            filter.Append(Application.Current.TryFindResource(@"SystemExecFilesMask") as string);
            dlg.Filter = filter.ToString();
            
            // The path changes only if the user confirms, the file exists and it differs from the
            // current EditorPath. EditorPath must not be null for the Equals call.
            if (dlg.ShowDialog() == true && File.Exists(dlg.FileName) && !_configDataViewModel.EditorPath.Equals(dlg.FileName))
            {
                _configDataViewModel.EditorPath = dlg.FileName;
            }

            // Focus goes back to the default control whether or not the path changed.
            DefaultFocusedControl.Focus();
        }

        /// <summary>
        /// Закрывает окно с выполнением команд - сохранением параметров и установок.
        /// </summary>
        void SettingsOk()
        {
            // DialogResult becomes true even when SettingsApply declined and rolled back the
            // edits.
            SettingsApply();
            DialogResult = true;
        }

        /// <summary>
        /// Переносит данные текущих настроек в глобальные настройки.
        /// </summary>
        void SettingsApply()
        {
            // On refusal, CanSettingsChange has already discarded the local edits and cleared
            // IsChanged.
            if (!CanSettingsChange())
                return;

            _configDataViewModel.SaveSettings();
            // Cleared only after a successful save call, so the window no longer reports pending
            // changes.
            _configDataViewModel.IsChanged = false;
        }
        
        /// <summary>
        /// Закрывает окно, отменяя все изменения, внесенные в локальные копии настроек.
        /// </summary>
        void SettingsCancel()
        {
            // Local copies are restored before the dialog result is set, so the caller sees false
            // only after the rollback.
            _configDataViewModel.CancelSettings();
            _configDataViewModel.IsChanged = false;
            DialogResult = false;
        }

        /// <summary>
        /// Проверяет, можно ли изменить ранее сохраненные настройки; если нельзя, отменяет внесенные изменения.
        /// </summary>
        bool CanSettingsChange()
        {
            // The main window decides. A refusal is not left pending: the local edits are dropped
            // and the change flag is cleared here.
            if (_mainWindow.CanSettingsChange())
                return true;

            _configDataViewModel.CancelSettings();
            _configDataViewModel.IsChanged = false;
            return false;
        }

        void SettingsChanged(object sender)
        {
            // The command parameter is ignored. The configuration view model works out what
            // changed.
            _configDataViewModel.UpdateControlsChangedHandler();
        }

        /// <summary>
        /// Собирает строку сетевых настроек из адреса, маски и шлюза.
        /// </summary>
        private static string GetStringFromElements(string str1, string str2, string str3)
        {
            // Example: ("A", "M", "G") gives "A;M;G", the single value sent as the network
            // settings control action.
            return string.Concat(str1, @";", str2, @";", str3);
        }
        
        /// <summary>
        /// Переводит устройство в режим редактирования сетевых настроек.
        /// </summary>
        /// <param name="value">True - статический адрес устройства, иначе адрес подбирается по адресу сервера.</param>
        void EditDeviceSettings(bool value)
        {
            // Example with false: a server last octet of 5 gives 6, 254 gives 253 and 255 gives
            // 254, and the first three octets are copied unchanged. ServerIpAddress must have four
            // dot-separated parts, and its last part must parse as a byte, or this throws.
            if (value == false)
            {
                //Проставляем адресный интервал
                var tmpSplitSrc = _configDataViewModel.SelectedDevice.ServerIpAddress.Split('.');
                byte lastOctet = Convert.ToByte(tmpSplitSrc[3]);
                if (lastOctet >= 254)
                    lastOctet--;
                else
                    lastOctet++;
                IpAddress = string.Format(@"{0}.{1}.{2}.{3}", tmpSplitSrc[0], tmpSplitSrc[1], tmpSplitSrc[2], lastOctet);
            }
            else
            {
                IpAddress = _configDataViewModel.SelectedDevice.IpAddress;
            }

            // An empty device mask falls back to the server mask. The device's IpMask must not be
            // null for the Equals call.
            IpMask = _configDataViewModel.SelectedDevice.IpMask.Equals(string.Empty) ? _configDataViewModel.SelectedDevice.ServerIpMask : _configDataViewModel.SelectedDevice.IpMask;
            IpGate = _configDataViewModel.SelectedDevice.IpGate;

            // The state is saved before switching to ShowSettings, so cancelling can restore
            // exactly what was there before editing.
            _previousDeviceConnectionState = _configDataViewModel.DeviceConnState;
            _configDataViewModel.UpdateDeviceConnState(DeviceConnectionState.ShowSettings, true);
        }

        /// <summary>
        /// Применяет сетевые настройки устройства.
        /// </summary>
        /// <param name="value">True - передаются введенные адрес, маска и шлюз, иначе адреса по умолчанию.</param>
        void ApplyDeviceSettings(bool value)
        {
            if (DefaultFocusedControl != null)
                DefaultFocusedControl.Focus();

            // The state moves to Connecting before the control action is raised.
            _configDataViewModel.UpdateDeviceConnState(DeviceConnectionState.Connecting, true);

            // With false, the default address constant fills all three positions of the string.
            // With true, the values typed into IpAddress, IpMask and IpGate are sent.
            if (!value)
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.DevNetworkSettingsId, GetStringFromElements(PMConstants.DefaultIpAddress, PMConstants.DefaultIpAddress, PMConstants.DefaultIpAddress))));
            else
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.DevNetworkSettingsId, GetStringFromElements(IpAddress, IpMask, IpGate))));
        }

        /// <summary>
        /// Передает фокус полю ввода.
        /// </summary>
        static void DevStaticIpSelected(TextBox textBox)
        {
            // Target of the static-IP selection command. It moves keyboard focus into the given
            // text box.
            textBox.Focus();
        }

        /// <summary>
        /// Отменяет редактирование сетевых настроек и возвращает прежнее состояние подключения.
        /// </summary>
        void CancelDeviceState()
        {
            // Outside the ShowSettings state, the device selection resets to the first entry when
            // the list is non-empty.
            if (_configDataViewModel.DeviceConnState != DeviceConnectionState.ShowSettings
                && _configDataViewModel.AllDevicesView != null
                && !_configDataViewModel.AllDevicesView.IsEmpty)
                _configDataViewModel.AllDevicesView.MoveCurrentToPosition(0);

            if (DefaultFocusedControl != null)
                DefaultFocusedControl.Focus();

            // Restores the state saved by EditDeviceSettings. If that never ran, the field's
            // default enum value is used.
            _configDataViewModel.UpdateDeviceConnState(_previousDeviceConnectionState, true);
        }

        /// <summary>
        /// Команда "Автопоиск в сети" для IP адреса.
        /// </summary>
        void ServerAutoSearch(bool obj)
        {
            // The bool parameter is ignored. True selects automatic search.
            _configDataViewModel.AddToEthConnectionList(true);
        }

        /// <summary>
        /// Команда "Ручной поиск" для IP адреса.
        /// </summary>
        void ServerManualSearch(bool obj)
        {
            // The bool parameter is ignored. False selects manual search.
            _configDataViewModel.AddToEthConnectionList(false);
        }

        /// <summary>
        /// Обработчик обновления привязки данных таблицы.
        /// </summary>
        void DataGridTargetUpdated(System.Windows.Data.DataTransferEventArgs dataTransferEventArgs)
        {
            // Nothing is tracked while the server is unavailable. DataGridUpdating keeps its last
            // value.
            if (!_controlSettingsVisibilityParams.ServerAvailable)
                return;
            // The event source is cast to DataGrid, so this command must only be bound on a
            // DataGrid.
            var bindingExpression = BindingOperations.GetBindingExpression((DataGrid)dataTransferEventArgs.Source, dataTransferEventArgs.Property);
            _controlSettingsVisibilityParams.DataGridUpdating = UtilityMethods.IsBindingUpdating(bindingExpression);
        }

        /// <summary>
        /// Обработчик загрузки таблицы.
        /// </summary>
        void DataGridLoaded(DataGrid obj)
        {
            if (!_controlSettingsVisibilityParams.ServerAvailable)
                return;

            // Same check as DataGridTargetUpdated, but against the ItemsSource binding when the
            // grid first loads.
            var bindingExpression = BindingOperations.GetBindingExpression(obj, ItemsControl.ItemsSourceProperty);
            _controlSettingsVisibilityParams.DataGridUpdating = UtilityMethods.IsBindingUpdating(bindingExpression);
        }

        /// <summary>
        /// Обработчик нажатия клавиши при вводе сочетания клавиш.
        /// </summary>
        void PreviewGestureKeyDown(KeyEventArgs keyEventArgs)
        {
            // Enter moves focus to the default control, which ends editing through
            // GestureControlLostFocus. Marking the event handled keeps Enter from being recorded
            // as a gesture.
            if (keyEventArgs.Key == Key.Return)
            {
                if (DefaultFocusedControl != null)
                    DefaultFocusedControl.Focus();
                keyEventArgs.Handled = true;
                return;
            }

            if (keyEventArgs.Key == Key.Escape)
            {
                // Escape puts a non-null marker in the text box's Tag before focus leaves.
                // GestureControlLostFocus treats that marker as a cancellation.
                var textBox = keyEventArgs.Source as TextBox;
                if (textBox != null)
                    textBox.Tag = new object();
                if (DefaultFocusedControl != null)
                    DefaultFocusedControl.Focus();
                keyEventArgs.Handled = true;
                return;
            }

            // Every other key is passed on to build the gesture.
            _configDataViewModel.GestureEdit_OnPreviewKeyDown(keyEventArgs);
        }

        /// <summary>
        /// Обработчик отпускания клавиши при вводе сочетания клавиш.
        /// </summary>
        void PreviewGestureKeyUp(KeyEventArgs keyEventArgs)
        {
            // Key releases always go to the configuration view model, Enter and Escape included.
            _configDataViewModel.GestureEdit_OnPreviewKeyUp(keyEventArgs);
        }

        /// <summary>
        /// Обработчик потери фокуса полем ввода сочетания клавиш.
        /// </summary>
        void GestureControlLostFocus(RoutedEventArgs routedEventArgs)
        {
            // The editing flag is cleared on any focus loss, even when the source is not a
            // TextBox.
            _controlSettingsVisibilityParams.IsEditingGesture = false;

            var textBox = routedEventArgs.Source as TextBox;
            if (textBox == null)
                return;

            // The Escape marker or a validation error leads to SaveKeyboardShortcuts(true) with
            // the marker cleared and IsChanged left alone. A clean edit calls
            // SaveKeyboardShortcuts(false) and marks the settings changed.
            if (textBox.Tag != null || System.Windows.Controls.Validation.GetHasError(textBox))
            {
                textBox.Tag = null;
                _configDataViewModel.SaveKeyboardShortcuts(true);
                return;
            }

            _configDataViewModel.SaveKeyboardShortcuts(false);
            _configDataViewModel.IsChanged = true;
        }

        /// <summary>
        /// Определяет менеджер конфигурации, способный прочитать указанный файл.
        /// </summary>
        public static IConfigManager DefineConfigManager(string configFile)
        {
            // Scans every loaded assembly for classes implementing IConfigManager, creates each
            // one through its parameterless constructor, and takes the first that accepts the
            // file. The order follows assembly and type enumeration. A null or empty path returns
            // null. Any exception ends the whole search and returns null.
            IConfigManager result = null;
            try
            {
                if (!string.IsNullOrEmpty(configFile))
                {
                    Type[] managerTypes = AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(assembly => assembly.GetTypes())
                        .Where(type => typeof(IConfigManager).IsAssignableFrom(type))
                        .Where(type => type.IsClass)
                        .ToArray();

                    for (int i = 0; i < managerTypes.Length; i++)
                    {
                        var manager = (IConfigManager)Activator.CreateInstance(managerTypes[i]);
                        manager.SelectTargetConfigurationFile(configFile);
                        // Managers that reject the file are skipped, and the loop goes on to the
                        // next candidate.
                        if (!manager.ConfigurationIsCorrect)
                            continue;

                        result = manager;
                        Logger.LogDebug(@"Config manager defined: " + manager.Name);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log(e, Level.Exception);
            }
            return result;
        }

        /// <summary>
        /// Импортирует настройки из выбранного пользователем файла.
        /// </summary>
        void SettingsImport()
        {
            Logger.LogMessage(@"Settings import requested", Level.Debug);

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                DefaultExt = @".xml",
                Filter = UtilityMethods.DefaultConfigFilterString(),
                RestoreDirectory = true
            };

            // A cancelled or closed dialog returns null or false, and nothing is imported.
            bool? dialogResult = dlg.ShowDialog();
            if (!dialogResult.HasValue || !dialogResult.Value)
                return;

            // The rest runs on a background task. The dialog is captured only to read the chosen
            // file name.
            HelperMethods.StartNewTask(() =>
            {
                string fileName = dlg.FileName;
                Logger.LogDebug(@"Importing settings from file: " + fileName);
                try
                {
                    // Files larger than ten megabytes, as converted by the helper, are refused
                    // with a warning and never read.
                    if (new FileInfo(fileName).Length > HelperMethods.MegabytesToBytes(10L))
                    {
                        Logger.LogWarn(@"Settings file is too large");
                        SimpleIoc.Default.GetInstance<MainWindowViewModel>().ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgImportFileTooLarge"), MessageBoxImage.Warning);
                        return;
                    }

                    string fileText = File.ReadAllText(fileName);
                    // SplitSerial needs the DeviceSerial tags in the text. If they are missing it
                    // throws, which the catch below logs.
                    SplitSerial(fileText, out string currentDevice, out string lastUsedDevice);
                    Logger.LogDebug(string.Format(@"Settings file content: {0}", File.ReadAllText(fileName)));

                    // If the user declines the device mismatch prompt, the import stops here.
                    if (!IsValidConfiguration(currentDevice, lastUsedDevice))
                        return;
                }
                catch (Exception e)
                {
                    // After a caught exception, control falls through to DoImport below.
                    Logger.Log(e, Level.Exception, @"settings import exception");
                }

                // DefineConfigManager returns null when no manager accepts the file, and DoImport
                // then shows the format error.
                bool imported = DoImport(DefineConfigManager(fileName));
                Logger.LogDebug(@"Settings import result: " + (imported ? @"success" : @"failure"));
            }, null);
        }

        /// <summary>
        /// Экспортирует настройки в выбранный пользователем файл.
        /// </summary>
        void SettingsExport()
        {
            Logger.LogDebug(@"Settings export requested");

            SaveFileDialog dlg = new SaveFileDialog
            {
                FileName = @"settings",
                DefaultExt = @".xml",
                Filter = UtilityMethods.DefaultConfigFilterString()
            };

            bool? dialogResult = dlg.ShowDialog();
            if (!dialogResult.HasValue || !dialogResult.Value)
                return;

            // Export runs on a background task, like import.
            HelperMethods.StartNewTask(() =>
            {
                Logger.LogDebug(@"Exporting settings to file: " + dlg.FileName);
                // Export always uses the concrete ConfigManager type. No reflection search is done
                // here.
                bool exported = ExportSettings(new Ui.Configuration.ConfigManager(), dlg.FileName);
                Logger.LogDebug(@"Settings export result: " + (exported ? @"success" : @"failure"));
            }, null);
        }

        /// <summary>
        /// Загружает настройки с помощью менеджера конфигурации.
        /// </summary>
        /// <returns>True - настройки загружены.</returns>
        public bool DoImport(IConfigManager manager)
        {
            // The main window is resolved from the IoC container for messages. Success messages
            // also go through ShowClientError, with the Information icon.
            MainWindowViewModel mainWindow = SimpleIoc.Default.GetInstance<MainWindowViewModel>();
            bool result = false;
            try
            {
                // There are three outcomes: no manager, a failed Import, or success. Each one
                // shows exactly one message.
                if (manager == null)
                {
                    Logger.LogWarn(@"Settings import: config manager is not defined");
                    mainWindow.ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgImportFileFormatError"), MessageBoxImage.Error);
                }
                else if (!manager.Import())
                {
                    Logger.LogWarn(@"Settings import failed");
                    mainWindow.ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgImportError"), MessageBoxImage.Error);
                }
                else
                {
                    // The imported configuration replaces the server settings local copy and is
                    // marked changed. It is not saved here.
                    _configDataViewModel.ServerSettingsLocalCopy = manager.GetConfiguration;
                    _configDataViewModel.IsChanged = true;
                    result = true;
                    mainWindow.ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgImportSuccess"), MessageBoxImage.Information);
                }
            }
            catch (Exception e)
            {
                // Exceptions from Import or the message lookups count as failure and show the
                // generic import error.
                result = false;
                mainWindow.ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgImportError"), MessageBoxImage.Error);
                Logger.Log(e, Level.Exception);
            }
            return result;
        }

        /// <summary>
        /// Сохраняет текущие настройки в файл с помощью менеджера конфигурации.
        /// </summary>
        /// <returns>True - настройки сохранены.</returns>
        private bool ExportSettings(IConfigManager manager, string fileName)
        {
            // Each failure path shows the same export error resource, and only the log tells them
            // apart.
            MainWindowViewModel mainWindow = SimpleIoc.Default.GetInstance<MainWindowViewModel>();
            bool result = false;
            try
            {
                if (manager == null)
                {
                    Logger.LogWarn(@"Settings export: config manager is not defined");
                    mainWindow.ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgExportError"), MessageBoxImage.Error);
                }
                else if (_configDataViewModel.ServerSettingsLocalCopy == null)
                {
                    Logger.LogWarn(@"Settings export: no settings to export");
                    mainWindow.ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgExportError"), MessageBoxImage.Error);
                }
                else if (!manager.Export(_configDataViewModel.ServerSettingsLocalCopy, fileName))
                {
                    Logger.LogWarn(@"Settings export failed");
                    mainWindow.ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgExportError"), MessageBoxImage.Error);
                }
                else
                {
                    result = true;
                    mainWindow.ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgExportSuccess"), MessageBoxImage.Information);
                }
            }
            catch (Exception e)
            {
                result = false;
                mainWindow.ShowClientError((string)Application.Current.TryFindResource(@"SettingsDlgExportError"), MessageBoxImage.Error);
                Logger.Log(e, Level.Exception);
            }
            return result;
        }

        /// <summary>
        /// Переносит настройки из переданного текста через временный файл.
        /// </summary>
        /// <param name="recoveryText"> текст импортируемых настроек</param>
        public void CreateTempFileDoImport(string recoveryText)
        {
            // Runs outside the try, so text without DeviceSerial tags throws to the caller.
            SplitSerial(recoveryText, out string currentDevice, out string lastUsedDevice);

            try
            {
                Logger.LogMessage(@"recovery settings, mv=2", Level.Info);
                // The temp file has a fixed name, so each call overwrites the previous one.
                var tempFileName = Path.GetTempPath() + Ui.Constants.PMConstants.ClientTempFileName;
                File.WriteAllText(tempFileName, recoveryText);

                // The manager is chosen from the temp file before the compatibility prompt. The
                // file is deleted only after DoImport, which runs the manager's Import on the file
                // selected here.
                IConfigManager configManager = DefineConfigManager(tempFileName);
                if (IsValidConfiguration(currentDevice, lastUsedDevice))
                    DoImport(configManager);
                File.Delete(tempFileName);
            }
            catch (Exception e)
            {
                Logger.Log(e, Level.Exception, @"recovery settings exception");
            }
        }

        /// <summary>
        /// Проверяет, совместимы ли устройства в текущих настройках и в сохраненном файле настроек.
        /// При несовместимости пользователю предоставляется выбор: применять настройки или нет.
        /// </summary>
        /// <returns>True - использовать.</returns>
        internal bool IsValidConfiguration(string currentDevice, string lastUsedDevice)
        {
            // Substring match. An empty lastUsedDevice, meaning no known type was found, always
            // matches, so such imports go ahead without a prompt.
            if (currentDevice.Contains(lastUsedDevice))
                return true;

            string resultMessage;
            // The unknown-device case has its own message with no placeholder. Any other type is
            // substituted into {0} of the general message.
            if (lastUsedDevice == Constants.PMConstants.UnknownLinux)
            {
                resultMessage = Application.Current.TryFindResource(@"SettingsDlgImportExecuteRequestForUnknown") as string;
            }
            else
            {
                resultMessage = Application.Current.TryFindResource(@"SettingsDlgImportExecuteRequest") as string;
                if (resultMessage != null)
                    resultMessage = string.Format(resultMessage, lastUsedDevice);
            }

            // Only an explicit yes, which returns true, accepts. Any other dialog result counts as
            // no.
            return HelperMethods.ShowMessageDialog(resultMessage, Application.Current.TryFindResource(@"SettingsDlgImportExecuteFileFormat") as string, MessageButtons.YesNo, MessageBoxImage.Warning) == true;
        }

        /// <summary>
        /// Определяет текущее устройство и устройство, для которого были сохранены настройки.
        /// </summary>
        /// <param name="recoveryText"> текст настроек, из которого выделяется описание устройства</param>
        /// <param name="currentDevice"> имя текущего устройства</param>
        /// <param name="lastUsedDevice"> тип устройства, найденный в тексте настроек, либо пустая строка</param>
        private void SplitSerial(string recoveryText, out string currentDevice, out string lastUsedDevice)
        {
            lastUsedDevice = "";
            int start = recoveryText.IndexOf(@"<DeviceSerial>", StringComparison.Ordinal);
            int end = recoveryText.IndexOf(@"</DeviceSerial>", StringComparison.Ordinal);
            // Takes the text from the start of the opening tag up to the closing tag, so the
            // opening tag itself is included. Both tags must be present with the opening tag
            // first, or Substring throws.
            string serialPart = recoveryText.Substring(start, end - start);

            // List order sets the priority. The first entry contained in the serial part wins and
            // ends the search.
            var arrayEquip = new List<string>() { @"uc3cm", @"uc3ug", @"uc3mpm", @"uc3uuid", Ui.Constants.PMConstants.UnknownLinux };
            foreach (string equipment in arrayEquip)
            {
                if (serialPart.Contains(equipment))
                {
                    lastUsedDevice = equipment;
                    break;
                }
            }

            // An empty serial number maps the current device to the unknown-device constant,
            // otherwise its full display name is used. SelectedDevice must not be null.
            currentDevice = _configDataViewModel.SelectedDevice.SerialNumber == "" ? Ui.Constants.PMConstants.UnknownLinux : _configDataViewModel.SelectedDevice.DisplayNameFull;
        }

        /// <summary>
        /// Отписывается от событий и освобождает ресурсы.
        /// </summary>
        public override void Cleanup()
        {
            // Removes both subscriptions added in the constructor, so the theme manager no longer
            // calls into this instance.
            AllThemesView.CurrentChanged -= OnSettingsColorBrushUpdate;
            _themeManager.ThemeChanged -= ColorPickerThemesLoaderImplOnThemeChanged;
            // The motors settings view model is unregistered from the IoC container before base
            // cleanup runs.
            SimpleIoc.Default.Unregister<Ui.ViewModels.Settings.MotorsSettingsViewModel>();
            base.Cleanup();
        }

        /// <summary>
        /// Dispose just runs Cleanup, and SuppressFinalize skips finalization for this instance.
        /// </summary>
        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }
        #endregion // Methods
    }
}
