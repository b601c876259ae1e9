using Common.Collections;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Shared.Enumerations;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Plugins.Pendant.Abstract;

namespace Plugins.Pendant.ViewModels
{
    public class Whb04BGrayViewModel : ViewModelBase, IPendantControllerViewModel
    {
        /// <summary>
        /// These locks are static, so they guard all instances at once. lockerAxisShortcuts is
        /// never taken here.
        /// </summary>
        private static ReaderWriterLockSlim lockerButtonShortcuts = new ReaderWriterLockSlim();
        private static ReaderWriterLockSlim lockerAxisShortcuts = new ReaderWriterLockSlim();

        public Whb04BGrayViewModel()
        {
            // The main view model must be registered in SimpleIoc before this is constructed.
            // Otherwise GetInstance throws.
            mainVM = SimpleIoc.Default.GetInstance<PendantMainViewModel>();
        }

        #region Private variables

        private bool                                   updatingProfile;
        private PendantMainViewModel                   mainVM;
        private readonly PendantControls               controls                       = SimpleIoc.Default.GetInstance<PendantControls>();
        private Whb04BPendantProfile                   _currentProfile;
        private List<PendantButtonShortcutEntity>      _pendantButtonShortcutEntities = new List<PendantButtonShortcutEntity>();
        private List<PendantAxisShortcutEntity>        _pendantAxisShortcutEntities   = new List<PendantAxisShortcutEntity>();
        private PendantButtonShortcutEntity            _functionShortcutEntity        = new PendantButtonShortcutEntity();
        private double                                 _encoderFullSpeedValue;
        private Dictionary<CompositeID, MinMaxPair>    defaultFunctionMinMaxValues    = new Dictionary<CompositeID, MinMaxPair>();
        private ICommand _pendantButtonFunctionChangedCommand;
        private ICommand _pendantControlMouseEnterCommand;
        private ICommand _pendantControlMouseLeaveCommand;
        private ICommand _encoderSpeedSliderDragStartedCommand;
        private ICommand _encoderSpeedSliderDragCompletedCommand;
        private ICommand _highlightForgetDeviceButtonCommand;

        #endregion Private variables

        #region Exposed bindings

        public ICommand HighlightForgetDeviceButtonCommand
        {
            // The bool argument becomes the highlight state directly: true turns it on, false
            // turns it off.
            get { return _highlightForgetDeviceButtonCommand ?? (_highlightForgetDeviceButtonCommand = new RelayCommand<bool>((enable) => { mainVM.ForgetThisDeviceIsHighlighted = enable; })); }
        }
        public ICommand EncoderSpeedSliderDragStartedCommand
        {
            get { return _encoderSpeedSliderDragStartedCommand ?? (_encoderSpeedSliderDragStartedCommand = new RelayCommand<DragStartedEventArgs>((obj) => DragStarted(obj))); }
        }
        public ICommand EncoderSpeedSliderDragCompletedCommand
        {
            get { return _encoderSpeedSliderDragCompletedCommand ?? (_encoderSpeedSliderDragCompletedCommand = new RelayCommand<DragCompletedEventArgs>((obj) => DragCompleted(obj))); }
        }
        public ICommand PendantButtonFunctionChangedCommand
        {
            get { return _pendantButtonFunctionChangedCommand ?? (_pendantButtonFunctionChangedCommand = new RelayCommand<PendantButtonShortcutEntity>(PendantButtonFunctionChanged)); }
        }
        public ICommand PendantControlMouseEnterCommand
        {
            get { return _pendantControlMouseEnterCommand ?? (_pendantControlMouseEnterCommand = new RelayCommand<IEnumerable<object>>(PendantControlMouseEnter)); }
        }
        public ICommand PendantControlMouseLeaveCommand
        {
            get { return _pendantControlMouseLeaveCommand ?? (_pendantControlMouseLeaveCommand = new RelayCommand<IEnumerable<object>>(PendantControlMouseLeave)); }
        }

        #region Profile shortcut submodels

        /// <summary>
        /// Access Reset button.
        /// </summary>
        public PendantButtonShortcutEntity ResetButtonEntity
        {
            // Unlike the other accessors, this one does not filter on modifiers. If Reset has
            // several entries, the first one in list order is returned.
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Reset])); }
        }

        /// <summary>
        /// Access STOP button.
        /// </summary>
        public PendantButtonShortcutEntity StopButtonEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Stop]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access STOP button with primaryModifier.
        /// </summary>
        public PendantButtonShortcutEntity StopButtonSecondEntity
        {
            // "Second" means any non-zero modifier set, not a specific modifier. With several
            // modified entries for one button, only the first is returned.
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Stop]) && ((byte)x.Function.ModifiersApplied != 0)); }
        }

        /// <summary>
        /// Access RESTART button.
        /// </summary>
        public PendantButtonShortcutEntity StartButtonEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Start]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access RESTART button with primaryModifier.
        /// </summary>
        public PendantButtonShortcutEntity StartButtonSecondEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Start]) && ((byte)x.Function.ModifiersApplied != 0)); }
        }

        /// <summary>
        /// Access F+ button
        /// </summary>
        public PendantButtonShortcutEntity FeedPlusButtonEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.FeedPlus]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access F+ button with primaryModifier.
        /// </summary>
        public PendantButtonShortcutEntity FeedPlusButtonSecondEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.FeedPlus]) && ((byte)x.Function.ModifiersApplied != 0)); }
        }

        /// <summary>
        /// Access F- button.
        /// </summary>
        public PendantButtonShortcutEntity FeedMinusButtonEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.FeedMinus]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access F- button with primaryModifier.
        /// </summary>
        public PendantButtonShortcutEntity FeedMinusButtonSecondEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.FeedMinus]) && ((byte)x.Function.ModifiersApplied != 0)); }
        }

        /// <summary>
        /// Access S+ button.
        /// </summary>
        public PendantButtonShortcutEntity SpindlePlusButtonEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindlePlus]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access S+ button with primaryModifier.
        /// </summary>
        public PendantButtonShortcutEntity SpindlePlusButtonSecondEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindlePlus]) && ((byte)x.Function.ModifiersApplied != 0)); }
        }

        /// <summary>
        /// Access S- button.
        /// </summary>
        public PendantButtonShortcutEntity SpindleMinusButtonEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindleMinus]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access S- button with primaryModifier.
        /// </summary>
        public PendantButtonShortcutEntity SpindleMinusButtonSecondEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindleMinus]) && ((byte)x.Function.ModifiersApplied != 0)); }
        }

        /// <summary>
        /// Access Machine_X0Y0Z0 axis zero button.
        /// </summary>
        public PendantButtonShortcutEntity MachineOriginButtonEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.MOrigin]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access Machine_X0Y0Z0 axis zero button with primaryModifier.
        /// </summary>
        public PendantButtonShortcutEntity MachineOriginButtonSecondEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.MOrigin]) && ((byte)x.Function.ModifiersApplied != 0)); }
        }

        /// <summary>
        /// Access Divider button.
        /// </summary>
        public PendantButtonShortcutEntity DivideByTwoButtonEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SafeZ]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access Divider button with primaryModifier.
        /// </summary>
        public PendantButtonShortcutEntity DivideByTwoButtonSecondEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SafeZ]) && ((byte)x.Function.ModifiersApplied != 0)); }
        }

        /// <summary>
        /// Access WORK 0/OFFSET button.
        /// </summary>
        public PendantButtonShortcutEntity WorkOriginButtonEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.WOrigin]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access WORK 0/OFFSET button with primaryModifier.
        /// </summary>
        public PendantButtonShortcutEntity WorkOriginButtonSecondEntity
        {
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.WOrigin]) && ((byte)x.Function.ModifiersApplied != 0)); }
        }

        /// <summary>
        /// Access dedicated spindle toggle shortcut entity
        /// </summary>
        public PendantButtonShortcutEntity SpindleToggleButtonEntity
        {
            // This returns null when the profile has no unmodified SpindleToggle entry. Bindings
            // must allow for that.
            get { return _pendantButtonShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindleToggle]) && x.Function.ModifiersApplied == ModifierButtons.None); }
        }

        /// <summary>
        /// Access function button shortcut entity
        /// </summary>
        public PendantButtonShortcutEntity FunctionButtonEntity
        {
            // This is a fixed placeholder entity. It is never filled from the profile.
            get { return _functionShortcutEntity; }
        }
        #endregion

        public List<PendantButtonShortcutEntity> PendantButtonShortcutEntities
        {
            get { return _pendantButtonShortcutEntities; }
            set
            {
                // The check compares references. Setting the same list instance again raises
                // nothing, even if its contents changed.
                if (_pendantButtonShortcutEntities != value)
                {
                    _pendantButtonShortcutEntities = value;
                    RaisePropertyChanged("PendantButtonShortcutEntities");
                }
            }
        }
        public List<PendantAxisShortcutEntity> PendantAxisShortcutEntities
        {
            get { return _pendantAxisShortcutEntities; }
            set
            {
                if (_pendantAxisShortcutEntities != value)
                {
                    _pendantAxisShortcutEntities = value;
                    RaisePropertyChanged("PendantAxisShortcutEntities");
                }
            }
        }

        public double EncoderFullSpeedValue
        {
            get { return _encoderFullSpeedValue; }
            set
            {
                _encoderFullSpeedValue = value;
                RaisePropertyChanged("EncoderFullSpeedValue");
            }
        }
        #endregion Exposed bindings

        #region State changes

        /// <summary>
        /// Creteria for actions available on button shortcut entity
        /// </summary>
        /// <param name="itemObject"></param>
        private bool ShortcutButtonActionFilter(object itemObject)
        {
            // The cast assumes the view holds only ControlActionData. Any other item type throws
            // here.
            var item = (ControlActionData)itemObject;
            // NotDefined stays in both filters, so every control can be set back to no action.
            return item.ID.ControlType == PMControlType.Button || item.ID.ControlType == PMControlType.NotDefined;
        }

        /// <summary>
        /// Creteria for actions available on axis shortcut entity
        /// </summary>
        /// <param name="itemObject"></param>
        private bool ShortcutAxisActionFilter(object itemObject)
        {
            var item = (ControlActionData)itemObject;
            return item.ID.ControlType == PMControlType.NumVal || item.ID.ControlType == PMControlType.NotDefined;
        }

        #endregion State changes

        #region Binding action functions

        private void DragStarted(DragStartedEventArgs obj)
        {
            //nothing so far
        }

        private void DragCompleted(DragCompletedEventArgs obj)
        {
            // we need inverted value
            _currentProfile.EncoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerMaxDefault - _encoderFullSpeedValue + PluginConstants.WhbEncoderSpeedDividerMinDefault;
            mainVM.IsChanged = true;
        }

        /// <summary>
        /// updates available actions for updated control changes
        /// </summary>
        private void UpdateAvailableActions()
        {
            //Again, we update only shortcuts in case of any new DiagnosticDevices or MoCo connected
            UpdateAvailableActionsInPendantButtonShortcutEntities();
        }

        #region Mouse Hover behaviour

        //we should save previous Highlighted flag values as for now we might have the same shortcut on more than a single button
        private void PendantControlMouseEnter(IEnumerable<object> buttonEntities)
        {
            if (buttonEntities != null)
            {
                foreach (object obj in buttonEntities)
                {
                    // Items that are not IPendantShortcutEntity are skipped, so a mixed or partly
                    // null parameter list is allowed.
                    IPendantShortcutEntity entity = obj as IPendantShortcutEntity;
                    if (entity != null)
                        entity.IsHighlighted = true;
                }
            }
        }

        /// <summary>
        /// On leave with a mouse we need to reset its Highlight value
        /// </summary>
        /// <param name="buttonEntities"></param>
        private void PendantControlMouseLeave(IEnumerable<object> buttonEntities)
        {
            if (buttonEntities != null)
            {
                foreach (object obj in buttonEntities)
                {
                    IPendantShortcutEntity entity = obj as IPendantShortcutEntity;
                    if (entity != null)
                        entity.IsHighlighted = false;
                }
            }
        }
        #endregion Mouse Hover behaviour

        #region Internal work
        /// <summary>
        /// Fill the bindings of ShortcutEntities (List<PendantButtonShortcutEntity>)
        /// </summary>
        /// <param name="profile">Profile Settings</param>
        private void FillPendantButtonShortcutEntities(Whb04BPendantProfile profile)
        {
            // The lock is static, so it is shared by all instances of this view model. It is
            // released in finally, so an exception inside does not leave it held.
            lockerButtonShortcuts.EnterWriteLock();
            try
            {
                //plugin first starts. We need to add entities to the list of shortcuts
                if (_pendantButtonShortcutEntities.Count == 0)
                {
                    for (int i = 0, count = profile.ButtonShortcuts.Count; i < count; i++)
                        AddButtonShortcutEntity(profile.ButtonShortcuts[i], i);
                }
                //plugin started and ShortcutEntites is already filled with objects
                else
                {
                    UpdateButtonShortcutEntities(profile.ButtonShortcuts);
                }
            }
            finally
            {
                lockerButtonShortcuts.ExitWriteLock();
            }
        }

        /// <summary>
        /// This one updates only Action View for a case when Pendant Profile is loaded AFTER an PendantButtonShortcutEntity objects are created.
        /// Also you need to call this one when list of available actions changes (like connection with new controllers)
        /// </summary>
        /// <param name="newShortcuts">New Shortcuts objects</param>
        private void UpdateButtonShortcutEntities(List<ButtonFunction> newShortcuts)
        {
            // Entities are matched to new functions with ButtonFunction.Equals, not by position.
            // An entity with no match keeps its old Function object and only has its selection
            // re-synced. New functions with no entity are not added.
            int entitiesCount = _pendantButtonShortcutEntities.Count;
            int shortcutsCount = newShortcuts.Count;

            for (int i = 0; i < entitiesCount; i++)
            {
                for (int j = 0; j < shortcutsCount; j++)
                {
                    if (_pendantButtonShortcutEntities[i].Function.Equals(newShortcuts[j]))
                    {
                        // The profile's object replaces the entity's Function. Later edits to
                        // Function.Func then change the loaded profile directly.
                        _pendantButtonShortcutEntities[i].Function = newShortcuts[j];
                        break;
                    }
                }

                // This points the entity's selected action at the function's current Func. If no
                // action matches, the current item is left unchanged.
                foreach (var obj in _pendantButtonShortcutEntities[i].ActionView.View)
                {
                    if (((ControlActionData)obj).ID.Equals((_pendantButtonShortcutEntities[i].Function.Func)))
                    {
                        _pendantButtonShortcutEntities[i].ActionView.View.MoveCurrentTo(obj);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Add shortcut entity
        /// </summary>
        /// <param name="function"></param>
        /// <param name="number"></param>
        private void AddButtonShortcutEntity(ButtonFunction function, int number)
        {
            PendantButtonShortcutEntity shortcutEntity = new PendantButtonShortcutEntity();
            shortcutEntity.ID       = number;
            shortcutEntity.Function = function;

            // Each entity gets its own view over the shared AvailableActions. That gives it an
            // independent current item, filtered to button actions and NotDefined.
            CollectionViewEntity collView = new CollectionViewEntity(new CollectionViewSource() { Source = mainVM.AvailableActions }, ShortcutButtonActionFilter);
            collView.View.Refresh();

            // An unassigned function is pointed at position 0. That relies on the first available
            // action being the NotDefined entry, and it writes that entry's ID back into the
            // function.
            if (shortcutEntity.Function.Func.ControlType.Equals(PMControlType.NotDefined))
            {
                //first action in a list of available actions has type NotDefined, it is important!
                collView.View.MoveCurrentToPosition(0);
                // If the filtered view is empty, CurrentItem is null and this cast throws on .ID.
                shortcutEntity.Function.Func = ((ControlActionData)collView.View.CurrentItem).ID;
            }
            else
            {
                foreach (var obj in collView.View)
                {
                    if (((ControlActionData)obj).ID.Equals(function.Func))
                    {
                        collView.View.MoveCurrentTo(obj);
                        break;
                    }
                }
            }

            shortcutEntity.ActionView = collView;
            _pendantButtonShortcutEntities.Add(shortcutEntity);
        }

        /// <summary>
        /// When we change action for ButtonShortcutfunctions we need to set it to Settings as well and mark as modified
        /// </summary>
        /// <param name="buttonEntity">Button Entity</param>
        private void PendantButtonFunctionChanged(PendantButtonShortcutEntity buttonEntity)
        {
            //We check if any shortcut is changed
            if (!updatingProfile)
            {
                // A null entity, or no current selection, is ignored. A transient null selection
                // while the view refreshes does not clear the assignment.
                if (buttonEntity != null && buttonEntity.ActionView.View.CurrentItem != null)
                {
                    CompositeID newShortcutID = ((ControlActionData)buttonEntity.ActionView.View.CurrentItem).ID;
                    //if new action is *really* new and not the old one selected we set it to Shortcut entity and set IsChanged flag to true
                    if (!buttonEntity.Function.Func.Equals(newShortcutID))
                    {
                        buttonEntity.Function.Func = newShortcutID;
                        UpdateButtonShortcutInProfile(buttonEntity);
                        mainVM.IsChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Updates Button shortcuts inside Profile
        /// </summary>
        /// <param name="shortcutToUpdate">PendantButtonShortcut object</param>
        private void UpdateButtonShortcutInProfile(PendantButtonShortcutEntity shortcutToUpdate)
        {
            if (_currentProfile != null)
            {
                // The write is skipped when the ID is past the end of the profile's list. This can
                // happen when the profile has fewer shortcuts than there are entities.
                if (_currentProfile.ButtonShortcuts.Count > shortcutToUpdate.ID)
                    _currentProfile.ButtonShortcuts[shortcutToUpdate.ID] = shortcutToUpdate.Function;
            }
        }

        /// <summary>
        /// This one updates only Action View for a case when Pendant Profile is loaded AFTER an PendantButtonShortcutEntity objects are created.
        /// Also you need to call this one when list of available actions changes (like connection with new controllers)
        /// </summary>
        private void UpdateAvailableActionsInPendantButtonShortcutEntities()
        {
            // This only re-selects each entity's action after AvailableActions changes. It matches
            // by ID, because the views' items may be new objects. It does not rebuild the views.
            lockerButtonShortcuts.EnterWriteLock();
            //we need the following code to handle a case where we re-add actions to the shortcut entities
            foreach (PendantButtonShortcutEntity buttonShortcutEntity in PendantButtonShortcutEntities)
            {
                foreach (var obj in buttonShortcutEntity.ActionView.View)
                {
                    if(((ControlActionData)obj).ID.Equals(buttonShortcutEntity.Function.Func))
                    {
                        buttonShortcutEntity.ActionView.View.MoveCurrentTo(obj);
                        break;
                    }
                }
            }
            lockerButtonShortcuts.ExitWriteLock();
        }

        #endregion Internal work

        #endregion Binding action functions

        #region Handlers

        public void HandleCurrentProfileChanged(PendantProfile profile)
        {
            if (profile == null)
                throw new ArgumentNullException("profile");

            // The type is checked before the cast below, so a profile of another device fails with
            // a distinct error.
            if (!profile.DeviceType.Equals(PendantInputType.Whb04BGray))
                throw new ArgumentException(String.Format("Such a device type {0} is not supported in this context!", "DeviceType"));

            Whb04BPendantProfile newModel = profile as Whb04BPendantProfile;
            if (newModel == null)
                throw new InvalidOperationException(String.Format("Wrong profile format received: {0}", profile.GetType()));

            _currentProfile = newModel;
            // While this flag is set, PendantButtonFunctionChanged ignores selection changes.
            // Filling the entities moves each ActionView's current item, which can fire that
            // command. Without the flag a load would look like user edits, write back into the
            // profile and set IsChanged.
            updatingProfile = true;
            // The slider shows the inverse of the stored value. Load maps a stored value s to 40 -
            // s + 1, so s = 10 shows as 31. Save in DragCompleted maps a slider value v to 40 - v
            // + 1, so v = 31 stores 10 again. Keep the two directions in
            // step if either one changes.
            EncoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerMaxDefault - _currentProfile.EncoderFullSpeedValue + PluginConstants.WhbEncoderSpeedDividerMinDefault;
            // Entities are created on the first load and only updated in place after that. This
            // keeps the collection views bound in XAML.
            FillPendantButtonShortcutEntities(_currentProfile);
            // This is not in a finally block. If filling throws, the flag stays true and later
            // user edits are ignored.
            updatingProfile = false;
        }

        public void HandleAvailableControlsUpdated() 
        {
            UpdateAvailableActions();
        }
        public void HandleSubscribedControlsUpdated(ControlStatePackage updatedControls) 
        {
            //not implemented so far
        }

        #endregion
    }
}
