/*
 * Backs a dialog that edits an aspiration config: a table split into an XCount by YCount grid of
 * zones, each holding a list of outputs. The config string is read from the PmControls client,
 * deserialized into _currentAspirationConfig and deep-cloned into EditableAspirationConfig, which
 * the commands edit in place. Applying finalizes the zones, clones the edits back into the current
 * copy, serializes it to XML and publishes it through ControlActionDone. MainCore feeds controller
 * updates back through OnClientControlsUpdated, which refreshes SystemIsBusy and reloads the
 * config when it changes on the controller. The selected zone's outputs are mirrored in
 * _zoneOutputs: they are copied in when SelectedZone changes and copied back whenever the
 * collection view raises CollectionChanged.
 */
using Common.Cloneable;
using Common.Collections;
using Common.Configurations;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using EvlaRix.Model;
using Shared.Core;
using Shared.Models;
using Plasma.Aspiration.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Helpers;
using Ui.ViewModels;
using Wpf.DialogService.Abstract;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Plasma.Aspiration.ViewModels
{
    /// <summary>
    /// Implements IDialogRequestClose through CloseRequested, and the two MainCore interfaces
    /// through ControlActionDone and ControlsUpdatedEventHandler.
    /// </summary>
    public class AspirationControlViewModel : ViewModelBase, IDialogRequestClose, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Maps each controller ID to the property names raised when an update names that ID; the
        /// constructor registers only the busy LED, which refreshes SystemIsBusy.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _monitoredIDsAndProperties;
        /// <summary>
        /// Working copy of the selected zone's outputs, shown through _zoneOutputsOrdered; it is a
        /// plain List, so the view learns of Add, Remove and Clear only when Refresh is called.
        /// </summary>
        private readonly List<ZoneOutput> _zoneOutputs;

        /// <summary>
        /// Controller client that supplies the stored config, the busy state, the peripheral names
        /// and the license checks.
        /// </summary>
        private readonly PmControls _client;
        #region Fields

        private bool _firstZoneSelected;
        private bool _lastZoneSelected;
        private bool _tableIsEmpty;
        private bool _isAxisOrientationVisible;
        private bool _isZoneOverlapVisible;
        private bool _isTableMeasurementReadOnly;
        /// <summary>
        /// Last config loaded or applied; ApplyAspirationControlSettings replaces it with a deep
        /// clone of the editable copy, so later edits don't reach it.
        /// </summary>
        private AspirationConfig _currentAspirationConfig;
        /// <summary>
        /// Copy bound to the dialog and changed by the edit commands; cancelling the dialog leaves
        /// its edits unapplied.
        /// </summary>
        private AspirationConfig _editableAspirationConfig;
        private Zone _selectedZone;
        /// <summary>
        /// Default collection view over _zoneOutputs; its CollectionChanged event drives
        /// StoreZoneOutputs.
        /// </summary>
        private readonly ICollectionView _zoneOutputsOrdered;
        private readonly IEnumerable<Axis> _axesList;

        /// <summary>
        /// Index of the selected zone in ZonesCollection; navigation and the redraw commands start
        /// from it.
        /// </summary>
        private int _id;

        private ICommand _configImportCommand;
        private ICommand _configExportCommand;
        private ICommand _nextZoneCommand;
        private ICommand _rotateRightCommand;
        private ICommand _rotateLeftCommand;
        private ICommand _refreshTableSchemeCommand;
        private ICommand _zonesCountChangedCommand;
        private ICommand _redrawWidthZonesCommand;
        private ICommand _redrawHeightZonesCommand;
        private ICommand _zoneOverlapVisibilityChangedCommand;
        private ICommand _applyCommand;
        private ICommand _resetAspirationSettingsCommand;
        private ICommand _okCommand;
        private ICommand _addOutputCommand;
        private ICommand _removeOutputCommand;
        private ICommand _checkLicenseCommand;
        #endregion

        #region Command Declarations

        /// <summary>
        /// Commands are created on first read and cached, so bindings get the same instance each
        /// time.
        /// </summary>
        public ICommand ConfigImportCommand => _configImportCommand ?? (_configImportCommand = new RelayCommand(OnConfigImportCommand));
        public ICommand ConfigExportCommand => _configExportCommand ?? (_configExportCommand = new RelayCommand(OnConfigExportCommand));

        /// <summary>
        /// Takes the step direction as an int command parameter.
        /// </summary>
        public ICommand NextZoneCommand => _nextZoneCommand ?? (_nextZoneCommand = new RelayCommand<int>(OnNextZoneCommand));
        public ICommand RotateRightCommand => _rotateRightCommand ?? (_rotateRightCommand = new RelayCommand(OnRotateRightCommand));
        public ICommand RotateLeftCommand => _rotateLeftCommand ?? (_rotateLeftCommand = new RelayCommand(OnRotateLeftCommand));
        public ICommand RefreshTableSchemeCommand => _refreshTableSchemeCommand ?? (_refreshTableSchemeCommand = new RelayCommand(OnRefreshTableSchemeCommand));

        public ICommand ZonesCountChangedCommand => _zonesCountChangedCommand ?? (_zonesCountChangedCommand = new RelayCommand(OnZonesCountChangedCommand));
        public ICommand RedrawWidthZonesCommand => _redrawWidthZonesCommand ?? (_redrawWidthZonesCommand = new RelayCommand(OnRedrawWidthZonesCommand));
        public ICommand RedrawHeightZonesCommand => _redrawHeightZonesCommand ?? (_redrawHeightZonesCommand = new RelayCommand(OnRedrawHeightZonesCommand));
        public ICommand ZoneOverlapVisibilityChangedCommand => _zoneOverlapVisibilityChangedCommand ?? (_zoneOverlapVisibilityChangedCommand = new RelayCommand(OnZoneOverlapVisibilityChangedCommand));

        public ICommand ApplyCommand => _applyCommand ?? (_applyCommand = new RelayCommand(OnApplyCommand));
        public ICommand ResetAspirationSettingsCommand => _resetAspirationSettingsCommand ?? (_resetAspirationSettingsCommand = new RelayCommand(OnResetAspirationSettingsCommand));
        /// <summary>
        /// The bool parameter tells OK from cancel.
        /// </summary>
        public ICommand OkCommand => _okCommand ?? (_okCommand = new RelayCommand<bool>(OnOkCommand));

        public ICommand AddOutputCommand => _addOutputCommand ?? (_addOutputCommand = new RelayCommand(OnAddOutputCommand));
        public ICommand RemoveOutputCommand => _removeOutputCommand ?? (_removeOutputCommand = new RelayCommand<ZoneOutput>(OnRemoveOutputCommand));

        public ICommand CheckLicenseCommand => _checkLicenseCommand ?? (_checkLicenseCommand = new RelayCommand(OnCheckLicenseCommand));
        #endregion

        #region Constructors and Destructors

        public AspirationControlViewModel()
        {
            // Resolved from the IoC container; the constructor reads the stored config and the
            // peripheral names from it.
            _client = SimpleIoc.Default.GetInstance<PmControls>();
            _zoneOutputs = new List<ZoneOutput>();
            // Assigned before registering as a subscriber, so ControlsUpdatedEventHandler is not
            // null if MainCore reads it while registering.
            _ClientControlsUpdated_EventHandler = OnClientControlsUpdated;

            MainCore.Instance.RegisterControlActionEventPublisher(this);
            MainCore.Instance.RegisterControlsUpdatedEventSubscriber(this);

            // Initial view flags before any config is loaded; LoadConfig below recalculates the
            // navigation flags through SelectFirstZone.
            _tableIsEmpty = false;
            _lastZoneSelected = true;
            _isAxisOrientationVisible = true;

            _monitoredIDsAndProperties = new Dictionary<CompositeID, string[]>
            {
                {PMID.LedAspirationTableBusy, new[] {nameof(SystemIsBusy)}},
            };

            // The view must exist and be hooked before LoadConfig, because selecting the first
            // zone sets SelectedZone, which reloads the outputs into this view.
            _zoneOutputsOrdered = CollectionViewSource.GetDefaultView(_zoneOutputs);
            _zoneOutputsOrdered.CollectionChanged += ZoneOutputsOrdered_CollectionChanged;

            // An empty or whitespace value gives the default 2600 by 3200 single-zone table; load
            // errors are logged and reported, and construction continues.
            LoadConfig(_client.GetStringValue(PMID.AspirationConfig));

            var periphs = _client.PeriphConfig.Periphs;
            // Maps the display name of each peripheral state to a fixed index from 0 to 23. The
            // initializer adds entries one by one, so two states with the same display name make
            // Dictionary throw and the constructor fail.
            AspirationOutputToIndexMapping = new Dictionary<string, int>
            {
                { periphs["Enabled"].DisplayName, 0 },
                { periphs["Disabled"].DisplayName, 1 },
                { periphs["NotBusy"].DisplayName, 2 },
                { periphs["Busy"].DisplayName, 3 },
                { periphs["Off"].DisplayName, 4 },
                { periphs["Low"].DisplayName, 5 },
                { periphs["Medium"].DisplayName, 6 },
                { periphs["High"].DisplayName, 7 },
                { periphs["Closed"].DisplayName, 8 },
                { periphs["Opened"].DisplayName, 9 },
                { periphs["Outside"].DisplayName, 10 },
                { periphs["Inside"].DisplayName, 11 },
                { periphs["Locked"].DisplayName, 12 },
                { periphs["Unlocked"].DisplayName, 13 },
                { periphs["InPosition"].DisplayName, 14 },
                { periphs["InMotion"].DisplayName, 15 },
                { periphs["Up"].DisplayName, 16 },
                { periphs["Down"].DisplayName, 17 },
                { periphs["Left"].DisplayName, 18 },
                { periphs["Right"].DisplayName, 19 },
                { periphs["TooHigh"].DisplayName, 20 },
                { periphs["TooLow"].DisplayName, 21 },
                { periphs["Tip"].DisplayName, 22 },
                { periphs["Pipette"].DisplayName, 23 },
            };

            // Axes offered for the orientation choice.
            _axesList = new[] { Axis.X, Axis.Y };
        }

        /// <summary>
        /// Undoes both MainCore registrations made in the constructor before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            MainCore.Instance.UnregisterControlActionEventPublisher(this);
            MainCore.Instance.UnregisterControlsUpdatedEventSubscriber(this);
            base.Cleanup();
        }
        #endregion

        #region Properties

        public Dictionary<string, int> AspirationOutputToIndexMapping { get; set; }

        /// <summary>
        /// Read live from the client each time; OnClientControlsUpdated raises its change when the
        /// busy LED ID updates.
        /// </summary>
        public bool SystemIsBusy => _client.IsActive(PMID.LedAspirationTableBusy);

        public ICollectionView ZoneOutputsView => _zoneOutputsOrdered;
        public IEnumerable<Axis> AxisList => _axesList;

        public Zone SelectedZone
        {
            get => _selectedZone;
            // The field is set before LoadZoneOutputs is queued on the dispatcher thread, so the
            // reload reads the new zone.
            set
            {
                _selectedZone = value; 
                RaisePropertyChanged(nameof(SelectedZone));
                UtilityMethods.RunInDispatcherThread(LoadZoneOutputs);
            }
        }
        /// <summary>
        /// Holds true when the selected zone has a predecessor, that is when Id is not 0; set by
        /// SelectFirstZone and OnNextZoneCommand.
        /// </summary>
        public bool FirstZoneSelected { get => _firstZoneSelected; set => Set(nameof(FirstZoneSelected), ref _firstZoneSelected, value); }
        /// <summary>
        /// Holds true when a zone after the selected one exists, that is when Id is below the last
        /// index.
        /// </summary>
        public bool LastZoneSelected { get => _lastZoneSelected; set => Set(nameof(LastZoneSelected), ref _lastZoneSelected, value); }

        /// <summary>
        /// Set true by OnRefreshTableSchemeCommand when the table holds one zone and the grid is 1
        /// by 1, and false when that single zone is split into more; other paths leave it
        /// unchanged.
        /// </summary>
        public bool TableIsEmpty { get => _tableIsEmpty; set => Set(nameof(TableIsEmpty), ref _tableIsEmpty, value); }
        /// <summary>
        /// The setter raises no change notification, unlike the other properties.
        /// </summary>
        public int Id { get => _id; private set => _id = value; }

        /// <summary>
        /// Replaced only by LoadConfig; the commands change its contents in place.
        /// </summary>
        public AspirationConfig EditableAspirationConfig { get => _editableAspirationConfig; private set => Set(nameof(EditableAspirationConfig), ref _editableAspirationConfig, value); }

        public bool IsAxisOrientationVisible { get => _isAxisOrientationVisible; set => Set(nameof(IsAxisOrientationVisible), ref _isAxisOrientationVisible, value); }
        /// <summary>
        /// When true, the overlap edges are cleared and ApplyZoneOverlap does nothing.
        /// </summary>
        public bool IsZoneOverlapVisible { get => _isZoneOverlapVisible; set => Set(nameof(IsZoneOverlapVisible), ref _isZoneOverlapVisible, value); }

        /// <summary>
        /// Set by SelectFirstZone: true when the grid is 1 by 1.
        /// </summary>
        public bool IsTableMeasurementReadOnly { get => _isTableMeasurementReadOnly; set => Set(nameof(IsTableMeasurementReadOnly), ref _isTableMeasurementReadOnly, value); }

        #endregion
        #region Dialog Window Things

        public event EventHandler<Wpf.DialogService.EventArgs.DialogCloseRequestedEventArgs> CloseRequested;

        /// <summary>
        /// Carries whether OK was pressed, so the dialog service can tell the two outcomes apart.
        /// </summary>
        protected virtual void OnCloseRequested(bool okBtnPressed)
        {
            CloseRequested?.Invoke(this, new Wpf.DialogService.EventArgs.DialogCloseRequestedEventArgs(okBtnPressed));
        }
        #endregion

        #region Event Publisher Things

        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Applied configs leave this view model only through this event, as a ControlAction keyed
        /// by PMID.AspirationConfig.
        /// </summary>
        protected virtual void OnControlActionDone(ControlAction action)
        {
            ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(action));
        }
        #endregion

        #region Event Subscriber Things

        /// <summary>
        /// Returns the handler fixed at construction.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => _ClientControlsUpdated_EventHandler;

        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> _ClientControlsUpdated_EventHandler;

        /// <summary>
        /// Raises the mapped properties for each watched ID present in the update set; watched IDs
        /// absent from the set are skipped.
        /// </summary>
        private void OnClientControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (CompositeID compositeId in _monitoredIDsAndProperties.Keys)
            {
                if (!e.Data.Contains(compositeId)) continue;

                foreach (string t in _monitoredIDsAndProperties[compositeId])
                {
                    RaisePropertyChanged(t);
                }
            }

            // A change to the config on the controller fetches the config on a background task and
            // reloads it on the dispatcher thread.
            // This replaces any unapplied edits in the dialog.
            if (e.Data.Contains(PMID.AspirationConfig)) HelperMethods.StartNewTask(LoadConfigFromServer, null);
        }
        #endregion

        #region Command Handling

        /// <summary>
        /// Shows the open dialog on the calling thread, then reads the file on a background task
        /// and hands the text to LoadConfig on the dispatcher thread, which replaces both config
        /// copies.
        /// </summary>
        private void OnConfigImportCommand()
        {
            Logger.LogDebug("import config requested", nameof(AspirationControlViewModel));

            var dlg = new OpenFileDialog();

            // The dialog opens with the property name as file name and as default extension.
            dlg.FileName = nameof(EditableAspirationConfig);
            dlg.DefaultExt = nameof(EditableAspirationConfig) + "s";
            dlg.Filter = GetFileFilter();

            bool? result = dlg.ShowDialog();

            // A closed or cancelled dialog returns null or false, and nothing is imported.
            if (!result.HasValue || !result.Value) return;

            HelperMethods.StartNewTask(() =>
            {
                var fileName = dlg.FileName;
                Logger.LogDebug(string.Format("user selected {0} to import", fileName), nameof(AspirationControlViewModel));

                try
                {
                    // Files over 10 MiB (10 × 1024 × 1024 bytes) are refused before reading; the
                    // user sees the config error and nothing is loaded.
                    if (new FileInfo(fileName).Length > 10485760)
                    {
                        Logger.LogWarn("selected file is too large to import", nameof(AspirationControlViewModel));
                        ShowConfigError();
                        return;
                    }

                    // Text that does not deserialize fails inside LoadConfig, which logs and shows
                    // the error itself; the catch here handles errors from reading the file.
                    var configText = File.ReadAllText(fileName, Encoding.UTF8);
                    UtilityMethods.RunInDispatcherThread(() => LoadConfig(configText));
                    Logger.LogInfo($"{nameof(EditableAspirationConfig) + "s"} file at {fileName} imported", nameof(AspirationControlViewModel));
                }
                catch (Exception e)
                {
                    // Read failures are only logged, with no message to the user.
                    Logger.LogWarn("import failed", nameof(AspirationControlViewModel));
                    Logger.Log(e, Logger.Level.Warn, nameof(AspirationControlViewModel));
                }
            }, null
           );
        }

        /// <summary>
        /// Writes the editable copy, including edits not yet applied, to the chosen file on a
        /// background task.
        /// </summary>
        private void OnConfigExportCommand()
        {
            Logger.LogDebug("export config requested", nameof(AspirationControlViewModel));

            var dlg = new SaveFileDialog();

            dlg.FileName = nameof(EditableAspirationConfig);
            dlg.DefaultExt = nameof(EditableAspirationConfig) + "s";
            dlg.ValidateNames = true;
            dlg.Filter = GetFileFilter();

            bool? result = dlg.ShowDialog();

            if (!result.HasValue || !result.Value) return;

            HelperMethods.StartNewTask(() =>
            {
                var fileName = dlg.FileName;
                SerializationOperations<AspirationConfig>.SerializeToFile(_editableAspirationConfig, fileName);
                Logger.LogInfo($"{nameof(EditableAspirationConfig) + "s"} file at {fileName} exported", nameof(AspirationControlViewModel));
            }, null
            );
        }

        /// <summary>
        /// Moves the selection one zone back or forward; values outside -1 to 1 throw. Example:
        /// with 4 zones and Id 2, dir 1 gives Id 3, FirstZoneSelected true and LastZoneSelected
        /// false.
        /// </summary>
        private void OnNextZoneCommand(int dir)
        {
            if (dir < -1) throw new ArgumentOutOfRangeException(nameof(dir), nameof(dir) + " must be 1 or -1 as it represents zone direction");
            if (dir > 1) throw new ArgumentOutOfRangeException(nameof(dir), nameof(dir) + " must be 1 or -1 as it represents zone direction");

            // Updates the bounds of the zone being left while Id still points at it.
            EditableAspirationConfig.Zones.ZonesCollection[Id].UpdateBounds();
            EditableAspirationConfig.Zones.ZonesCollection[Id].IsSelected = false;
            Id += dir;
            EditableAspirationConfig.Zones.ZonesCollection[Id].IsSelected = true;
            // Setting SelectedZone also reloads the output list for the new zone.
            SelectedZone = EditableAspirationConfig.Zones.ZonesCollection[Id];
            FirstZoneSelected = Id != 0;
            LastZoneSelected = Id != (EditableAspirationConfig.Zones.ZonesCollection.Count - 1);
        }

        /// <summary>
        /// Steps the angle up by 90 through 0, 90, 180 and 270; 270 wraps to 0.
        /// </summary>
        private void OnRotateRightCommand()
        {
            if (EditableAspirationConfig.Zones.RotationAngle == 270)
            {
                EditableAspirationConfig.Zones.RotationAngle = 0;
                return;
            }

            EditableAspirationConfig.Zones.RotationAngle += 90;
        }
        /// <summary>
        /// Steps the angle down by 90; 0 wraps to 270.
        /// </summary>
        private void OnRotateLeftCommand()
        {
            if (EditableAspirationConfig.Zones.RotationAngle == 0)
            {
                EditableAspirationConfig.Zones.RotationAngle = 270;
                return;
            }

            EditableAspirationConfig.Zones.RotationAngle -= 90;
        }

        /// <summary>
        /// Rebuilds the grid from XCount, YCount and the table size. With more than one zone, or
        /// none, it only recalculates positions and overlap. With exactly one zone, that zone is
        /// stretched to the whole table, and when the grid asks for more cells every zone gets an
        /// equal share and new zones are appended. Any exception is logged and the scheme stays as
        /// far as it got.
        /// </summary>
        private void OnRefreshTableSchemeCommand()
        {
            try
            {
                var numberZones = EditableAspirationConfig.Zones.XCount * EditableAspirationConfig.Zones.YCount;

                if (EditableAspirationConfig.Zones.ZonesCollection.Count != 1)
                {
                    EditableAspirationConfig.Zones.RecalculateZonePositions();

                    if (Math.Abs(EditableAspirationConfig.ZoneOverlap) >= 0)
                        ApplyZoneOverlap(EditableAspirationConfig.ZoneOverlap);

                    SelectFirstZone();
                    return;
                }

                // The single zone first covers the whole table; it stays that way when the grid is
                // 1 by 1.
                EditableAspirationConfig.Zones.ZonesCollection[0].Width = EditableAspirationConfig.Zones.TableDimensionAlongX;
                EditableAspirationConfig.Zones.ZonesCollection[0].Height = EditableAspirationConfig.Zones.TableDimensionAlongY;

                TableIsEmpty = true;

                if (numberZones == 1)
                {
                    SelectFirstZone();
                    return;
                }

                TableIsEmpty = false;

                // Example: a 2600 by 3200 table with XCount 2 and YCount 2 gives width 1300 and
                // height 1600, and zones 1 to 3 are appended after zone 0.
                double width = EditableAspirationConfig.Zones.TableDimensionAlongX / EditableAspirationConfig.Zones.XCount;
                double height = EditableAspirationConfig.Zones.TableDimensionAlongY / EditableAspirationConfig.Zones.YCount;

                ResizeAllZones(width, height);

                for (int i = EditableAspirationConfig.Zones.ZonesCollection.Count; i < numberZones; i++)
                {
                    EditableAspirationConfig.Zones.ZonesCollection.Add(new Zone(i, width, height));
                    // Each new zone's bounds are updated right after it is added, before positions
                    // are recalculated for the whole grid.
                    EditableAspirationConfig.Zones.ZonesCollection[i].UpdateBounds();
                }

                EditableAspirationConfig.Zones.RecalculateZonePositions();

                if (Math.Abs(EditableAspirationConfig.ZoneOverlap) >= 0)
                    ApplyZoneOverlap(EditableAspirationConfig.ZoneOverlap);

                SelectFirstZone();
            }
            catch (Exception e)
            {
                Logger.Log(e, Logger.Level.Error, nameof(AspirationControlViewModel));
            }
        }
        /// <summary>
        /// Moves the selection to zone 0 and resets the navigation flags; zone 0 must exist, since
        /// an empty collection makes the indexing throw.
        /// </summary>
        private void SelectFirstZone()
        {
            // Clears the mark on the old zone so only one zone shows as selected.
            if (SelectedZone != null) SelectedZone.IsSelected = false;

            Id = 0;
            FirstZoneSelected = false;
            LastZoneSelected = Id != (EditableAspirationConfig.Zones.ZonesCollection.Count - 1);
            EditableAspirationConfig.Zones.ZonesCollection[Id].IsSelected = true;
            SelectedZone = EditableAspirationConfig.Zones.ZonesCollection[Id];
            var numberZones = EditableAspirationConfig.Zones.XCount * EditableAspirationConfig.Zones.YCount;
            // A 1 by 1 grid makes the table measurements read-only.
            IsTableMeasurementReadOnly = numberZones == 1;
        }
        /// <summary>
        /// Applies a new XCount or YCount. Shrinking removes zones from the end and keeps the sizes
        /// of the rest; growing gives every zone an equal share of the table, at least 150 in each
        /// direction, and appends new zones. Both paths end at zone 0 with positions recalculated,
        /// and overlap is reapplied only when it is not zero.
        /// </summary>
        private void OnZonesCountChangedCommand()
        {
            try
            {
                int numberZones = EditableAspirationConfig.Zones.XCount * EditableAspirationConfig.Zones.YCount;

                if (numberZones < EditableAspirationConfig.Zones.ZonesCollection.Count)
                {

                    // Removing from the end keeps the indices of the kept zones. Example: 6 zones
                    // and a new count of 4 removes indices 5 and then 4.
                    var i = EditableAspirationConfig.Zones.ZonesCollection.Count - 1;
                    while (EditableAspirationConfig.Zones.ZonesCollection.Count > numberZones)
                    {
                        EditableAspirationConfig.Zones.ZonesCollection.RemoveAt(i);
                        i--;
                    }
                    EditableAspirationConfig.Zones.RecalculateZonePositions();
                    EditableAspirationConfig.Zones.RefreshZonesView();
                }
                else
                {
                    double width = EditableAspirationConfig.Zones.TableDimensionAlongX / EditableAspirationConfig.Zones.XCount;

                    // Example: a 2600 wide table with XCount 20 gives 130, which is raised to 150.
                    if (width < 150) { width = 150; }

                    double height = EditableAspirationConfig.Zones.TableDimensionAlongY / EditableAspirationConfig.Zones.YCount;

                    if (height < 150) { height = 150; }

                    foreach (var z in EditableAspirationConfig.Zones.ZonesCollection)
                    {
                        // Sizes within 0.01 of the target are not reassigned.
                        if (Math.Abs(z.Height - height) > 0.01) z.Height = height;
                        if (Math.Abs(z.Width - width) > 0.01) z.Width = width;
                    }

                    for (int i = EditableAspirationConfig.Zones.ZonesCollection.Count; i < numberZones; i++)
                    {
                        EditableAspirationConfig.Zones.ZonesCollection.Add(new Zone(i, width, height));
                    }
                    EditableAspirationConfig.Zones.RecalculateZonePositions();
                    EditableAspirationConfig.Zones.RefreshZonesView();

                }
                // Selection resets before overlap is applied, and both follow the position
                // recalculation that ApplyZoneOverlap's last-column test relies on.
                SelectFirstZone();

                if (Math.Abs(EditableAspirationConfig.ZoneOverlap) > 0)
                    ApplyZoneOverlap(EditableAspirationConfig.ZoneOverlap);
            }
            catch (Exception e)
            {
                Logger.Log(e, Logger.Level.Error, nameof(AspirationControlViewModel));
            }
        }
        /// <summary>
        /// Copies the selected zone's width to every zone in its column, then recalculates
        /// positions and overlap.
        /// </summary>
        private void OnRedrawWidthZonesCommand()
        {
            // With a single column, or none read from the file, every zone takes the selected
            // width. The column walk below, which steps by XCount, is then not needed.
            if (EditableAspirationConfig.Zones.XCount <= 1)
            {
                foreach (var z in EditableAspirationConfig.Zones.ZonesCollection)
                {
                    z.Width = SelectedZone.Width;
                    EditableAspirationConfig.Zones.RefreshZonesView();
                }
                return;
            }

            int first = Id;
            // Walks up the column by whole rows until a zone with YminDisplay of 0 or less, the
            // top of the column. Example: XCount 3 and Id 7 steps 7, 4, 1 and stops at 1 if its
            // YminDisplay is 0.
            while (EditableAspirationConfig.Zones.ZonesCollection[first].YminDisplay > 0)
            {
                first -= EditableAspirationConfig.Zones.XCount;
            }

            // Visits every XCount-th zone from the top, so zones 1, 4, 7 and so on in the example.
            for (int p = first; p < EditableAspirationConfig.Zones.ZonesCollection.Count; p += EditableAspirationConfig.Zones.XCount)
            {
                EditableAspirationConfig.Zones.ZonesCollection[p].Width = SelectedZone.Width;
            }

            EditableAspirationConfig.Zones.RecalculateZonePositions();
            EditableAspirationConfig.Zones.RefreshZonesView();

            if (Math.Abs(EditableAspirationConfig.ZoneOverlap) > 0)
                ApplyZoneOverlap(EditableAspirationConfig.ZoneOverlap);
        }

        /// <summary>
        /// Copies the selected zone's height to every zone in its row, then recalculates positions
        /// and overlap.
        /// </summary>
        private void OnRedrawHeightZonesCommand()
        {
            // With a single row every zone takes the selected height; the view is refreshed once
            // per zone.
            if (EditableAspirationConfig.Zones.YCount == 1)
            {
                foreach (var z in EditableAspirationConfig.Zones.ZonesCollection)
                {
                    z.Height = SelectedZone.Height;
                    EditableAspirationConfig.Zones.RefreshZonesView();
                }
                return;
            }

            int first = Id;
            // Walks left within the row until a zone with XminDisplay of 0 or less, the row's
            // first zone. Example: XCount 3 and Id 5 steps 5, 4, 3.
            while (EditableAspirationConfig.Zones.ZonesCollection[first].XminDisplay > 0)
            {
                first--;
            }

            // Index just past the row's last zone, so the loop covers XCount zones: 3, 4 and 5 in
            // the example.
            int rowsRemaining = first + EditableAspirationConfig.Zones.XCount;

            for (var i = first; i < rowsRemaining; i++)
            {
                EditableAspirationConfig.Zones.ZonesCollection[i].Height = SelectedZone.Height;
            }
            EditableAspirationConfig.Zones.RecalculateZonePositions();
            EditableAspirationConfig.Zones.RefreshZonesView();

            if (Math.Abs(EditableAspirationConfig.ZoneOverlap) > 0)
                ApplyZoneOverlap(EditableAspirationConfig.ZoneOverlap);
        }

        /// <summary>
        /// A true flag clears every edge on every zone; a false flag redraws the edges from
        /// ZoneOverlap.
        /// </summary>
        private void OnZoneOverlapVisibilityChangedCommand()
        {
            if (IsZoneOverlapVisible)
            {
                foreach (var zone in EditableAspirationConfig.Zones.ZonesCollection)
                {
                    zone.HaveTopOverlap = false;
                    zone.HaveBottomOverlap = false;
                    zone.HaveLeftOverlap = false;
                    zone.HaveRightOverlap = false;
                }
                return;
            }

            ApplyZoneOverlap(EditableAspirationConfig.ZoneOverlap);

        }

        private void OnApplyCommand()
        {
            // Applies without closing; on failure the error is shown and the dialog stays open.
            ApplyAspirationControlSettings();
        }

        /// <summary>
        /// Restores the default 2600 by 3200 table, X orientation, no rotation and a 1 by 1 grid
        /// with one zone covering the table. The collection is cleared first so the new zone is the
        /// only one, at the index 0 that SelectFirstZone needs. ZoneOverlap and IsEnabled keep
        /// their values.
        /// </summary>
        private void OnResetAspirationSettingsCommand()
        {
            EditableAspirationConfig.Zones.ZonesCollection.Clear();
            EditableAspirationConfig.Zones.TableDimensionAlongX = 2600;
            EditableAspirationConfig.Zones.TableDimensionAlongY = 3200;
            EditableAspirationConfig.Zones.AxesOrientation = Axis.X;
            EditableAspirationConfig.Zones.RotationAngle = 0;
            EditableAspirationConfig.Zones.XCount = 1;
            EditableAspirationConfig.Zones.YCount = 1;
            EditableAspirationConfig.Zones.ZonesCollection.Add(new Zone(0, EditableAspirationConfig.Zones.TableDimensionAlongX, EditableAspirationConfig.Zones.TableDimensionAlongY));
            SelectFirstZone();
        }

        /// <summary>
        /// Cancel closes at once with false and nothing applied. OK closes only when applying
        /// succeeded; on failure the error has been shown and the dialog stays open.
        /// </summary>
        private void OnOkCommand(bool okPressed)
        {
            if (!okPressed)
            {
                Logger.LogDebug("user cancel", nameof(AspirationControlViewModel));
                OnCloseRequested(false);
                return;
            }

            Logger.LogDebug("user ok", nameof(AspirationControlViewModel));

            if (!ApplyAspirationControlSettings()) return;

            OnCloseRequested(true);
        }

        /// <summary>
        /// Adds an empty output; Refresh makes the view raise CollectionChanged, whose handler
        /// copies the list into the selected zone.
        /// </summary>
        private void OnAddOutputCommand()
        {
            UtilityMethods.RunInDispatcherThread(() =>
            {
                _zoneOutputs.Add(new ZoneOutput());
                _zoneOutputsOrdered.Refresh();
            });
        }
        /// <summary>
        /// Removes the given output the same way; an output not in the list leaves it unchanged, as
        /// List.Remove does.
        /// </summary>
        private void OnRemoveOutputCommand(ZoneOutput output)
        {
            var outputToRemove = output;
            UtilityMethods.RunInDispatcherThread(() =>
            {
                _zoneOutputs.Remove(outputToRemove);
                _zoneOutputsOrdered.Refresh();
            });
        }
        /// <summary>
        /// Leaves the config alone when either aspiration license is active; otherwise shows a
        /// warning from the resource strings and turns the config's IsEnabled off.
        /// </summary>
        private void OnCheckLicenseCommand()
        {
            if (_client.FeatureIsActive(LicenseCode.AspirationControlCC1)) return;
            if (_client.FeatureIsActive(LicenseCode.AspirationControlCC3)) return;

            string title = (string)Application.Current.TryFindResource("Title");
            string msg = (string)Application.Current.TryFindResource("PlasmaFeatureNotActive81");

            HelperMethods.ShowMessageDialog(msg, title, MessageButtons.OK, MessageBoxImage.Exclamation, default(CancellationToken), default(CancellationToken));

            EditableAspirationConfig.IsEnabled = false;
        }
        #endregion

        #region Helper Functions   

        /// <summary>
        /// Commits the editable config and publishes it; returns false after logging and showing
        /// the error if any step throws.
        /// </summary>
        private bool ApplyAspirationControlSettings()
        {
            Logger.LogInfo("applying aspiration settings", nameof(AspirationControlViewModel));

            bool applied = true;

            try
            {
                // Zones are finalized on the editable copy before cloning, so the clone and the
                // XML carry the finalized state.
                EditableAspirationConfig.Zones.FinalizeZones();

                // Calling through IDeepCloneable<AspirationConfig> yields an AspirationConfig
                // result directly.
                IDeepCloneable<AspirationConfig> editableConfig = _editableAspirationConfig;
                // The stored copy is a clone, so further dialog edits do not change what was
                // applied.
                _currentAspirationConfig = editableConfig.DeepClone();

                var serializedConfig = SerializationOperations<AspirationConfig>.SerializeToXMLString(_currentAspirationConfig, false);
                Logger.LogDebug("aspiration settings serialized", nameof(AspirationControlViewModel));

                // The serialized XML leaves through ControlActionDone under the AspirationConfig
                // ID.
                OnControlActionDone(new ControlAction(PMID.AspirationConfig, serializedConfig));
            }
            catch (Exception e)
            {
                applied = false;
                Logger.Log(e, Logger.Level.Error, nameof(AspirationControlViewModel));
                ShowConfigError();
            }

            return applied;
        }

        /// <summary>
        /// Copies the output list back into the selected zone whenever the view raises
        /// CollectionChanged; skipped while no zone is selected.
        /// </summary>
        private void ZoneOutputsOrdered_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_selectedZone == null) return;

            UtilityMethods.RunInDispatcherThread(StoreZoneOutputs);
        }

        /// <summary>
        /// Sets every zone to the same size; positions are not recalculated here, so the caller
        /// does that afterwards.
        /// </summary>
        private void ResizeAllZones(double width, double height)
        {
            foreach (var zone in EditableAspirationConfig.Zones.ZonesCollection)
            {
                zone.Width = width;
                zone.Height = height;
            }
        }

        /// <summary>
        /// Replaces both config copies from an XML string. Empty or whitespace text resets to
        /// defaults and stores a clone of them as the current copy; otherwise the XML becomes the
        /// current copy and a deep clone becomes the editable one. Any failure is logged and shown,
        /// leaving whatever copies were already assigned.
        /// </summary>
        private void LoadConfig(string config)
        {
            Logger.LogInfo("loading aspiration config", nameof(AspirationControlViewModel));

            try
            {
                bool configIsEmpty = string.IsNullOrWhiteSpace(config);
                SimpleIoc.Default.GetInstance<ClientVisualState>();

                if (configIsEmpty)
                {
                    // The new config must be in place before the reset, which writes through
                    // EditableAspirationConfig.
                    EditableAspirationConfig = new AspirationConfig();
                    OnResetAspirationSettingsCommand();
                    _currentAspirationConfig = (AspirationConfig)_editableAspirationConfig.DeepClone();
                }
                else
                {
                    _currentAspirationConfig = SerializationOperations<AspirationConfig>.DeserializeFromXMLString(config);
                    EditableAspirationConfig = (AspirationConfig)_currentAspirationConfig.DeepClone();
                    // SelectFirstZone indexes zone 0, so stored XML with no zones ends in the
                    // catch below.
                    SelectFirstZone();
                }

                // Rebuilds the grid so zone sizes, positions and overlap match the loaded counts.
                if (EditableAspirationConfig.Zones.ZonesCollection.Any()) OnRefreshTableSchemeCommand();
            }
            catch (Exception e)
            {
                Logger.Log(e, Logger.Level.Error, nameof(AspirationControlViewModel));
                ShowConfigError();
            }
        }

        /// <summary>
        /// Sets which edges of each zone show an overlap band, and the band offsets, from the
        /// zone's place in the grid. Nothing changes while IsZoneOverlapVisible is true, and an
        /// overlap below 1 in size or a single zone clears all edges. Zones are taken as rows by
        /// Id: the first row, Ids below XCount, gets no bottom edge, and the last row gets no top
        /// edge.
        /// </summary>
        private void ApplyZoneOverlap(double overlap)
        {
            if (IsZoneOverlapVisible) return;

            var zones = EditableAspirationConfig.Zones;
            // Example: a 3 by 3 grid gives firstOfLastRow 6 and, with 9 zones, lastId 8.
            int firstOfLastRow = zones.XCount * (zones.YCount - 1);
            int lastId = zones.ZonesCollection.Count - 1;
            // XminDisplay of the first row's last zone; zones at or right of it are treated as the
            // last column, so positions must be recalculated before this runs.
            double lastColumnXmin = zones.ZonesCollection[zones.XCount - 1].XminDisplay;

            foreach (var zone in zones.ZonesCollection)
            {
                if (Math.Abs(overlap) < 1 || zones.ZonesCollection.Count == 1)
                {
                    zone.HaveBottomOverlap = false;
                    zone.HaveTopOverlap = false;
                    zone.HaveLeftOverlap = false;
                    zone.HaveRightOverlap = false;
                    continue;
                }

                // Single column: only top and bottom edges. The int casts drop the fraction, so a
                // 1600 high zone with overlap 45 gets top 1577 and bottom 22.
                if (zones.XCount == 1)
                {
                    zone.HaveLeftOverlap = false;
                    zone.HaveRightOverlap = false;
                    zone.OverlapHalfValueTop = (int)(zone.Height - overlap / 2);
                    zone.OverlapHalfValueBottom = (int)(overlap / 2);

                    // Zone 0 has only a top edge, the last zone only a bottom edge, and the zones
                    // between have both.
                    if (zone.Id == 0)
                    {
                        zone.HaveTopOverlap = true;
                        zone.HaveBottomOverlap = false;
                    }
                    else if (zone.Id == lastId)
                    {
                        zone.HaveTopOverlap = false;
                        zone.HaveBottomOverlap = true;
                    }
                    else
                    {
                        zone.HaveTopOverlap = true;
                        zone.HaveBottomOverlap = true;
                    }
                    continue;
                }

                // Single row: the same pattern on left and right, with zone 0 having only a right
                // edge and the last zone only a left edge.
                if (zones.YCount == 1)
                {
                    zone.HaveBottomOverlap = false;
                    zone.HaveTopOverlap = false;
                    zone.OverlapHalfValueRight = (int)(zone.Width - overlap / 2);
                    zone.OverlapHalfValueLeft = (int)(overlap / 2);

                    if (zone.Id == 0)
                    {
                        zone.HaveLeftOverlap = false;
                        zone.HaveRightOverlap = true;
                    }
                    else if (zone.Id == lastId)
                    {
                        zone.HaveLeftOverlap = true;
                        zone.HaveRightOverlap = false;
                    }
                    else
                    {
                        zone.HaveLeftOverlap = true;
                        zone.HaveRightOverlap = true;
                    }
                    continue;
                }

                // Full grid: all four offsets are set, then the branches below, tested in order,
                // pick the edges.
                zone.OverlapHalfValueTop = (int)(zone.Height - overlap / 2);
                zone.OverlapHalfValueBottom = (int)(overlap / 2);
                zone.OverlapHalfValueRight = (int)(zone.Width - overlap / 2);
                zone.OverlapHalfValueLeft = (int)(overlap / 2);

                // First row: zone 0 lacks left and bottom, zones 1 to XCount-2 lack bottom, and
                // zone XCount-1 lacks right and bottom.
                if (zone.Id == 0)
                {
                    zone.HaveBottomOverlap = false;
                    zone.HaveLeftOverlap = false;
                    zone.HaveTopOverlap = true;
                    zone.HaveRightOverlap = true;
                }
                else if (zone.Id > 0 && zone.Id < zones.XCount - 1)
                {
                    zone.HaveBottomOverlap = false;
                    zone.HaveTopOverlap = true;
                    zone.HaveLeftOverlap = true;
                    zone.HaveRightOverlap = true;
                }
                else if (zone.Id == zones.XCount - 1)
                {
                    zone.HaveBottomOverlap = false;
                    zone.HaveRightOverlap = false;
                    zone.HaveLeftOverlap = true;
                    zone.HaveTopOverlap = true;
                }
                else if (zone.Id % zones.XCount == 0)
                {
                    // First column below the first row: no left edge, and the last row's first
                    // zone also drops top. In the 3 by 3 example, zone 3 gets top, right and
                    // bottom, and zone 6 only right and bottom.
                    zone.HaveBottomOverlap = true;
                    zone.HaveRightOverlap = true;
                    zone.HaveTopOverlap = true;
                    zone.HaveLeftOverlap = false;
                    if (zone.Id == firstOfLastRow) zone.HaveTopOverlap = false;
                }
                else if (zone.XminDisplay >= lastColumnXmin)
                {
                    // Last column below the first row: no right edge, and the very last zone also
                    // drops top; first-column zones never reach this test.
                    zone.HaveRightOverlap = false;
                    zone.HaveLeftOverlap = true;
                    zone.HaveTopOverlap = true;
                    zone.HaveBottomOverlap = true;
                    if (zone.Id == lastId) zone.HaveTopOverlap = false;
                }
                else if (zone.Id > firstOfLastRow && zone.Id < lastId)
                {
                    // Last row between its corners: no top edge, as for zone 7 in the example.
                    zone.HaveBottomOverlap = true;
                    zone.HaveRightOverlap = true;
                    zone.HaveLeftOverlap = true;
                    zone.HaveTopOverlap = false;
                }
                else
                {
                    // Interior zones, such as zone 4 in the example, get all four edges.
                    zone.HaveBottomOverlap = true;
                    zone.HaveTopOverlap = true;
                    zone.HaveLeftOverlap = true;
                    zone.HaveRightOverlap = true;
                }
            }
        }

        /// <summary>
        /// Looks up the title with FindResource, which throws when the key is missing, and asks the
        /// main window view model to show the client error.
        /// </summary>
        private static void ShowConfigError()
        {
            var title = (string)Application.Current.FindResource("Title");
            SimpleIoc.Default.GetInstance<MainWindowViewModel>().ShowClientError(title, MessageBoxImage.Exclamation);
        }
        /// <summary>
        /// Joins the FileNames and FileExtensions resources with " | " into the filter used by both
        /// file dialogs; a missing resource adds nothing.
        /// </summary>
        private static string GetFileFilter()
        {
            var files = (string)Application.Current.TryFindResource("FileNames");
            var extension = (string)Application.Current.TryFindResource("FileExtensions");

            var sb = new StringBuilder();
            sb.Append(files);
            sb.Append(" | ");
            sb.Append(extension);

            return sb.ToString();
        }
        /// <summary>
        /// Runs on a background task: reads the config string from the client there and hands it to
        /// LoadConfig on the dispatcher thread, since loading changes bound properties.
        /// </summary>
        private void LoadConfigFromServer()
        {
            var aspirationConfig = _client.GetStringValue(PMID.AspirationConfig);
            UtilityMethods.RunInDispatcherThread(() => LoadConfig(aspirationConfig));
        }
        /// <summary>
        /// Refills the output list from the newly selected zone, or leaves it empty when no zone is
        /// selected. Refresh comes after the copy, so the view and the store-back it triggers see
        /// the new zone's outputs rather than the old ones.
        /// </summary>
        private void LoadZoneOutputs()
        {
            _zoneOutputs.Clear();
            if (SelectedZone != null)
            {
                foreach (var o in SelectedZone.ZoneOutputs)
                {
                    _zoneOutputs.Add(o);
                }
            }
            _zoneOutputsOrdered.Refresh();
        }
        /// <summary>
        /// Replaces the selected zone's outputs with the list's contents; the caller skips this
        /// when no zone is selected.
        /// </summary>
        private void StoreZoneOutputs()
        {
            SelectedZone.ZoneOutputs.Clear();
            foreach (var o in _zoneOutputs)
            {
                SelectedZone.ZoneOutputs.Add(o);
            }
        }
        #endregion
    }
}
