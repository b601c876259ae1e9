/*
 * Turns axis button presses into controller writes and notifications. Each reference or homing
 * command writes 1.0 to its controller id through controls when its enabled flag allows. It then
 * raises a property change for that flag and publishes a ControlActionDone event carrying the same
 * id and value. Move and stop commands hand a controller id to ExecuteAxisAction instead. Incoming
 * batches of changed ids are checked against axisKeys, and a match refreshes every bound property
 * at once. A calibration command opens a single owned alignment window and passes the optional
 * dead zone element to that window's behaviors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using Shared.Constants;
using Shared.Models;
using Common.Helpers;
using Common.EventArgs;
using Common.Helpers.Methods;
using Ui.Abstract;
using Common.Helpers.Behavior;
using Ui.Core;
using Ui.Helpers;
using Ui.Views;
using System.Windows.Interactivity;

namespace Ui.ViewModels
{
    public partial class AxisControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Methods

        #region Private

        private void HomeW()
        {
            // Only the write is gated by the enabled flag. The property change and the
            // ControlActionDone event below happen either way, so subscribers are told of the
            // action even when the button was disabled.
            if (BtnHomeWIsEnabled)
            {
                controls.SetValue(PMID.BtnHomeWId, 1.0);
            }
            // Re-raising the flag after the write makes bound buttons read its getter again.
            RaisePropertyChanged("BtnHomeWIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomeWId, 1.0)));
        }

        /// <summary>
        /// This is the same gated write-then-notify shape as HomeW, and every forced-reference
        /// method down to RefForcedW keeps it. Only the flag and the id differ.
        /// </summary>
        private void RefForcedX()
        {
            if (BtnRefForcedXIsEnabled)
            {
                controls.SetValue(PMID.BtnRefForcedX, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedXIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnRefForcedX, 1.0)));
        }

        private void RefForcedY()
        {
            if (BtnRefForcedYIsEnabled)
            {
                controls.SetValue(PMID.BtnRefForcedY, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedYIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnRefForcedY, 1.0)));
        }

        /// <summary>
        /// Follows the same pattern as the other reference commands, sending PMID.BtnRefForcedZ.
        /// </summary>
        private void RefForcedZ()
        {
            if (BtnRefForcedZIsEnabled)
            {
                controls.SetValue(PMID.BtnRefForcedZ, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedZIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnRefForcedZ, 1.0)));
        }

        /// <summary>
        /// Although the name says Reference, this checks BtnRefForcedAIsEnabled and sends
        /// PMID.BtnRefForcedA, just like the RefForced methods. ReferenceB and ReferenceC do the
        /// same for B and C.
        /// </summary>
        private void ReferenceA()
        {
            if (BtnRefForcedAIsEnabled)
            {
                controls.SetValue(PMID.BtnRefForcedA, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedAIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnRefForcedA, 1.0)));
        }

        private void ReferenceB()
        {
            if (BtnRefForcedBIsEnabled)
            {
                controls.SetValue(PMID.BtnRefForcedB, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedBIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnRefForcedB, 1.0)));
        }

        private void ReferenceC()
        {
            if (BtnRefForcedCIsEnabled)
            {
                controls.SetValue(PMID.BtnRefForcedC, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedCIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnRefForcedC, 1.0)));
        }

        private void RefForcedU()
        {
            if (BtnRefForcedUIsEnabled)
            {
                controls.SetValue(PMID.BtnRefForcedU, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedUIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnRefForcedU, 1.0)));
        }

        private void RefForcedV()
        {
            if (BtnRefForcedVIsEnabled)
            {
                controls.SetValue(PMID.BtnRefForcedV, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedVIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnRefForcedV, 1.0)));
        }

        private void RefForcedW()
        {
            if (BtnRefForcedWIsEnabled)
            {
                controls.SetValue(PMID.BtnRefForcedW, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedWIsEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnRefForcedW, 1.0)));
        }

        /// <summary>
        /// Sends PMID.BtnHomingId, the same id that Stop passes to ExecuteAxisAction.
        /// </summary>
        private void Homing()
        {
            if (BtnHomingEnabled)
            {
                controls.SetValue(PMID.BtnHomingId, 1.0);
            }
            RaisePropertyChanged("BtnHomingEnabled");
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomingId, 1.0)));
        }

        private void MCoordExecute()
        {
            // When the button is disabled the toggle is skipped and MCoordSelected keeps its
            // value. Otherwise each call flips it: false becomes true, and a second call restores
            // false.
            if (!BtnMCoordIsEnabled)
                return;
            MCoordSelected = !MCoordSelected;
        }

        private void ResetLimitSwitchDetected()
        {
            // Reset Limit Switch Detected
            controls.SetValue("Move_M6_Start".AsCompId(), 1.0);      // M-Code Reset Limit Detect 
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction("Move_M6_Start".AsCompId(), 1.0)));
            // The soft-limit flag is raised after the reset so its binding reads the state again.
            RaisePropertyChanged("BtnSoftLimitsIsEnabled");
        }

        /// <summary>
        /// Creates the window at most once. While the field is non-null, later calls show it again
        /// (Escape only collapses it) without creating another or rebinding the dead zone.
        /// </summary>
        private void CalibrationSheetTest(FrameworkElement deadZone)
        {
            if (sheetAlignmentWindow != null)
            {
                sheetAlignmentWindow.Show();
                return;
            }

            // The DataContext is whatever instance the SimpleIoc default container returns for
            // SheetAlignmentViewModel.
            sheetAlignmentWindow = new SheetAlignmentWindow {DataContext = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<SheetAlignmentViewModel>()};
            // Shown over the main window; once it is closed it can be opened again.
            sheetAlignmentWindow.Owner = Application.Current.MainWindow;
            // Without clearing the field here, the next call would call Show on a closed window,
            // which WPF rejects with an InvalidOperationException.
            sheetAlignmentWindow.Closed += (sender, args) => sheetAlignmentWindow = null;
            sheetAlignmentWindow.Show();

            // The window is already shown at this point. With no dead zone, its behaviors simply
            // keep their current targets.
            if (deadZone == null)
                return;

            // Only the first attached behavior of each type is updated. A window that has none of
            // a type skips that step without error.
            var autoRepositionBehavior = Interaction.GetBehaviors(sheetAlignmentWindow)
                .OfType<AutoRepositionWindowBehavior>()
                .FirstOrDefault();
            if (autoRepositionBehavior != null)
            {
                autoRepositionBehavior.TargetElement = deadZone;
            }

            var closeWhenClickOutsideBehavior = Interaction.GetBehaviors(sheetAlignmentWindow)
                .OfType<CloseWindowWhenClickOutsideRenderingBehavior>()
                .FirstOrDefault();

            if (closeWhenClickOutsideBehavior != null)
            {
                closeWhenClickOutsideBehavior.DeadZone = deadZone;
            }
        }

        #endregion

        #region Internal

        #endregion

        #region Public
        /// <summary>
        /// Handles a batch of changed controller ids. A batch without a mapped id raises nothing;
        /// otherwise the properties are raised once for the whole batch.
        /// </summary>
        private void PmControlsOnControlsUpdatedEvent(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // Any stops at the first mapped id. For example, in a batch of three ids where the
            // second is mapped, the third is never checked, and one refresh is raised.
            if (e.Data.Any(axisKeys.ContainsKey))
            {
                // An empty property name tells WPF bindings that all properties changed, so every
                // bound value and enabled state is read again.
                RaisePropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Ids without an entry in the map are ignored. The names the map holds are hidden
        /// strings that match no property, so the view model's properties are raised as a whole
        /// and every bound button re-evaluates its state.
        /// </summary>
        private void UpdateCanExecute(CompositeID data)
        {
            // The lookup is by CompositeID key only; the mapped value is never read here.
            if (!axisKeys.ContainsKey(data))
            {
                return;
            }
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// Each move method passes the forced-reference id of its axis, the same id the matching
        /// RefForced method writes. Only ExecuteAxisAction decides what is done with it.
        /// </summary>
        private void MoveX()
        {
            ExecuteAxisAction(PMID.BtnRefForcedX);
        }

        private void MoveY()
        {
            ExecuteAxisAction(PMID.BtnRefForcedY);
        }

        private void MoveZ()
        {
            ExecuteAxisAction(PMID.BtnRefForcedZ);
        }

        private void MoveW()
        {
            ExecuteAxisAction(PMID.BtnRefForcedW);
        }

        private void MoveU()
        {
            ExecuteAxisAction(PMID.BtnRefForcedU);
        }

        private void MoveV()
        {
            ExecuteAxisAction(PMID.BtnRefForcedV);
        }

        private void Stop()
        {
            // As with the move methods, the id is all that Stop contributes; the behavior comes
            // from ExecuteAxisAction.
            ExecuteAxisAction(PMID.BtnHomingId);
        }
        #endregion

        #endregion
    }
}
