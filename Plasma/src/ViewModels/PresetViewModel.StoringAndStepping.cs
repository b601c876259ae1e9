/*
 * Copies the editor's current cutting values into presets and keeps presets in step with each
 * other. StorePreset reads the move and regulation parameter view models and either overwrites
 * SelectedPreset or builds a new metric preset. A new preset is added to _presets, selected, saved
 * and announced. Preset_CuttingParameterChanged copies the changed parameters from SelectedPreset
 * into every preset in _presets and saves each one through _parameterProvider. The increase and
 * decrease command handlers pass a step of +1 or -1 to StepParameter and are enabled only while
 * _presetIsSelected is true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Plasma.Enumerations;
using Plasma.Models;
using Shared.Core;
using Shared.Models;
using Ui.ViewModels;
using Ui.XmlConfiguration.Client;

namespace Plasma.ViewModels
{
    public partial class PresetViewModel : ViewModelBase
    {
        #region Methods

        /// <summary>
        /// Writes the current settings either into the selected preset or into a new preset. With
        /// asNewPreset false, the existing preset is overwritten and saved in place. With true, a
        /// metric preset is added, selected and saved to the library.
        /// </summary>
        internal void StorePreset(bool asNewPreset = false)
        {
            // This path converts the values from the client units into the units the selected
            // preset's metadata already has, where the parameter needs conversion. A null
            // SelectedPreset throws here.
            if (!asNewPreset)
            {
                // SelectedPreset is read once into a local, so the lambda and every assignment
                // below use the same preset object even if the selection changes while this runs.
                var preset = SelectedPreset;
                // The target unit system comes from the preset's own metadata, not from metric. A
                // preset saved in other units keeps those units when it is overwritten. Each field
                // is converted only when its own CompositeID has UnitConversionNecessary set.
                // Otherwise the client value is stored unchanged.
                Func<CompositeID, double, double> toPresetUnits = (id, value) => id.UnitConversionNecessary
                    ? _pmControls.ConvertControlValue(_pmControls.ClientSettings.System.DistanceUnits, preset.Metadata.DistanceUnits, value, false)
                    : value;

                // The first ten fields come from _moveParamsViewModel. They are written one after
                // another into the shared preset object.
                preset.CuttingFeed = toPresetUnits(PMID.PlasmaCuttingFeed, _moveParamsViewModel.CuttingFeed);
                preset.ProbeStartHeight = toPresetUnits(PMID.PlasmaProbeStartHeight, _moveParamsViewModel.ProbeStartHeight);
                preset.ProbeFeed = toPresetUnits(PMID.PlasmaProbeFeed, _moveParamsViewModel.ProbeFeed);
                preset.PierceHeight = toPresetUnits(PMID.PlasmaPierceHeight, _moveParamsViewModel.PierceHeight);
                preset.PierceDelay = toPresetUnits(PMID.PlasmaPierceDelay, _moveParamsViewModel.PierceDelay);
                preset.CuttingHeight = toPresetUnits(PMID.PlasmaCuttingHeight, _moveParamsViewModel.CuttingHeight);
                preset.DurationArcTransfer = toPresetUnits(PMID.PlasmaDurationArcTransfer, _moveParamsViewModel.DurationArcTransfer);
                preset.RapidHeight = toPresetUnits(PMID.PlasmaRapidHeight, _moveParamsViewModel.RapidHeight);
                preset.ProbeRadius = toPresetUnits(PMID.PlasmaProbeRadius, _moveParamsViewModel.ProbeRadius);
                preset.NozzleHeight = toPresetUnits(PMID.PlasmaNozzleHeight, _moveParamsViewModel.NozzleHeight);
                // The remaining fields come from _regulationParamsViewModel. Each one still passes
                // through the same per-id conversion check.
                preset.VoltageDesired = toPresetUnits(PMID.PlasmaVoltageDesired, _regulationParamsViewModel.VoltageDesired);
                preset.VoltageExcess = toPresetUnits(PMID.PlasmaVoltageExcess, _regulationParamsViewModel.VoltageExcess);
                preset.VoltageDivider = toPresetUnits(PMID.PlasmaVoltageDivider, _regulationParamsViewModel.VoltageDivider);
                preset.RegulationDelay = toPresetUnits(PMID.PlasmaRegulationDelay, _regulationParamsViewModel.RegulationDelay);
                preset.SmartBurnHeight = toPresetUnits(PMID.PlasmaSmartBurnHeight, _regulationParamsViewModel.SmartBurnHeight);
                preset.RegulationSpeed = toPresetUnits(PMID.PlasmaRegulationSpeed, _regulationParamsViewModel.RegulationSpeed);
                preset.RegulationSpeedMin = toPresetUnits(PMID.PlasmaRegulationSpeedMin, _regulationParamsViewModel.RegulationSpeedMin);
                // TubeDiameter takes its conversion flag from PMID.PipeDiameterId. It does not use
                // a Plasma-prefixed id like the other fields.
                preset.TubeDiameter = toPresetUnits(PMID.PipeDiameterId, _regulationParamsViewModel.TubeDiameter);
                preset.ArcSlowdownRadius = toPresetUnits(PMID.PlasmaArcSlowdownRadius, _regulationParamsViewModel.ArcSlowdownRadius);
                preset.ArcSlowdownPercent = toPresetUnits(PMID.PlasmaArcSlowdownPercent, _regulationParamsViewModel.ArcSlowdownPercent);

                // Overwriting only saves the preset. It does not add to _presets, raise
                // PresetLibraryChanged, re-sort or close the window, and the return keeps the
                // new-preset path from running.
                _parameterProvider.SavePreset(preset);
                return;
            }

            // The name is built from three resource strings and the current local time, formatted
            // with a resource format string. Its uniqueness therefore depends on the precision of
            // that format.
            var presetName = string.Concat(Strings.PresetViewModel_NewPresetName, Strings.PresetViewModel_NewPresetNameSeparator, DateTime.Now.ToString(Strings.PresetViewModel_NewPresetNameDateFormat));
            // The client unit system is read once and used as the source units for every
            // conversion below.
            var clientUnits = _pmControls.ClientSettings.System.DistanceUnits;

            // The metadata is forced to Metric, so the units it records always match the converted
            // values stored in the preset.
            var metadata = new PresetMetadata(presetName);
            metadata.DistanceUnits = DistanceUnits.Metric;

            // The new preset is created from the metadata and starts without the values assigned
            // below.
            var newPreset = new Preset(metadata);

            // Values are stored in metric units where the parameter needs conversion
            newPreset.CuttingFeed = PMID.PlasmaCuttingFeed.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.CuttingFeed, false)
                : _moveParamsViewModel.CuttingFeed;
            // Each field repeats the same pattern. If the id needs conversion, the value goes from
            // client units to metric. Otherwise the raw view-model value is copied.
            newPreset.ProbeStartHeight = PMID.PlasmaProbeStartHeight.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.ProbeStartHeight, false)
                : _moveParamsViewModel.ProbeStartHeight;
            newPreset.ProbeFeed = PMID.PlasmaProbeFeed.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.ProbeFeed, false)
                : _moveParamsViewModel.ProbeFeed;
            newPreset.PierceHeight = PMID.PlasmaPierceHeight.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.PierceHeight, false)
                : _moveParamsViewModel.PierceHeight;
            // PierceDelay goes through the same check, so whether it is converted depends only on
            // the flag of its id.
            newPreset.PierceDelay = PMID.PlasmaPierceDelay.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.PierceDelay, false)
                : _moveParamsViewModel.PierceDelay;
            newPreset.CuttingHeight = PMID.PlasmaCuttingHeight.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.CuttingHeight, false)
                : _moveParamsViewModel.CuttingHeight;
            newPreset.DurationArcTransfer = PMID.PlasmaDurationArcTransfer.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.DurationArcTransfer, false)
                : _moveParamsViewModel.DurationArcTransfer;
            newPreset.RapidHeight = PMID.PlasmaRapidHeight.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.RapidHeight, false)
                : _moveParamsViewModel.RapidHeight;
            newPreset.ProbeRadius = PMID.PlasmaProbeRadius.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.ProbeRadius, false)
                : _moveParamsViewModel.ProbeRadius;
            newPreset.NozzleHeight = PMID.PlasmaNozzleHeight.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _moveParamsViewModel.NozzleHeight, false)
                : _moveParamsViewModel.NozzleHeight;
            // From here the source is _regulationParamsViewModel, with the same client-to-metric
            // rule applied per id.
            newPreset.VoltageDesired = PMID.PlasmaVoltageDesired.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.VoltageDesired, false)
                : _regulationParamsViewModel.VoltageDesired;
            newPreset.VoltageExcess = PMID.PlasmaVoltageExcess.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.VoltageExcess, false)
                : _regulationParamsViewModel.VoltageExcess;
            newPreset.VoltageDivider = PMID.PlasmaVoltageDivider.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.VoltageDivider, false)
                : _regulationParamsViewModel.VoltageDivider;
            newPreset.RegulationDelay = PMID.PlasmaRegulationDelay.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.RegulationDelay, false)
                : _regulationParamsViewModel.RegulationDelay;
            newPreset.SmartBurnHeight = PMID.PlasmaSmartBurnHeight.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.SmartBurnHeight, false)
                : _regulationParamsViewModel.SmartBurnHeight;
            newPreset.RegulationSpeed = PMID.PlasmaRegulationSpeed.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.RegulationSpeed, false)
                : _regulationParamsViewModel.RegulationSpeed;
            newPreset.RegulationSpeedMin = PMID.PlasmaRegulationSpeedMin.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.RegulationSpeedMin, false)
                : _regulationParamsViewModel.RegulationSpeedMin;
            // As in the overwrite path, TubeDiameter is checked against PMID.PipeDiameterId.
            newPreset.TubeDiameter = PMID.PipeDiameterId.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.TubeDiameter, false)
                : _regulationParamsViewModel.TubeDiameter;
            newPreset.ArcSlowdownRadius = PMID.PlasmaArcSlowdownRadius.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.ArcSlowdownRadius, false)
                : _regulationParamsViewModel.ArcSlowdownRadius;
            // ArcSlowdownPercent is the last field set. Every value is assigned before the preset
            // is added, selected or saved.
            newPreset.ArcSlowdownPercent = PMID.PlasmaArcSlowdownPercent.UnitConversionNecessary
                ? _pmControls.ConvertControlValue(clientUnits, DistanceUnits.Metric, _regulationParamsViewModel.ArcSlowdownPercent, false)
                : _regulationParamsViewModel.ArcSlowdownPercent;

            // The order here matters. The preset is added first so that SelectPreset can find it
            // in the collection. The notification is raised once selection has changed and the
            // preset is saved, and the list is refreshed before the new preset is selected as the
            // select command does, so the main window follows it and it is the last used.
            _presets.Add(newPreset);
            ChangeSelectedPreset(newPreset);
            _parameterProvider.SavePreset(newPreset);
            PresetLibraryChanged.Raise(this);
            SortAndRefreshPresets();
            // ClosingPresetWindow runs last and is passed null, after the list has been sorted and
            // the new preset selected.
            ClosingPresetWindow(null);
        }

        /// <summary>
        /// Handles a list of changed parameter types by copying those values from SelectedPreset
        /// into every preset in _presets, the selected one included. Values are copied as stored,
        /// with no unit conversion between presets. For example, with Data = [CuttingFeed,
        /// PierceHeight] and five presets, each of the five gets both values and is saved, which
        /// makes five saves.
        /// </summary>
        private void Preset_CuttingParameterChanged(object sender, EventArgs<List<CuttingParameterType>> e)
        {
            // Any exception is logged and swallowed. A failure partway through leaves earlier
            // presets updated and saved and later ones unchanged.
            try
            {
                // Null event args, a null list or an empty list return before anything is logged
                // or saved.
                if (e == null || e.Data == null || e.Data.Count <= 0)
                    return;

                // Logs how many parameter types are about to be processed.
                Logger.LogInfo(string.Format(Strings.PresetViewModel_Preset_CuttingParameterChanged_Processing_0__cutting_parameter_s, e.Data.Count));

                // If SelectedPreset is null, the first matching case throws when it reads from it,
                // and the catch below logs the error.
                var preset = SelectedPreset;

                // The outer loop runs over presets and the inner loop over parameter types. Each
                // preset therefore receives every listed change before it is saved.
                foreach (var availablePreset in _presets)
                {
                    // Reset for each preset, so the save decision is made separately for each one.
                    var parameterUpdated = false;

                    foreach (var cuttingParameter in e.Data)
                    {
                        // Parameter types without a case fall through the switch, and the preset
                        // is left unchanged for them.
                        switch (cuttingParameter)
                        {
                            case CuttingParameterType.CuttingFeed:
                                // The source is always the selected preset, so after the loop
                                // every preset holds its value for this parameter.
                                availablePreset.CuttingFeed = preset.CuttingFeed;
                                break;
                            case CuttingParameterType.ProbeStartHeight:
                                availablePreset.ProbeStartHeight = preset.ProbeStartHeight;
                                break;
                            case CuttingParameterType.ProbeFeed:
                                availablePreset.ProbeFeed = preset.ProbeFeed;
                                break;
                            case CuttingParameterType.PierceHeight:
                                availablePreset.PierceHeight = preset.PierceHeight;
                                break;
                            case CuttingParameterType.PierceDelay:
                                availablePreset.PierceDelay = preset.PierceDelay;
                                break;
                            case CuttingParameterType.CuttingHeight:
                                availablePreset.CuttingHeight = preset.CuttingHeight;
                                break;
                            case CuttingParameterType.DurationArcTransfer:
                                availablePreset.DurationArcTransfer = preset.DurationArcTransfer;
                                break;
                            case CuttingParameterType.RapidHeight:
                                availablePreset.RapidHeight = preset.RapidHeight;
                                break;
                            case CuttingParameterType.ProbeRadius:
                                availablePreset.ProbeRadius = preset.ProbeRadius;
                                break;
                            case CuttingParameterType.NozzleHeight:
                                availablePreset.NozzleHeight = preset.NozzleHeight;
                                break;
                            case CuttingParameterType.VoltageDesired:
                                availablePreset.VoltageDesired = preset.VoltageDesired;
                                break;
                            case CuttingParameterType.VoltageExcess:
                                availablePreset.VoltageExcess = preset.VoltageExcess;
                                break;
                            case CuttingParameterType.VoltageDivider:
                                availablePreset.VoltageDivider = preset.VoltageDivider;
                                break;
                            case CuttingParameterType.RegulationDelay:
                                availablePreset.RegulationDelay = preset.RegulationDelay;
                                break;
                            case CuttingParameterType.SmartBurnHeight:
                                availablePreset.SmartBurnHeight = preset.SmartBurnHeight;
                                break;
                            case CuttingParameterType.RegulationSpeed:
                                availablePreset.RegulationSpeed = preset.RegulationSpeed;
                                break;
                            case CuttingParameterType.RegulationSpeedMin:
                                availablePreset.RegulationSpeedMin = preset.RegulationSpeedMin;
                                break;
                            case CuttingParameterType.TubeDiameter:
                                availablePreset.TubeDiameter = preset.TubeDiameter;
                                break;
                            case CuttingParameterType.ArcSlowdownRadius:
                                availablePreset.ArcSlowdownRadius = preset.ArcSlowdownRadius;
                                break;
                            case CuttingParameterType.ArcSlowdownPercent:
                                availablePreset.ArcSlowdownPercent = preset.ArcSlowdownPercent;
                                break;
                        }

                        // This is set after the switch for every entry, including unmatched types.
                        // Because Data is known to be non-empty here, it is true for every preset.
                        parameterUpdated = true;
                    }

                    if (parameterUpdated)
                    {
                        // Each preset is saved individually through _parameterProvider as soon as
                        // its changes are applied.
                        _parameterProvider.SavePreset(availablePreset);
                    }
                }
                // Logs the number of parameter types and the total count of _presets. This is the
                // size of the collection, not a count of saves.
                Logger.LogInfo(string.Format(Strings.PresetViewModel_Preset_CuttingParameterChanged_Processed_0__cutting_parameter_s_for_1__Preset_s, e.Data.Count, _presets.Count));
            }
            catch (Exception exception)
            {
                // Logging the exception ends the handler without rethrowing, so the event source
                // never sees the failure.
                Logger.Log(exception);
            }
        }

        /// <summary>
        /// Command handler that moves the given parameter up by one step. StepParameter decides the
        /// actual amount and its effect.
        /// </summary>
        private void IncreaseParameter(CuttingParameterType cuttingParameterType)
        {
            // A step of +1 means an increase. The decrease handler passes -1 to the same method.
            StepParameter(cuttingParameterType, 1);
        }

        /// <summary>
        /// The argument is ignored. Every parameter type is enabled or disabled together, depending
        /// only on whether a preset is selected.
        /// </summary>
        private bool CanIncreaseParameter(CuttingParameterType arg)
        {
            return _presetIsSelected;
        }

        /// <summary>
        /// Mirror of IncreaseParameter. It moves the given parameter down by one step through the
        /// same StepParameter routine.
        /// </summary>
        private void DecreaseParameter(CuttingParameterType cuttingParameterType)
        {
            StepParameter(cuttingParameterType, -1);
        }

        /// <summary>
        /// Same rule as CanIncreaseParameter: the parameter type plays no part, and only
        /// _presetIsSelected decides.
        /// </summary>
        private bool CanDecreaseParameter(CuttingParameterType arg)
        {
            return _presetIsSelected;
        }

        #endregion

    }
}
