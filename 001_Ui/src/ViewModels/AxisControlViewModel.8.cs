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

        /// <summary>
        /// Writes the value only while the button is enabled, but always refreshes the button state
        /// and always raises the control action, so subscribers see the command even when nothing
        /// was written.
        /// </summary>
        private void HomeW()
        {
            if (BtnHomeWIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Float_Z4_HomeW, 1.0);
            }
            // Re-query the enabled state after the write so the bound button reflects the
            // controller's new value.
            RaisePropertyChanged("BtnHomeWIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Float_Z4_HomeW, 1.0)));
        }

        /// <summary>
        /// Follows the same pattern as HomeW: the write is gated by the enabled flag, while the
        /// refresh and the control action are not.
        /// </summary>
        private void RefForcedX()
        {
            if (BtnRefForcedXIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Float_Z1_MoveX, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedXIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Float_Z1_MoveX, 1.0)));
        }

        private void RefForcedY()
        {
            if (BtnRefForcedYIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Float_Z2_MoveY, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedYIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Float_Z2_MoveY, 1.0)));
        }

        /// <summary>
        /// Follows the same pattern as the other reference commands, sending Float_Z3_MoveZ.
        /// </summary>
        private void RefForcedZ()
        {
            if (BtnRefForcedYIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Float_Z3_MoveZ, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedZIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Float_Z3_MoveZ, 1.0)));
        }

        private void ReferenceA()
        {
            if (BtnRefForcedAIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Float_ZC_Lower, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedAIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Float_ZC_Lower, 1.0)));
        }

        private void ReferenceB()
        {
            if (BtnRefForcedBIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Move_M3_Start, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedBIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Move_M3_Start, 1.0)));
        }

        private void ReferenceC()
        {
            if (BtnRefForcedCIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Float_ZB_Raise, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedCIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Float_ZB_Raise, 1.0)));
        }

        private void RefForcedU()
        {
            if (BtnRefForcedUIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Float_Z6_MoveU, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedUIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Float_Z6_MoveU, 1.0)));
        }

        private void RefForcedV()
        {
            if (BtnRefForcedVIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Float_ZA_MoveV, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedVIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Float_ZA_MoveV, 1.0)));
        }

        private void RefForcedW()
        {
            if (BtnRefForcedWIsEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Float_Z5_MoveW, 1.0);
            }
            RaisePropertyChanged("BtnRefForcedWIsEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Float_Z5_MoveW, 1.0)));
        }

        /// <summary>
        /// Sends Move_M0_Stop, the same id that Stop passes to ExecuteAxisAction.
        /// </summary>
        private void Homing()
        {
            if (BtnHomingEnabled)
            {
                BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Move_M0_Stop, 1.0);
            }
            RaisePropertyChanged("BtnHomingEnabled");
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Move_M0_Stop, 1.0)));
        }

        /// <summary>
        /// A disabled button leaves MCoordSelected unchanged. Otherwise each call flips it, so two
        /// calls restore the original value.
        /// </summary>
        private void MCoordExecute()
        {
            if (!BtnMCoordIsEnabled)
                return;
            MCoordSelected = !MCoordSelected;
        }

        /// <summary>
        /// Unlike the axis commands, this write has no enabled check and is always sent. The
        /// soft-limit button is refreshed only after the value is written and the action is raised.
        /// </summary>
        private void ResetLimitSwitchDetected()
        {
            // Reset Limit Switch Detected
            BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.SetValue(CompositeID.Move_M6_Start, 1.0);      // M-Code Reset Limit Detect 
            LMCGGPBJFDEKJKMIDJJMBDOMCBKFOADICBNI.Raise(this, new EventArgs<ControlAction>(new ControlAction(CompositeID.Move_M6_Start, 1.0)));
            RaisePropertyChanged("BtnSoftLimitsIsEnabled");
        }

        /// <summary>
        /// Creates the window at most once. While the field is non-null, later calls return without
        /// creating another or rebinding the dead zone. The window is created here but not shown.
        /// </summary>
        private void CalibrationSheetTest(FrameworkElement deadZone)
        {
            if (CFOPDAHGLJBNBLINFMNHMAHEDPBBJPODGPJH != null)
                return;

            CFOPDAHGLJBNBLINFMNHMAHEDPBBJPODGPJH = new SheetAlignmentWindow {DataContext = this};

            // With no dead zone, the window keeps its behaviors unconfigured.
            if (deadZone == null)
                return;

            // The window may lack either behavior. Each one is configured only if present, and
            // only the first of each type is used.
            var feClosePopupWhenMouseMove = Interaction.GetBehaviors(CFOPDAHGLJBNBLINFMNHMAHEDPBBJPODGPJH)
                .OfType<AutoRepositionWindowBehavior>()
                .FirstOrDefault();
            if (feClosePopupWhenMouseMove != null)
            {
                feClosePopupWhenMouseMove.TargetElement = deadZone;
            }

            var cwwcob = Interaction.GetBehaviors(CFOPDAHGLJBNBLINFMNHMAHEDPBBJPODGPJH)
                .OfType<CloseWindowWhenClickOutsideRenderingBehavior>()
                .FirstOrDefault();

            if (cwwcob != null)
            {
                cwwcob.DeadZone = deadZone;
            }
        }

        #endregion

        #region Internal

        #endregion

        #region Public
        /// <summary>
        /// Handles a batch of changed controller ids. An empty set raises nothing.
        /// </summary>
        private void PmControlsOnControlsUpdatedEvent(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (var property in e.Data)
            {
                UpdateCanExecute(property);
            }
        }

        /// <summary>
        /// Ids without an entry in the map are ignored. Each property name mapped to the id is
        /// raised in array order, so every bound button re-evaluates its state.
        /// </summary>
        private void UpdateCanExecute(CompositeID data)
        {
            if (!OFHJBEAGADAMCMHOFCGLHOOINKLJPCKDKLNL.ContainsKey(data))
            {
                return;
            }
            for (var i = 0; i < OFHJBEAGADAMCMHOFCGLHOOINKLJPCKDKLNL[data].Length; i++)
            {
                RaisePropertyChanged(OFHJBEAGADAMCMHOFCGLHOOINKLJPCKDKLNL[data][i]);
            }
        }

        /// <summary>
        /// The move and stop commands delegate to ExecuteAxisAction with the axis id.
        /// </summary>
        private void MoveX()
        {
            ExecuteAxisAction(CompositeID.Float_Z1_MoveX);
        }

        private void MoveY()
        {
            ExecuteAxisAction(CompositeID.Float_Z2_MoveY);
        }

        private void MoveZ()
        {
            ExecuteAxisAction(CompositeID.Float_Z3_MoveZ);
        }

        private void MoveW()
        {
            ExecuteAxisAction(CompositeID.Float_Z5_MoveW);
        }

        private void MoveU()
        {
            ExecuteAxisAction(CompositeID.Float_Z6_MoveU);
        }

        private void MoveV()
        {
            ExecuteAxisAction(CompositeID.Float_ZA_MoveV);
        }

        private void Stop()
        {
            ExecuteAxisAction(CompositeID.Move_M0_Stop);
        }
        #endregion

        #endregion
    }
}
