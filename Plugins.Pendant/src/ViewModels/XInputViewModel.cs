/*
 * Backs the editor for an XInput gamepad profile: four modifier slots, a grid of button shortcuts
 * and a grid of axis shortcuts, each choice held as an ICollectionView over shared item lists.
 * HandleCurrentProfileChanged loads the profile's modifiers first and then rebuilds the shortcut
 * rows, because the row filters read the modifier set. After that, CurrentChanged handlers on the
 * views write each user choice straight back into CurrentProfile and set mainVM.IsChanged. Button
 * rows and axis rows are kept at the same positions as the profile's lists, so adds, removes and
 * write-backs all work by list index. Only the selected row's views carry change handlers; the
 * selection setters move them from row to row.
 */
using Common.Collections;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Shared.Enumerations;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Common.Helpers.Methods;
using System.Windows;

namespace Plugins.Pendant.ViewModels
{
    /// <summary>
    /// Each button row holds its views in CollectionViews: the action list, the main button list,
    /// then one modifier slot per ModifierButtonsCount. Axis rows hold only ActionView and
    /// ControlView. Every row makes its own CollectionViewSource, so it has its own current item
    /// and filter even though it shares ButtonItems, AxesItems or mainVM.AvailableActions with the
    /// other rows.
    /// </summary>
    public class XInputViewModel : ViewModelBase, IPendantControllerViewModel
    {
        private PendantMainViewModel mainVM;
        private ObservableCollection<ModifierEntity> _modifierEntities = new ObservableCollection<ModifierEntity>();
        private RangeEnabledObservableCollection<XInputButtonShortcutEntity> _buttonShortcutEntities = new RangeEnabledObservableCollection<XInputButtonShortcutEntity>();
        private RangeEnabledObservableCollection<XInputAxisShortcutEntity> _axisShortcutEntities = new RangeEnabledObservableCollection<XInputAxisShortcutEntity>();

        private XInputButtonShortcutEntity _selectedButtonShortcutEntity;
        private XInputAxisShortcutEntity _selectedAxisShortcutEntity;

        /// <summary>
        /// Both locks are static, so every instance of this view model shares them. They are
        /// created with the default no-recursion policy, so a method that takes one must not run
        /// while the same thread already holds it.
        /// </summary>
        private static ReaderWriterLockSlim lockerButtonShortcuts = new ReaderWriterLockSlim();
        private static ReaderWriterLockSlim lockerAxisShortcuts = new ReaderWriterLockSlim();
        private Dictionary<PendantControl, string[]> properties = new Dictionary<PendantControl, string[]>();
        private PendantCore core = SimpleIoc.Default.GetInstance<PendantCore>();
        private PendantControls controls = SimpleIoc.Default.GetInstance<PendantControls>();
        private HashSet<PendantControl> modifiersDefined = new HashSet<PendantControl>();
        private HashSet<CompositeID> functionsDefined = new HashSet<CompositeID>();
        /// <summary>
        /// Action IDs listed here are removed from both the button action list and the axis action
        /// list through IsAvailableForCurrentDevice.
        /// </summary>
        private HashSet<CompositeID> notAvailableForGamepad = new HashSet<CompositeID>() { PMID.BtnZeroCurrentAxisId, PMID.BtnIncreaseValue, PMID.BtnDecreaseValue, PMID.BtnHalfCurrentAxis };
        private XInputProfile _currentProfile;
        /// <summary>
        /// Setting this property only stores the reference and raises no notification; the views
        /// are rebuilt from a profile only through HandleCurrentProfileChanged.
        /// </summary>
        public XInputProfile CurrentProfile
        {
            get { return _currentProfile; }
            set { _currentProfile = value; }
        }
        /// <summary>
        /// Returns the shared list from PluginConstants. Each view built over it gets its own
        /// CollectionViewSource, so filtering one view never affects another.
        /// </summary>
        public List<ButtonItem> ButtonItems
        {
            get { return PluginConstants.ButtonsX360; }
        }
        public List<ButtonItem> AxesItems
        {
            get { return PluginConstants.AxesX360; }
        }
        public ObservableCollection<ModifierEntity> ModifierEntities
        {
            get { return _modifierEntities; }
        }
        public RangeEnabledObservableCollection<XInputButtonShortcutEntity> ButtonShortcutEntities
        {
            get { return _buttonShortcutEntities; }
        }
        public RangeEnabledObservableCollection<XInputAxisShortcutEntity> AxisShortcutEntities
        {
            get { return _axisShortcutEntities; }
        }
        public XInputButtonShortcutEntity SelectedButtonShortcutEntity
        {
            get { return _selectedButtonShortcutEntity; }
            // Moves the CurrentChanged handlers from the previously selected row to the new one,
            // so edits in any grid row reach the handlers only while that row is selected. Null is
            // ignored, and so is reselecting the same row; without that check, the handlers would
            // be attached a second time and each change would be handled twice.
            set
            {
                if (value != null && _selectedButtonShortcutEntity != value)
                {
                    if(_selectedButtonShortcutEntity != null)
                    {
                        _selectedButtonShortcutEntity.CollectionViews[PluginConstants.ShortcutFunctionIndex].View.CurrentChanged -= ButtonShortcutFunctionChanged;
                        _selectedButtonShortcutEntity.CollectionViews[PluginConstants.ShortcutMainButtonIndex].View.CurrentChanged -= ButtonShortcutMainButtonChanged;
                        for (int j = PluginConstants.ShortcutModifiersStartIndex; j < _selectedButtonShortcutEntity.CollectionViews.Count; j++)
                        {
                            _selectedButtonShortcutEntity.CollectionViews[j].View.CurrentChanged -= ButtonShortcutModifierChanged;
                        }
                    }
                    _selectedButtonShortcutEntity = value;
                    for (int i = 0; i < _selectedButtonShortcutEntity.CollectionViews.Count; i++)
                    {
                        // Assigning Filter makes WPF filter the view again, so the row's lists
                        // match the current modifier set when the row becomes selected, even if
                        // the set changed while the row was not selected.
                        _selectedButtonShortcutEntity.CollectionViews[i].View.Filter = _selectedButtonShortcutEntity.CollectionViews[i].Filter;
                        if (i == PluginConstants.ShortcutFunctionIndex)
                        {
                            _selectedButtonShortcutEntity.CollectionViews[i].View.CurrentChanged += ButtonShortcutFunctionChanged;
                        }
                        else if (i == PluginConstants.ShortcutMainButtonIndex)
                        {
                            _selectedButtonShortcutEntity.CollectionViews[i].View.CurrentChanged += ButtonShortcutMainButtonChanged;
                        }
                        else
                        {
                            _selectedButtonShortcutEntity.CollectionViews[i].View.CurrentChanged += ButtonShortcutModifierChanged;
                        }
                    }
                    RaisePropertyChanged("SelectedButtonShortcutEntity");                    
                }
            }
        }
        public XInputAxisShortcutEntity SelectedAxisShortcutEntity
        {
            get { return _selectedAxisShortcutEntity; }
            set
            {
                // Same handler swap as the button selection, but for the two views of an axis row.
                // Here the change notification is raised before the handlers are attached.
                if (value != null && _selectedAxisShortcutEntity != value)
                {
                    if (_selectedAxisShortcutEntity != null)
                    {
                        _selectedAxisShortcutEntity.ActionView.View.CurrentChanged -= AxisShortcutFunctionChanged;
                        _selectedAxisShortcutEntity.ControlView.View.CurrentChanged -= AxisShortcutMainButtonChanged;                        
                    }
                    _selectedAxisShortcutEntity = value;
                    RaisePropertyChanged("SelectedAxisShortcutEntity");
                    _selectedAxisShortcutEntity.ActionView.View.CurrentChanged += AxisShortcutFunctionChanged;
                    _selectedAxisShortcutEntity.ControlView.View.CurrentChanged += AxisShortcutMainButtonChanged;
                }
            }
        }
        private ICommand _ShortcutAddCommand;
        public ICommand ShortcutAddCommand
        {
            get
            {
                // Both commands receive the DataGrid that invoked them. ShortcutAdd and
                // ShortcutRemove decide by the grid's name whether the button or the axis
                // collection is meant.
                return _ShortcutAddCommand ?? (_ShortcutAddCommand = new RelayCommand<DataGrid>((dg) => ShortcutAdd(dg)));
            }
        }
        private ICommand _ShortcutRemoveCommand;
        public ICommand ShortcutRemoveCommand
        {
            get
            {
                return _ShortcutRemoveCommand ?? (_ShortcutRemoveCommand = new RelayCommand<DataGrid>((dg) => ShortcutRemove(dg)));
            }
        }

        /// <summary>
        /// The main view model comes from SimpleIoc and must already be registered there. The
        /// modifier slots are built at once, but their ModifierChanged handler is first attached
        /// when a profile is loaded through UpdateModifiersFromProfile.
        /// </summary>
        public XInputViewModel()
        {
            mainVM = SimpleIoc.Default.GetInstance<PendantMainViewModel>();
            FillModifiers();
        }

        /// <summary>
        /// Called when mainVM.AvailableActions changes. It moves each row's action view back to the
        /// action ID the row already stores.
        /// </summary>
        private void UpdateAvailableActions()
        {
            UpdateAvailableActionsInButtonShortcutEntities();
            UpdateAvailableActionsInAxisShortcutEntities();
        }

        /// <summary>
        /// The order of these adds matters: ModifierOneFilter to ModifierFourFilter read
        /// _modifierEntities[0] to [3], so M1 must be at index 0, M2 at index 1, and so on. The
        /// call at the end leaves modifiersDefined holding None plus each slot's starting button.
        /// </summary>
        private void FillModifiers()
        {
            _modifierEntities.Add(new ModifierEntity(ModifierButtons.M1, new CollectionViewSource { Source = ButtonItems }, ModifierOneFilter));
            _modifierEntities.Add(new ModifierEntity(ModifierButtons.M2, new CollectionViewSource { Source = ButtonItems }, ModifierTwoFilter));
            _modifierEntities.Add(new ModifierEntity(ModifierButtons.M3, new CollectionViewSource { Source = ButtonItems }, ModifierThreeFilter));
            _modifierEntities.Add(new ModifierEntity(ModifierButtons.M4, new CollectionViewSource { Source = ButtonItems }, ModifierFourFilter));
            InitializeCurrentModifiers();
            UpdateCurrentModifiers();
        }

        /// <summary>
        /// A button is shown in this slot if it is the None item, the button this slot already
        /// shows, or a button no slot uses yet. So no button can be picked for two modifiers. For
        /// example, if slot 2 holds some button, that button disappears from slots 1, 3 and 4 but
        /// stays visible in slot 2.
        /// </summary>
        private bool ModifierOneFilter(Object itemObject)
        {
            ButtonItem button = (ButtonItem)itemObject;
            return button.PendantButton == PendantControl.None || button.Equals((ButtonItem) _modifierEntities[0].View.CurrentItem) || !modifiersDefined.Contains(button.PendantButton);
        }
        private bool ModifierTwoFilter(Object itemObject)
        {
            ButtonItem button = (ButtonItem)itemObject;
            return button.PendantButton == PendantControl.None || button.Equals((ButtonItem)_modifierEntities[1].View.CurrentItem) || !modifiersDefined.Contains(button.PendantButton);
        }
        private bool ModifierThreeFilter(Object itemObject)
        {
            ButtonItem button = (ButtonItem)itemObject;
            return button.PendantButton == PendantControl.None || button.Equals((ButtonItem)_modifierEntities[2].View.CurrentItem) || !modifiersDefined.Contains(button.PendantButton);
        }
        private bool ModifierFourFilter(Object itemObject)
        {
            ButtonItem button = (ButtonItem)itemObject;
            return button.PendantButton == PendantControl.None || button.Equals((ButtonItem)_modifierEntities[3].View.CurrentItem) || !modifiersDefined.Contains(button.PendantButton);
        }
        /// <summary>
        /// Modifier slots of a shortcut row list only buttons that are currently assigned to a
        /// modifier, plus None, because modifiersDefined always holds None.
        /// </summary>
        private bool ShortcutModifierFilter(Object itemObject)
        {
            ButtonItem button = (ButtonItem)itemObject;
            return modifiersDefined.Contains(button.PendantButton);
        }
        /// <summary>
        /// The main button list of a shortcut row is the opposite of ShortcutModifierFilter: it
        /// hides every button assigned to a modifier but keeps None.
        /// </summary>
        private bool ShortcutButtonFilter(Object itemObject)
        {
            ButtonItem button = (ButtonItem)itemObject;
            return button.PendantButton == PendantControl.None || !modifiersDefined.Contains(button.PendantButton);
        }
        private bool ShortcutAxisFilter(Object itemObject)
        {
            return true;
        }
        /// <summary>
        /// Button rows offer actions whose control type is Button or the zero value of the enum,
        /// minus the IDs in notAvailableForGamepad. ShortcutAxisActionFilter does the same with
        /// NumVal.
        /// </summary>
        private bool ShortcutButtonActionFilter(Object itemObject)
        {
            ControlActionData control = (ControlActionData) itemObject;
            return (control.ID.ControlType == PMControlType.Button || control.ID.ControlType == 0) && IsAvailableForCurrentDevice(control);
        }
        private bool ShortcutAxisActionFilter(Object itemObject)
        {
            ControlActionData control = (ControlActionData)itemObject;
            return (control.ID.ControlType == PMControlType.NumVal || control.ID.ControlType == 0) && IsAvailableForCurrentDevice(control);
        }
        private bool IsAvailableForCurrentDevice(ControlActionData item)
        {
            return !notAvailableForGamepad.Contains(item.ID);            
        }

        /// <summary>
        /// Handles a new choice in any modifier slot. The handler is detached from all four slots
        /// first, because the Refresh calls below can move their current items and would otherwise
        /// call this method again from inside itself.
        /// </summary>
        private void ModifierChanged(object sender, EventArgs e)
        {
            // Each slot's current button and image are copied into its mapping. The profile entry
            // with the same Modifier flag gets the button too, but only when a profile is loaded
            // and it is an XInput one.
            foreach (ModifierEntity mw in _modifierEntities)
            {
                mw.View.CurrentChanged -= ModifierChanged;
            }
            foreach (ModifierEntity mw in _modifierEntities)
            {
                ButtonItem item = (ButtonItem)mw.View.CurrentItem;
                mw.Mapping.Button = item.PendantButton;
                mw.Image = item.Image;
                if (CurrentProfile != null)
                {
                    if (CurrentProfile.DeviceType.Equals(PendantInputType.XInput))
                    {
                        foreach (ModifierMapping map in CurrentProfile.Modifiers)
                        {
                            if (map.Modifier.Equals(mw.Mapping.Modifier))
                            {
                                map.Button = mw.Mapping.Button;
                                break;
                            }
                        }
                    }
                }
            }
            // The set is rebuilt before the shortcut rows are touched, because the refreshes and
            // checks in UpdateExistingShortcuts filter by modifiersDefined.
            InitializeCurrentModifiers();
            UpdateCurrentModifiers();
            UpdateExistingShortcuts();
            // Refreshing the slots makes each filter see the new modifier set, so a button just
            // taken by one slot is hidden in the other three.
            foreach (ModifierEntity mw in _modifierEntities)
            {
                mw.View.Refresh();
                mw.View.CurrentChanged += ModifierChanged;
            }
            mainVM.IsChanged = true;
        }

        /// <summary>
        /// None is put back after clearing, so it stays in the set at all times. That keeps the
        /// None item in the modifier slots of every shortcut row.
        /// </summary>
        private void InitializeCurrentModifiers()
        {
            modifiersDefined.Clear();
            modifiersDefined.Add(PendantControl.None);
        }
        /// <summary>
        /// Adds each slot's mapped button to the set. Because it is a HashSet, two slots on the
        /// same button or several on None leave one entry.
        /// </summary>
        private void UpdateCurrentModifiers()
        {
            foreach (ModifierEntity modifierEntity in ModifierEntities)
            {
                if (!modifiersDefined.Contains(modifierEntity.Mapping.Button))
                {
                    modifiersDefined.Add(modifierEntity.Mapping.Button);
                }                
            }
        }
        /// <summary>
        /// Loads the slot choices from CurrentProfile.Modifiers, with ModifierChanged detached so
        /// that setting the views does not write the values back into the profile.
        /// </summary>
        private void UpdateModifiersFromProfile()
        {
            foreach (ModifierEntity mw in ModifierEntities)
            {
                mw.View.CurrentChanged -= ModifierChanged;
            }
            // The set is reduced to None before the mappings are read back, so it ends up holding
            // exactly the buttons loaded below once UpdateCurrentModifiers runs.
            InitializeCurrentModifiers();
            if (CurrentProfile.Modifiers.Count > 0)
            {
                foreach (ModifierMapping map in CurrentProfile.Modifiers)
                {
                    foreach (ModifierEntity modifierEntity in ModifierEntities)
                    {
                        if (map.Modifier.Equals(modifierEntity.Mapping.Modifier))
                        {
                            bool found = false;
                            // Each profile mapping is matched to the slot with the same Modifier
                            // flag. If two mappings name the same flag, the later one wins.
                            // Mappings whose flag no slot has are ignored.
                            foreach (ButtonItem button in modifierEntity.View)
                            {
                                if (button.PendantButton.Equals(map.Button))
                                {
                                    modifierEntity.View.MoveCurrentTo(button);
                                    modifierEntity.Mapping.Button = map.Button;
                                    modifierEntity.Image = ((ButtonItem)modifierEntity.View.CurrentItem).Image;
                                    found = true;
                                    break;
                                }
                            }
                            // If the profile's button is not among the items this view lists, the
                            // slot falls back to its first item and the mapping is set to None.
                            if (!found)
                            {
                                modifierEntity.View.MoveCurrentToFirst();
                                modifierEntity.Mapping.Button = PendantControl.None;
                                modifierEntity.Image = ((ButtonItem)modifierEntity.View.CurrentItem).Image;
                            }
                        }
                    }
                }
            }
            else
            {
                // A profile without modifier mappings resets all four slots to their first item
                // with no button.
                foreach (ModifierEntity modifierEntity in ModifierEntities)
                {
                    modifierEntity.View.MoveCurrentToFirst();
                    modifierEntity.Mapping.Button = PendantControl.None;
                    modifierEntity.Image = ((ButtonItem)modifierEntity.View.CurrentItem).Image;
                }
            }
            UpdateCurrentModifiers();
            foreach (ModifierEntity mw in _modifierEntities)
            {
                mw.View.Refresh();
            }
            // The handlers are attached here after the refresh, so the refresh cannot trigger
            // ModifierChanged. This is the first place where slots get the handler after
            // construction.
            foreach (ModifierEntity mw in ModifierEntities)
            {
                mw.View.CurrentChanged += ModifierChanged;
            }
        }

        /// <summary>
        /// Builds the ModifierButtons flags from the modifier slots of the selected row. Each
        /// slot's button is looked up among the four modifier mappings, and their flags are
        /// combined with OR. For example, if the slots show the buttons mapped to M1 and M3 and the
        /// rest show None, the result is M1 | M3. Slots on None add nothing.
        /// </summary>
        private ModifierButtons CreateModifiersApplied()
        {
            ModifierButtons modifierApplied = ModifierButtons.None;
            for (int i = PluginConstants.ShortcutModifiersStartIndex; i < _selectedButtonShortcutEntity.CollectionViews.Count; i++)
            {
                PendantControl button = ((ButtonItem)_selectedButtonShortcutEntity.CollectionViews[i].View.CurrentItem).PendantButton;
                if (button != PendantControl.None)
                {
                    foreach (ModifierEntity mw in ModifierEntities)
                    {
                        if (mw.Mapping.Button.Equals(button))
                        {
                            modifierApplied |= mw.Mapping.Modifier;
                        }
                    }
                }
            }
            return modifierApplied;
        }

        /// <summary>
        /// Reconciles all shortcut rows with a changed modifier assignment.
        /// </summary>
        private void UpdateExistingShortcuts()
        {
            UpdateButtonEntitiesWithNewModifiers();
            UpdateAxisEntitiesWithNewModifiers();
        }

        private void UpdateShortcutsFromProfile()
        {
            FillButtonShortcutEntities();
            FillAxisShortcutEntities();
        }

        /// <summary>
        /// Does nothing when no profile is set or the profile is not XInput. Modifiers are loaded
        /// before the shortcut rows, because the row filters and
        /// UpdateModifiersInButtonShortcutEntity read modifiersDefined and the modifier mappings.
        /// </summary>
        private void UpdateInfoFromProfile()
        {
            if (CurrentProfile != null)
            {
                if (CurrentProfile.DeviceType.Equals(PendantInputType.XInput))
                {
                    UpdateModifiersFromProfile();
                    UpdateShortcutsFromProfile();
                }
            }
        }
        private void ShortcutAdd(DataGrid source)
        {
            // Chooses the target by a case-insensitive search of the grid's name, and "Button" is
            // tested before "Axis". A name containing neither adds nothing but still sets
            // IsChanged.
            if (source.Name.IndexOf("Button", StringComparison.OrdinalIgnoreCase) > -1)
            {
                AddButtonShortcutEntity(source);

            }
            else if (source.Name.IndexOf("Axis", StringComparison.OrdinalIgnoreCase) > -1)
            {
                AddAxisShortcutEntity(source);
            }
            mainVM.IsChanged = true;
        }
        /// <summary>
        /// Uses the same name test as ShortcutAdd and removes the row that is currently selected in
        /// that grid.
        /// </summary>
        private void ShortcutRemove(DataGrid source)
        {
            if (source.Name.IndexOf("Button", StringComparison.OrdinalIgnoreCase) > -1)
            {
                RemoveButtonShortcutEntity(SelectedButtonShortcutEntity, source);
            }
            else if (source.Name.IndexOf("Axis", StringComparison.OrdinalIgnoreCase) > -1)
            {
                RemoveAxisShortcutEntity(SelectedAxisShortcutEntity, source);
            }
            mainVM.IsChanged = true;
        }

        /// <summary>
        /// Runs under the button write lock and only moves current items; it does not change the
        /// stored function IDs.
        /// </summary>
        private void UpdateAvailableActionsInButtonShortcutEntities()
        {
            lockerButtonShortcuts.EnterWriteLock();
            foreach (XInputButtonShortcutEntity entity in ButtonShortcutEntities)
            { 
                foreach (ControlActionData button in entity.CollectionViews[PluginConstants.ShortcutFunctionIndex].View)
                {
                    if (button.ID.Equals(entity.Function.Func))
                    {
                        entity.CollectionViews[PluginConstants.ShortcutFunctionIndex].View.MoveCurrentTo(button);
                        break;
                    }
                }
            }
            lockerButtonShortcuts.ExitWriteLock();
        }
        /// <summary>
        /// Every view of every row is refreshed first so that its filter sees the new
        /// modifiersDefined. Then UpdateButtonShortcutEntityWithNewModifiers corrects each row's
        /// stored control and modifier flags.
        /// </summary>
        private void UpdateButtonEntitiesWithNewModifiers()
        {
            lockerButtonShortcuts.EnterWriteLock();
            foreach (XInputButtonShortcutEntity entity in _buttonShortcutEntities)
            {
                foreach (CollectionViewEntity collectionView in entity.CollectionViews)
                {
                    collectionView.View.Refresh();
                }
                UpdateButtonShortcutEntityWithNewModifiers(entity, ModifierEntities);
            }
            lockerButtonShortcuts.ExitWriteLock();
        }
        /// <summary>
        /// Handlers are detached from every old row before Clear. Removing a handler that was never
        /// attached does nothing, so this also covers rows that were never selected.
        /// </summary>
        private void FillButtonShortcutEntities()
        {
            lockerButtonShortcuts.EnterWriteLock();
            foreach (XInputButtonShortcutEntity bse in _buttonShortcutEntities)
            {
                bse.CollectionViews[PluginConstants.ShortcutFunctionIndex].View.CurrentChanged -= ButtonShortcutFunctionChanged;
                bse.CollectionViews[PluginConstants.ShortcutMainButtonIndex].View.CurrentChanged -= ButtonShortcutMainButtonChanged;
                for (int j = PluginConstants.ShortcutModifiersStartIndex; j < bse.CollectionViews.Count; j++)
                {
                    bse.CollectionViews[j].View.CurrentChanged -= ButtonShortcutModifierChanged;
                }
            }
            _buttonShortcutEntities.Clear();
            // Entity IDs equal the profile indexes at load time. UpdateButtonShortcutInProfile
            // uses the row's position in the list as the index when writing back.
            int num = CurrentProfile.ButtonShortcuts.Count;
            try
            {
                for (int i = 0; i < num; i++)
                {
                    AddNewButtonShortcutEntity(CurrentProfile.ButtonShortcuts[i], i);
                }
            }
            finally
            {
                // The lock is released in finally, so an exception while building a row does not
                // leave the write lock held.
                lockerButtonShortcuts.ExitWriteLock();
            }
        }
        /// <summary>
        /// Builds one button row from a profile entry and appends it. The views are added in this
        /// order: action, main button, then the modifier slots. The index constants in
        /// PluginConstants used across this class have to match that order.
        /// </summary>
        private void AddNewButtonShortcutEntity(ButtonFunction function, int number)
        {
            XInputButtonShortcutEntity entity = new XInputButtonShortcutEntity();
            entity.ID = number;
            entity.Function = function;
            CollectionViewEntity view = new CollectionViewEntity(new CollectionViewSource { Source = mainVM.AvailableActions }, ShortcutButtonActionFilter);
            view.View.Refresh();
            // If the entry has no action yet, for example a new empty ButtonFunction, the first
            // action in the filtered list is chosen and its ID is written into the entry.
            if (entity.Function.Func == null || entity.Function.Func.ControlType.Equals(PMControlType.NotDefined))
            {
                view.View.MoveCurrentToPosition(0);
                entity.Function.Func = ((ControlActionData)view.View.CurrentItem).ID;
            }
            else
            {
                foreach (ControlActionData control in view.View)
                {
                    if (control.ID.Equals(function.Func))
                    {
                        view.View.MoveCurrentTo(control);
                        break;
                    }
                }
            }
            entity.CollectionViews.Add(view);
            // The main button view is placed on the button stored in the entry, if its filter
            // shows it.
            CollectionViewEntity entry = new CollectionViewEntity(new CollectionViewSource { Source = ButtonItems }, ShortcutButtonFilter);
            entry.View.Refresh();
            foreach (ButtonItem button in entry.View)
            {
                if (button.PendantButton.Equals(function.Control))
                {
                    entry.View.MoveCurrentTo(button);
                    break;
                }
            }
            entity.CollectionViews.Add(entry);
            // The modifier slots start empty and are placed by
            // UpdateModifiersInButtonShortcutEntity from the entry's ModifiersApplied flags. The
            // row is not selected yet, so no handlers are attached to them.
            for (int j = 0; j < PluginConstants.ModifierButtonsCount; j++)
            {
                CollectionViewEntity cvEntry = new CollectionViewEntity(new CollectionViewSource { Source = ButtonItems }, ShortcutModifierFilter);
                cvEntry.View.Refresh();
                entity.CollectionViews.Add(cvEntry);
            }
            UpdateModifiersInButtonShortcutEntity(entity, ModifierEntities);
            _buttonShortcutEntities.Add(entity);
        }
        private void RemoveButtonShortcutEntity(XInputButtonShortcutEntity entityToRemove, DataGrid source)
        {
            if (entityToRemove == null) return;
            // Rows and profile entries are removed by the same index, which relies on both lists
            // having the same order. After a removal, the IDs of later rows are left unchanged, so
            // they no longer match their profile positions. Writes through
            // UpdateButtonShortcutInProfile use the row's position instead, so they still land on
            // the matching profile entry.
            int index = ButtonShortcutEntities.IndexOf(entityToRemove);
            if (CurrentProfile != null && index > -1)
            {
                CurrentProfile.ButtonShortcuts.RemoveAt(index);
                ButtonShortcutEntities.RemoveAt(index);
                if (ButtonShortcutEntities.Count > 0)
                {
                    // After a removal the previous row is selected, with index 0 as the floor. For
                    // example, removing row 2 of [a, b, c] selects b, and removing row 0 selects
                    // the new first row. If the list is now empty, no selection is made.
                    index -= 1;
                    if (index < 0)
                    {
                        index = 0;
                    }
                    SelectedButtonShortcutEntity = ButtonShortcutEntities[index];
                    // The layout pass runs before ScrollIntoView, so the grid has taken in the
                    // changed rows before it scrolls to its selected item.
                    source.UpdateLayout();
                    source.ScrollIntoView(source.SelectedItem);
                }
            }
        }
        private void AddButtonShortcutEntity(DataGrid source)
        {
            ButtonFunction shortcut = new ButtonFunction();
            // The entry and the row are both appended at the end, so they keep the same position
            // in their lists. Example ID: with rows holding IDs 0, 1 and 3, the new row gets ID 4.
            CurrentProfile.ButtonShortcuts.Add(shortcut);
            // The ID is the largest existing ID plus one, not Count. After removals this can be
            // greater than the profile index; profile write-backs use the row's position instead.
            int nextID = ButtonShortcutEntities.Count > 0 ? ButtonShortcutEntities.Max(buttonEntity => buttonEntity.ID) + 1 : 0;
            AddNewButtonShortcutEntity(shortcut, nextID);
            // Selecting the new last row attaches the change handlers to its views.
            SelectedButtonShortcutEntity = ButtonShortcutEntities[ButtonShortcutEntities.Count - 1];
            source.UpdateLayout();
            source.ScrollIntoView(source.SelectedItem);
        }
        /// <summary>
        /// The main button is checked first. If it was cleared, ModifiersApplied is cleared too,
        /// and the modifier pass then leaves every slot at its first position.
        /// </summary>
        private void UpdateButtonShortcutEntityWithNewModifiers(XInputButtonShortcutEntity shortcut, ICollection<ModifierEntity> newModifiers)
        {
            UpdateMainButtonInButtonShortcutEntity(shortcut, newModifiers);
            UpdateModifiersInButtonShortcutEntity(shortcut, newModifiers);
        }
        /// <summary>
        /// If the row's main button is now a modifier, the row's control and modifier flags are
        /// cleared and the main view moves to its first item. Mappings on None are skipped, so rows
        /// without a main button are not affected.
        /// </summary>
        private void UpdateMainButtonInButtonShortcutEntity(XInputButtonShortcutEntity shortcut, ICollection<ModifierEntity> newModifiers)
        {
            foreach (ModifierEntity modifier in newModifiers)
            {
                if (!modifier.Mapping.Button.Equals(PendantControl.None))
                {
                    if (shortcut.Function.Control.Equals(modifier.Mapping.Button))
                    {
                        shortcut.Function.Control = PendantControl.None;
                        shortcut.Function.ModifiersApplied = ModifierButtons.None;
                        shortcut.CollectionViews[PluginConstants.ShortcutMainButtonIndex].View.MoveCurrentToPosition(0);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Puts the row's modifier slots in line with its ModifiersApplied flags. The slots are
        /// reset to position 0 with their handler detached, so the reset does not recompute the
        /// flags.
        /// </summary>
        private void UpdateModifiersInButtonShortcutEntity(XInputButtonShortcutEntity shortcutEntity, ICollection<ModifierEntity> newModifiers)
        {
            int shortcutModIndex = PluginConstants.ShortcutModifiersStartIndex;
            for (int j = shortcutModIndex; j < shortcutEntity.CollectionViews.Count; j++)
            {
                shortcutEntity.CollectionViews[j].View.CurrentChanged -= ButtonShortcutModifierChanged;
                shortcutEntity.CollectionViews[j].View.MoveCurrentToPosition(0);
            }
            // Flags are handled in the order GetAllValuesOfEnum returns them, and each flag that
            // is set fills the next free slot. For example, with M1 | M3 set, the first slot goes
            // to M1's button and the second to M3's button.
            foreach(ModifierButtons modButton in HelperMethods.GetAllValuesOfEnum<ModifierButtons>())
            {
                if(!modButton.Equals(ModifierButtons.None) && shortcutEntity.Function.ModifiersApplied.HasFlag(modButton))
                {
                    foreach (ModifierEntity modifier in newModifiers)
                    {
                        if (modifier.Mapping.Modifier.Equals(modButton))
                        {
                            foreach (ButtonItem button in shortcutEntity.CollectionViews[shortcutModIndex].View)
                            {
                                if (button.PendantButton.Equals(modifier.Mapping.Button))
                                {
                                    shortcutEntity.CollectionViews[shortcutModIndex].View.MoveCurrentTo(button);
                                    // If the modifier has no button, the slot shows None and the
                                    // flag is removed from the row. For example, with M1 | M3 set
                                    // and M3 unassigned, the row keeps only M1. If the button is
                                    // not in the view at all, the slot stays at position 0.
                                    if (!button.PendantButton.Equals(PendantControl.None))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        shortcutEntity.Function.ModifiersApplied &= ~modifier.Mapping.Modifier;                                        
                                        break;
                                    }
                                }
                            }
                            // The slot index moves on once for each flag that has a mapping, even
                            // when no matching button was found in the view.
                            shortcutModIndex++;
                            break;
                        }
                    }
                }                
            }            
            // Handlers are attached again only for the selected row, so the rule that only the
            // selected row raises changes still holds.
            if (shortcutEntity == _selectedButtonShortcutEntity)
            {
                for (int j = PluginConstants.ShortcutModifiersStartIndex; j < shortcutEntity.CollectionViews.Count; j++)
                {
                    shortcutEntity.CollectionViews[j].View.CurrentChanged += ButtonShortcutModifierChanged;
                }
            }
        }
        private void UpdateButtonShortcutInProfile(XInputButtonShortcutEntity shortcutToUpdate)
        {
            if (CurrentProfile != null)
            {
                // The row's position is used, because IDs can go stale after removals. Rows that
                // are not in the list, or indexes beyond the end of the profile list, are skipped.
                int index = ButtonShortcutEntities.IndexOf(shortcutToUpdate);
                if (index > -1 && CurrentProfile.ButtonShortcuts.Count > index)
                {
                    CurrentProfile.ButtonShortcuts[index] = shortcutToUpdate.Function;
                }
            }
        }

        /// <summary>
        /// Writes the chosen action's ID into the selected row's function, copies the function into
        /// the profile by row position, calls ManualUpdate on the row collection, and sets
        /// IsChanged. The main button handler below follows the same path for the control.
        /// </summary>
        private void ButtonShortcutFunctionChanged(object sender, EventArgs e)
        {
            ICollectionView view = sender as ICollectionView;
            _selectedButtonShortcutEntity.Function.Func = ((ControlActionData)view.CurrentItem).ID;
            UpdateButtonShortcutInProfile(_selectedButtonShortcutEntity);
            ButtonShortcutEntities.ManualUpdate();
            mainVM.IsChanged = true;
        }
        private void ButtonShortcutMainButtonChanged(object sender, EventArgs e)
        {
            ICollectionView view = sender as ICollectionView;
            _selectedButtonShortcutEntity.Function.Control = ((ButtonItem)view.CurrentItem).PendantButton;
            UpdateButtonShortcutInProfile(_selectedButtonShortcutEntity);
            ButtonShortcutEntities.ManualUpdate();
            mainVM.IsChanged = true;
        }
        private void ButtonShortcutModifierChanged(object sender, EventArgs e)
        {
            ICollectionView source = sender as ICollectionView;
            for (int j = PluginConstants.ShortcutModifiersStartIndex; j < _selectedButtonShortcutEntity.CollectionViews.Count; j++)
            {
                // A modifier may be picked in only one slot of a row. Any other slot showing the
                // same item is reset to position 0 with its handler detached, so the reset does
                // not run this method again. For example, if slot 1 holds M1's button and the user
                // picks it in slot 2, slot 1 goes back to its first item.
                if (!_selectedButtonShortcutEntity.CollectionViews[j].View.Equals(source) && _selectedButtonShortcutEntity.CollectionViews[j].View.CurrentItem.Equals(source.CurrentItem))
                {
                    _selectedButtonShortcutEntity.CollectionViews[j].View.CurrentChanged -= ButtonShortcutModifierChanged;
                    _selectedButtonShortcutEntity.CollectionViews[j].View.MoveCurrentToPosition(0);
                    _selectedButtonShortcutEntity.CollectionViews[j].View.CurrentChanged += ButtonShortcutModifierChanged;
                }
            }
            // The flags are rebuilt from all slots after the duplicates are cleared, so a cleared
            // slot no longer adds its flag.
            _selectedButtonShortcutEntity.Function.ModifiersApplied = CreateModifiersApplied();
            UpdateButtonShortcutInProfile(_selectedButtonShortcutEntity);
            ButtonShortcutEntities.ManualUpdate();
            mainVM.IsChanged = true;
        }

        /// <summary>
        /// The axis version of UpdateAvailableActionsInButtonShortcutEntities, under the axis write
        /// lock.
        /// </summary>
        private void UpdateAvailableActionsInAxisShortcutEntities()
        {
            lockerAxisShortcuts.EnterWriteLock();
            foreach (XInputAxisShortcutEntity entity in AxisShortcutEntities)
            {
                foreach (ControlActionData action in entity.ActionView.View)
                {
                    if (action.ID.Equals(entity.Shortcut.Func))
                    {
                        entity.ActionView.View.MoveCurrentTo(action);
                        break;
                    }
                }
            }
            lockerAxisShortcuts.ExitWriteLock();
        }
        /// <summary>
        /// Moves every axis row's control view back to the control the row stores. It takes the
        /// axis write lock, so it must not be called while that lock is held.
        /// </summary>
        private void UpdateMainButtonsInAxisShortcutEntities()
        {
            lockerAxisShortcuts.EnterWriteLock();
            foreach (XInputAxisShortcutEntity entity in AxisShortcutEntities)
            {
                foreach (ButtonItem button in entity.ControlView.View)
                {
                    if (button.PendantButton.Equals(entity.Shortcut.Control))
                    {
                        entity.ControlView.View.MoveCurrentTo(button);
                        break;
                    }
                }
            }
            lockerAxisShortcuts.ExitWriteLock();
        }
        private void UpdateAxisEntitiesWithNewModifiers()
        {
        }
        /// <summary>
        /// Rebuilds the axis rows from the profile, as FillButtonShortcutEntities does for buttons:
        /// handlers are detached, the rows are cleared, each row ID is set to its profile index,
        /// and the lock is released in finally.
        /// </summary>
        private void FillAxisShortcutEntities()
        {
            lockerAxisShortcuts.EnterWriteLock();
            foreach (XInputAxisShortcutEntity ase in _axisShortcutEntities)
            {
                ase.ActionView.View.CurrentChanged -= AxisShortcutFunctionChanged;
                ase.ControlView.View.CurrentChanged -= AxisShortcutMainButtonChanged;
            }
            _axisShortcutEntities.Clear();
            int num = CurrentProfile.AxisShortcuts.Count;
            try
            {
                for (int i = 0; i < num; i++)
                {
                    AddNewAxisShortcutEntity(CurrentProfile.AxisShortcuts[i], i);
                }
            }
            finally
            {
                lockerAxisShortcuts.ExitWriteLock();
            }
        }
        /// <summary>
        /// Axis rows have no modifier slots. An undefined action gets the first axis action and its
        /// ID is written back. The control list is AxesItems with a filter that accepts every item.
        /// </summary>
        private void AddNewAxisShortcutEntity(AxisShortcutRates shortcut, int number)
        {
            XInputAxisShortcutEntity entity = new XInputAxisShortcutEntity();
            entity.Id = number;
            entity.Shortcut = shortcut;
            CollectionViewEntity view = new CollectionViewEntity(new CollectionViewSource { Source = mainVM.AvailableActions }, ShortcutAxisActionFilter);
            entity.ActionView = view;
            entity.ActionView.View.Refresh();
            if (entity.Shortcut.Func == null || entity.Shortcut.Func.ControlType.Equals(PMControlType.NotDefined))
            {
                view.View.MoveCurrentToPosition(0);
                entity.Shortcut.Func = ((ControlActionData)view.View.CurrentItem).ID;
            }
            else
            {
                foreach (ControlActionData control in entity.ActionView.View)
                {
                    if (control.ID.Equals(shortcut.Func))
                    {
                        entity.ActionView.View.MoveCurrentTo(control);
                        break;
                    }
                }
            }
            entity.ControlView = new CollectionViewEntity(new CollectionViewSource { Source = AxesItems }, ShortcutAxisFilter);
            entity.ControlView.View.Refresh();
            foreach (ButtonItem button in entity.ControlView.View)
            {
                if (button.PendantButton.Equals(shortcut.Control))
                {
                    entity.ControlView.View.MoveCurrentTo(button);
                    break;
                }
            }
            _axisShortcutEntities.Add(entity);
        }
        /// <summary>
        /// Works like AddButtonShortcutEntity: a new empty AxisShortcutRates and its row are
        /// appended at matching positions, the ID is the highest ID plus one, and the new row is
        /// selected.
        /// </summary>
        private void AddAxisShortcutEntity(DataGrid source)
        {
            AxisShortcutRates shortcut = new AxisShortcutRates();
            CurrentProfile.AxisShortcuts.Add(shortcut);
            int nextID = AxisShortcutEntities.Count > 0 ? AxisShortcutEntities.Max(axisEntity => axisEntity.Id) + 1 : 0;
            AddNewAxisShortcutEntity(shortcut, nextID);
            SelectedAxisShortcutEntity = AxisShortcutEntities[AxisShortcutEntities.Count - 1];
            source.UpdateLayout();
            source.ScrollIntoView(source.SelectedItem);
        }
        /// <summary>
        /// Removes the entry and the row at the same index and selects the previous row, as
        /// RemoveButtonShortcutEntity does.
        /// </summary>
        private void RemoveAxisShortcutEntity(XInputAxisShortcutEntity entityToRemove, DataGrid source)
        {
            if (entityToRemove == null) return;
            int index = AxisShortcutEntities.IndexOf(entityToRemove);
            if (CurrentProfile != null && index > -1)
            {
                CurrentProfile.AxisShortcuts.RemoveAt(index);
                AxisShortcutEntities.RemoveAt(index);
                if (AxisShortcutEntities.Count > 0)
                {
                    index -= 1;
                    if (index < 0)
                    {
                        index = 0;
                    }
                    SelectedAxisShortcutEntity = AxisShortcutEntities[index];
                    source.UpdateLayout();
                    source.ScrollIntoView(source.SelectedItem);
                }
            }
        }
        /// <summary>
        /// Writes by the row's position, not its Id, and skips rows not found in the list or
        /// positions beyond the profile list.
        /// </summary>
        private void UpdateAxisShortcutInProfile(XInputAxisShortcutEntity shortcutToUpdate)
        {
            if (CurrentProfile != null)
            {
                int index = AxisShortcutEntities.IndexOf(shortcutToUpdate);
                if (index > -1 && CurrentProfile.AxisShortcuts.Count > index)
                {
                    CurrentProfile.AxisShortcuts[index] = shortcutToUpdate.Shortcut;
                }
            }
        }
        private void AxisShortcutFunctionChanged(object sender, EventArgs e)
        {
            ICollectionView view = sender as ICollectionView;
            _selectedAxisShortcutEntity.Shortcut.Func = ((ControlActionData)view.CurrentItem).ID;
            UpdateAxisShortcutInProfile(_selectedAxisShortcutEntity);
            AxisShortcutEntities.ManualUpdate();
            mainVM.IsChanged = true;
        }
        private void AxisShortcutMainButtonChanged(object sender, EventArgs e)
        {
            ICollectionView view = sender as ICollectionView;
            _selectedAxisShortcutEntity.Shortcut.Control = ((ButtonItem)view.CurrentItem).PendantButton;
            UpdateAxisShortcutInProfile(_selectedAxisShortcutEntity);
            // The axis control handler also moves every axis row's control view back to its stored
            // control after the write.
            UpdateMainButtonsInAxisShortcutEntities();
            AxisShortcutEntities.ManualUpdate();
            mainVM.IsChanged = true;
        }

        #region IPendantControllerViewModel implementation

        /// <summary>
        /// Checks the input in order: null throws ArgumentNullException, a non-XInput device type
        /// throws ArgumentException, and a profile that is not an XInputProfile throws
        /// InvalidOperationException. The reference is stored before UpdateInfoFromProfile runs,
        /// because the loading methods read CurrentProfile.
        /// </summary>
        public void HandleCurrentProfileChanged(PendantProfile profile)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            if (!profile.DeviceType.Equals(PendantInputType.XInput)) throw new ArgumentException(String.Format("{0} device type isn't supported in this context!", "DeviceType"));
            XInputProfile updatedProfile = profile as XInputProfile;
            if (updatedProfile == null) throw new InvalidOperationException(String.Format("Wrong profile format received: {0}", profile.GetType()));
            CurrentProfile = updatedProfile;
            UpdateInfoFromProfile();
        }

        /// <summary>
        /// Called after the available actions change.
        /// </summary>
        public void HandleAvailableControlsUpdated()
        {
            UpdateAvailableActions();
        }

        public void HandleSubscribedControlsUpdated(ControlStatePackage updatedControls)
        {
        }

        #endregion
    }
}
