/*
 * Acts as the view model for the plasma main window. Its LED and button properties read live
 * values from PmControls, and a control-update event re-raises their change notifications through
 * a map from control IDs to property names. Torch and simulation commands publish
 * ControlActionDone with 1 or 0. A name-sorted view over the preset collection is kept in step
 * with PresetViewModel in both directions, with UpdatePresets detached while one side applies the
 * other's change. The class also opens the modal preset library and the modeless
 * simulation-settings and aspiration dialogs, and Cleanup undoes the constructor's subscriptions
 * and dialog registrations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using Plasma.Aspiration.ViewModels;
using Plasma.Aspiration.Views;
using Plasma.Models;
using Plasma.ViewModels.Child;
using Plasma.Views;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Enumerations;
using Ui.ViewModels;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace Plasma.ViewModels
{
    public class PlasmaMainWindowViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber,
                                             IDialogRequestClose
    {
        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnCloseRequested(DialogCloseRequestedEventArgs e)
        {
            EventHandler<DialogCloseRequestedEventArgs> handler = CloseRequested;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Carries a ControlAction of control ID and value: 1 for a press or the simulation set,
        /// and 0 for a torch release.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        #region Private Fields

        private readonly IDialogService dialogService;
        /// <summary>
        /// Built once in the constructor and read by ValueChanged. Each control ID maps to the
        /// names of the properties whose getters depend on it.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> dependentProperties;
        /// <summary>
        /// Passed to KeyboardManager in the constructor, so a key bound to an ID runs the same
        /// command as the button.
        /// </summary>
        private readonly Dictionary<CompositeID, ICommand> keyboardControlCommands;

        /// <summary>
        /// Each of these handler fields holds a single delegate created in the constructor. The
        /// properties below return it, so subscribing and unsubscribing use the same instance.
        /// </summary>
        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> controlsUpdatedEventHandler;
        private readonly PmControls pmControls;
        private readonly EventHandler<EventArgs<Preset>> presetSelectedEventHandler;
        private readonly EventHandler<EventArgs<ChildModuleWindow>> closeChildModulRequestedEventHandler;

        private readonly ClientVisualState clientVisualState;
        private readonly PresetViewModel presetVM;
        /// <summary>
        /// Comes from a CollectionViewSource over presetVM's source collection and is sorted by
        /// Metadata.Name. Its current item is the preset selected on the main window.
        /// </summary>
        private readonly ICollectionView allPresetsOnMainWindowView;

        /// <summary>
        /// These flags stop a second simulation or aspiration dialog from opening. Only the close
        /// callbacks passed to dialogService.Show reset the two modeless-dialog flags.
        /// </summary>
        private bool isThcSimulationWindowOpen = false;
        private bool presetLibraryOpened = false;
        private bool isAspirationControlIsOpen;

        #endregion

        #region Events and Event Handler

        /// <summary>
        /// Returns ValueChanged so the source of control updates can attach it. Nothing in this
        /// class attaches it.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        {
            get { return controlsUpdatedEventHandler; }
        }

        public EventHandler<EventArgs<Preset>> PresetSelectedEventHandler
        {
            get { return presetSelectedEventHandler; }
        }

        /// <summary>
        /// Attaches OnChildModuleRequested. That handler acts only on
        /// ChildModuleWindow.AspirationConfig.
        /// </summary>
        internal EventHandler<EventArgs<ChildModuleWindow>> DoCloseChildModulRequestedEventHandler
        {
            get { return closeChildModulRequestedEventHandler; }
        }

        #endregion

        #region Public Properties

        #region Commands

        private ICommand openLibraryCommand;

        public ICommand OpenLibraryCommand
        {
            // Each command property creates its RelayCommand on first read and returns the same
            // instance after that.
            get { return openLibraryCommand ?? (openLibraryCommand = new RelayCommand(OpenLibrary)); }
        }

        private ICommand saveToCurrentPresetCommand;

        public ICommand SaveToCurrentPresetCommand
        {
            get
            {
                // CanExecute is CanClickSaveAsNewPreset, so saving to the current preset is
                // possible only while the main window's preset view has a current item.
                return saveToCurrentPresetCommand ?? (saveToCurrentPresetCommand =
                    new RelayCommand(SaveToCurrentPreset, CanClickSaveAsNewPreset));
            }
        }

        private ICommand saveAsNewPresetCommand;

        public ICommand SaveAsNewPresetCommand
        {
            get
            {
                // Has no CanExecute, so saving as a new preset is always available.
                return saveAsNewPresetCommand ?? (saveAsNewPresetCommand =
                    new RelayCommand(SaveAsNewPreset));
            }
        }

        private ICommand setSimulationCommand;

        public ICommand SetSimulationCommand
        {
            get
            {
                return setSimulationCommand ?? (setSimulationCommand =
                    new RelayCommand(SetSimulation));
            }
        }

        private ICommand showThcSimulationWindowCommand;

        public ICommand ShowThcSimulationWindowCommand
        {
            get
            {
                // The command parameter becomes the owner of the simulation-settings dialog.
                return showThcSimulationWindowCommand ?? (showThcSimulationWindowCommand =
                    new RelayCommand<FrameworkElement>(ShowThcSimulationWindow));
            }
        }

        private ICommand torchUpPressedCommand;

        public ICommand TorchUpPressedCommand
        {
            get
            {
                return torchUpPressedCommand ?? (torchUpPressedCommand =
                    new RelayCommand(TorchUpPressed));
            }
        }

        private ICommand torchUpReleasedCommand;

        public ICommand TorchUpReleasedCommand
        {
            get
            {
                return torchUpReleasedCommand ?? (torchUpReleasedCommand =
                    new RelayCommand(TorchUpReleased));
            }
        }

        private ICommand torchDownPressedCommand;
        
        public ICommand TorchDownPressedCommand
        {
            get
            {
                return torchDownPressedCommand ?? (torchDownPressedCommand =
                    new RelayCommand(TorchDownPressed));
            }
        }

        private ICommand torchDownReleasedCommand;

        public ICommand TorchDownReleasedCommand
        {
            get
            {
                return torchDownReleasedCommand ?? (torchDownReleasedCommand =
                    new RelayCommand(TorchDownReleased));
            }
        }

        #endregion

        /// <summary>
        /// OpenLibrary sets this to true just before the modal library window is shown and back to
        /// false after it closes.
        /// </summary>
        public bool PresetLibraryOpened
        {
            get { return presetLibraryOpened; }
            set { Set("PresetLibraryOpened", ref presetLibraryOpened, value); }
        }

        #region Torch Elements States

        /// <summary>
        /// These LED properties have no backing field and read pmControls on every get. The view
        /// sees a change only when ValueChanged raises the property name listed in
        /// GetDependentPropeties.
        /// </summary>
        public bool ThcLedOnlineIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcOnline); }
        }

        public bool ThcLedThcPlcmOnlineIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcPlcmOnline); }
        }

        public bool ThcLedArcOkIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcArcOk); }
        }

        public bool ThcLedTorchIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcTorchOn); }
        }

        public bool ThcLedPiercedIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcPierced); }
        }

        public bool ThcLedMovingEnabledIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcMoveEnable); }
        }

        public bool ThcLedRegulationIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcRegEnable); }
        }

        public bool ThcLedThcUp
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcUp); }
        }

        public bool ThcLedThcDown
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcDown); }
        }

        public bool ThcLedLockedRegIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcLockedReg); }
        }

        public bool ThcLedLockedFeedIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcLockedFeed); }
        }

        public bool ThcLedLockedVoltageIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcLockedVoltage); }
        }

        public bool ThcLedLockedCodeIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcLockedCode); }
        }

        /// <summary>
        /// Is true only when the regulation-used button is inactive and pmControls.Available is
        /// true. For example, Available false gives false whatever the button state is.
        /// </summary>
        public bool ThcLedLockedBtnRegReleased
        {
            get
            {
                return (!pmControls.IsActive(PMID.PlasmaBtnSetRegulationUsed)) &&
                       (pmControls.Available);
            }
        }

        public bool ThcLedLockedLimitsIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcLockedLimits); }
        }

        public bool ThcLedRegDelayIsActive
        {
            get { return pmControls.IsActive(PMID.PlasmaLedThcRegDelay); }
        }

        #endregion


        public ICollectionView AllPresetsOnMainWindowView
        {
            get { return allPresetsOnMainWindowView; }
        }

        public bool BtnSetSimulationEnabled
        {
            get { return pmControls.IsEnabled(PMID.BtnSetSimulationActive); }
        }

        /// <summary>
        /// The getter always reads pmControls. The empty setter discards any value a binding writes
        /// back, so the state cannot be changed from the view.
        /// </summary>
        public bool BtnSetSimulationState
        {
            get { return pmControls.IsActive(PMID.BtnSetSimulationActive); }
            set { ; }
        }

        public bool BtnTorchUpEnabled
        {
            get { return pmControls.IsEnabled(PMID.PlasmaBtnMoveTorchUp); }
        }

        public bool BtnTorchUpState
        {
            get { return pmControls.IsActive(PMID.PlasmaBtnMoveTorchUp); }
            set { ; }
        }

        public bool BtnTorchDownEnabled
        {
            get { return pmControls.IsEnabled(PMID.PlasmaBtnMoveTorchDown); }
        }

        public bool BtnTorchDownState
        {
            get { return pmControls.IsActive(PMID.PlasmaBtnMoveTorchDown); }
            set { ; }
        }

        /// <summary>
        /// Set to true by ShowThcSimulationWindow after Show. Set back to false by the close
        /// callback it passes.
        /// </summary>
        public bool IsThcSimulationWindowOpen
        {
            get { return isThcSimulationWindowOpen; }
            set { Set("IsThcSimulationWindowOpen", ref isThcSimulationWindowOpen, value); }
        }

        #endregion

        #region Constructor and Methods

        /// <summary>
        /// Order matters here. pmControls and presetVM must be assigned before the subscriptions
        /// that use them, and the preset view must exist before presets are loaded.
        /// </summary>
        public PlasmaMainWindowViewModel(IDialogService dialogService)
        {
            #region Register IDialogService

            this.dialogService = dialogService;

            // Provides a modeless dialog.
            // (Register at first before 'SimpleIoc' creates an 'SimSettingsViewModel' instance.)
            dialogService.Register<AspirationControlViewModel, AspirationControlWindow>();
            dialogService.Register<SimSettingsViewModel, SimSettingsWindow>();

            #endregion

            // The PmControls, ClientVisualState, PresetViewModel and KeyboardManager instances all
            // come from SimpleIoc.Default.
            pmControls = SimpleIoc.Default.GetInstance<PmControls>();

            // Get current VisualState
            clientVisualState = SimpleIoc.Default.GetInstance<ClientVisualState>();

            // These must be assigned before the subscription below. PresetSelectedEventHandler
            // returns this field, and adding a still-null field would attach nothing.
            controlsUpdatedEventHandler = ValueChanged;
            presetSelectedEventHandler = PresetSelected;

            presetVM = SimpleIoc.Default.GetInstance<PresetViewModel>();
            presetVM.PresetSelected += PresetSelectedEventHandler;

            // Subscribe for preset changes
            presetVM.PresetLibraryChanged += OnPresetLibraryChanged;

            // Feature changes from pmControls go straight to presetVM's handler. Cleanup removes
            // this link.
            pmControls.ActiveFeaturesChanged += presetVM.LicenseInfoChangedEventHandler;

            CollectionViewSource viewSource = new CollectionViewSource();
            viewSource.Source = presetVM.AllPresetsView.SourceCollection;
            allPresetsOnMainWindowView = viewSource.View;
            allPresetsOnMainWindowView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Metadata.Name",System.ComponentModel.ListSortDirection.Ascending));
            allPresetsOnMainWindowView.CurrentChanged += UpdatePresets;

            // Presets load after UpdatePresets is attached to CurrentChanged, so if the load
            // changes this view's current item, the change reaches presetVM.
            presetVM.LoadPresets();

            // Init Dictionaries
            dependentProperties = GetDependentPropeties();

            // KeyboardManager Init
            keyboardControlCommands = GetKeyboardControlCommands();
            // The ID-to-command map is handed over once, during construction.
            SimpleIoc.Default.GetInstance<KeyboardManager>()
                .RegisterAllCommands(keyboardControlCommands);

            // Stored but not subscribed here. Code that raises child-module requests attaches it
            // through DoCloseChildModulRequestedEventHandler.
            closeChildModulRequestedEventHandler = OnChildModuleRequested;
        }

        /// <summary>
        /// Detaches the presetVM and pmControls subscriptions made in the constructor and
        /// unregisters both dialog view-model types before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            presetVM.PresetSelected -= PresetSelectedEventHandler;
            presetVM.PresetLibraryChanged -= OnPresetLibraryChanged;

            pmControls.ActiveFeaturesChanged -= presetVM.LicenseInfoChangedEventHandler;

            dialogService.Unregister<AspirationControlViewModel>();
            dialogService.Unregister<SimSettingsViewModel>();

            base.Cleanup();
        }

        #region Events

        /// <summary>
        /// Raises every property mapped to each updated ID that is in the map, and ignores the
        /// other IDs. For example, a set holding PlasmaBtnMoveTorchUp and
        /// PlasmaBtnSetRegulationUsed raises BtnTorchUpEnabled, BtnTorchUpState,
        /// ThcLedLockedBtnRegReleased and ThcLedLockedRegIsActive.
        /// </summary>
        private void ValueChanged(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (CompositeID id in dependentProperties.Keys)
            {
                if (e.Data.Contains(id))
                {
                    for (int i = 0; i < dependentProperties[id].Length; i++)
                    {
                        RaisePropertyChanged(dependentProperties[id][i]);
                    }
                }
            }
        }

        private void OnPresetLibraryChanged(object sender, EventArgs e)
        {
            Ui.Helpers.UtilityMethods.RunInDispatcherThread(RefreshPresets);
        }

        /// <summary>
        /// Any other requested window is ignored.
        /// </summary>
        private void OnChildModuleRequested(object sender, EventArgs<ChildModuleWindow> e)
        {
            ChildModuleWindow requestedWindow = e.Data;

            if (requestedWindow == ChildModuleWindow.AspirationConfig)
            {
                OpenAspirationControlWindow();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Throws if the field is already set. The field is readonly and assigned only in the
        /// constructor, so this runs once.
        /// </summary>
        private Dictionary<CompositeID, string[]> GetDependentPropeties()
        {
            if (dependentProperties != null)
                throw new InvalidOperationException(
                    string.Format("{0} can not be set twice", StringConstants.DIC_DEPENDENT_PROPERTIES));

            Dictionary<CompositeID, string[]> properties = new Dictionary<CompositeID, string[]>();

            properties.Add(PMID.PlasmaLedThcOnline, new[] {"ThcLedOnlineIsActive"});
            properties.Add(PMID.PlasmaLedThcPlcmOnline, new[] {"ThcLedThcPlcmOnlineIsActive"});
            properties.Add(PMID.PlasmaLedThcArcOk, new[] {"ThcLedArcOkIsActive"});
            properties.Add(PMID.PlasmaLedThcTorchOn, new[] {"ThcLedTorchIsActive"});
            properties.Add(PMID.PlasmaLedThcPierced, new[] {"ThcLedPiercedIsActive"});
            properties.Add(PMID.PlasmaLedThcMoveEnable, new[] { "ThcLedMovingEnabledIsActive" });
            properties.Add(PMID.PlasmaLedThcRegEnable, new[] { "ThcLedRegulationIsActive" });
            properties.Add(PMID.PlasmaLedThcUp, new[] { "ThcLedThcUp" });
            properties.Add(PMID.PlasmaLedThcDown, new[] { "ThcLedThcDown" });
            properties.Add(PMID.PlasmaLedThcLockedReg, new[] {"ThcLedLockedRegIsActive" });
            properties.Add(PMID.PlasmaLedThcLockedFeed, new[] { "ThcLedLockedFeedIsActive" });
            properties.Add(PMID.PlasmaLedThcLockedVoltage, new[] { "ThcLedLockedVoltageIsActive" });
            properties.Add(PMID.PlasmaLedThcLockedCode, new[] { "ThcLedLockedCodeIsActive" });
            properties.Add(PMID.PlasmaLedThcLockedLimits, new[] { "ThcLedLockedLimitsIsActive" });
            properties.Add(PMID.PlasmaLedThcRegDelay, new[] { "ThcLedRegDelayIsActive" });

            // Button entries list both the enabled and the active property, because one control ID
            // drives both.
            properties.Add(PMID.PlasmaBtnMoveTorchUp, new[] { "BtnTorchUpEnabled", "BtnTorchUpState" });
            properties.Add(PMID.PlasmaBtnMoveTorchDown, new[] { "BtnTorchDownEnabled", "BtnTorchDownState" });

            properties.Add(PMID.BtnSetSimulationActive, new[] { "BtnSetSimulationEnabled", "BtnSetSimulationState" });
            // ThcLedLockedRegIsActive also has its own LED entry, so an update holding both IDs
            // raises it twice.
            properties.Add(PMID.PlasmaBtnSetRegulationUsed, new[] { "ThcLedLockedBtnRegReleased", "ThcLedLockedRegIsActive" });

            return properties;
        }

        /// <summary>
        /// Only the simulation button is given a keyboard command. It goes through
        /// SetSimulationCommand, so the keyboard gets the same enabled check as the button.
        /// </summary>
        private Dictionary<CompositeID, ICommand> GetKeyboardControlCommands()
        {
            if (keyboardControlCommands != null)
                throw new InvalidOperationException(
                    string.Format("{0} can not be set twice", "pmKeyboardControlCommands"));

            return new Dictionary<CompositeID, ICommand>()
            {
                {PMID.BtnSetSimulationActive, SetSimulationCommand},
            };
        }

        /// <summary>
        /// ShowDialog blocks until the library window closes, so PresetLibraryOpened is true only
        /// while the window is open.
        /// </summary>
        private void OpenLibrary()
        {
            Window owner = Application.Current.MainWindow;

            PresetsLibraryView presetsLibraryView = new PresetsLibraryView();
            presetsLibraryView.Owner = owner;
            presetsLibraryView.ShowInTaskbar = false;
            PresetLibraryOpened = true;
            presetsLibraryView.ShowDialog();

            PresetLibraryOpened = false;
        }


        /// <summary>
        /// Returns false when the view has no current item. For example, RefreshPresets moves to -1
        /// after the current preset disappears.
        /// </summary>
        private bool CanClickSaveAsNewPreset()
        {
            return allPresetsOnMainWindowView.CurrentItem != null;
        }

        private void SaveToCurrentPreset()
        {
            presetVM.StorePreset(false);
        }


        private void SaveAsNewPreset()
        {
            presetVM.StorePreset(true);
        }

        /// <summary>
        /// Does nothing while the button is disabled. Otherwise it writes 1 to pmControls and
        /// raises BtnSetSimulationState at once, without waiting for a ValueChanged round trip, and
        /// then publishes the action.
        /// </summary>
        private void SetSimulation()
        {
            if (BtnSetSimulationEnabled)
            {
                pmControls.SetValue(PMID.BtnSetSimulationActive, 1);

                RaisePropertyChanged("BtnSetSimulationState");

                ControlActionDone.Raise(this, new EventArgs<ControlAction>(
                    new ControlAction(PMID.BtnSetSimulationActive, 1)));
            }
        }

        /// <summary>
        /// Works as a toggle. A call while the dialog is open closes the view tied to the
        /// SimSettingsViewModel from SimpleIoc and leaves the flag for the close callback to clear.
        /// </summary>
        private void ShowThcSimulationWindow(FrameworkElement owner)
        {
            SimSettingsViewModel simSettingsVM = SimpleIoc.Default.GetInstance<SimSettingsViewModel>();

            if (IsThcSimulationWindowOpen)
            {
                dialogService.GetRelatedView<SimSettingsViewModel>(simSettingsVM).Close();

                return;
            }

            dialogService.Show<SimSettingsViewModel>(simSettingsVM,
                owner, () => { IsThcSimulationWindowOpen = false; });

            // Set after Show returns. The dialog is modeless, so the flag marks it open for the
            // next toggle.
            IsThcSimulationWindowOpen = true;
        }

        /// <summary>
        /// Press sends 1 and release sends 0. A press is skipped while the button is disabled; a
        /// release is still sent while the output is active.
        /// </summary>
        private void TorchUpPressed()
        {
            if (BtnTorchUpEnabled)
            {
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(
                    new ControlAction(PMID.PlasmaBtnMoveTorchUp, 1)));
            }
        }

        /// <summary>
        /// For example, with the button disabled and the output inactive, no release is sent.
        /// </summary>
        private void TorchUpReleased()
        {
            if (BtnTorchUpEnabled || BtnTorchUpState)
            {
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(
                    new ControlAction(PMID.PlasmaBtnMoveTorchUp, 0)));
            }
        }

        /// <summary>
        /// Mirrors TorchUpPressed for the down control.
        /// </summary>
        private void TorchDownPressed()
        {
            if (BtnTorchDownEnabled)
            {
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(
                    new ControlAction(PMID.PlasmaBtnMoveTorchDown, 1)));
            }
        }

        /// <summary>
        /// Mirrors TorchUpReleased for the down control.
        /// </summary>
        private void TorchDownReleased()
        {
            if (BtnTorchDownEnabled || BtnTorchDownState)
            {
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(
                    new ControlAction(PMID.PlasmaBtnMoveTorchDown, 0)));
            }
        }
        
        /// <summary>
        /// Applies a selection made in presetVM to the main window view. UpdatePresets is detached
        /// during the move, so the change is not sent back to presetVM as a fresh selection.
        /// </summary>
        private void PresetSelected(object sender, EventArgs<Preset> e)
        {
            Ui.Helpers.UtilityMethods.RunInDispatcherThread(
                () =>
                {
                    allPresetsOnMainWindowView.CurrentChanged -= UpdatePresets;
                    allPresetsOnMainWindowView.MoveCurrentTo(e.Data);
                    allPresetsOnMainWindowView.CurrentChanged += UpdatePresets;
                });
        }

        /// <summary>
        /// Runs when the user changes the main window selection. The current item may be null,
        /// which is passed on as is. PresetSelected is detached while the select command runs, so
        /// the selection this method starts does not return to PresetSelected.
        /// </summary>
        private void UpdatePresets(object sender, EventArgs e)
        {
            presetVM.SetCurrentPreset(allPresetsOnMainWindowView.CurrentItem as Preset);

            presetVM.PresetSelected -= PresetSelectedEventHandler;
            presetVM.PresetSelectCommand.Execute(null);
            presetVM.PresetSelected += PresetSelectedEventHandler;
        }

        /// <summary>
        /// Re-sorts the view after the preset library changes. If the previous current preset is
        /// gone, it clears the selection to position -1. UpdatePresets is detached throughout, so
        /// neither the refresh nor the reset reaches presetVM.
        /// </summary>
        private void RefreshPresets()
        {
            allPresetsOnMainWindowView.CurrentChanged -= UpdatePresets;

            Preset currentPreset = allPresetsOnMainWindowView.CurrentItem as Preset;
            allPresetsOnMainWindowView.Refresh();

            if (!allPresetsOnMainWindowView.Contains(currentPreset))
            {
                allPresetsOnMainWindowView.MoveCurrentTo(-1);
            }

            allPresetsOnMainWindowView.CurrentChanged += UpdatePresets;
        }

        #endregion

        #region Aspiration

        /// <summary>
        /// Allows a single aspiration dialog at a time. While isAspirationControlIsOpen is set,
        /// further requests return early. The flag is set after the modeless Show and cleared by
        /// its close callback.
        /// </summary>
        private void OpenAspirationControlWindow()
        {
            bool isDialogOpen = isAspirationControlIsOpen;

            if (isDialogOpen)
            {
                return;
            }

            AspirationControlViewModel aspirationControlVM =
                SimpleIoc.Default.GetInstance<AspirationControlViewModel>();

            dialogService.Show<AspirationControlViewModel>(aspirationControlVM,
                Application.Current.MainWindow, () => { isAspirationControlIsOpen = false; });

            isAspirationControlIsOpen = true;
        }

        #endregion
        #endregion
    }
}
