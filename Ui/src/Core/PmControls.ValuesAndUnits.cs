using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Common.Collections;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Shared.Abstract;
using Shared.Models;
using Shared.Enumerations;
using Ui.Models;
using Ui.ViewModels;
using Ui.Constants;
namespace Ui.Core
{
    /// <summary>
    /// Contains all of the controls and manages access to them.
    /// </summary>
    public sealed partial class PmControls
    {
        #region Events

        /// <summary>
        /// Gets called when a new control identification has been received and the system
        /// can be reconfigured to work with the new identification.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Common.EventArgs.EventArgs{T}" />Instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlIdAvailable(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // A null identification set is ignored, and the current configuration stays in place.
            if (e.Data == null) return;

            this.ControlsUsed = e.Data;
            // The sets are filled before ResetControls, so the reset can take demo mode and homing
            // into account.
            this.PopulateDemoAndHomingControlLists();
            this._visualState = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ClientVisualState>();
            // The reset runs only after ControlsUsed and the control sets are updated. The event
            // is raised last, so handlers see the reconfigured state.
            this.ResetControls(true);
            this.ClientSettingsChanged.Raise(this);
        }

        /// <summary>
        /// Fills the set of controls that are accessible in the demo mode and the set of controls
        /// whose value is only available if the machine is homed.
        /// </summary>
        private void PopulateDemoAndHomingControlLists()
        {
            // Add in demo mode accessible controls
            #region Add controls to be accessible in the demo mode

            // The controls added through getters are another program's (its getters exist
            // nowhere here); they stay out of the build.
#if FOREIGN_DEMO_CONTROLS
            this.ControlsEnabledInDemoMode.Add((CompositeID)bal());
            // A control can appear in both sets. Being usable in demo mode does not lift the need
            // for homing.
            this.ControlsEnabledInDemoMode.Add((CompositeID)bam());
            this.ControlsEnabledInDemoMode.Add((CompositeID)ban());
            this.ControlsEnabledInDemoMode.Add((CompositeID)bax());
            this.ControlsEnabledInDemoMode.Add((CompositeID)baw());
            this.ControlsEnabledInDemoMode.Add((CompositeID)baz());
            this.ControlsEnabledInDemoMode.Add((CompositeID)bay());
            this.ControlsEnabledInDemoMode.Add((CompositeID)bbb());
            this.ControlsEnabledInDemoMode.Add((CompositeID)bba());
            this.ControlsEnabledInDemoMode.Add((CompositeID)ats());
#endif
            // This control is the only one added by its constant rather than by a cast.
            this.ControlsEnabledInDemoMode.Add(PMID.BtnMCoordId);

            #endregion


            // Add homing dependent controls
            #region Add homing dependent controls that have to be only accessible if the machine is homed

#if FOREIGN_DEMO_CONTROLS
            this.HomingDependentControls.Add((CompositeID)bal());
            // Controls added here but absent from the demo set are the ones that need homing
            // outside demo mode only.
            this.HomingDependentControls.Add((CompositeID)bax());
            this.HomingDependentControls.Add((CompositeID)baw());
            this.HomingDependentControls.Add((CompositeID)baz());
            this.HomingDependentControls.Add((CompositeID)bay());
            this.HomingDependentControls.Add((CompositeID)bbb());
            this.HomingDependentControls.Add((CompositeID)bba());
            // This control is added only to the homing set and not to the demo set.
            this.HomingDependentControls.Add((CompositeID)bav());
#endif

            #endregion
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Static Constructor. Creates the locks.
        /// </summary>
        static PmControls()
        {
            // The locks are static, so all instances share them.
            ControlsLock = new ReaderWriterLockSlim();
            ControlActionDataLock = new ReaderWriterLockSlim();
            ActiveFeaturesLock = new ReaderWriterLockSlim();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes a theme the theme manager applied into the settings.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Common.EventArgs.EventArgs{T}" />Instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ThemeSettingChanged(object sender, EventArgs<string> e)
        {
            // The theme is set on the instance visual when there is one, and always on the shared
            // ClientVisualState.
            if (this._settings?.Visual != null)
                this._settings.Visual.CurrentTheme = e.Data;
            SimpleIoc.Default.GetInstance<ClientVisualState>().CurrentTheme = e.Data;
        }

        /// <summary>
        /// Gets the control value.
        /// </summary>
        /// <param name="id">The control identifier.</param>
        /// <returns>The numeric value of the control or -1, if the control does not exist or holds no numeric value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetValue(CompositeID id)
        {
            double retVal = -1.0; //Since -1 is an invalid value for all vaild controls, this value is only returned if the control doesn't exist or holds no numeric value.
            // String controls hold no numeric value, so they are rejected before the lock is
            // taken.
            if (id.ControlType == PMControlType.String)
                return retVal;

            // The read lock lets many readers look up values at once, while SetValue takes the
            // write lock.
            ControlsLock.EnterReadLock();
            try
            {
                IControl control;
                if (this.IControls.TryGetValue(id, out control))
                {
                    retVal = control.ControlValue;
                }
            }
            finally
            {
                // The lock is released in finally, so an exception thrown by ControlValue cannot
                // leave it held.
                ControlsLock.ExitReadLock();
            }

            return retVal;
        }

        /// <summary>
        /// Sets the value of the specified control.
        /// </summary>
        /// <param name="id">The control identifier.</param>
        /// <param name="controlValue">The value to be set.</param>
        /// <returns>Indicator if the set was successful</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetValue(CompositeID id, double controlValue)
        {
            bool retVal = false;
            // A string control cannot take a double, so false is returned without touching the
            // lock.
            if (id.ControlType == PMControlType.String)
                return false;

            IControl control;
            // The write lock is held while the value is assigned, so no reader sees the control
            // mid-update.
            ControlsLock.EnterWriteLock();
            try
            {
                if (this.IControls.TryGetValue(id, out control))
                {
                    control.ControlValue = controlValue;
                    // The result is true only when the id exists. Unknown ids leave every control
                    // unchanged.
                    retVal = true;
                }
            }
            finally
            {
                ControlsLock.ExitWriteLock();
            }
            return retVal;
        }


        /// <summary>
        /// Gets the converted value of the a specified storage unit to a target unit
        /// </summary>
        /// <param name="from">From unit.</param>
        /// <param name="to">To unit.</param>
        /// <param name="id">The control identifier.</param>
        /// <returns>A double, which has been represented in the target unit.</returns>
        public double GetConvertedValue(DistanceUnits from, DistanceUnits to, CompositeID id)
        {
            // GetValue returns -1 when the control is missing or is a string control. That -1 is
            // converted like any real value, so the result gives no sign that the control was not
            // found.
            return this.ConvertControlValue(from, to, this.GetValue(id));
        }


        /// <summary>
        /// The logic for converting two units of each other. (DC-FR20)
        /// </summary>
        /// <param name="from">The current Unit of the given value.</param>
        /// <param name="to">The target unit.</param>
        /// <param name="value">Value in the from format.</param>
        /// <param name="inversed">If true, the conversion factor is applied the other way round.</param>
        /// <returns>A double, which has been represented in the target unit.</returns>
        public double ConvertControlValue(DistanceUnits from, DistanceUnits to, double value, bool inversed = false)
        {
            switch (from)
            {
                case DistanceUnits.Metric:
                    switch (to)
                    {
                        // When both units are equal, the value is returned as is and is not passed
                        // through Convert, so no rounding happens.
                        case DistanceUnits.Metric:
                            return value;
                        case DistanceUnits.Inches:
                            // With inversed set, the factor is applied the other way round, so
                            // metric to inches multiplies here. This is for values whose unit
                            // stands in the denominator, such as a value per length.
                            return inversed
                                ? Convert(value * PMConstants.InchToMmMultiplier)
                                : Convert(value / PMConstants.InchToMmMultiplier);
                        default:
                            throw new ArgumentOutOfRangeException(nameof(to), to, null);
                    }

                case DistanceUnits.Inches:
                    switch (to)
                    {
                        case DistanceUnits.Metric:
                            // This mirrors the Metric to Inches case. When inversed, inches to
                            // metric divides by the factor.
                            return inversed
                                ? Convert(value / PMConstants.InchToMmMultiplier)
                                : Convert(value * PMConstants.InchToMmMultiplier);
                        case DistanceUnits.Inches:
                            return value;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(to), to, null);
                    }

                default:
                    // This branch rejects an unknown from unit, but the exception names the to
                    // parameter.
                    throw new ArgumentOutOfRangeException(nameof(to), from, null);
            }
        }

        /// <summary>
        /// The logic for converting two units of each other. (DC-FR20)
        /// </summary>
        /// <param name="from">The current Unit of the given value.</param>
        /// <param name="to">The target unit.</param>
        /// <param name="value">Value in the from format.</param>
        /// <param name="isRotary">If the value passed is rotary.</param>
        /// <param name="inversed">If the value is inverted.</param>
        /// <returns>
        /// The converted value to be represented in the target unit.
        /// </returns>
        public double ConvertAxisValue(DistanceUnits from,
            DistanceUnits to,
            double value,
            bool isRotary,
            bool inversed = false)
        {
            // Rotary axis values are returned unchanged in either unit. Inversed is ignored for
            // them.
            return isRotary ? value : this.ConvertControlValue(from, to, value, inversed);
        }

        /// <summary>
        /// Rounds one Fractional Digit to avoid values like 25.30000001
        /// </summary>
        /// <param name="value">The value to round.</param>
        /// <returns>Return value with rounded fractional digit</returns>
        private static double Convert(double value)
        {
            double rounded = Math.Round(value, CommonSharedConstants.RoundToNumber);
            // DoubleRoundFractionalDigits (4) is a digit count, used here as the tolerance too. A
            // value differs from its rounding to RoundToNumber (3) digits by 0.0005 at most, so
            // every finite value passes this check; only NaN and infinities are kept as they are.
            if (!(Math.Abs(value - rounded) < CommonSharedConstants.DoubleRoundFractionalDigits))
                return value;

            // Every finite value is rounded to DoubleRoundFractionalDigits digits, which drops
            // the small noise left by the unit factor.
            return Math.Round(value, CommonSharedConstants.DoubleRoundFractionalDigits);
        }



        #endregion
    }
}
