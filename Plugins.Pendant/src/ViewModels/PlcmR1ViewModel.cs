/*
 * Maps the pendant's buttons and its analog axis to actions picked from
 * PendantMainViewModel.AvailableActions. HandleCurrentProfileChanged stores the profile and fills
 * one shortcut entity per button shortcut and per analog mapping. Each entity has its own filtered
 * view of the actions, and that view's current item is the selected action; later profiles update
 * these entities in place instead of rebuilding them. Selection changes arrive through the
 * commands, which write the new action into the entity and into the same slot of the current
 * profile, then set the main view model's IsChanged. For the FRO axis, the chosen action's default
 * range drives the potentiometer bounds, which are recomputed when HandleSubscribedControlsUpdated
 * sees a bound limit ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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
using Shared.Models;

namespace Plugins.Pendant.ViewModels
{
    public class PlcmR1ViewModel : ViewModelBase, IPendantControllerViewModel
    {
        #region Private members

        /// <summary>
        /// One entity per profile button shortcut, in profile order; the F1–Plus properties search
        /// this list by control.
        /// </summary>
        private List<PendantButtonShortcutEntity> _pendantButtonShortcutEntities = new List<PendantButtonShortcutEntity>();
        private List<PendantAxisShortcutEntity> _pendantAxisShortcutEntities = new List<PendantAxisShortcutEntity>();
        /// <summary>
        /// Static, so both locks are shared by every instance of this view model rather than held
        /// per instance.
        /// </summary>
        private static ReaderWriterLockSlim lockerButtonShortcuts = new ReaderWriterLockSlim();
        private static ReaderWriterLockSlim lockerAxisShortcuts = new ReaderWriterLockSlim();

        private Dictionary<CompositeID, MinMaxPair> defaultFunctionMinMaxValues = new();

        private PendantMainViewModel mainVM;
        private PlcmR1PendantProfile currentProfile;
        /// <summary>
        /// Resolved from SimpleIoc when the object is created, so PendantControls must already be
        /// registered.
        /// </summary>
        private readonly PendantControls controls = SimpleIoc.Default.GetInstance<PendantControls>();
        /// <summary>
        /// True while a profile is being applied, so PendantButtonFunctionChanged ignores the
        /// selection moves that filling the views causes.
        /// </summary>
        private bool updatingProfile;

        /// <summary>
        /// These start at the full double range until the FRO axis gets an action; after that they
        /// hold that action's default min/max.
        /// </summary>
        private double _potentiometerMin = double.MinValue;

        private double _potentiometerMax = double.MaxValue;
        #endregion

        #region Public properties

        /// <summary>
        /// First throws InvalidOperationException when no entity has the F1 control, for example
        /// before any profile has filled the list; the other button properties behave the same.
        /// </summary>
        public PendantButtonShortcutEntity F1ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.PlPendantButtonMappings[PLPendantButton.F1]));
            }
        }

        public PendantButtonShortcutEntity F2ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.PlPendantButtonMappings[PLPendantButton.F2]));
            }
        }

        public PendantButtonShortcutEntity F3ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.PlPendantButtonMappings[PLPendantButton.F3]));
            }
        }

        public PendantButtonShortcutEntity F4ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.PlPendantButtonMappings[PLPendantButton.F4]));
            }
        }

        public PendantButtonShortcutEntity F5ButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.PlPendantButtonMappings[PLPendantButton.F5]));
            }
        }

        public PendantButtonShortcutEntity MinusButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.PlPendantButtonMappings[PLPendantButton.Minus]));
            }
        }

        public PendantButtonShortcutEntity PlusButtonEntity
        {
            get
            {
                return _pendantButtonShortcutEntities.First(x => x.Function.Control.Equals(PluginConstants.PlPendantButtonMappings[PLPendantButton.Plus]));
            }
        }

        /// <summary>
        /// Unlike the button lookups, FirstOrDefault returns null when no FRO mapping exists, and
        /// HandleSubscribedControlsUpdated checks for that.
        /// </summary>
        public PendantAxisShortcutEntity FROAxisEntity
        {
            get
            {
                return _pendantAxisShortcutEntities.FirstOrDefault(x => x.Shortcut.Control.Equals(PluginConstants.PlPendantAxisMappings[PLPendantAxis.FRO]));
            }
        }

        public double PotentiometerMin
        {
            get { return _potentiometerMin; }
            // The setter discards any value; the bound value changes only through
            // UpdateMinMaxValues.
            set { }
        }

        public double PotentiometerMax
        {
            get { return _potentiometerMax; }
            set { }
        }

        public List<PendantButtonShortcutEntity> PendantButtonShortcutEntities
        {
            get { return _pendantButtonShortcutEntities; }
            set
            {
                // Reference comparison: assigning the same list instance raises nothing.
                if (_pendantButtonShortcutEntities != value)
                {
                    _pendantButtonShortcutEntities = value;
                    RaisePropertyChanged(() => PendantButtonShortcutEntities);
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
                    RaisePropertyChanged(() => PendantAxisShortcutEntities);
                }
            }
        }


        #endregion

        #region Commands properties

        private ICommand _PendantButtonFunctionChangedCommand;
        public ICommand PendantButtonFunctionChangedCommand =>
            _PendantButtonFunctionChangedCommand ??= new RelayCommand<PendantButtonShortcutEntity>(PendantButtonFunctionChanged);

        private ICommand _PendantAxisFunctionChangedCommand;
        public ICommand PendantAxisFunctionChangedCommand =>
            _PendantAxisFunctionChangedCommand ??= new RelayCommand<PendantAxisShortcutEntity>(PendantAxisFunctionChanged);

        private ICommand _PendantControlMouseEnterCommand;
        public ICommand PendantControlMouseEnterCommand =>
            _PendantControlMouseEnterCommand ??= new RelayCommand<IPendantShortcutEntity>(PendantControlMouseEnter);

        private ICommand _PendantControlMouseLeaveCommand;
        public ICommand PendantControlMouseLeaveCommand =>
            _PendantControlMouseLeaveCommand ??= new RelayCommand<IPendantShortcutEntity>(PendantControlMouseLeave);

        #endregion

        #region Constructor

        /// <summary>
        /// PendantMainViewModel must be registered before construction; its AvailableActions list
        /// feeds every entity's view.
        /// </summary>
        public PlcmR1ViewModel()
        {
            mainVM = SimpleIoc.Default.GetInstance<PendantMainViewModel>();
        }

        #endregion

        #region Filtering

        /// <summary>
        /// Keeps button actions plus undefined ones for the button dropdowns.
        /// </summary>
        private bool ShortcutButtonActionFilter(object itemObject)
        {
            var controlActionData = (ControlActionData)itemObject;
            var res = controlActionData.ID.ControlType == Shared.Enumerations.PMControlType.Button
                        || controlActionData.ID.ControlType == Shared.Enumerations.PMControlType.NotDefined;
            return res;
        }

        /// <summary>
        /// Keeps numeric-value actions plus undefined ones for the axis dropdowns.
        /// </summary>
        private bool ShortcutAxisActionFilter(object itemObject)
        {
            var controlActionData = (ControlActionData)itemObject;
            var res = controlActionData.ID.ControlType == Shared.Enumerations.PMControlType.NumVal
                        || controlActionData.ID.ControlType == Shared.Enumerations.PMControlType.NotDefined;
            return res;
        }
        #endregion

        #region Shortcuts preparation

        private void UpdateInfoFromProfile(PlcmR1PendantProfile profile)
        {
            // A null profile or one of another device type is skipped without error.
            if (profile == null)
                return;
            if (!profile.DeviceType.Equals(PendantInputType.PlPendant))
                return;
            // The flag is set around both fills so the button selection handler does not treat the
            // moves it causes as user edits.
            updatingProfile = true;
            FillPendantButtonShortcutEntities(profile);
            FillPendantAxisShortcutEntities(profile);
            updatingProfile = false;
        }

        private void UpdateAvailableActions()
        {
            UpdateAvailableActionsInPendantButtonShortcutEntities();
            UpdateAvailableActionsInPendantAxisShortcutEntities();
        }

        private void FillPendantButtonShortcutEntities(PlcmR1PendantProfile profile)
        {
            lockerButtonShortcuts.EnterWriteLock();
            try
            {
                // The first profile creates the entities, each with an ID equal to its index in
                // that profile's list. Every later profile only updates the existing entities, so
                // the entity count stays at the first profile's count.
                if (_pendantButtonShortcutEntities.Count == 0)
                {
                    for (int i = 0, count = profile.ButtonShortcuts.Count; i < count; i++)
                    {
                        AddButtonShortcutEntity(profile.ButtonShortcuts[i], i);
                    }
                }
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

        private void UpdateButtonShortcutEntities(List<ButtonFunction> newShortcuts)
        {
            var count = _pendantButtonShortcutEntities.Count;
            var newCount = newShortcuts.Count;
            // For each existing entity, the new profile's function for the same control (first
            // match) replaces the entity's function, and the entity's view then moves to that
            // function's action. An entity whose control is missing from the new list keeps its
            // old function.
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < newCount; j++)
                {
                    if (_pendantButtonShortcutEntities[i].Function.Control.Equals(newShortcuts[j].Control))
                    {
                        _pendantButtonShortcutEntities[i].Function = newShortcuts[j];
                        break;
                    }
                }

                foreach (ControlActionData data in _pendantButtonShortcutEntities[i].ActionView.View)
                {
                    if (data.ID.Equals(_pendantButtonShortcutEntities[i].Function.Func))
                    {
                        _pendantButtonShortcutEntities[i].ActionView.View.MoveCurrentTo(data);
                        break;
                    }
                }
            }
        }

        private void AddButtonShortcutEntity(ButtonFunction function, int number)
        {
            var buttonEntity = new PendantButtonShortcutEntity();
            buttonEntity.ID = number;
            buttonEntity.Function = function;
            // Each entity gets its own CollectionViewSource over the shared action list, so its
            // current item is independent of the other dropdowns.
            var view = new CollectionViewSource { Source = mainVM.AvailableActions };
            var entityView = new CollectionViewEntity(view, ShortcutButtonActionFilter);
            entityView.View.Refresh();
            // An undefined action is replaced by the first item of the filtered view, which
            // requires at least one action to pass the filter.
            if (buttonEntity.Function.Func.ControlType.Equals(Shared.Enumerations.PMControlType.NotDefined))
            {
                entityView.View.MoveCurrentToPosition(0);
                buttonEntity.Function.Func = ((ControlActionData)entityView.View.CurrentItem).ID;
            }
            else
            {
                foreach (ControlActionData data in entityView.View)
                {
                    if (data.ID.Equals(function.Func))
                    {
                        entityView.View.MoveCurrentTo(data);
                        break;
                    }
                }
            }
            buttonEntity.ActionView = entityView;
            _pendantButtonShortcutEntities.Add(buttonEntity);
        }

        /// <summary>
        /// Ignored during profile fills, for null, when nothing is selected, or when the selection
        /// equals the stored action, so only real choices change the profile and set IsChanged.
        /// </summary>
        private void PendantButtonFunctionChanged(PendantButtonShortcutEntity buttonEntity)
        {
            if (updatingProfile) return;
            if (buttonEntity == null) return;
            if (buttonEntity.ActionView.View.CurrentItem == null) return;
            var newFunc = ((ControlActionData)buttonEntity.ActionView.View.CurrentItem).ID;
            if (buttonEntity.Function.Func.Equals(newFunc)) return;
            buttonEntity.Function.Func = newFunc;
            UpdateButtonShortcutInProfile(buttonEntity);
            mainVM.IsChanged = true;
        }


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

        /// <summary>
        /// ID is the entity's index from the first fill; the count check skips the write when the
        /// current profile has fewer shortcuts than that.
        /// </summary>
        private void UpdateButtonShortcutInProfile(PendantButtonShortcutEntity shortcutToUpdate)
        {
            if (currentProfile != null
                && currentProfile.ButtonShortcuts.Count > shortcutToUpdate.ID)
            {
                currentProfile.ButtonShortcuts[shortcutToUpdate.ID] = shortcutToUpdate.Function;
            }
        }

        /// <summary>
        /// After the available actions change, re-selects each entity's stored action in its view.
        /// An entity whose action is no longer listed keeps whatever current item its view already
        /// has.
        /// </summary>
        private void UpdateAvailableActionsInPendantButtonShortcutEntities()
        {
            lockerButtonShortcuts.EnterWriteLock();
            foreach (var entity in PendantButtonShortcutEntities)
            {
                foreach (ControlActionData data in entity.ActionView.View)
                {
                    if (data.ID.Equals(entity.Function.Func))
                    {
                        entity.ActionView.View.MoveCurrentTo(data);
                        break;
                    }
                }
            }
            lockerButtonShortcuts.ExitWriteLock();
        }

        /// <summary>
        /// Same fill-or-update rule as FillPendantButtonShortcutEntities, applied to the analog
        /// axis mappings.
        /// </summary>
        private void FillPendantAxisShortcutEntities(PlcmR1PendantProfile profile)
        {
            lockerAxisShortcuts.EnterWriteLock();
            try
            {
                if (_pendantAxisShortcutEntities.Count == 0)
                {
                    for (int i = 0, count = profile.AnalogAxisMappings.Count; i < count; i++)
                    {
                        AddAxisShortcutEntity(profile.AnalogAxisMappings[i], i);
                    }
                }
                else
                {
                    UpdateAxisShortcutEntities(profile.AnalogAxisMappings);
                }
            }
            finally
            {
                lockerAxisShortcuts.ExitWriteLock();
            }
        }

        private void UpdateAxisShortcutEntities(List<AnalogAxisPendantFunction> newShortcuts)
        {
            var count = _pendantAxisShortcutEntities.Count;
            var newCount = newShortcuts.Count;
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < newCount; j++)
                {
                    // Matching is by control, and the first match wins, as with the buttons.
                    if (_pendantAxisShortcutEntities[i].Shortcut.Control.Equals( newShortcuts[j].Control))
                    {
                        // The entity takes the new profile's Shortcut object, so edits and
                        // min/max values follow the new profile.
                        _pendantAxisShortcutEntities[i].Shortcut = newShortcuts[j];
                        break;
                    }
                }
                foreach (ControlActionData data in _pendantAxisShortcutEntities[i].ActionView.View)
                {
                    if (data.ID.Equals(_pendantAxisShortcutEntities[i].Shortcut.Func))
                    {
                        _pendantAxisShortcutEntities[i].ActionView.View.MoveCurrentTo(data);
                        break;
                    }
                }
            }
        }

        private void AddAxisShortcutEntity(AnalogAxisPendantFunction shortcut, int number)
        {
            // Unlike the buttons, the entity is built around the shortcut, and its ActionView is
            // attached before the default selection is made.
            var axisEntity = new PendantAxisShortcutEntity(shortcut);
            axisEntity.ID = number;
            var view = new CollectionViewSource { Source = mainVM.AvailableActions };
            var entityView = new CollectionViewEntity(view, ShortcutAxisActionFilter);
            axisEntity.ActionView = entityView;
            axisEntity.ActionView.View.Refresh();
            // An undefined action takes the first filtered item, as for buttons.
            if (axisEntity.Shortcut.Func.ControlType.Equals(Shared.Enumerations.PMControlType.NotDefined))
            {
                entityView.View.MoveCurrentToPosition(0);
                axisEntity.Shortcut.Func = ((ControlActionData)entityView.View.CurrentItem).ID;
            }
            else
            {
                foreach (ControlActionData data in axisEntity.ActionView.View)
                {
                    if (data.ID.Equals(shortcut.Func))
                    {
                        axisEntity.ActionView.View.MoveCurrentTo(data);
                        break;
                    }
                }
            }
            _pendantAxisShortcutEntities.Add(axisEntity);
        }

        /// <summary>
        /// A selection change passes forceUpdate false, so the FRO shortcut's stored min/max are
        /// overwritten with the new action's defaults.
        /// </summary>
        private void PendantAxisFunctionChanged(PendantAxisShortcutEntity axisEntity)
        {
            UpdateMinMaxValues(axisEntity, false);
        }

        /// <summary>
        /// With forceUpdate false, this returns when the selected action matches the stored one;
        /// with true, it continues anyway, which happens when limit controls change. Only the FRO
        /// axis touches the potentiometer bounds. After that, the main view model recomputes its
        /// ranges, the shortcut is written back to the profile, and IsChanged is set, on the forced
        /// path as well.
        /// </summary>
        private void UpdateMinMaxValues(PendantAxisShortcutEntity axisEntity, bool forceUpdate = false)
        {
            if (axisEntity == null) return;
            if (axisEntity.ActionView.View.CurrentItem == null) return;
            var newFunc = ((ControlActionData)axisEntity.ActionView.View.CurrentItem).ID;
            if (!forceUpdate && axisEntity.Shortcut.Func.Equals(newFunc)) return;
            axisEntity.Shortcut.Func = newFunc;
            if (axisEntity.Shortcut.Control.Equals(PluginConstants.PlPendantAxisMappings[PLPendantAxis.FRO]))
            {
                // For example, if the new action's defaults are 0 and 200, PotentiometerMin and
                // PotentiometerMax become 0 and 200, and so do the shortcut's limits when the
                // update is not forced.
                var mm = controls.GetDefaultFunctionMinMaxValues(newFunc);
                // A forced refresh updates only the view bounds and leaves the shortcut's own
                // MinValue and MaxValue as they were.
                if (!forceUpdate)
                {
                    // The cast requires the FRO shortcut to be an AnalogMinMaxPendantFunction; any
                    // other type throws InvalidCastException.
                    var entity = (AnalogMinMaxPendantFunction)axisEntity.Shortcut;
                    entity.MinValue = mm.MinValue;
                    entity.MaxValue = mm.MaxValue;
                }
                _potentiometerMin = mm.MinValue;
                _potentiometerMax = mm.MaxValue;
                RaisePropertyChanged(() => PotentiometerMin);
                RaisePropertyChanged(() => PotentiometerMax);
            }
            mainVM.UpdateMinMaxValues();
            UpdateAxisShortcutInProfile(axisEntity);
            mainVM.IsChanged = true;
        }

        /// <summary>
        /// Same index rule as UpdateButtonShortcutInProfile, applied to the analog axis mappings.
        /// </summary>
        private void UpdateAxisShortcutInProfile(PendantAxisShortcutEntity shortcutToUpdate)
        {
            if (currentProfile != null
                && currentProfile.AnalogAxisMappings.Count > shortcutToUpdate.ID)
            {
                currentProfile.AnalogAxisMappings[shortcutToUpdate.ID] = shortcutToUpdate.Shortcut;
            }
        }

        /// <summary>
        /// Re-selects each axis entity's stored action after the action list changes, the same way
        /// as for buttons.
        /// </summary>
        private void UpdateAvailableActionsInPendantAxisShortcutEntities()
        {
            lockerAxisShortcuts.EnterWriteLock();
            foreach (var entity in PendantAxisShortcutEntities)
            {
                foreach (ControlActionData data in entity.ActionView.View)
                {
                    if (data.ID.Equals(entity.Shortcut.Func))
                    {
                        entity.ActionView.View.MoveCurrentTo(data);
                        break;
                    }
                }
            }
            lockerAxisShortcuts.ExitWriteLock();
        }
        #endregion

        #region IPendantControllerViewModel Implementation

        /// <summary>
        /// Checks run in order: null, then device type, then class. A PlPendant profile that is not
        /// a PlcmR1PendantProfile throws InvalidOperationException.
        /// </summary>
        public void HandleCurrentProfileChanged(PendantProfile profile)
        {
            if (profile == null)
                throw new ArgumentNullException(nameof(profile));

            if (!profile.DeviceType.Equals(PendantInputType.PlPendant))
                throw new ArgumentException($"{nameof(profile.DeviceType)} device type isn't supported in this context!");

            var currProfile = profile as PlcmR1PendantProfile;
            if (currProfile == null)
                throw new InvalidOperationException($"Wrong profile format received: {profile.GetType()}");

            this.currentProfile = currProfile;
            this.UpdateInfoFromProfile(this.currentProfile);
        }

        /// <summary>
        /// Call after mainVM.AvailableActions changes so each dropdown re-selects its stored
        /// action.
        /// </summary>
        public void HandleAvailableControlsUpdated()
        {
            this.UpdateAvailableActions();
        }

        /// <summary>
        /// Limit controls; an update to any of them makes the FRO bounds be recomputed from the
        /// defaults.
        /// </summary>
        private HashSet<CompositeID> boundIDs = new HashSet<CompositeID>()
        {
            PMID.FrMinId,
            PMID.FrMaxId,
            PMID.RrMinId,
            PMID.RrMaxId,
            PMID.SpLowId,
            PMID.SpHighId,
        };

        /// <summary>
        /// Runs at most one forced recompute per package, however many bound IDs it contains. It
        /// does nothing when there is no FRO mapping or the package is null.
        /// </summary>
        public void HandleSubscribedControlsUpdated(Shared.Models.ControlStatePackage updatedControls)
        {
            if (FROAxisEntity == null) return;
            if (updatedControls == null) return;
            var min_max_changed = false;
            foreach (var item in updatedControls.ControlsData)
            {
                // Once one bound ID has triggered the recompute, the rest of the package is
                // skipped.
                if (min_max_changed) break;
                if (boundIDs.Contains(item.ID))
                {
                    UpdateMinMaxValues(FROAxisEntity, true);
                    min_max_changed = true;
                }
            }
        }
        #endregion
    }
}
