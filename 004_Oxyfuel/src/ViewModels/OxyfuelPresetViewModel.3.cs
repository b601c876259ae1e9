#region

using System;
using Common.Collections;
using GalaSoft.MvvmLight;
using Oxyfuel.Models;

#endregion

namespace Oxyfuel.ViewModels {
    public partial class OxyfuelPresetViewModel : ViewModelBase {

        /// <summary>
        /// Every property in this class follows one pattern: read the preset field, converting to
        /// table units where enabled, and write back through the reverse conversion. A change to
        /// one property should usually be made to all of them.
        /// </summary>
        public double RapidHeight {
            get {
                // With no preset selected, the getter reports 0 and the setter discards the input.
                // A bound editor can therefore show 0 that is never saved.
                if (SelectedPreset == null) {
                    return 0;
                }
                // The same UnitSettings entry must decide both the getter and the setter. If they
                // disagree, a value shown converted would be stored unconverted.
                if (!Misc.UseTableUnits(UnitSettings.RapidHeight)) {
                    return SelectedPreset.RapidHeight;
                }
                DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                // Converts the stored value from the preset's OriginalUnits to the table's units
                // for display. Units are looked up on every read, so the shown value follows the
                // current CuttingTableUnits and OriginalUnits. It does not reflect the units in
                // force when the value was saved.
                return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(presetUnits, tableUnits, SelectedPreset.RapidHeight, false);
            }
            set {
                // Ignores input while no preset is selected, so nothing is stored and no event is
                // raised.
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (Misc.UseTableUnits(UnitSettings.RapidHeight)) {
                    DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                    DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                    // Converts in the opposite direction to the getter, from table units to preset
                    // units. The preset therefore always keeps its values in its own
                    // OriginalUnits. Swapping these two arguments would store the displayed value
                    // in the wrong units.
                    converted = BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(tableUnits, presetUnits, value, false);
                }
                // Compares the stored value with the converted input within Misc.Epsilon. This
                // keeps round-off from the table-to-preset conversion from counting as an edit.
                // When nothing differs, the preset is left as it is and no change notification is
                // raised.
                if (Math.Abs(SelectedPreset.RapidHeight - converted) < Misc.Epsilon) {
                    return;
                }
                SelectedPreset.RapidHeight = converted;
                // The event name must match this property's name, not the preset field's, because
                // bindings listen for the view model name.
                RaisePropertyChanged("RapidHeight");
            }
        }

        public double ProbeRadius {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!Misc.UseTableUnits(UnitSettings.ProbeRadius)) {
                    return SelectedPreset.ProbeRadius;
                }
                DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(presetUnits, tableUnits, SelectedPreset.ProbeRadius, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (Misc.UseTableUnits(UnitSettings.ProbeRadius)) {
                    DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                    DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                    converted = BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.ProbeRadius - converted) < Misc.Epsilon) {
                    return;
                }
                SelectedPreset.ProbeRadius = converted;
                RaisePropertyChanged("ProbeRadius");
            }
        }

        public double NozzleHeight {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!Misc.UseTableUnits(UnitSettings.NozzleHeight)) {
                    // This property is backed by the preset's VnoHeight field, not by a field
                    // named NozzleHeight.
                    return SelectedPreset.VnoHeight;
                }
                DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(presetUnits, tableUnits, SelectedPreset.VnoHeight, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (Misc.UseTableUnits(UnitSettings.NozzleHeight)) {
                    DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                    DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                    converted = BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.VnoHeight - converted) < Misc.Epsilon) {
                    return;
                }
                SelectedPreset.VnoHeight = converted;
                // Raises the view model name "NozzleHeight", not the backing field name VnoHeight.
                RaisePropertyChanged("NozzleHeight");
            }
        }

        public double RegDelay {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!Misc.UseTableUnits(UnitSettings.RegDelay)) {
                    // This property is backed by SensorDelay and converted with the same distance
                    // conversion as the lengths.
                    return SelectedPreset.SensorDelay;
                }
                DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(presetUnits, tableUnits, SelectedPreset.SensorDelay, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (Misc.UseTableUnits(UnitSettings.RegDelay)) {
                    DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                    DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                    converted = BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.SensorDelay - converted) < Misc.Epsilon) {
                    return;
                }
                SelectedPreset.SensorDelay = converted;
                // Raises "RegDelay", which is the property name, not the SensorDelay field name.
                RaisePropertyChanged("RegDelay");
            }
        }

        public double RegSpeed {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!Misc.UseTableUnits(UnitSettings.RegSpeed)) {
                    // This property is backed by SensorSpeed and passes through the same distance
                    // conversion when table units are on.
                    return SelectedPreset.SensorSpeed;
                }
                DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(presetUnits, tableUnits, SelectedPreset.SensorSpeed, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (Misc.UseTableUnits(UnitSettings.RegSpeed)) {
                    DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                    DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                    converted = BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.SensorSpeed - converted) < Misc.Epsilon) {
                    return;
                }
                SelectedPreset.SensorSpeed = converted;
                // Raises "RegSpeed", which is the property name, not the SensorSpeed field name.
                RaisePropertyChanged("RegSpeed");
            }
        }

        public double PipeDiameter {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!Misc.UseTableUnits(UnitSettings.PipeDiameter)) {
                    return SelectedPreset.PipeDiameter;
                }
                DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(presetUnits, tableUnits, SelectedPreset.PipeDiameter, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (Misc.UseTableUnits(UnitSettings.PipeDiameter)) {
                    DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                    DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                    converted = BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.PipeDiameter - converted) < Misc.Epsilon) {
                    return;
                }
                SelectedPreset.PipeDiameter = converted;
                RaisePropertyChanged("PipeDiameter");
            }
        }

        public double ArcSlowdownRadius {
            get {
                if (SelectedPreset == null) {
                    return 0;
                }
                if (!Misc.UseTableUnits(UnitSettings.ArcSlowdownRadius)) {
                    // The backing field is spelled ArcSlowDownRadius, while this property and its
                    // event use ArcSlowdownRadius.
                    return SelectedPreset.ArcSlowDownRadius;
                }
                DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                return BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(presetUnits, tableUnits, SelectedPreset.ArcSlowDownRadius, false);
            }
            set {
                if (SelectedPreset == null) {
                    return;
                }
                double converted = value;
                if (Misc.UseTableUnits(UnitSettings.ArcSlowdownRadius)) {
                    DistanceUnits tableUnits = UnitConversion.ConvertUnits(BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.CuttingTableUnits);
                    DistanceUnits presetUnits = UnitConversion.ConvertUnits(SelectedPreset.OriginalUnits);
                    converted = BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertDistance(tableUnits, presetUnits, value, false);
                }
                if (Math.Abs(SelectedPreset.ArcSlowDownRadius - converted) < Misc.Epsilon) {
                    return;
                }
                SelectedPreset.ArcSlowDownRadius = converted;
                // Must stay "ArcSlowdownRadius" with a lower-case d to match this property, not
                // the field.
                RaisePropertyChanged("ArcSlowdownRadius");
            }
        }
    }
}
