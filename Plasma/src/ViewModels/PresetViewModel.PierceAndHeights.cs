/*
 * Exposes six numeric cutting parameters of the selected preset (pierce height, pierce delay,
 * cutting height, arc-transfer duration, rapid height, probe radius) as bindable properties, each
 * paired with a read-only increment value. Each getter reads the stored number from SelectedPreset
 * and, when UsesDistanceUnits says the parameter is a distance, converts it from the preset's own
 * units to the system's display units. Each setter runs the same conversion in reverse, stores the
 * result in preset units, floors it at zero and raises PropertyChanged only when the stored value
 * actually changes. The increment values come straight from _pmControls by PMID.
 */
using System;
using GalaSoft.MvvmLight;
using Plasma.Models;
using Plasma.Enumerations;
using Shared.Models;
using Common.Helpers.Methods;
using Common;
using Common.Collections;
using System.Runtime.CompilerServices;

namespace Plasma.ViewModels
{
    // PierceHeight
    // PierceDelay
    // CuttingHeight
    // DurationArcTransfer
    // RapidHeight
    // ProbeRadius

    public partial class PresetViewModel : ViewModelBase
    {
        #region Pierce Height
        /// <summary>
        /// Value shown to the user is in system distance units, while SelectedPreset.PierceHeight
        /// always holds preset units; getter and setter convert in opposite directions so a value
        /// read and written back round-trips.
        /// </summary>
        public double PierceHeight
        {
            set
            {
                // With no preset selected, writes are silently dropped and the getter below
                // reports 0.
                if (SelectedPreset == null)
                    return;
                double d;
                // The conversion only applies when UsesDistanceUnits reports this parameter as a
                // distance; otherwise the value passes through unchanged.
                if (UsesDistanceUnits(CuttingParameterType.PierceHeight))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    // Argument order is system units to preset units, the reverse of the getter,
                    // because the incoming value is what the user sees.
                    d = _pmControls.ConvertControlValue(dU, pU, value, false);
                }
                else
                    d = value;
                // Clamping runs after conversion, so it acts on the stored number: a converted
                // value of -0.5 is stored as 0.
                if (d < 0)
                    d = 0;
                // The comparison is in preset units and tolerance-based, so re-entering the
                // displayed value or a tiny rounding difference neither rewrites the preset nor
                // raises PropertyChanged.
                if (SelectedPreset.PierceHeight.IsApproximatelyEqual(d))
                    return;
                SelectedPreset.PierceHeight = d;
                // The notification name must match the property name exactly for bindings to
                // re-read the getter.
                RaisePropertyChanged("PierceHeight");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (UsesDistanceUnits(CuttingParameterType.PierceHeight))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    // Converts preset units to system units, the mirror of the setter's call.
                    return _pmControls.ConvertControlValue(pU, dU, SelectedPreset.PierceHeight, false);
                }
                else
                    return SelectedPreset.PierceHeight;
            }
        }

        /// <summary>
        /// Step size for PierceHeight, read from the controls object on every get rather than
        /// cached here.
        /// </summary>
        public double PierceHeightIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaPierceHeightIncVal); }
            // Only the getter is meant to be used; any assignment throws NotSupportedException.
            set { throw new NotSupportedException(); }
        }
        #endregion Pierce Height

        #region Pierce Delay
        /// <summary>
        /// Same read/convert/clamp/compare pattern as PierceHeight; whether a delay goes through
        /// unit conversion is left entirely to UsesDistanceUnits for
        /// CuttingParameterType.PierceDelay.
        /// </summary>
        public double PierceDelay
        {
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (UsesDistanceUnits(CuttingParameterType.PierceDelay))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    return _pmControls.ConvertControlValue(pU, dU, SelectedPreset.PierceDelay, false);
                }
                else
                    return SelectedPreset.PierceDelay;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (SelectedPreset == null)
                    return;
                double d;
                if (UsesDistanceUnits(CuttingParameterType.PierceDelay))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    // Converts the displayed value back into preset units before it is clamped and
                    // compared.
                    d = _pmControls.ConvertControlValue(dU, pU, value, false);
                }
                else
                    d = value;
                if (d < 0)
                    d = 0;
                // If the clamped, converted value matches the stored delay within tolerance,
                // nothing is written and no notification is raised.
                if (SelectedPreset.PierceDelay.IsApproximatelyEqual(d))
                    return;
                SelectedPreset.PierceDelay = d;
                RaisePropertyChanged("PierceDelay");
            }
        }

        /// <summary>
        /// Increment for PierceDelay, fetched by PMID on each read.
        /// </summary>
        public double PierceDelayIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaPierceDelayIncVal); }
            set { throw new NotSupportedException(); }
        }
        #endregion Pierce Delay

        #region Cutting Height
        /// <summary>
        /// Cutting height follows the same contract: display units out, preset units stored,
        /// negatives floored to 0.
        /// </summary>
        public double CuttingHeight
        {
            set
            {
                if (SelectedPreset == null)
                    return;
                double d;
                if (UsesDistanceUnits(CuttingParameterType.CuttingHeight))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    d = _pmControls.ConvertControlValue(dU,
                                                                           pU,
                                                                           value, false);
                }
                else
                    d = value;
                if (d < 0)
                    d = 0;
                // Equality is checked on the converted and clamped value, so entering -1 when 0 is
                // already stored changes nothing.
                if (SelectedPreset.CuttingHeight.IsApproximatelyEqual(d))
                    return;
                SelectedPreset.CuttingHeight = d;
                RaisePropertyChanged("CuttingHeight");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (UsesDistanceUnits(CuttingParameterType.CuttingHeight))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    return _pmControls.ConvertControlValue(pU, dU, SelectedPreset.CuttingHeight, false);
                }
                else
                    return SelectedPreset.CuttingHeight;
            }
        }

        /// <summary>
        /// Increment for CuttingHeight; assignment is rejected by throwing NotSupportedException.
        /// </summary>
        public double CuttingHeightIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaCuttingHeightIncVal); }
            set { throw new NotSupportedException(); }
        }
        #endregion Cutting Height

        #region Duration Arc Transfer
        /// <summary>
        /// Arc-transfer duration; whether conversion applies depends only on UsesDistanceUnits for
        /// this parameter type.
        /// </summary>
        public double DurationArcTransfer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (UsesDistanceUnits(CuttingParameterType.DurationArcTransfer))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    // Reading converts from preset units into system units, so the number shown
                    // depends on both unit settings.
                    return _pmControls.ConvertControlValue(pU, dU, SelectedPreset.DurationArcTransfer, false);
                }
                else
                    return SelectedPreset.DurationArcTransfer;

            }
            set
            {
                if (SelectedPreset == null)
                    return;
                double d;
                if (UsesDistanceUnits(CuttingParameterType.DurationArcTransfer))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    d = _pmControls.ConvertControlValue(dU, pU, value, false);
                }
                else
                    d = value;
                // Negative results are stored as 0, keeping the preset value non-negative like the
                // other five parameters.
                if (d < 0)
                    d = 0;
                if (SelectedPreset.DurationArcTransfer.IsApproximatelyEqual(d))
                    return;
                SelectedPreset.DurationArcTransfer = d;
                RaisePropertyChanged("DurationArcTransfer");
            }
        }

        /// <summary>
        /// Increment for DurationArcTransfer, read by PMID.
        /// </summary>
        public double DurationArcTransferIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaDurationArcTransferIncVal); }
            set { throw new NotSupportedException(); }
        }
        #endregion Duration Arc Transfer

        #region Rapid Height
        /// <summary>
        /// Rapid height uses the same conversion pair, with the getter going from preset to system
        /// units and the setter from system to preset units.
        /// </summary>
        public double RapidHeight
        {
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (UsesDistanceUnits(CuttingParameterType.RapidHeight))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    return _pmControls.ConvertControlValue(pU, dU, SelectedPreset.RapidHeight, false);
                }
                else
                    return SelectedPreset.RapidHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (SelectedPreset == null)
                    return;
                double d;
                if (UsesDistanceUnits(CuttingParameterType.RapidHeight))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    d = _pmControls.ConvertControlValue(dU, pU, value, false);
                }
                else
                    d = value;
                if (d < 0)
                    d = 0;
                // Skips the write and PropertyChanged when the new rapid height is approximately
                // equal to the stored one.
                if (SelectedPreset.RapidHeight.IsApproximatelyEqual(d))
                    return;
                SelectedPreset.RapidHeight = d;
                RaisePropertyChanged("RapidHeight");
            }
        }

        /// <summary>
        /// Increment for RapidHeight; setting it throws NotSupportedException.
        /// </summary>
        public double RapidHeightIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaRapidHeightIncVal); }
            set { throw new NotSupportedException(); }
        }
        #endregion Rapid Height

        #region Probe Radius
        /// <summary>
        /// Probe radius follows the same pattern; a null SelectedPreset yields 0 on read and
        /// ignores writes.
        /// </summary>
        public double ProbeRadius
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (UsesDistanceUnits(CuttingParameterType.ProbeRadius))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    return _pmControls.ConvertControlValue(pU, dU, SelectedPreset.ProbeRadius, false);
                }
                else
                    return SelectedPreset.ProbeRadius;
            }
            set
            {
                if (SelectedPreset == null)
                    return;
                double d;
                if (UsesDistanceUnits(CuttingParameterType.ProbeRadius))
                {
                    var dU = _pmControls.ClientSettings.System.DistanceUnits;
                    var pU = SelectedPreset.Metadata.DistanceUnits;
                    d = _pmControls.ConvertControlValue(dU, pU, value, false);
                }
                else
                    d = value;
                if (d < 0)
                    d = 0;
                // Tolerance-based comparison in preset units prevents redundant writes and
                // notifications for unchanged radii.
                if (SelectedPreset.ProbeRadius.IsApproximatelyEqual(d))
                    return;
                SelectedPreset.ProbeRadius = d;
                RaisePropertyChanged("ProbeRadius");
            }
        }

        /// <summary>
        /// Increment for ProbeRadius, fetched from the controls object each time it is read.
        /// </summary>
        public double ProbeRadiusIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaProbeRadiusIncVal); }
            // Assignment is not supported and throws, so bindings must treat this property as
            // one-way.
            set { throw new NotSupportedException(); }
        }
        #endregion Probe Radius
    }
}
