/*
 * Exposes the axis-control view's display state: LED indicators, toggle-button checked and enabled
 * flags, the Z-axis correction value and the coordinate-rotation flag. Most of these are
 * recomputed on every read from the shared `controls` store by control ID, so they always reflect
 * the store. The machine-coordinate selection is the exception: it is kept in a local field, and
 * setting it writes the store, raises ControlActionDone and then asks each axis key to update its
 * command state. The button-ID-to-command map is also built here, and it may be built only once,
 * before `axesCommands` is assigned.
 */
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Shared.Enumerations;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;

namespace Ui.ViewModels
{
    public partial class AxisControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region properties

        #region public display

        #region public displays for led screen

        /// <summary>
        /// Each LED value is computed on read from the store's active state for its ID and nothing
        /// is cached, so a WPF binding shows a change only when a property-changed notification for
        /// that name is raised.
        /// </summary>
        public bool LedHomingUDone => controls.IsActive(PMID.LedHomingUStateId);
        public bool LedHomingVDone => controls.IsActive(PMID.LedHomingVStateId);
        public bool LedHomingWDone => controls.IsActive(PMID.LedHomingWStateId);
        public bool LedRefForcedXDone => controls.IsActive(PMID.LedRefForcedX);
        public bool LedRefForcedYDone => controls.IsActive(PMID.LedRefForcedY);
        public bool LedRefForcedZDone => controls.IsActive(PMID.LedRefForcedZ);
        public bool LedRefForcedADone => controls.IsActive(PMID.LedRefForcedA);
        public bool LedRefForcedBDone => controls.IsActive(PMID.LedRefForcedB);
        public bool LedRefForcedCDone => controls.IsActive(PMID.LedRefForcedC);
        public bool LedRefForcedUDone => controls.IsActive(PMID.LedRefForcedU);
        public bool LedRefForcedVDone => controls.IsActive(PMID.LedRefForcedV);
        public bool LedRefForcedWDone => controls.IsActive(PMID.LedRefForcedW);

        #endregion public displays for led screen

        #region homing and zero (all axes)

        /// <summary>
        /// The empty setter lets a two-way binding, such as a toggle button click, write without
        /// effect, so the checked state shown always comes from the store.
        /// </summary>
        public bool BtnHomingAndZeroIsChecked
        {
            get { return controls.IsActive(PMID.BtnHomingAndZeroId); }
            set { }
        }

        public bool BtnHomingAndZeroIsEnabled => controls.IsEnabled(PMID.BtnHomingAndZeroId);

        #endregion homing and zero (all axes)

        #region homing (and referencing)

        /// <summary>
        /// As with the homing-and-zero button, the setter does nothing and the checked state is
        /// read from the store.
        /// </summary>
        public bool BtnHomingIsChecked
        {
            get { return controls.IsActive(PMID.BtnHomingId); }
            set { }
        }

        public bool BtnHomingEnabled => controls.IsEnabled(PMID.BtnHomingId);
        #endregion homing (and referencing)

        #region machine coord
        /// <summary>
        /// Unlike the neighbouring toggles, this one keeps its own field and pushes changes out to
        /// the store and subscribers.
        /// </summary>
        public bool MCoordSelected
        {
            get { return mCoordSelected; }
            set
            {
                // Returning on an unchanged value keeps repeated sets from writing the store
                // again, raising a duplicate ControlActionDone or refreshing commands needlessly.
                if (mCoordSelected == value)
                    return;

                mCoordSelected = value;

                // The flag is encoded as 1 for selected and 0 for not, both in the store and in
                // the published action. The store is written before the event, so subscribers that
                // read the store already see the new value.
                controls.SetValue(PMID.BtnMCoordId, value ? 1 : 0);
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnMCoordId, value ? 1 : 0)));

                // Every key in axisKeys has UpdateCanExecute called for it, so whatever depends on
                // coordinate mode can re-evaluate for each axis.
                foreach (var controlID in axisKeys.Keys)
                {
                    UpdateCanExecute(controlID);
                }

                // The view is notified last, after the store, the event and the command updates
                // have all happened.
                RaisePropertyChanged("MCoordSelected");
            }
        }

        public bool BtnMCoordIsEnabled
            => controls.IsEnabled(PMID.BtnMCoordId);

        #endregion machine coord

        #region soft limits for Ref.-Fahrt-Korrektur

        /// <summary>
        /// The setter is again empty; the checked state comes only from the store.
        /// </summary>
        public bool BtnSoftLimitsIsChecked
        {
            get { return controls.IsActive(PMID.BtnSoftLimitsId); }
            set { }
        }

        public bool BtnSoftLimitsIsEnabled => controls.IsEnabled(PMID.BtnSoftLimitsId);
        #endregion soft limits for Ref.-Fahrt-Korrektur

        #region zAxis conversion value

        /// <summary>
        /// True when the loaded module falls in the oxyfuel or plasma module group, tested as the
        /// group's flags on the loaded module (so no module, Unknown, is in neither).
        /// </summary>
        public bool ZAxisCorrectionUsed => clientState.LoadedModule.HasFlag(ModuleType.Oxyfuel) ||
                                           clientState.LoadedModule.HasFlag(ModuleType.Plasma);

        /// <summary>
        /// Only the oxyfuel and plasma module kinds have a height value here; every other module gets the
        /// default constant. The kind is taken from the generic module type, not the exact loaded
        /// module.
        /// </summary>
        public double ZAxisCorrectionValue
        {
            get
            {
                // Example: when the generic module type is Plasma, the result is the store's
                // PlasmaThcZCorrection value. For any type other than Oxyfuel or Plasma, it is
                // DoubleDefaultValue.
                ModuleType loadedModule = clientState.LoadedModuleGeneric;

                if (loadedModule == ModuleType.Oxyfuel)
                    return controls.GetValue(PMID.OxyCorrection);

                if (loadedModule == ModuleType.Plasma)
                    return controls.GetValue(PMID.PlasmaThcZCorrection);

                return PMConstants.DoubleDefaultValue;
            }
        }

        #endregion zAxis conversion value

        #region coordinate system

        public bool CoordinateSystemIsRotated
        {
            get
            {
                // The system counts as rotated when the stored X/Y rotation value differs from 0.0
                // under the DifferentFrom comparison.
                var rotation = controls.GetValue(PMID.AxisXandYRotationId);
                return rotation.DifferentFrom(0.0);
            }
        }

        #endregion coordinate system

        #endregion public display

        /// <summary>
        /// This function builds up a mapping "button ID" to "Delegate Command".
        /// </summary>
        private Dictionary<CompositeID, ICommand> GetButtonZeroCommands()
        {
            // A non-null `axesCommands` means the map was already built and assigned, so a second
            // call throws. The caller must therefore assign the result only after this call
            // returns.
            if (axesCommands != null)
            {
                throw new InvalidOperationException($"Unordered {nameof(GetButtonZeroCommands)}() can only be called once and is supposed to be in the constructor.");
            }

            // Each command property is read now, when the map is built, so the commands must
            // already exist at that point. A duplicate key in this initializer would make Add
            // throw ArgumentException.
            return new Dictionary<CompositeID, ICommand>
            {
                // Translate Zero buttons
                {PMID.BtnZeroXId, ZeroAxisXCommand},
                {PMID.BtnZeroYId, ZeroAxisYCommand},
                {PMID.BtnZeroZId, ZeroAxisZCommand},
                {PMID.BtnZeroAId, ZeroAxisACommand},
                {PMID.BtnZeroBId, ZeroAxisBCommand},
                {PMID.BtnZeroCId, ZeroAxisCCommand},
                {PMID.BtnZeroUId, ZeroAxisUCommand},
                {PMID.BtnZeroVId, ZeroAxisVCommand},
                {PMID.BtnZeroWId, ZeroAxisWCommand},
                {PMID.BtnZeroAllAxes, ZeroAllAxisCommand},
                {PMID.BtnHomingAndZeroId, HomingAndZeroCommand},
                // Translate Home
                {PMID.BtnHomeXId, HomeXCommand},
                {PMID.BtnHomeYId, HomeYCommand},
                {PMID.BtnHomeZId, HomeZCommand},
                {PMID.BtnHomeAId, HomeACommand},
                {PMID.BtnHomeBId, HomeBCommand},
                {PMID.BtnHomeCId, HomeCCommand},
                {PMID.BtnHomeUId, HomeUCommand},
                {PMID.BtnHomeVId, HomeVCommand},
                {PMID.BtnHomeWId, HomeWCommand},
                {PMID.BtnHomingId, HomingCommand},
                // Other
                {PMID.BtnMCoordId, ToggleMachineCoordCommand},
                {PMID.BtnSoftLimitsId, ToggleSoftLimitsCommand},
                {PMID.BtnSafeZId, GoToSafeZCommand},
                // Translate Half
                {PMID.BtnHalfXId, HalfXCommand},
                {PMID.BtnHalfYId, HalfYCommand},
                {PMID.BtnHalfZId, HalfZCommand},
                {PMID.BtnHalfAId, HalfACommand},
                {PMID.BtnHalfBId, HalfBCommand},
                {PMID.BtnHalfCId, HalfCCommand},
                {PMID.BtnHalfUId, HalfUCommand},
                {PMID.BtnHalfVId, HalfVCommand},
                {PMID.BtnHalfWId, HalfWCommand},
                // Soft limits
                {PMID.BtnSoftLimitsX, SoftLimitsXCommand},
                {PMID.BtnSoftLimitsY, SoftLimitsYCommand},
                {PMID.BtnSoftLimitsZ, SoftLimitsZCommand},
                {PMID.BtnSoftLimitsA, SoftLimitsACommand},
                {PMID.BtnSoftLimitsB, SoftLimitsBCommand},
                {PMID.BtnSoftLimitsC, SoftLimitsCCommand},
                {PMID.BtnSoftLimitsU, SoftLimitsUCommand},
                {PMID.BtnSoftLimitsV, SoftLimitsVCommand},
                {PMID.BtnSoftLimitsW, SoftLimitsWCommand}
            };
        }

        #endregion properties
    }
}
