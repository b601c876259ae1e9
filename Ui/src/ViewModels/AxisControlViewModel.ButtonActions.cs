/*
 * Handlers for the axis buttons: each one checks whether its button may be used, writes 1 into the
 * shared `controls` store under the button's control id, and publishes ControlActionDone with that
 * same id and value. Homing handlers also raise an "Initialized" change notification and zero
 * handlers a "Zero" one, while the half, safe Z, zero-all and generic axis actions raise none.
 * When the check fails a handler does nothing: no write, no notification, no event. The write
 * always comes before the notification and the event, so anything reading `controls` while
 * handling them sees 1.
 */
using System;
using GalaSoft.MvvmLight;
using Ui.Abstract;
using Ui.Core;
using GalaSoft.MvvmLight.Command;
using Shared.Models;
using Common.EventArgs;
using Common.Helpers.Methods;

namespace Ui.ViewModels
{
    public partial class AxisControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {

        #region ui properties

        #region actions


        /// <summary>
        /// Homes the X axis, gated by the BtnHomeXIsEnabled property rather than by asking
        /// controls.IsEnabled, so the decision rests on whatever that property computes.
        /// </summary>
        private void BtnHomeX()
        {
            // A false flag returns at once, so a press on a disabled button leaves the store and
            // all subscribers untouched.
            if (BtnHomeXIsEnabled)
            {
                controls.SetValue(PMID.BtnHomeXId, 1);
                // The property name is a string literal, so a listener for a differently named
                // property would not be told.
                RaisePropertyChanged("Initialized");
                // The event repeats the exact control id and value that were just written.
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomeXId, 1)));
            }
        }

        /// <summary>
        /// Same steps as BtnHomeX for the Y axis, each with its own enable flag and control id.
        /// </summary>
        private void BtnHomeY()
        {
            if (BtnHomeYIsEnabled)
            {
                controls.SetValue(PMID.BtnHomeYId, 1);
                RaisePropertyChanged("Initialized");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomeYId, 1)));
            }
        }

        private void BtnHomeZ()
        {
            if (BtnHomeZIsEnabled)
            {
                controls.SetValue(PMID.BtnHomeZId, 1);
                RaisePropertyChanged("Initialized");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomeZId, 1)));
            }
        }

        private void BtnHomeA()
        {
            if (BtnHomeAIsEnabled)
            {
                controls.SetValue(PMID.BtnHomeAId, 1);
                RaisePropertyChanged("Initialized");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomeAId, 1)));
            }
        }

        private void BtnHomeB()
        {
            if (BtnHomeBIsEnabled)
            {
                controls.SetValue(PMID.BtnHomeBId, 1);
                RaisePropertyChanged("Initialized");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomeBId, 1)));
            }
        }

        private void BtnHomeC()
        {
            if (BtnHomeCIsEnabled)
            {
                controls.SetValue(PMID.BtnHomeCId, 1);
                RaisePropertyChanged("Initialized");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomeCId, 1)));
            }
        }

        private void BtnHomeU()
        {
            if (BtnHomeUIsEnabled)
            {
                controls.SetValue(PMID.BtnHomeUId, 1);
                RaisePropertyChanged("Initialized");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomeUId, 1)));
            }
        }

        private void BtnHomeV()
        {
            if (BtnHomeVIsEnabled)
            {
                controls.SetValue(PMID.BtnHomeVId, 1);
                RaisePropertyChanged("Initialized");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomeVId, 1)));
            }
        }

        /// <summary>
        /// This writes the single combined homing-and-zero button instead of each axis control in
        /// turn. It raises "Initialized" just like the single-axis homing buttons.
        /// </summary>
        private void btnHomingAndZero()
        {
            // The combined button has its own enable flag, separate from the per-axis homing
            // flags.
            if (BtnHomingAndZeroIsEnabled)
            {
                controls.SetValue(PMID.BtnHomingAndZeroId, 1);
                RaisePropertyChanged("Initialized");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnHomingAndZeroId, 1)));
            }         
        }

        /// <summary>
        /// Zero buttons write the per-axis zero button and raise "Zero" instead of "Initialized".
        /// There are handlers for A, B, C, U, V and W only, while homing covers X, Y, Z, A, B, C, U
        /// and V.
        /// </summary>
        private void BtnZeroA()
        {
            if (BtnZeroAIsEnabled)
            {
                controls.SetValue(PMID.BtnZeroAId, 1);
                // A listener for "Initialized" is not told about a zero press, only one for
                // "Zero".
                RaisePropertyChanged("Zero");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnZeroAId, 1)));
            }     
        }

        private void BtnZeroB()
        {
            if (BtnZeroBIsEnabled)
            {
                controls.SetValue(PMID.BtnZeroBId, 1);
                RaisePropertyChanged("Zero");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnZeroBId, 1)));
            }    
        }

        private void BtnZeroC()
        {
            if (BtnZeroCIsEnabled)
            {
                controls.SetValue(PMID.BtnZeroCId, 1);
                RaisePropertyChanged("Zero");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnZeroCId, 1)));
            }    
        }

 

        private void BtnZeroU()
        {
            if (BtnZeroUIsEnabled)
            {
                controls.SetValue(PMID.BtnZeroUId, 1);
                RaisePropertyChanged("Zero");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnZeroUId, 1)));
            }  
        }

        private void BtnZeroV()
        {
            if (BtnZeroVIsEnabled)
            {
                controls.SetValue(PMID.BtnZeroVId, 1);
                RaisePropertyChanged("Zero");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnZeroVId, 1)));
            }  
        }

        private void BtnZeroW()
        {
            if (BtnZeroWIsEnabled)
            {
                controls.SetValue(PMID.BtnZeroWId, 1);
                RaisePropertyChanged("Zero");
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnZeroWId, 1)));
            }  
        }

        /// <summary>
        /// Generic form: the control id comes in as a parameter and controls.IsEnabled is asked
        /// about that id directly instead of using a named flag. Unlike the homing and zero
        /// handlers it raises no property notification, only the write and the event.
        /// </summary>
        private void ExecuteAxisAction(CompositeID AxisActionId)
        {
            if (controls.IsEnabled(AxisActionId))
            {
                controls.SetValue(AxisActionId, 1);
                // Example: for an enabled id the store holds 1 under that id, and subscribers then
                // receive a ControlAction carrying that id and 1.
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(AxisActionId, 1)));
            }
        }

        /// <summary>
        /// The half, safe Z and zero-all buttons write 1 to their control and publish the action, like
        /// the other buttons; a disabled button does nothing.
        /// </summary>
        private void BackHalfX() => PressButton(PMID.BtnHalfXId);

        /// <summary>
        /// Each half handler only chooses the id; the check, write and event all happen in
        /// PressButton.
        /// </summary>
        private void BackHalfY() => PressButton(PMID.BtnHalfYId);

        private void BackHalfZ() => PressButton(PMID.BtnHalfZId);

        private void BackHalfA() => PressButton(PMID.BtnHalfAId);

        private void BackHalfB() => PressButton(PMID.BtnHalfBId);

        private void BackHalfC() => PressButton(PMID.BtnHalfCId);

        private void BackHalfU() => PressButton(PMID.BtnHalfUId);

        private void BackHalfV() => PressButton(PMID.BtnHalfVId);

        private void BackHalfW() => PressButton(PMID.BtnHalfWId);

        /// <summary>
        /// Uses the same PressButton path, so the press is ignored whenever the store reports the
        /// safe Z control as disabled.
        /// </summary>
        private void GoToSafeZ() => PressButton(PMID.BtnSafeZId);

        private void ZeroAllAxis() => PressButton(PMID.BtnZeroAllAxes);

        /// <summary>
        /// Shared body for the one-line handlers above; its steps match ExecuteAxisAction.
        /// </summary>
        private void PressButton(CompositeID id)
        {
            // The decision follows whatever the store reports for this id at the moment of the
            // press.
            if (controls.IsEnabled(id))
            {
                controls.SetValue(id, 1);
                // Raised only after SetValue returns, so if SetValue throws no event is published.
                ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(id, 1)));
            }
        }
        #endregion

        #endregion
    }
}
