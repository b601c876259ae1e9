/*
 * Exposes six cutting parameters of the selected preset as bindable properties, each paired with a
 * read-only step value taken from _pmControls by PMID. Each getter returns the raw stored value
 * unless UsesDistanceUnits marks that parameter as a distance, in which case it converts between
 * the preset's metadata units and the system distance units. Each setter converts the same pair in
 * the opposite order, applies a lower bound except for NozzleHeight, ignores unchanged values,
 * writes into SelectedPreset and then raises a change notification. With no preset selected,
 * getters report 0 and setters discard input.
 */
using Common.Collections;
using GalaSoft.MvvmLight;
using Plasma.Models;
using Plasma.Enumerations;
using Shared.Models;
using Ui.Core;

namespace Plasma.ViewModels
{
    public partial class PresetViewModel : ViewModelBase
    {
        public double NozzleHeight
        {
            get
            {
                // Returning 0 instead of touching SelectedPreset keeps bound controls from failing
                // while no preset is chosen.
                if (SelectedPreset == null)
                    return 0;
                // Parameters that UsesDistanceUnits does not mark as distances are shown exactly
                // as stored, with no unit conversion.
                if (!UsesDistanceUnits(CuttingParameterType.NozzleHeight))
                    return SelectedPreset.NozzleHeight;
                // The system's distance units come from client settings, while the preset carries
                // its own units in Metadata, so the two can differ.
                var units = _pmControls.ClientSettings.System.DistanceUnits;
                var previewUnits = SelectedPreset.Metadata.DistanceUnits;

                // The unit arguments go preset units first, then system units; the setter passes
                // the same two units in the reverse order.
                return _pmControls.ConvertControlValue(previewUnits, units, SelectedPreset.NozzleHeight, false);
            }
            set
            {
                // A write with no preset selected is dropped without any notification, so the view
                // keeps whatever it displayed.
                if (SelectedPreset == null)
                    return;
                // After the branch below, valueInMm holds the value in the form it will be stored
                // in the preset, converted or passed through unchanged.
                double valueInMm;
                if (UsesDistanceUnits(CuttingParameterType.NozzleHeight))
                {
                    var units = _pmControls.ClientSettings.System.DistanceUnits;
                    var presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    valueInMm = _pmControls.ConvertControlValue(units, presetUnits, value, false);
                }
                else
                    valueInMm = value;
                // The exact double comparison means any difference left by unit conversion counts
                // as a change; an identical value returns early and raises no notification.
                if (SelectedPreset.NozzleHeight.Equals(valueInMm))
                    return;
                SelectedPreset.NozzleHeight = valueInMm;
                // The notification is raised only after the preset has been updated, so a listener
                // that reads NozzleHeight again gets the new value. Unlike the other parameters
                // here, no lower bound is applied, so a negative height is stored as given.
                RaisePropertyChanged("NozzleHeight");
            }
        }

        /// <summary>
        /// The step size is read from _pmControls on every access rather than cached. The setter
        /// throws, so a two-way binding that writes to it fails.
        /// </summary>
        public double NozzleHeightIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaNozzleHeightIncVal); }
            set { throw new System.NotSupportedException(); }
        }

        public double VoltageDesired
        {
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (!UsesDistanceUnits(CuttingParameterType.VoltageDesired))
                    return SelectedPreset.VoltageDesired;
                var units = _pmControls.ClientSettings.System.DistanceUnits;
                var previewUnits = SelectedPreset.Metadata.DistanceUnits;

                return _pmControls.ConvertControlValue(previewUnits, units, SelectedPreset.VoltageDesired, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;
                double valueInMm;
                if (UsesDistanceUnits(CuttingParameterType.VoltageDesired))
                {
                    var units = _pmControls.ClientSettings.System.DistanceUnits;
                    var presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    valueInMm = _pmControls.ConvertControlValue(units, presetUnits, value, false);
                }
                else
                    valueInMm = value;
                // The bound is applied after conversion, to the stored value: writing -5 stores 0.
                if (valueInMm < 0)
                    valueInMm = 0;
                // The comparison runs on the clamped value, so writing -5 while 0 is already
                // stored returns here without a notification.
                if (SelectedPreset.VoltageDesired.Equals(valueInMm))
                    return;
                SelectedPreset.VoltageDesired = valueInMm;
                RaisePropertyChanged("VoltageDesired");
            }
        }

        public double VoltageDesiredIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaVoltageDesiredIncVal); }
            set { throw new System.NotSupportedException(); }
        }

        public double VoltageExcess
        {
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (!UsesDistanceUnits(CuttingParameterType.VoltageExcess))
                    return SelectedPreset.VoltageExcess;
                var units = _pmControls.ClientSettings.System.DistanceUnits;
                var previewUnits = SelectedPreset.Metadata.DistanceUnits;

                return _pmControls.ConvertControlValue(previewUnits, units, SelectedPreset.VoltageExcess, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;
                double valueInMm;
                if (UsesDistanceUnits(CuttingParameterType.VoltageExcess))
                {
                    var units = _pmControls.ClientSettings.System.DistanceUnits;
                    var presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    valueInMm = _pmControls.ConvertControlValue(units, presetUnits, value, false);
                }
                else
                    valueInMm = value;
                // Excess voltage uses the same zero floor as desired voltage, checked on the
                // converted value.
                if (valueInMm < 0)
                    valueInMm = 0;
                if (SelectedPreset.VoltageExcess.Equals(valueInMm))
                    return;
                SelectedPreset.VoltageExcess = valueInMm;
                RaisePropertyChanged("VoltageExcess");
            }
        }

        public double VoltageExcessIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaVoltageExcessIncVal); }
            set { throw new System.NotSupportedException(); }
        }

        public double VoltageDivider
        {
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (!UsesDistanceUnits(CuttingParameterType.VoltageDivider))
                    return SelectedPreset.VoltageDivider;
                var units = _pmControls.ClientSettings.System.DistanceUnits;
                var previewUnits = SelectedPreset.Metadata.DistanceUnits;

                return _pmControls.ConvertControlValue(previewUnits, units, SelectedPreset.VoltageDivider, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;
                double valueInMm;
                if (UsesDistanceUnits(CuttingParameterType.VoltageDivider))
                {
                    var units = _pmControls.ClientSettings.System.DistanceUnits;
                    var presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    valueInMm = _pmControls.ConvertControlValue(units, presetUnits, value, false);
                }
                else
                    valueInMm = value;
                // The stored divider is kept strictly positive: 0 or any negative input becomes
                // 0.00001, and 0.000001 is raised to 0.00001 as well.
                if (valueInMm < 1e-05)
                    valueInMm = 1e-05;
                // Because the floor is applied first, repeated writes of values below 0.00001 all
                // reduce to the same stored number and raise only one notification.
                if (SelectedPreset.VoltageDivider.Equals(valueInMm))
                    return;
                SelectedPreset.VoltageDivider = valueInMm;
                RaisePropertyChanged("VoltageDivider");
            }
        }

        public double VoltageDividerIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaVoltageDividerIncVal); }
            set { throw new System.NotSupportedException(); }
        }

        public double RegulationDelay
        {
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (!UsesDistanceUnits(CuttingParameterType.RegulationDelay))
                    return SelectedPreset.RegulationDelay;
                var units = _pmControls.ClientSettings.System.DistanceUnits;
                var previewUnits = SelectedPreset.Metadata.DistanceUnits;

                return _pmControls.ConvertControlValue(previewUnits, units, SelectedPreset.RegulationDelay, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;
                double valueInMm;
                if (UsesDistanceUnits(CuttingParameterType.RegulationDelay))
                {
                    var units = _pmControls.ClientSettings.System.DistanceUnits;
                    var presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    valueInMm = _pmControls.ConvertControlValue(units, presetUnits, value, false);
                }
                else
                    valueInMm = value;
                // Regulation delay is floored at 0, so a negative entry is stored as 0.
                if (valueInMm < 0)
                    valueInMm = 0;
                if (SelectedPreset.RegulationDelay.Equals(valueInMm))
                    return;
                SelectedPreset.RegulationDelay = valueInMm;
                RaisePropertyChanged("RegulationDelay");
            }
        }

        public double RegulationDelayIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaRegulationDelayIncVal); }
            set { throw new System.NotSupportedException(); }
        }

        public double SmartBurnHeight
        {
            get
            {
                if (SelectedPreset == null)
                    return 0;
                if (!UsesDistanceUnits(CuttingParameterType.SmartBurnHeight))
                    return SelectedPreset.SmartBurnHeight;
                var units = _pmControls.ClientSettings.System.DistanceUnits;
                var previewUnits = SelectedPreset.Metadata.DistanceUnits;

                return _pmControls.ConvertControlValue(previewUnits, units, SelectedPreset.SmartBurnHeight, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;
                double valueInMm;
                if (UsesDistanceUnits(CuttingParameterType.SmartBurnHeight))
                {
                    var units = _pmControls.ClientSettings.System.DistanceUnits;
                    var presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    valueInMm = _pmControls.ConvertControlValue(units, presetUnits, value, false);
                }
                else
                    valueInMm = value;

                // Smart burn height has the same zero floor, applied after any distance
                // conversion.
                if (valueInMm < 0 )
                    valueInMm = 0;
                // As in the other setters, an unchanged value skips both the write and the
                // notification.
                if (SelectedPreset.SmartBurnHeight.Equals(valueInMm))
                    return;
                SelectedPreset.SmartBurnHeight = valueInMm;
                RaisePropertyChanged("SmartBurnHeight");
            }
        }

        /// <summary>
        /// Read-only in the same way as the other step values: the getter queries _pmControls each
        /// time and the setter throws NotSupportedException.
        /// </summary>
        public double SmartBurnHeightIncValue
        {
            get { return _pmControls.GetValue(PMID.PlasmaSmartBurnHeightIncVal); }
            set { throw new System.NotSupportedException(); }
        }
    }
}
