/*
 * Sends soft-limit, lifetime-reset, single-axis homing and zero-offset button presses from the
 * axis view model. Each action checks that its control is enabled, writes 1 into the shared
 * controls store and then raises ControlActionDone with a ControlAction carrying the same id and
 * value. Soft-limit toggles also raise a property notification for the matching axis checkbox.
 * AreSoftLimitedAxesHomed combines each axis's configured, soft-limit-checked and homing-done
 * properties into one answer.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Ui.Abstract;
using Ui.Core;
using Common.EventArgs;
using Shared.Models;
using Ui.Helpers;
using Common.Helpers.Methods;

namespace Ui.ViewModels
{
    public partial class AxisControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Actions

        #region SoftLimit

        /// <summary>
        /// The property notification runs whether or not the control was enabled, so the bound
        /// checkbox re-reads its state either way. Ids 1006–1008 map to X–Z, 1001–1003 to A–C and
        /// 1010–1012 to U–W; for example, 1007 notifies BtnSoftLimitsYIsChecked, and an id outside
        /// these raises no notification.
        /// </summary>
        private void SetBtnSoftLimits(CompositeID id)
        {
            // An enabled control is written locally and sent; a disabled one is left alone.
            if (controls.IsEnabled(id))
            {
                controls.SetValue(id, 1); //assumes id is >=1  This code depends on it staying that way.
                //Raise event so that Data Access Layer picks it up
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(id, 1)));
            }

            // Each match returns at once, so a call raises at most one checkbox notification.
            if (id.Equals(new CompositeID(1006))) { RaisePropertyChanged("BtnSoftLimitsXIsChecked"); return; }
            if (id.Equals(new CompositeID(1007))) { RaisePropertyChanged("BtnSoftLimitsYIsChecked"); return; }
            if (id.Equals(new CompositeID(1008))) { RaisePropertyChanged("BtnSoftLimitsZIsChecked"); return; }
            if (id.Equals(new CompositeID(1001))) { RaisePropertyChanged("BtnSoftLimitsAIsChecked"); return; }
            if (id.Equals(new CompositeID(1002))) { RaisePropertyChanged("BtnSoftLimitsBIsChecked"); return; }
            if (id.Equals(new CompositeID(1003))) { RaisePropertyChanged("BtnSoftLimitsCIsChecked"); return; }

            if (id.Equals(new CompositeID(1010))) { RaisePropertyChanged("BtnSoftLimitsUIsChecked"); return; }
            if (id.Equals(new CompositeID(1011))) { RaisePropertyChanged("BtnSoftLimitsVIsChecked"); return; }
            if (id.Equals(new CompositeID(1012))) { RaisePropertyChanged("BtnSoftLimitsWIsChecked"); return; }
            
        }

        /// <summary>
        /// Returns false on the first axis that is configured, has soft limits checked and has not
        /// finished homing. Unconfigured axes and axes with soft limits unchecked never block. For
        /// example, X checked and homed with Y unchecked and unhomed gives true.
        /// </summary>
        private bool AreSoftLimitedAxesHomed()
        {
            if (IsAxisXConfigured && BtnSoftLimitsXIsChecked && !LedHomingXDone) return false;
            if (IsAxisYConfigured && BtnSoftLimitsYIsChecked && !LedHomingYDone) return false;
            if (IsAxisZConfigured && BtnSoftLimitsZIsChecked && !LedHomingZDone) return false;
            if (IsAxisAConfigured && BtnSoftLimitsAIsChecked && !LedHomingADone) return false;
            if (IsAxisBConfigured && BtnSoftLimitsBIsChecked && !LedHomingBDone) return false;
            if (IsAxisCConfigured && BtnSoftLimitsCIsChecked && !LedHomingCDone) return false;
            if (IsAxisUConfigured && BtnSoftLimitsUIsChecked && !LedHomingUDone) return false;
            if (IsAxisVConfigured && BtnSoftLimitsVIsChecked && !LedHomingVDone) return false;
            if (IsAxisWConfigured && BtnSoftLimitsWIsChecked && !LedHomingWDone) return false;

            return true;
        }
        #endregion

        #region SwLifetimeOneReset

        /// <summary>
        /// Uses the same write-then-publish sequence as the homing and soft-limit actions, fixed to
        /// id 1274.
        /// </summary>
        private void FunctionSwLifetimeOneReset()
        {
            var id = new CompositeID(1274);
            // As with the soft-limit toggle, a disabled control here sends no event at all.
            if (controls.IsEnabled(id))
            {
                controls.SetValue(id, 1);
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(id, 1)));
            }
        }
    #endregion

        #region HomingSingleAxis

        /// <summary>
        /// The per-axis wrappers below share this method, and the id picks the axis. When the
        /// control is disabled, nothing is written and nothing is published.
        /// </summary>
        private void FunctionHomingSingleAxis(CompositeID id)
        {
            if (controls.IsEnabled(id))
            {
                controls.SetValue(id, 1);
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(id, 1)));
            }
        }

        /// <summary>
        /// Homing ids are 1056–1058 for X–Z, 1052–1054 for A–C and 1061–1063 for U–W. These follow
        /// the same lettering as the soft-limit ids but use different numbers, so the two sets must
        /// not be swapped.
        /// </summary>
        private void FunctionHomingSingleXaxis()
        {
            FunctionHomingSingleAxis(new CompositeID(1056));
        }

        private void FunctionHomingSingleYaxis()
        {
            FunctionHomingSingleAxis(new CompositeID(1057));
        }

        private void FunctionHomingSingleZaxis()
        {
            FunctionHomingSingleAxis(new CompositeID(1058));
        }

        private void FunctionHomingSingleAaxis()
        {
            FunctionHomingSingleAxis(new CompositeID(1052));
        }

        private void FunctionHomingSingleBaxis()
        {
            FunctionHomingSingleAxis(new CompositeID(1053));
        }

        private void FunctionHomingSingleCaxis()
        {
            FunctionHomingSingleAxis(new CompositeID(1054));
        }

        private void FunctionHomingSingleUaxis()
        {
            FunctionHomingSingleAxis(new CompositeID(1061));
        }

        private void FunctionHomingSingleVaxis()
        {
            FunctionHomingSingleAxis(new CompositeID(1062));
        }

        private void FunctionHomingSingleWaxis()
        {
            FunctionHomingSingleAxis(new CompositeID(1063));
        }
        #endregion


        #region ZeroOffset

        /// <summary>
        /// The gate is the BtnZeroXIsEnabled property, not controls.IsEnabled. The enabled property
        /// is notified after the value is written and before the action is published, so the
        /// binding re-reads the button's state before subscribers receive the press.
        /// </summary>
        private void FunctionZeroXOffset()
        {
            if (BtnZeroXIsEnabled)
            {
                controls.SetValue(PMID.BtnZeroXId, 1);
                RaisePropertyChanged("BtnZeroXIsEnabled");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnZeroXId, 1)));
            }
        }

        /// <summary>
        /// Same order as the X offset, for Y.
        /// </summary>
        private void FunctionZeroYOffset()
        {
            if (BtnZeroYIsEnabled)
            {
                controls.SetValue(PMID.BtnZeroYId, 1);
                RaisePropertyChanged("BtnZeroYIsEnabled");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnZeroYId, 1)));
            }
        }

        /// <summary>
        /// Same order as the X offset, for Z.
        /// </summary>
        private void FunctionZeroZOffset()
        {
            if (BtnZeroZIsEnabled)
            {
                controls.SetValue(PMID.BtnZeroZId, 1);
                RaisePropertyChanged("BtnZeroZIsEnabled");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnZeroZId, 1)));
            }
        }

        #endregion

        #endregion
    }
}
