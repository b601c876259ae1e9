using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Common.Collections;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Shared.Enumerations;
using Shared.Models;

namespace Plugins.Pendant.ViewModels
{
    /// <summary>
    /// ViewModel for the Whb04L Pendant Control Bar.
    /// </summary>
    public class Whb04LViewModel : ViewModelBase, IPendantControllerViewModel
    {
        #region Global Private Fields

        /// <summary>
        /// To indicate that we're in the build profile process. Used to disable the update of the models
        /// while we're in the profiling process.
        /// </summary>
        private bool updatingProfile = false;

        /// <summary>
        /// List of the Pendant Buttons and their only function field. Will update to all control "function" indexes in the current profile
        /// </summary>
        private List<PendantButtonShortcutEntity> _pendantButtonShortcutEntities = new List<PendantButtonShortcutEntity>();

        /// <summary>
        /// List of the Pendant Axis and their only function field. Will update to all control "function" indexes in the current profile
        /// </summary>
        private List<PendantAxisShortcutEntity> _pendantAxisShortcutEntities = new List<PendantAxisShortcutEntity>();

        /// <summary>
        /// Holds the default min and max value as saved in the config file for appropriate axes
        /// </summary>
        private Dictionary<CompositeID, MinMaxPair> defaultFunctionMinMaxValues = new Dictionary<CompositeID, MinMaxPair>();

        /// <summary>
        /// The main pendant view model.
        /// </summary>
        private PendantMainViewModel mainVM;

        /// <summary>
        /// Represents the currently loaded profile.
        /// </summary>
        private Whb04LPendantProfile currentProfile;

        /// <summary>
        /// Holds the physical control states, to pass to the various windows
        /// as required.
        /// </summary>
        private PendantControls controls = SimpleIoc.Default.GetInstance<PendantControls>();

        /// <summary>
        /// For multi-threaded asynchronous access to the Pendant and Axis Shortcut Buttons
        /// </summary>
        private static ReaderWriterLockSlim lockerButtonShortcuts = new ReaderWriterLockSlim();

        /// <summary>
        /// For multi-threaded asynchronous access to the Pendant and Axis Shortcut Buttons
        /// </summary>
        private static ReaderWriterLockSlim lockerAxisShortcuts = new ReaderWriterLockSlim();
        #endregion

        #region Backgrounds to the Public properties

        /// <summary>
        /// The 40 - _encoderFullSpeedValue is the number of pulses per encoder aka Number of Acceleration Steps Selected
        /// </summary>
        private double _encoderFullSpeedValue;
        private ICommand _pendantButtonFunctionChangedCommand;
        private ICommand _pendantControlMouseEnterCommand;
        private ICommand _pendantControlMouseLeaveCommand;
        private ICommand _encoderSpeedSliderDragStartedCommand;
        private ICommand _encoderSpeedSliderDragCompletedCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// The main view model is fetched once from the container. DragCompleted and
        /// PendantButtonFunctionChanged use it to set IsChanged, and AddButtonShortcutEntity uses
        /// it to build each action list.
        /// </summary>
        public Whb04LViewModel()
        {
            mainVM = SimpleIoc.Default.GetInstance<PendantMainViewModel>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Get a command that will respond to the dragging events on the encoder speed slider
        /// </summary>
        public ICommand EncoderSpeedSliderDragStartedCommand
        {
            get
            {
                return this._encoderSpeedSliderDragStartedCommand ??
                       (this._encoderSpeedSliderDragStartedCommand = new RelayCommand<DragStartedEventArgs>(this.DragStarted));
            }
        }

        /// <summary>
        /// Get a command that will respond to the dragging events on the encoder speed slider
        /// </summary>
        public ICommand EncoderSpeedSliderDragCompletedCommand
        {
            get
            {
                return this._encoderSpeedSliderDragCompletedCommand ??
                       (this._encoderSpeedSliderDragCompletedCommand = new RelayCommand<DragCompletedEventArgs>(this.DragCompleted));
            }
        }

        /// <summary>
        /// Get a command that will respond to the functions dropdown's SelectionChanged event
        /// </summary>
        public ICommand PendantButtonFunctionChangedCommand
        {
            get
            {
                return this._pendantButtonFunctionChangedCommand ??
                       (this._pendantButtonFunctionChangedCommand = new RelayCommand<PendantButtonShortcutEntity>(this.PendantButtonFunctionChanged));
            }
        }

        /// <summary>
        /// Get a command that will respond to the button visuals' MouseEnter event
        /// </summary>
        public ICommand PendantControlMouseEnterCommand
        {
            get
            {
                return this._pendantControlMouseEnterCommand ??
                       (this._pendantControlMouseEnterCommand = new RelayCommand<IPendantShortcutEntity>(this.PendantControlMouseEnter));
            }
        }

        /// <summary>
        /// Get a command that will respond to the button visuals' MouseLeave event
        /// </summary>
        public ICommand PendantControlMouseLeaveCommand
        {
            get
            {
                return this._pendantControlMouseLeaveCommand ??
                       (this._pendantControlMouseLeaveCommand = new RelayCommand<IPendantShortcutEntity>(this.PendantControlMouseLeave));
            }
        }

        /// <summary>
        /// Get the "RESET" button entity.
        /// </summary>
        public PendantButtonShortcutEntity ResetButtonEntity
        {
            get
            {
                // First throws if no entity is bound to this control. That happens when the
                // profile has no such button, or before any profile has been loaded. The same
                // applies to all the button entity getters below.
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Reset]));
            }
        }

        /// <summary>
        /// Get the "STOP" button entity.
        /// </summary>
        public PendantButtonShortcutEntity StopButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Stop]));
            }
        }

        /// <summary>
        /// Get the "Start" button entity.
        /// </summary>
        public PendantButtonShortcutEntity StartButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Start]));
            }
        }

        /// <summary>
        /// Get the "Go To Zero" button entity.
        /// </summary>
        public PendantButtonShortcutEntity GoToZeroButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.GoToZero]));
            }
        }

        /// <summary>
        /// Get the "Spindle" (+) button entity.
        /// </summary>
        public PendantButtonShortcutEntity SpindleButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Spindle]));
            }
        }

        /// <summary>
        /// Get the "Divide By Two" button entity.
        /// </summary>
        public PendantButtonShortcutEntity DivideByTwoButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.DivideByTwo]));
            }
        }

        /// <summary>
        /// Get the "Go Home" button entity.
        /// </summary>
        public PendantButtonShortcutEntity GoHomeButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.GoHome]));
            }
        }

        /// <summary>
        /// Get the "Macro 1" button entity.
        /// </summary>
        public PendantButtonShortcutEntity Macro1ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro1]));
            }
        }

        /// <summary>
        /// Get the "STEP" button entity.
        /// </summary>
        public PendantButtonShortcutEntity StepButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Step]));
            }
        }

        /// <summary>
        /// Get the "REWIND" button entity.
        /// </summary>
        public PendantButtonShortcutEntity RewindButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Rewind]));
            }
        }

        /// <summary>
        /// Get the "Probe Z" button entity.
        /// </summary>
        public PendantButtonShortcutEntity ProbeZButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.ProbeZ]));
            }
        }

        /// <summary>
        /// Get the "0_AXIS" button entity.
        /// </summary>
        public PendantButtonShortcutEntity ZeroAxisButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.ZeroAxis]));
            }
        }

        /// <summary>
        /// Get the "SAVED_Z" button entity.
        /// </summary>
        public PendantButtonShortcutEntity SafeZButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.SafeZ]));
            }
        }

        /// <summary>
        /// Get the "Macro 2" button entity.
        /// </summary>
        public PendantButtonShortcutEntity Macro2ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro2]));
            }
        }

        /// <summary>
        /// Get the "Macro 3" (+) button entity.
        /// </summary>
        public PendantButtonShortcutEntity Macro3ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro3]));
            }
        }

        /// <summary>
        /// Get the "Macro 6" button entity.
        /// </summary>
        public PendantButtonShortcutEntity Macro6ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro6]));
            }
        }

        /// <summary>
        /// Get the "Macro 7" button entity.
        /// </summary>
        public PendantButtonShortcutEntity Macro7ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro7]));
            }
        }

        /// <summary>
        /// Get the "MPG 100%" button entity.
        /// </summary>
        public PendantButtonShortcutEntity MPGButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.WhbPendantButtonMappings[WHBPendantControl.MPG]));
            }
        }

        /// <summary>
        /// Get/set the list of pendant button shortcut entities.
        /// </summary>
        public List<PendantButtonShortcutEntity> PendantButtonShortcutEntities
        {
            get
            {
                return _pendantButtonShortcutEntities;
            }
            // Replacing the list raises a change notification, but the entities' IDs still refer
            // to profile positions.
            set
            {
                if (_pendantButtonShortcutEntities != value)
                {
                    _pendantButtonShortcutEntities = value;
                    RaisePropertyChanged("PendantButtonShortcutEntities");
                }
            }
        }

        /// <summary>
        /// Get/set the list of pendant axis shortcut entities.
        /// </summary>
        public List<PendantAxisShortcutEntity> PendantAxisShortcutEntities
        {
            get
            {
                return _pendantAxisShortcutEntities;
            }
            set
            {
                if (_pendantAxisShortcutEntities != value)
                {
                    _pendantAxisShortcutEntities = value;
                    RaisePropertyChanged("PendantAxisShortcutEntities");
                }
            }
        }

        /// <summary>
        /// Get/set the pulses per revolution for Encoder slider control.
        /// </summary>
        public double EncoderFullSpeedValue
        {
            get { return _encoderFullSpeedValue; }
            // The value is raised on every set, even when it has not changed. The profile is
            // updated only when a drag completes, not on each change.
            set
            {
                _encoderFullSpeedValue = value;
                RaisePropertyChanged("EncoderFullSpeedValue");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Used by the action ComboBoxes to filter our inappropriate actions.
        /// </summary>
        private bool ShortcutButtonActionFilter(object itemObject)
        {
            // The item is cast without a check, so the view source must hold only
            // ControlActionData items.
            ControlActionData itemAction = (ControlActionData)itemObject;
            // Undefined actions are let through so that the "None" entry stays selectable.
            return (itemAction.ID.ControlType == PMControlType.Button
                        || itemAction.ID.ControlType == PMControlType.NotDefined);
        }

        private bool ShortcutAxisActionFilter(object itemObject)
        {
            ControlActionData itemAction = (ControlActionData)itemObject;
            // Axes accept numeric value actions plus undefined ones.
            return (itemAction.ID.ControlType == PMControlType.NumVal
                        || itemAction.ID.ControlType == PMControlType.NotDefined);
        }

        /// <summary>
        /// There is nothing to do when the drag starts. The value is taken only at DragCompleted.
        /// </summary>
        private void DragStarted(DragStartedEventArgs obj)
        {
        }

        /// <summary>
        /// Respond to the user dragging the encoder control, and save its new setting.
        /// </summary>
        /// <param name="obj"></param>
        private void DragCompleted(DragCompletedEventArgs obj)
        {
            // The 40 - _encoderFullSpeedValue is the number of pulses per encoder which is what the controller needs
            currentProfile.EncoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerMaxDefault - this._encoderFullSpeedValue + PluginConstants.WhbEncoderSpeedDividerMinDefault;
            // make sure the main view know which it has to save the profile instead of just switch profiles
            mainVM.IsChanged = true;
        }

        /// <summary>
        /// Updates the shortcut Lists and the Encoder full pulses from the appropriate profile.
        /// </summary>
        /// <param name="profile">The profile passed in to update the shortcut Lists and Encoder full pulses settings.</param>
        private void UpdateInfoFromProfile(Whb04LPendantProfile profile)
        {
            // A null profile, or one for another device, leaves the lists and the slider unchanged
            // without raising an error.
            if (profile == null || !profile.DeviceType.Equals(PendantInputType.Whb04LPendant))
            {
                return;
            }

            // While this flag is set, PendantButtonFunctionChanged ignores selection changes.
            // Moving the combo box cursors during the fill would otherwise write back into the
            // profile and mark it as changed.
            updatingProfile = true;

            this.FillPendantButtonShortcutEntities(profile);
            // The profile stores the value the controller uses, and the slider shows its mirror
            // image against 40, so a higher slider value means a lower stored value. For example,
            // a stored value of 31 puts the slider at 40 - 31 + 1 = 10.
            this.EncoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerMaxDefault - profile.EncoderFullSpeedValue + PluginConstants.WhbEncoderSpeedDividerMinDefault;

            // The flag is cleared only on normal return. If the fill throws, later user selections
            // stay ignored.
            updatingProfile = false;
        }

        /// <summary>
        /// Update the available functions to display.
        /// </summary>
        private void UpdateAvailableActions()
        {
            this.UpdateAvailableActionsInPendantButtonShortcutEntities();
        }

        /// <summary>
        /// A null entity is ignored, because the view may send no parameter.
        /// </summary>
        private void PendantControlMouseEnter(IPendantShortcutEntity buttonEntity)
        {
            if (buttonEntity != null)
            {
                buttonEntity.IsHighlighted = true;
            }
        }

        private void PendantControlMouseLeave(IPendantShortcutEntity buttonEntity)
        {
            if (buttonEntity != null)
            {
                buttonEntity.IsHighlighted = false;
            }
        }

        private void FillPendantButtonShortcutEntities(Whb04LPendantProfile profile)
        {
            // The lock is static, so every instance of this view model shares it. The list is
            // built or refreshed only while the write lock is held.
            lockerButtonShortcuts.EnterWriteLock();
            try
            {
                // The entities are created only the first time. Later profiles reuse them and swap in
                // new functions, which keeps the existing ActionView bindings. Each entity keeps its
                // creation index as ID, and that ID is its slot in the profile's ButtonShortcuts.
                if (_pendantButtonShortcutEntities.Count == 0)
                {
                    // first time... create them
                    for (int i = 0, cnt = profile.ButtonShortcuts.Count; i < cnt; i++)
                    {
                        // The index i becomes the entity ID. UpdateButtonShortcutInProfile later
                        // writes back to that same position, so profiles must keep the same button
                        // order.
                        this.AddButtonShortcutEntity(profile.ButtonShortcuts[i], i);
                    }
                }
                else
                {
                    PMID.BtnSpToggleId.ToString();
                    // update them
                    this.UpdateButtonShortcutEntities(profile.ButtonShortcuts);
                }
            }
            finally
            {
                lockerButtonShortcuts.ExitWriteLock();
            }

        }

        /// <summary>
        /// Update the appropriate button shortcut combo boxes.
        /// </summary>
        /// <param name="newShortcuts">The button function list from the current profile.</param>
        private void UpdateButtonShortcutEntities(List<ButtonFunction> newShortcuts)
        {
            int cntPendantButtonShortcutEntities = _pendantButtonShortcutEntities.Count;
            int cntShortcutsButtonsCount = newShortcuts.Count;

            for (int i = 0; i < cntPendantButtonShortcutEntities; i++)
            {
                for (int j = 0; j < cntShortcutsButtonsCount; j++)
                {
                    // Entities are matched to the new shortcuts by physical control, not by
                    // position. If a control is missing from the new profile, its entity keeps the
                    // previous function.
                    if (_pendantButtonShortcutEntities[i].Function.Control.Equals(newShortcuts[j].Control))
                    {
                        _pendantButtonShortcutEntities[i].Function = newShortcuts[j];
                        break;
                    }
                }

                // The combo box cursor is moved to the action that matches the function. If no
                // action matches, the cursor stays where it was.
                foreach (ControlActionData actionItem in _pendantButtonShortcutEntities[i].ActionView.View)
                {
                    if (actionItem.ID.Equals(_pendantButtonShortcutEntities[i].Function.Func))
                    {
                        _pendantButtonShortcutEntities[i].ActionView.View.MoveCurrentTo(actionItem);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Add a pendant button control and initializes its function drop down lists and all other associated fields.
        /// </summary>
        /// <param name="function">The Button function the PendantButtonShortcutEntity holds.</param>
        /// <param name="number">The index of the function in the list.</param>
        private void AddButtonShortcutEntity(ButtonFunction function, int number)
        {
            // The new entity shares the ButtonFunction object from the profile, so setting
            // Function.Func later also changes the profile entry.
            PendantButtonShortcutEntity buttonEntity = new PendantButtonShortcutEntity();
            buttonEntity.ID = number;
            buttonEntity.Function = function;

            // Each button gets its own view over the shared AvailableActions. That gives every
            // combo box an independent current item, filtered to button and undefined actions.
            CollectionViewEntity tempCollection = new CollectionViewEntity(new CollectionViewSource { Source = mainVM.AvailableActions }, this.ShortcutButtonActionFilter);
            tempCollection.View.Refresh();

            // An undefined function is replaced by whatever action sits first in the filtered
            // view, so the profile never keeps an undefined type here. This throws if the filtered
            // view is empty.
            if (buttonEntity.Function.Func.ControlType.Equals(PMControlType.NotDefined))
            {
                // default selected index is 0 (None)
                tempCollection.View.MoveCurrentToPosition(0);
                // This writes into the shared ButtonFunction, so the profile entry changes as
                // well.
                buttonEntity.Function.Func = ((ControlActionData)tempCollection.View.CurrentItem).ID;
            }
            else
            {
                foreach (ControlActionData actionItem in tempCollection.View)
                {
                    if (actionItem.ID.Equals(function.Func))
                    {
                        tempCollection.View.MoveCurrentTo(actionItem);
                        break;
                    }
                }
            }

            buttonEntity.ActionView = tempCollection;

            _pendantButtonShortcutEntities.Add(buttonEntity);
        }

        /// <summary>
        /// Respond to the selected function changing for a Pendant button.
        /// </summary>
        /// <param name="buttonEntity">The Pendant button whose function selection changed.</param>
        private void PendantButtonFunctionChanged(PendantButtonShortcutEntity buttonEntity)
        {
            // Changes made while a profile is loading are ignored. So are changes with no selected
            // item, or ones that pick the same function, so only a real user choice sets
            // IsChanged.
            if (!updatingProfile && buttonEntity != null)
            {
                // Get the new value
                if (buttonEntity.ActionView.View.CurrentItem != null)
                {
                    CompositeID newSelectedFunction = ((ControlActionData)buttonEntity.ActionView.View.CurrentItem).ID;

                    if (!buttonEntity.Function.Func.Equals(newSelectedFunction))
                    {
                        // The new function is different, and not null, so we need to do some stuff.
                        buttonEntity.Function.Func = newSelectedFunction;

                        this.UpdateButtonShortcutInProfile(buttonEntity);

                        mainVM.IsChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// update the button shortcutprofile by assigning values of the dictionary.
        /// </summary>
        /// <param name="shortcutToUpdate"></param>
        private void UpdateButtonShortcutInProfile(PendantButtonShortcutEntity shortcutToUpdate)
        {
            if (currentProfile != null)
            {
                // An entity whose ID is past the end of the profile list is not written back.
                if (currentProfile.ButtonShortcuts.Count > shortcutToUpdate.ID)
                {
                    // The entity's ButtonFunction object is stored at the index given by its ID,
                    // so the profile and the entity share it.
                    currentProfile.ButtonShortcuts[shortcutToUpdate.ID] = shortcutToUpdate.Function;
                }
            }
        }

        /// <summary>
        /// Initializes the contents of the available functions combo-boxes.
        /// </summary>
        private void UpdateAvailableActionsInPendantButtonShortcutEntities()
        {
            // Only the current selection is resynchronised here. The views themselves read
            // mainVM.AvailableActions, so new actions show up through the views.
            lockerButtonShortcuts.EnterWriteLock();

            foreach (PendantButtonShortcutEntity currEntity in this.PendantButtonShortcutEntities)
            {
                // Fill the "actions" combo box with data
                foreach (ControlActionData actionItem in currEntity.ActionView.View)
                {
                    if (actionItem.ID.Equals(currEntity.Function.Func))
                    {
                        currEntity.ActionView.View.MoveCurrentTo(actionItem);
                        break;
                    }
                }
            }

            lockerButtonShortcuts.ExitWriteLock();
        }
        #endregion Private Methods

        #region Event Handlers

        /// <summary>
        /// respond to the IPendantControllerViewModel's event on change to the main view's CurrentProfile property
        /// and update the profiile content
        /// </summary>
        /// <param name="profile">The profile passed in to update the shortcut Lists and Encoder full pulses settings.</param>
        public void HandleCurrentProfileChanged(PendantProfile profile)
        {
            // Unlike UpdateInfoFromProfile, this public entry rejects a null profile, a wrong
            // device type or a wrong profile class with exceptions. It never just returns.
            if (profile == null)
            {
                throw new ArgumentNullException("profile");
            }

            if (!profile.DeviceType.Equals(PendantInputType.Whb04LPendant))
            {
                throw new ArgumentException(string.Format("{0} device type isn't supported in this context!", "DeviceType"));
            }

            Whb04LPendantProfile prof = profile as Whb04LPendantProfile;

            if (prof == null)
            {
                throw new InvalidOperationException(string.Format("Wrong profile format received: {0}", profile.GetType()));
            }

            // The profile is stored before the fill, so later writes from
            // PendantButtonFunctionChanged and DragCompleted go to this profile.
            this.currentProfile = prof;
            this.UpdateInfoFromProfile(this.currentProfile);
        }

        /// <summary>
        /// respond to the IPendantControllerViewModel's event on change to the main view's  AvailableActions property
        /// and update the available control
        /// </summary>
        public void HandleAvailableControlsUpdated()
        {
            this.UpdateAvailableActions();
        }

        public void HandleSubscribedControlsUpdated(ControlStatePackage updatedControls)
        {
            // no ops
        }

        #endregion Event Handlers
    }
}
