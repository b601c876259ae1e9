/*
 * Runs a dialog that edits two lists, macros and brains (background operations), held by one
 * MacrosManager that all commands share. Each edit action first passes a license check and a
 * confirmation. It then puts the item to change, with a command word, into the manager's
 * ModifiedMacro or ModifiedBrain. SortAndSave then sends the whole manager as XML through
 * ControlActionDone. The lists shown do not change locally: when an update for MacrosEditorList
 * arrives, ControlsUpdated reloads the manager from pmControls, rebuilds the collection views and
 * restores the selection. Updates for BgndOperationsList only copy running and error flags onto
 * the brains already loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Common.Collections;
using Common.Configurations;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using EvlaRix.Model;
using Shared.Core;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Models;
using Ui.Views.ChildWindows.Macros;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;

namespace Ui.ViewModels
{
    public class MacrosSettingsViewModel : ViewModelBase, IDialogRequestClose, IControlsUpdatedEventSubscriber, IControlActionEventPublisher
    {
        #region Dependencies

        private readonly PmControls pmControls;

        /// <summary>
        /// Maps a control id to the names of view-model properties that depend on it;
        /// ControlsUpdated raises PropertyChanged for every listed name whenever that id appears in
        /// an update set.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _stateDependencyPropertyRelations = new Dictionary<CompositeID, string[]>();

        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        private void OnDialogCloseRequested(bool? dialogResult)
        {
            // The target-typed new builds the DialogCloseRequestedEventArgs from the result; null
            // subscribers mean nothing is raised.
            CloseRequested?.Invoke(this, new (dialogResult));
        }

        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        private void OnControlActionDone(EventArgs<ControlAction> e)
        {
            ControlActionDone?.Invoke(this, e);
        }

        /// <summary>
        /// Assigned to ControlsUpdated in the constructor, so an update publisher can attach this
        /// handler as a delegate.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; }

        /// <summary>
        /// The three checks are independent, so one update set naming several ids triggers a
        /// reload, a flag refresh and the property notifications together.
        /// </summary>
        private void ControlsUpdated(object? sender, EventArgs<HashSet<CompositeID>> e)
        {
            if (e.Data.Contains(PMID.MacrosEditorList))
            {
                // The reload runs before UpdateMacroList is raised, so listeners see the new
                // manager and views.
                InitializeDataInReadView();
                RaiseUpdateMacroList();
            }

            if (e.Data.Contains(PMID.BgndOperationsList))
            {
                // The flag refresh runs on a new task. RefreshActiveFlag takes a lock on the
                // brains view and sends its view refresh back to the dispatcher thread.
                HelperMethods.StartNewTask(RefreshActiveFlag);
            }

            foreach (var kvp in _stateDependencyPropertyRelations)
            {
                if (e.Data.Contains(kvp.Key))
                {
                    foreach (var property in kvp.Value)
                    {
                        RaisePropertyChanged(property);
                    }
                }
            }
        }

        #endregion
        
        #region Data members

        /// <summary>
        /// The null-forgiving initializer only satisfies nullability; the constructor assigns the
        /// real view before any command can run.
        /// </summary>
        private ICollectionView brainsCollectionView = null!;
        public ICollectionView BrainsCollectionView
        {
            get => brainsCollectionView;
            private set => Set(nameof(BrainsCollectionView), ref brainsCollectionView, value);
        }

        private ICollectionView macrosCollectionView = null!;
        public ICollectionView MacrosCollectionView
        {
            get => macrosCollectionView;
            private set => Set(nameof(MacrosCollectionView), ref macrosCollectionView, value);
        }
        
        /// <summary>
        /// Stays null until a macro is selected, because only UpdateTemplateList assigns it.
        /// </summary>
        private ICollectionView macrosTemplateCollectionView = null!;
        public ICollectionView MacrosTemplateCollectionView
        {
            get => macrosTemplateCollectionView;
            private set => Set(nameof(MacrosTemplateCollectionView), ref macrosTemplateCollectionView, value);
        }

        private MacroModel? selectMacroListItem;
        public MacroModel SelectMacroListItem
        {
            get => selectMacroListItem!;
            // The template view is rebuilt before the selection change is raised. Setting null
            // keeps the previous template view, because UpdateTemplateList skips a null selection.
            set
            {
                selectMacroListItem = value;
                UpdateTemplateList();
                RaisePropertyChanged(nameof(SelectMacroListItem));
            }
        }

        private MacrosManager manager = null!;
        public MacrosManager Manager => manager;

        /// <summary>
        /// Computed from the current macro on each read; there is no backing field, so a binding
        /// only re-reads it when a change notice for this name is raised.
        /// </summary>
        public  bool DescriptionVisibility => MacrosCollectionView.CurrentItem != null;
        
        /// <summary>
        /// Bound two-way by CreateMacroWindow; the create methods read the typed name from here
        /// after the dialog closes.
        /// </summary>
        private  string renameFieldValue = null!;               
        public  string RenameFieldValue
        {
            get => renameFieldValue;
            set => Set(nameof(RenameFieldValue), ref renameFieldValue, value);
        }

        #endregion
        #region Commands

        private readonly ICommand stopEmptyMacroCommand;
        private readonly ICommand startEmptyMacroCommand;
        private readonly ICommand deleteMacroCommand;
        private readonly ICommand deleteBrainCommand;
        private readonly ICommand addBrainCommand;
        private readonly ICommand addMacroCommand;
        private readonly ICommand createBrainCommand;
        private readonly ICommand createMacroCommand;
        private readonly ICommand resetAllCommand;
        private readonly ICommand closeWindowCommand;
        /// <summary>
        /// Not readonly because CloseCommand creates it lazily on first read and caches it.
        /// </summary>
        private ICommand? closeCommand;

        public  ICommand StopOperationCmd => stopEmptyMacroCommand;
        public ICommand StartOperationCmd => startEmptyMacroCommand;
        public ICommand DeleteMacroCommand => deleteMacroCommand;
        
        public ICommand DeleteSelectedBrainCommand => deleteBrainCommand;
                                                
        public ICommand AddBrainCommand => addBrainCommand;
                                    
        public ICommand AddMacroCommand => addMacroCommand;
                                                                                                                                                                             
        public ICommand CreateBrainCommand => createBrainCommand;
                                                
        public ICommand CreateMacroCommand => createMacroCommand;
                                                
        public ICommand ResetAllCommand => resetAllCommand;

        public ICommand CloseWindowCommand => closeWindowCommand;

        public ICommand CloseCommand => closeCommand ??= new RelayCommand(Cancel);

        #endregion
        #region Construction
                
        /// <summary>
        /// Starts with an empty manager and views over its empty lists; real data arrives only with
        /// the first MacrosEditorList update.
        /// </summary>
        public MacrosSettingsViewModel (PmControls pmControls)
        {
            this.pmControls = pmControls;
            manager = new MacrosManager();
            BrainsCollectionView = new ListCollectionView(manager.BrainsList);
            MacrosCollectionView = new ListCollectionView(manager.MacrosList);

            // The can-execute checks look at the current item of the brains view, so start and
            // stop are offered only while a brain is selected.
            stopEmptyMacroCommand = new RelayCommand(StopMacro, CanStopMacro);
            startEmptyMacroCommand = new RelayCommand(StartMacro, CanStartMacro);
            addMacroCommand = new RelayCommand(ImportMacro);
            createMacroCommand = new RelayCommand(CreateMacro);
            // Passing null makes DoDeleteMacro fall back to the current item of the macros view;
            // the brain delete command below works the same way.
            deleteMacroCommand = new RelayCommand(() => DeleteMacro(null!), CanDeleteMacro);
            resetAllCommand = new RelayCommand(ResetAll);

            addBrainCommand = new RelayCommand(ImportBrain);
            createBrainCommand = new RelayCommand(CreateBrain);
            deleteBrainCommand = new RelayCommand(() => DeleteBrain(null!), CanDeleteBrain);

            closeWindowCommand = new RelayCommand(CloseWindow);
            ControlsUpdatedEventHandler = ControlsUpdated;

            // Every bool property-changed message reaches CheckLicense, which discards all but the
            // service-license one.
            Messenger.Default.Register<PropertyChangedMessage<bool>>(this, msg => CheckLicense(msg));
        }

        #endregion
        #region Event methods

        /// <summary>
        /// Either the macros license or the service license allows creation; without both, only a
        /// warning is shown.
        /// </summary>
        private void CreateMacro()
        {
            if (pmControls.FeatureIsActive(LicenseCode.LicFeatureMacros) || pmControls.FeatureIsActive(LicenseCode.LicFeatureService))
            {
                // Cleared first so the dialog opens with an empty name field rather than the last
                // typed value.
                RenameFieldValue = string.Empty;
                var win = new CreateMacroWindow { Owner = Application.Current.MainWindow, DataContext = this };
                if (win.ShowDialog() != true) return;

                // The name match uses string.Equals, which is case-sensitive. Answering yes still
                // goes on and sends a start request under the existing name.
                if (manager.MacrosList.Find(macro => macro.Name.Equals(RenameFieldValue)) != null)
                {
                    if (!HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextNotChangeableElement) as string,
                            App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionWarning) as string, MessageButtons.YesNo, MessageBoxImage.Question))
                        return;
                }

                AddMacro();
            }
            else
            {
                HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextNotAvailableMacro) as string,
                    App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionNotAvailable) as string,
                    MessageButtons.OK, MessageBoxImage.Warning);
            }
        }

        private void AddMacro()
        {
            // Only ModifiedMacro carries the request; the new macro is not added to MacrosList
            // here but appears after the next reload.
            manager.ModifiedMacro = new MacroModel(RenameFieldValue) {Command = "start"};
            SortAndSave();
        }

        private void ImportMacro()
        {
            if (pmControls.FeatureIsActive(LicenseCode.LicFeatureMacros) || pmControls.FeatureIsActive(LicenseCode.LicFeatureService))
            {
                // A null import means no macro was produced, so nothing is asked or sent.
                var newMacro = MacroModel.Import();
                if (newMacro == null) return;

                if (manager.MacrosList.Find(macro => macro.Name.Equals(newMacro.Name)) != null)
                {
                    if (!HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextMacroTemplateExists) as string,
                            App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionWarning) as string, MessageButtons.YesNo, MessageBoxImage.Question))
                        return;
                }

                manager.ModifiedMacro = newMacro;
                // Imported macros are sent as "update", unlike "start" for macros created by name.
                manager.ModifiedMacro.Command = "update";
                SortAndSave();
            }
            else
            {
                HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextNotAvailableMacro) as string,
                    App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionNotAvailable) as string,
                    MessageButtons.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Any argument that is not a MacroModel becomes null, which selects the fallback to the
        /// current item. ModifiedMacro is set before the license check and the question, so it
        /// stays set if the user declines.
        /// </summary>
        public void DeleteMacro (object macro)
        {
            manager.ModifiedMacro = macro as MacroModel;
            DoDeleteMacro();
        }

        private void DoDeleteMacro()
        {
            if (pmControls.FeatureIsActive(LicenseCode.LicFeatureMacros) || pmControls.FeatureIsActive(LicenseCode.LicFeatureService))
            {
                var result = HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextDeletePermanently) as string,
                            App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionDelete) as string, MessageButtons.YesNo, MessageBoxImage.Question);
                if (!result) return;
                // The macro handed to DeleteMacro is deleted; without one, the current selection.
                if (manager.ModifiedMacro == null)
                    manager.ModifiedMacro = MacrosCollectionView.CurrentItem as MacroModel;
                // With neither a passed nor a selected macro, nothing is sent after the
                // confirmation.
                if (manager.ModifiedMacro == null) return;

                // The command is written onto the existing list object, which is part of the
                // serialized manager sent next.
                manager.ModifiedMacro.Command = "cancel";
                SortAndSave();
            }
            else
            {
                HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextNotAvailableMacro) as string,
                                               App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionNotAvailable) as string,
                                               MessageButtons.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Applies a template to the selected macro, not to an argument; a non-template argument
        /// becomes null and DoChangeMacro then does nothing.
        /// </summary>
        public void ChangeMacro (object template)
        {
            manager.ModifiedMacro = SelectMacroListItem;
            DoChangeMacro(template as MacroTemplateModel);
        }

        private void DoChangeMacro(MacroTemplateModel? element)
        {
            // Either part missing ends the call silently, without a message.
            if (manager.ModifiedMacro == null || element == null) return;
            manager.ModifiedMacro.Command = "update";
            // The macro keeps only the template's Hash as its content, which is then sent with the
            // serialized manager.
            manager.ModifiedMacro.Content = element.Hash;

            SortAndSave();
            // The message appears after the request has already been sent through SortAndSave.
            HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextPressSaveToSave) as string,
                                            App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionInformation) as string,
                                            MessageButtons.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Mirrors CreateMacro for brains, gated by the brains or service license and using the
        /// same name dialog.
        /// </summary>
        private void CreateBrain()
        {           
            if (pmControls.FeatureIsActive(LicenseCode.LicFeatureBrains) || pmControls.FeatureIsActive(LicenseCode.LicFeatureService))
            {
                RenameFieldValue = null;
                var win = new CreateMacroWindow { Owner = App.Current.MainWindow, DataContext = this };
                if (win.ShowDialog() != true) return;

                // Matched against BrainsList with the same case-sensitive comparison; yes proceeds
                // with the duplicate name.
                if (manager.BrainsList.Find(brain => brain.Name.Equals(RenameFieldValue)) != null)
                {
                    if(!HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextBrainExists) as string,
                            App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionWarning) as string, MessageButtons.YesNo, MessageBoxImage.Question))
                        return;
                }

                AddBrain();
            }
            else
            {
                HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextNotAvailableBrain) as string,
                    App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionNotAvailable) as string,
                    MessageButtons.OK, MessageBoxImage.Warning);
            }
        }

        private void AddBrain()
        {
            // As with macros, the new brain travels only in ModifiedBrain and shows up in
            // BrainsList after a reload.
            manager.ModifiedBrain = new BgndOperationModel(RenameFieldValue) { Command = "start" };
            SortAndSave();
        }

        private void ImportBrain()
        {
            if (pmControls.FeatureIsActive(LicenseCode.LicFeatureBrains) || pmControls.FeatureIsActive(LicenseCode.LicFeatureService))
            {
                // A null import ends the call with nothing sent.
                var newBrain = BgndOperationModel.Import();
                if (newBrain == null) return;

                if (manager.BrainsList.Find(brain => brain.Name.Equals(newBrain.Name)) != null)
                {
                    if (!HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextBrainTemplateExists) as string,
                            App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionWarning) as string, MessageButtons.YesNo, MessageBoxImage.Question))
                        return;
                }

                manager.ModifiedBrain = newBrain;
                manager.ModifiedBrain.Command = "update";
                SortAndSave();
            }
            else
            {
                HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextNotAvailableBrain) as string,
                    App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionNotAvailable) as string,
                    MessageButtons.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// A non-brain argument becomes null, so DoDeleteBrain falls back to the brain selected in
        /// BrainsCollectionView.
        /// </summary>
        public void DeleteBrain (object brain)
        {
            manager.ModifiedBrain = brain as BgndOperationModel;
            DoDeleteBrain();
        }

        private void DoDeleteBrain ()
        {          
            if (pmControls.FeatureIsActive(LicenseCode.LicFeatureBrains) || pmControls.FeatureIsActive(LicenseCode.LicFeatureService))
            {
                var result = HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextDeleteBrainPermanently) as string,
                            App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionDelete) as string, MessageButtons.YesNo, MessageBoxImage.Question);
                if (!result) return;
                // The fallback to the selection happens only after confirmation; with no brain
                // passed or selected, the call ends without sending.
                if (manager.ModifiedBrain == null)
                    manager.ModifiedBrain = BrainsCollectionView.CurrentItem as BgndOperationModel;
                if (manager.ModifiedBrain == null) return;

                manager.ModifiedBrain.Command = "cancel";
                SortAndSave();
            }
            else
            {
                HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextNotAvailableBrain) as string,
                                               App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionNotAvailable) as string,
                                               MessageButtons.OK, MessageBoxImage.Warning);
            }
        }
        
        /// <summary>
        /// Unlike delete, this path has no license check; the macro and its "default" command are
        /// set before the user is asked.
        /// </summary>
        public void ResetToDefault(MacroModel macroModel)
        {
            manager.ModifiedMacro = macroModel;
            manager.ModifiedMacro.Command = "default";

            DoResetToDefault();
        }

        private void DoResetToDefault()
        {  
            // Declining returns before anything is sent.
            if (!HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextResetToDefault) as string,
                    App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionReset) as string, MessageButtons.YesNo, MessageBoxImage.Question))
                return;

            SortAndSave();
        }

        private void ResetAll()
        {
            if (!HelperMethods.ShowMessageDialog(App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxTextResetAll) as string,
                    App.Current.TryFindResource(ApplicationResourceStringNames.MsgBoxCaptionReset) as string, MessageButtons.YesNo, MessageBoxImage.Question))
                return;

            // A macro named "all" with the "reset" command carries the reset-all request; it is
            // built only after the user confirms.
            manager.ModifiedMacro = new MacroModel("all") { Command = "reset" };
            SortAndSave();
        }

        /// <summary>
        /// Cancel and CloseWindow both request closing with a true result, so the caller cannot
        /// tell them apart by the result.
        /// </summary>
        private void Cancel()
        {
            OnDialogCloseRequested(true);
        }

        private void CloseWindow()
        {
            OnDialogCloseRequested(true);
        }

        #endregion
        #region Auxiliary methods

        /// <summary>
        /// Start and stop do not go through SortAndSave; they send a direct control action whose
        /// value is the selected brain's name.
        /// </summary>
        private void StartMacro()
        {
            if (BrainsCollectionView.CurrentItem is BgndOperationModel ModifiedBrain)
            {
                // string.Format with "{0}" gives the name text, or an empty string for a null
                // name.
                OnControlActionDone(new EventArgs<ControlAction>(new ControlAction(PMID.BgndOperationStart, string.Format("{0}", ModifiedBrain.Name))));
            }

        }

        private void StopMacro()
        {
            if (BrainsCollectionView.CurrentItem is BgndOperationModel ModifiedBrain)
            {
                OnControlActionDone(new EventArgs<ControlAction>(new ControlAction(PMID.BgndOperationStop, string.Format("{0}", ModifiedBrain.Name))));
            }
        }

        /// <summary>
        /// Start, stop and brain delete all need only a current brain in the view; whether it is
        /// running is not checked.
        /// </summary>
        private bool CanStopMacro()
        {
            return BrainsCollectionView.CurrentItem != null;
        }

        private bool CanStartMacro()
        {
            return BrainsCollectionView.CurrentItem != null;
        }

        private bool CanDeleteMacro()
        {
            return MacrosCollectionView.CurrentItem != null;
        }

        private bool CanDeleteBrain()
        {
            return BrainsCollectionView.CurrentItem != null;
        }

        /// <summary>
        /// The template view wraps the selected macro's MacroTemlateList, so templates follow the
        /// macro selection.
        /// </summary>
        private void UpdateTemplateList()
        {
            if (SelectMacroListItem != null)
            {
                MacrosTemplateCollectionView = new ListCollectionView(SelectMacroListItem.MacroTemlateList);
            }
        }

        private void CheckLicense( PropertyChangedMessage<bool> message )
        {
            // Only messages whose PropertyName is the literal name of LicFeatureService pass; the
            // message value is not read.
            if(message.PropertyName != nameof(LicenseCode.LicFeatureService)) return;

            RefreshActiveFlag();
        }

        /// <summary>
        /// The selection is recorded before the reload: positions from both views, and names from
        /// any pending modified items, since the manager is about to be replaced.
        /// </summary>
        private void InitializeDataInReadView()
        {
            int selectedMacroIndex = MacrosCollectionView.CurrentPosition;
            int selectedBrainIndex = BrainsCollectionView.CurrentPosition;
            string? macro = null;
            string? brain = null;

            if (manager != null)
            {
                if (manager.ModifiedMacro != null)
                    macro = manager.ModifiedMacro.Name;
                if (manager.ModifiedBrain != null)
                    brain = manager.ModifiedBrain.Name;
            }

            // The locks are taken on the view instances current at entry. They serialize with
            // RefreshActiveFlag, which locks the brains view, while that view is still the same
            // object.
            lock (MacrosCollectionView)
            {
                lock (BrainsCollectionView)
                {
                    try
                    {
                        // Replaced before the read, so an empty string or a failed deserialization
                        // leaves a new empty manager in place.
                        manager = new MacrosManager();

                        string? managerXML = pmControls.GetStringValue(PMID.MacrosEditorList);
                        // This return still runs the finally block, which logs the counts of the
                        // empty manager.
                        if (string.IsNullOrEmpty(managerXML))
                            return;
                        manager = SerializationOperations<MacrosManager>.DeserializeFromXMLString(managerXML);
                        // New views are built over the new lists, and Set raises change notices so
                        // bindings switch to them.
                        BrainsCollectionView = new ListCollectionView(manager.BrainsList);
                        MacrosCollectionView = new ListCollectionView(manager.MacrosList);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                    finally
                    {
                        // Runs on every exit path, including the early return and after a logged
                        // exception.
                        Logger.LogMessage($"{nameof(InitializeDataInReadView)}: Macros {manager.MacrosList.Count} Loaded", Shared.Core.Logger.Level.Info);
                        Logger.LogMessage($"{nameof(InitializeDataInReadView)}: Brains {manager.BrainsList.Count} Loaded", Shared.Core.Logger.Level.Info);
                    }
                }
            }
            // Called after the reload so the freshly deserialized brains get running and error
            // flags from the latest BgndOperationsList.
            RefreshActiveFlag();
            // Refresh and cursor moves are queued to the dispatcher thread because the views are
            // bound to the UI; the lambda uses the names and positions captured before the reload.
            HelperMethods.RunInDispatcherThreadAsync(() =>
            {
                MacrosCollectionView.Refresh();
                BrainsCollectionView.Refresh();

                // A pending modified item wins over the old position. For example, after renaming
                // through an import, the cursor follows the name rather than the index.
                if (macro != null)
                    MacrosCollectionView.MoveCurrentTo(manager.MacrosList.Find(model => model.Name.Equals(macro)));
                else
                    MacrosCollectionView.MoveCurrentToPosition(selectedMacroIndex);

                if (brain != null)
                    BrainsCollectionView.MoveCurrentTo(manager.BrainsList.Find(model => model.Name.Equals(brain)));
                else
                    BrainsCollectionView.MoveCurrentToPosition(selectedBrainIndex);
            });
        }

        /// <summary>
        /// The string lists brains separated by ';', and each entry is parsed by GetBgndFromString.
        /// Each brain in the manager whose name matches an entry takes that entry's HasError and
        /// IsRunning; entries with no match change nothing.
        /// </summary>
        private void RefreshActiveFlag()
        {
            // The brains view is captured once, so the lock holds the same object even if
            // InitializeDataInReadView swaps the view meanwhile.
            ICollectionView tmp = BrainsCollectionView;
            {
                lock (tmp)
                {
                    try
                    {               
                        string? list = pmControls.GetStringValue(PMID.BgndOperationsList);

                        if (string.IsNullOrEmpty(list))
                            return;

                        BgndOperationModel modifiedBrain;
                        foreach (var brain in list.Split(';'))
                        {
                            modifiedBrain = BgndOperationModel.GetBgndFromString(brain);

                            // The inner loop does not stop at the first match, so every brain
                            // sharing a name receives the same flags.
                            foreach (var brainInManager in manager.BrainsList)
                            {
                                if (brainInManager.Name != modifiedBrain.Name)
                                    continue;

                                brainInManager.HasError = modifiedBrain.HasError;
                                brainInManager.IsRunning = modifiedBrain.IsRunning;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                    finally
                    {
                        Logger.LogMessage($"{nameof(InitializeDataInReadView)}: Brains {manager.BrainsList.Count} Loaded", Shared.Core.Logger.Level.Info);
                    }
                }
            } 
            // The refresh is queued to the dispatcher thread because this method may run on a task
            // thread.
            HelperMethods.RunInDispatcherThreadAsync(BrainsCollectionView.Refresh);
        }

        /// <summary>
        /// Sends the entire manager, including ModifiedMacro, ModifiedBrain and the command words,
        /// as one XML string under MacrosEditorCommand. Nothing is sorted or stored here, and the
        /// lists change only when the resulting MacrosEditorList update is reloaded.
        /// </summary>
        private void SortAndSave ()
        {
            string? managerXML;
            managerXML = SerializationOperations<MacrosManager>.SerializeToXMLString(manager);
            OnControlActionDone(new EventArgs<ControlAction>(new ControlAction(PMID.MacrosEditorCommand, managerXML)));

            // Raised right after sending, before the reload arrives; it is raised again once the
            // reload finishes.
            RaiseUpdateMacroList();
        }

        #endregion

        #region Event publishing 

        /// <summary>
        /// Raised after every send and after every reload, with empty event data.
        /// </summary>
        public event EventHandler? UpdateMacroList;

        private void RaiseUpdateMacroList()
        {
            UpdateMacroList?.Invoke(this, EventArgs.Empty);
        }
        #endregion

    }

}
