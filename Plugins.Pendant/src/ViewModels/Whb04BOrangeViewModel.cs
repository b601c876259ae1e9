/*
 * Shows and edits the button and encoder settings of an orange WHB04B pendant profile.
 * HandleCurrentProfileChanged caches the profile, converts its encoder speed for the slider, and
 * creates or refreshes one PendantButtonShortcutEntity per button shortcut. Each entity has its
 * own filtered view over the main view model's available actions. The named button properties find
 * an entity by its control and modifier. A picked action or a finished slider drag is written back
 * into the cached profile and flags the main view model as changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Plugins.Pendant.ViewModels;
using Plugins.Pendant.XHCModule;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;
using Common.Collections;


namespace Plugins.Pendant.ViewModels
{
    public class Whb04BOrangeViewModel : ViewModelBase, IPendantControllerViewModel
    {
        /// <summary>
        /// Resolved in the constructor and used for the available actions, the changed flag and the
        /// forget-device highlight.
        /// </summary>
        private PendantMainViewModel _mainViewModel;

        /// <summary>
        /// Cached pendant profile, which we got from the core.
        /// </summary>
        private Whb04BPendantProfile _currentProfile;

        /// <summary>
        /// Flag used to skip event raises, which are caused by current profile change.
        /// </summary>
        private bool _isUpdatingProfile;
        
        /// <summary>
        /// Slider value in the reversed scale; UpdateEncoderSettings converts the profile value
        /// into it and DragCompleted converts it back.
        /// </summary>
        private double _encoderFullSpeedValue;
        public double EncoderFullSpeedValue
        {
            get
            {
                return _encoderFullSpeedValue;
            }
            set
            {
                _encoderFullSpeedValue = value;
                RaisePropertyChanged("EncoderFullSpeedValue");
            }
        }

        

        /// <summary>
        /// One entity per profile button shortcut, with ID equal to its index in the profile's
        /// ButtonShortcuts. The list is filled on the first profile load and updated in place after
        /// that.
        /// </summary>
        public List<PendantButtonShortcutEntity> BtnShortcutEntities { get; } = new List<PendantButtonShortcutEntity>();

        /// <summary>
        /// Axis entities whose selected action HandleAvailableControlsUpdated resynchronizes under
        /// LockerAxisShortcuts.
        /// </summary>
        public List<PendantAxisShortcutEntity> PendantAxisShortcutEntities { get; } = new List<PendantAxisShortcutEntity>();

        public PendantButtonShortcutEntity FunctionButtonEntity { get; } = new PendantButtonShortcutEntity();

        #region Commands

        /// <summary>
        /// The bool sent by the view turns the main view model's forget-device highlight on or off.
        /// </summary>
        public ICommand HighlightForgetDeviceButtonCommand
        {
            get
            {
                return _highlightForgetDeviceButtonCommand ?? (_highlightForgetDeviceButtonCommand
                           = new RelayCommand<bool>(enable =>
                {
                    _mainViewModel.ForgetThisDeviceIsHighlighted = enable;
                })
                );
            }
        }

        #region Commands for AxisShortcutEntity
        public ICommand EncoderSpeedSliderDragStartedCommand
        {
            get
            {
                return _encoderSpeedSliderDragStartedCommand ?? (_encoderSpeedSliderDragStartedCommand
                    = new RelayCommand<DragStartedEventArgs>(DragStarted)
                );
            }
        }

        public ICommand EncoderSpeedSliderDragCompletedCommand
        {
            get
            {
                return _encoderSpeedSliderDragCompletedCommand ?? (_encoderSpeedSliderDragCompletedCommand
                    = new RelayCommand<DragCompletedEventArgs>(DragCompleted)
                );
            }
        }
        #endregion

        /// <summary>
        /// Raised when a button's action selection changes; PendantButtonFunctionChanged decides
        /// whether the change is stored.
        /// </summary>
        public ICommand PendantButtonFunctionChangedCommand
        {
            get
            {
                return _pendantButtonFunctionChangedCommand ?? (_pendantButtonFunctionChangedCommand
                           = new RelayCommand<PendantButtonShortcutEntity>(PendantButtonFunctionChanged)
                );
            }
        }

        /// <summary>
        /// Sets IsHighlighted on the shortcut entities passed from the view while the pointer is
        /// over a pendant control.
        /// </summary>
        public ICommand PendantControlMouseEnterCommand
        {
            get
            {
                return _pendantControlMouseEnterCommand ?? (_pendantControlMouseEnterCommand
                           = new RelayCommand<IEnumerable<object>>(PendantControlMouseEnter)
                );
            }
        }

        public ICommand PendantControlMouseLeaveCommand
        {
            get
            {
                return _pendantControlMouseLeaveCommand ?? (_pendantControlMouseLeaveCommand
                           = new RelayCommand<IEnumerable<object>>(PendantControlMouseLeave)
                );
            }
        }

        #endregion

        /// <summary>
        /// Unlike the device selection view model, this resolves the main view model even in design
        /// mode.
        /// </summary>
        public Whb04BOrangeViewModel()
        {
            _mainViewModel = SimpleIoc.Default.GetInstance<PendantMainViewModel>();
        }

        #region Event handlers

        #region Encoder speed slider
        
        private ICommand _pendantButtonFunctionChangedCommand;
        private ICommand _pendantControlMouseEnterCommand;
        private ICommand _pendantControlMouseLeaveCommand;
        /// <summary>
        /// Static, so all instances of this view model share the two locks.
        /// </summary>
        private static readonly ReaderWriterLockSlim LockerButtonShortcuts = new ReaderWriterLockSlim();
        private static readonly ReaderWriterLockSlim LockerAxisShortcuts = new ReaderWriterLockSlim();

        private void PendantButtonFunctionChanged(PendantButtonShortcutEntity buttonEntity)
        {
            // A profile load moves the selections, and skipping here stops those moves from being
            // written back or marking the profile as changed.
            if (_isUpdatingProfile)
            {
                return;
            }

            // Covers a null entity and an action view with no current item; in both cases nothing
            // is saved.
            if (buttonEntity?.ActionView.View.CurrentItem == null)
            {
                return;
            }

            CompositeID newShortcut = ((ControlActionData)buttonEntity.ActionView.View.CurrentItem).ID;
            
            // Choosing the action that is already assigned does nothing, so IsChanged is set only
            // for real changes.
            if (buttonEntity.Function.Func.Equals(newShortcut))
            {
                return;
            }

            buttonEntity.Function.Func = newShortcut;

            // Writes the function into the profile slot at the entity's ID, then flags the main
            // view model as changed.
            UpdateButtonShortcutInProfile(buttonEntity);
            _mainViewModel.IsChanged = true;
        }

        private ICommand _encoderSpeedSliderDragStartedCommand;
        private ICommand _encoderSpeedSliderDragCompletedCommand;
        private ICommand _highlightForgetDeviceButtonCommand;

        private static void DragStarted
            (DragStartedEventArgs
                    obj)
        {
        }

        private void DragCompleted(DragCompletedEventArgs obj)
        {
            // Converts the UI value back to profile scale, for example UI 10 gives 40 - 10 + 1 =
            // 31. It is saved only when dragging ends, not on every tick. This is the exact
            // inverse of UpdateEncoderSettings: profile 31 loads as 10.
            _currentProfile.EncoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerMaxDefault - _encoderFullSpeedValue + PluginConstants.WhbEncoderSpeedDividerMinDefault;
            _mainViewModel.IsChanged = true;
        }

        #endregion

        
        #region Buttons

        /// <summary>
        /// A null list does nothing, and items that are not IPendantShortcutEntity are skipped.
        /// </summary>
        private static void PendantControlMouseEnter(IEnumerable<object> buttonEntities)
        {
            if (buttonEntities == null)
            {
                return;
            }

            foreach (object buttonEntity in buttonEntities)
            {
                var entity = buttonEntity as IPendantShortcutEntity;
                if (entity != null)
                {
                    entity.IsHighlighted = true;
                }
            }
        }

        /// <summary>
        /// Counterpart of PendantControlMouseEnter that clears the highlight with the same null and
        /// type checks.
        /// </summary>
        private static void PendantControlMouseLeave(IEnumerable<object> buttonEntities)
        {
            if (buttonEntities == null)
            {
                return;
            }

            foreach (object buttonEntity in buttonEntities)
            {
                var entity = buttonEntity as IPendantShortcutEntity;
                if (entity != null)
                {
                    entity.IsHighlighted = false;
                }
            }
        }

        #endregion

        #endregion

        #region Bindable properties for shortcut entities
        
        /// <summary>
        /// Each property looks up its entity on every get. It returns null if the button has no
        /// control mapping or no entity matches yet.
        /// </summary>
        public PendantButtonShortcutEntity ResetButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.Reset);
            }
        }

        public PendantButtonShortcutEntity StopButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.Stop);
            }
        }

        public PendantButtonShortcutEntity StartButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.Start);
            }
        }

        public PendantButtonShortcutEntity MacroOneButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroOne);
            }
        }

        public PendantButtonShortcutEntity FeedPlusButtonEntity
        {
            get
            {
                // Same physical button as MacroOne, but this entity's shortcut needs modifier M1,
                // so one key carries two functions.
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroOne, ModifierButtons.M1);
            }
        }

        public PendantButtonShortcutEntity MacroTwoButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroTwo);
            }
        }

        public PendantButtonShortcutEntity FeedMinusButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroTwo, ModifierButtons.M1);
            }
        }

        public PendantButtonShortcutEntity MacroThreeButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroThree);
            }
        }

        public PendantButtonShortcutEntity SpindlePlusButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroThree, ModifierButtons.M1);
            }
        }

        public PendantButtonShortcutEntity MacroFourButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroFour);
            }
        }

        public PendantButtonShortcutEntity SpindleMinusButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroFour, ModifierButtons.M1);
            }
        }

        public PendantButtonShortcutEntity MacroFiveButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroFive);
            }
        }

        public PendantButtonShortcutEntity MHomeButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroFive, ModifierButtons.M1);
            }
        }

        public PendantButtonShortcutEntity MacroSixButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroSix);
            }
        }

        public PendantButtonShortcutEntity SafeZButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroSix, ModifierButtons.M1);
            }
        }

        public PendantButtonShortcutEntity MacroSevenButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroSeven);
            }
        }

        public PendantButtonShortcutEntity WHomeButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroSeven, ModifierButtons.M1);
            }
        }

        public PendantButtonShortcutEntity MacroEightButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroEight);
            }
        }

        public PendantButtonShortcutEntity SpindleToggleButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroEight, ModifierButtons.M1);
            }
        }

        public PendantButtonShortcutEntity MacroNineButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroNine);
            }
        }

        public PendantButtonShortcutEntity ProbeZButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroNine, ModifierButtons.M1);
            }
        }

        public PendantButtonShortcutEntity MacroTenButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.MacroTen);
            }
        }

        public PendantButtonShortcutEntity ContinuousButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.Continuous);
            }
        }

        public PendantButtonShortcutEntity StepButtonEntity
        {
            get
            {
                return GetRelatedButtonEntity(Whb04BOrangePendantButton.Step);
            }
        }


        #endregion

        #region Helper methods

        /// <summary>
        /// Maps the button to its PendantControl, then returns the first entity whose control and
        /// applied modifiers both match. For example, MacroOne with M1 gives the FeedPlus entity,
        /// and MacroOne alone gives the MacroOne entity.
        /// </summary>
        private PendantButtonShortcutEntity GetRelatedButtonEntity
            (Whb04BOrangePendantButton btn, ModifierButtons mod = ModifierButtons.None)
        {
            PendantControl control;
            try
            {
                // A missing mapping throws KeyNotFoundException, which is logged as a warning and
                // turned into a null result.
                control = PluginConstants.Whb04BOrangePendantButtonMappings[btn];
            }
            catch (KeyNotFoundException)
            {
                Logger.LogMessage(string.Format("There is no mapped PendantControl for button {0}", btn.ToString()),
                    Logger.Level.Warn,
                    PluginConstants.PluginLabel);
                return null;
            }
            // Before the first profile load the list is empty, so this returns null.
            return BtnShortcutEntities.FirstOrDefault(x => x.Function.Control.Equals(control)
                                                           && x.Function.ModifiersApplied.Equals(mod));
        }
        
        /// <summary>
        /// Filter for the button action views that keeps only actions of control type Button or
        /// NotDefined. Each item is cast directly, so the source may hold only ControlActionData.
        /// </summary>
        private static bool ShortcutButtonActionFilter(object itemObject)
        {
            var itemArg = (ControlActionData)itemObject;
            return itemArg.ID.ControlType == PMControlType.Button
                || itemArg.ID.ControlType == PMControlType.NotDefined;
        }

        public void HandleCurrentProfileChanged(PendantProfile profile)
        {
            // Null input, a profile for another device type and a profile that is not a
            // Whb04BPendantProfile are all rejected before any state changes.
            if (profile == null)
            {
                throw new ArgumentNullException("profile");
            }

            if (!profile.DeviceType.Equals(PendantInputType.Whb04BOrange))
            {
                throw new ArgumentException(string.Format(
                    "{0} device type isn't supported in this context!",
                    nameof(PendantProfile.DeviceType)));
            }
            
            var convertedProfile = profile as Whb04BPendantProfile;
            if (convertedProfile == null)
            {
                throw new InvalidOperationException(
                    string.Format("Wrong profile format received: {0}", profile.GetType()));
            }

            // Set around the updates so the selection changes they cause are ignored by
            // PendantButtonFunctionChanged.
            _isUpdatingProfile = true;

            _currentProfile = convertedProfile;

            // Both updates read _currentProfile, so it has to be assigned before them.
            UpdateEncoderSettings();
            FillPendantButtonShortcutEntities();
            
            _isUpdatingProfile = false;
        }

        /// <summary>
        /// Called when the available actions change; each entity's stored function is selected
        /// again in its view.
        /// </summary>
        public void HandleAvailableControlsUpdated()
        {
            UpdateAvailableActionsInPendantButtonShortcutEntities();
            UpdateAvailableActionsInPendantAxisShortcutEntities();
        }

        public void HandleSubscribedControlsUpdated(ControlStatePackage updatedControls)
        {
        }

        private void UpdateButtonShortcutInProfile(PendantButtonShortcutEntity shortcutToUpdate)
        {
            // Skipped when no profile is loaded or when the ID is past the end of ButtonShortcuts.
            if (_currentProfile != null && _currentProfile.ButtonShortcuts.Count > shortcutToUpdate.ID)
            {
                _currentProfile.ButtonShortcuts[shortcutToUpdate.ID] = shortcutToUpdate.Function;
            }
        }

        private void UpdateAvailableActionsInPendantButtonShortcutEntities()
        {
            // Takes the same write lock as FillPendantButtonShortcutEntities, so the two do not
            // move current items at the same time.
            LockerButtonShortcuts.EnterWriteLock();
            foreach (PendantButtonShortcutEntity shortcut in BtnShortcutEntities)
            {
                // Makes current the action whose ID equals the stored function; if none matches,
                // the current item is left as it was.
                foreach (object actionObj in shortcut.ActionView.View)
                {
                    if (((ControlActionData)actionObj).ID.Equals(shortcut.Function.Func))
                    {
                        shortcut.ActionView.View.MoveCurrentTo(actionObj);
                        break;
                    }
                }
            }
            LockerButtonShortcuts.ExitWriteLock();
        }

        private void UpdateAvailableActionsInPendantAxisShortcutEntities()
        {
            LockerAxisShortcuts.EnterWriteLock();
            foreach (PendantAxisShortcutEntity axis in PendantAxisShortcutEntities)
            {
                foreach (ControlActionData actionData in axis.ActionView.View)
                {
                    if (actionData.ID.Equals(axis.Shortcut.Func))
                    {
                        axis.ActionView.View.MoveCurrentTo(actionData);
                        break;
                    }
                }
            }
            LockerAxisShortcuts.ExitWriteLock();
        }

        private void UpdateEncoderSettings()
        {
            // Reverses the stored value for the slider, for example profile 31 gives 40 - 31 + 1 =
            // 10.
            EncoderFullSpeedValue = (PluginConstants.WhbEncoderSpeedDividerMaxDefault - _currentProfile.EncoderFullSpeedValue) + PluginConstants.WhbEncoderSpeedDividerMinDefault;
        }

        private void FillPendantButtonShortcutEntities()
        {
            // The first load creates the entities, and later loads keep the same entity objects
            // and only update them.
            LockerButtonShortcuts.EnterWriteLock();
            try
            {
                // A count of 0 means no profile has been loaded into this instance yet.
                if (BtnShortcutEntities.Count == 0)
                {
                    for (int i = 0; i < _currentProfile.ButtonShortcuts.Count; i++)
                    {
                        AddButtonShortcutEntity(_currentProfile.ButtonShortcuts[i], i);
                    }
                }
                else
                {
                    UpdateButtonShortcutEntities(_currentProfile.ButtonShortcuts);
                }
            }
            finally
            {
                LockerButtonShortcuts.ExitWriteLock();
            }
        }

        private void AddButtonShortcutEntity(ButtonFunction function, int number)
        {
            var entity = new PendantButtonShortcutEntity
            {
                ID = number,
                Function = function
            };

            // Each entity gets its own CollectionViewSource over the shared AvailableActions, so
            // each button keeps its own current item.
            var viewSource = new CollectionViewSource() { Source = _mainViewModel.AvailableActions };
            var actionEntity = new CollectionViewEntity(viewSource, ShortcutButtonActionFilter);
            // Refresh applies the filter before the current item is read or moved.
            actionEntity.View.Refresh();

            // An undefined function takes the first filtered action and copies its ID into the
            // function, so the function and the selected action agree.
            if (entity.Function.Func.ControlType.Equals(PMControlType.NotDefined))
            {
                actionEntity.View.MoveCurrentToPosition(0);
                entity.Function.Func = ((ControlActionData)actionEntity.View.CurrentItem).ID; //Sync the func with available actions
            }
            else
            {
                // Otherwise the matching action is selected; if none matches, the view keeps its
                // default current item.
                foreach (object actionObj in actionEntity.View)
                {
                    if (((ControlActionData)actionObj).ID.Equals(function.Func))
                    {
                        actionEntity.View.MoveCurrentTo(actionObj);
                        break;
                    }
                }
            }

            entity.ActionView = actionEntity;
            BtnShortcutEntities.Add(entity);
        }

        /// <summary>
        /// For each entity, takes the new shortcut that Equals its current function, then selects
        /// the action matching that function's Func. An entity with no equal shortcut keeps the
        /// function it already has.
        /// </summary>
        private void UpdateButtonShortcutEntities(List<ButtonFunction> newShortcuts)
        {
            int entitiesCount = BtnShortcutEntities.Count;
            int shortcutsCount = newShortcuts.Count;
            for (int i = 0; i < entitiesCount; i++)
            {
                for (int j = 0; j < shortcutsCount; j++)
                {
                    if (BtnShortcutEntities[i].Function.Equals(newShortcuts[j]))
                    {
                        BtnShortcutEntities[i].Function = newShortcuts[j];
                        break;
                    }
                }

                // Runs even when no new shortcut matched, so the view is brought in line with the
                // entity's current function.
                foreach (object actionObj in BtnShortcutEntities[i].ActionView.View)
                {
                    if (((ControlActionData)actionObj).ID.Equals(BtnShortcutEntities[i].Function.Func))
                    {
                        BtnShortcutEntities[i].ActionView.View.MoveCurrentTo(actionObj);
                        break;
                    }
                }
            }
        }
        #endregion



    }
}
