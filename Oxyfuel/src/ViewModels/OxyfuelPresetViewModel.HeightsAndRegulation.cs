/*
 * Seven double properties (RapidHeight, ProbeRadius, NozzleHeight, RegDelay, RegSpeed,
 * PipeDiameter, ArcSlowdownRadius) expose fields of SelectedPreset for binding, each built the
 * same way. A getter reads the stored field and, if that value's PMID entry reports
 * UnitConversionNecessary, converts it from the preset's own DistanceUnits to the table's
 * configured DistanceUnits through parent.ConvertControlValue. A setter runs the same conversion
 * in reverse, writes the field and raises PropertyChanged only when the result differs from the
 * stored value beyond a tolerance. With no preset selected, getters return 0 and setters do
 * nothing.
 */
#region

using System;
using Common.Collections;
using Common.Constants;
using GalaSoft.MvvmLight;
using Oxyfuel.Models;
using Shared.Models;

#endregion

namespace Oxyfuel.ViewModels {
    public partial class OxyfuelPresetViewModel : ViewModelBase {

        /// <summary>
        /// The preset always stores this value in its own metadata units. Only this property's
        /// getter and setter translate to and from the units the table is set to.
        /// </summary>
        public double RapidHeight {
            get {
                // Without a selected preset the view gets 0 rather than a null dereference. Bound
                // controls can therefore show a value before any preset is chosen.
                if (SelectedPreset == null) {
                    return 0;
                }
                // When the PMID flag is false the raw stored value goes straight out. The setter
                // checks the same flag, so reads and writes stay symmetric and a round trip never
                // converts in only one direction.
                if (!PMID.OxyRapidHeight.UnitConversionNecessary) {
                    return SelectedPreset.RapidHeight;
                }
                // Table units are read from parent.ClientSettings on every get. A change to the
                // system units therefore shows on the next read without touching the preset, while
                // the preset's own units come from its Metadata.
                DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                // Source units come first and target units second, so a read converts preset units
                // into table units.
                return parent.ConvertControlValue(presetUnits, tableUnits, SelectedPreset.RapidHeight, false);
            }
            set {
                // With no preset the input is dropped silently and no PropertyChanged is raised,
                // so a binding that writes back stays in sync with the getter, which returns 0.
                if (SelectedPreset == null) {
                    return;
                }
                // converted starts as the raw input, so when no conversion applies the value still
                // passes through the same tolerance check below.
                double converted = value;
                if (PMID.OxyRapidHeight.UnitConversionNecessary) {
                    DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    // The argument order is the reverse of the getter's: table units first, preset
                    // units second. The typed value is turned back into the preset's units before
                    // it is stored.
                    converted = parent.ConvertControlValue(tableUnits, presetUnits, value, false);
                }
                // Compares the stored value with the converted input within CommonSharedConstants.DoubleValueDifference. This
                // keeps round-off from the table-to-preset conversion from counting as an edit.
                // When nothing differs, the preset is left as it is and no change notification is
                // raised.
                if (Math.Abs(SelectedPreset.RapidHeight - converted) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                // The stored field always holds preset units, never table units. Code that reads
                // SelectedPreset.RapidHeight directly therefore sees the unconverted value.
                SelectedPreset.RapidHeight = converted;
                // The notification uses a literal name that must match the property name. If the
                // property is renamed and this string is not, bound views stop refreshing.
                RaisePropertyChanged("RapidHeight");
            }
        }

        /// <summary>
        /// Follows the same read-convert and write-convert path as RapidHeight, keyed on
        /// PMID.OxyProbeRadius for the conversion decision.
        /// </summary>
        public double ProbeRadius {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!PMID.OxyProbeRadius.UnitConversionNecessary) {
                    return SelectedPreset.ProbeRadius;
                }
                DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                return parent.ConvertControlValue(presetUnits, tableUnits, SelectedPreset.ProbeRadius, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (PMID.OxyProbeRadius.UnitConversionNecessary) {
                    DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    converted = parent.ConvertControlValue(tableUnits, presetUnits, value, false);
                }
                // Uses the same tolerance rule as RapidHeight: a converted input within
                // CommonSharedConstants.DoubleValueDifference of the stored radius leaves the
                // preset and its listeners untouched.
                if (Math.Abs(SelectedPreset.ProbeRadius - converted) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                SelectedPreset.ProbeRadius = converted;
                RaisePropertyChanged("ProbeRadius");
            }
        }

        /// <summary>
        /// Same pattern again, with PMID.OxyNozzleHeight deciding whether distance units are
        /// converted on read and on write.
        /// </summary>
        public double NozzleHeight {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!PMID.OxyNozzleHeight.UnitConversionNecessary) {
                    return SelectedPreset.NozzleHeight;
                }
                DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                return parent.ConvertControlValue(presetUnits, tableUnits, SelectedPreset.NozzleHeight, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (PMID.OxyNozzleHeight.UnitConversionNecessary) {
                    DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    converted = parent.ConvertControlValue(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.NozzleHeight - converted) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                SelectedPreset.NozzleHeight = converted;
                RaisePropertyChanged("NozzleHeight");
            }
        }

        /// <summary>
        /// Uses the same DistanceUnits conversion as the height properties whenever
        /// PMID.OxyRegDelay reports it necessary. Otherwise the stored number passes through
        /// unchanged in both directions.
        /// </summary>
        public double RegDelay {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!PMID.OxyRegDelay.UnitConversionNecessary) {
                    return SelectedPreset.RegDelay;
                }
                DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                return parent.ConvertControlValue(presetUnits, tableUnits, SelectedPreset.RegDelay, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (PMID.OxyRegDelay.UnitConversionNecessary) {
                    DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    converted = parent.ConvertControlValue(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.RegDelay - converted) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                SelectedPreset.RegDelay = converted;
                RaisePropertyChanged("RegDelay");
            }
        }

        /// <summary>
        /// Same pattern, controlled by PMID.OxyRegSpeed. When that flag is false the setter still
        /// applies the tolerance check to the raw value before storing it.
        /// </summary>
        public double RegSpeed {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!PMID.OxyRegSpeed.UnitConversionNecessary) {
                    return SelectedPreset.RegSpeed;
                }
                DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                return parent.ConvertControlValue(presetUnits, tableUnits, SelectedPreset.RegSpeed, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (PMID.OxyRegSpeed.UnitConversionNecessary) {
                    DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    converted = parent.ConvertControlValue(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.RegSpeed - converted) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                SelectedPreset.RegSpeed = converted;
                RaisePropertyChanged("RegSpeed");
            }
        }

        /// <summary>
        /// Follows the same pattern. The conversion flag here comes from PMID.PipeDiameterId rather
        /// than an Oxy-prefixed entry, so changing that entry affects whether this diameter is
        /// unit-converted.
        /// </summary>
        public double PipeDiameter {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!PMID.PipeDiameterId.UnitConversionNecessary) {
                    return SelectedPreset.PipeDiameter;
                }
                DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                return parent.ConvertControlValue(presetUnits, tableUnits, SelectedPreset.PipeDiameter, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (PMID.PipeDiameterId.UnitConversionNecessary) {
                    DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    converted = parent.ConvertControlValue(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.PipeDiameter - converted) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                SelectedPreset.PipeDiameter = converted;
                RaisePropertyChanged("PipeDiameter");
            }
        }

        /// <summary>
        /// Last property in the same pattern, controlled by PMID.OxyArcSlowdownRadius. Getter and
        /// setter must keep using the same flag and the swapped unit order to round-trip correctly.
        /// </summary>
        public double ArcSlowdownRadius {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!PMID.OxyArcSlowdownRadius.UnitConversionNecessary) {
                    return SelectedPreset.ArcSlowdownRadius;
                }
                DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                return parent.ConvertControlValue(presetUnits, tableUnits, SelectedPreset.ArcSlowdownRadius, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (PMID.OxyArcSlowdownRadius.UnitConversionNecessary) {
                    DistanceUnits tableUnits = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    converted = parent.ConvertControlValue(tableUnits, presetUnits, value, false);
                }
                // Again compares in preset units. For example, if a table-to-preset conversion
                // yields a value that differs from the stored one only by round-off below the
                // tolerance, the setter returns here.
                if (Math.Abs(SelectedPreset.ArcSlowdownRadius - converted) < CommonSharedConstants.DoubleValueDifference) {
                    return;
                }
                SelectedPreset.ArcSlowdownRadius = converted;
                // The literal must match the property name, or views bound to ArcSlowdownRadius
                // will not refresh after an edit.
                RaisePropertyChanged("ArcSlowdownRadius");
            }
        }
    }
}
