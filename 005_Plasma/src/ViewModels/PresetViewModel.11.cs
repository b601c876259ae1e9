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
        /// metric preset is added and selected, and nothing is saved here.
        /// </summary>
        internal void StorePreset(bool asNewPreset = false)
        {
            // This path assigns values as they are, with no unit conversion, so the selected
            // preset keeps whatever units its metadata already has. A null SelectedPreset throws
            // here.
            if (!asNewPreset)
            {
                var preset = SelectedPreset;

                preset.CuttingFeed = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.CuttingFeed;
                preset.ProbeStartHeight = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.ProbeStartHeight;
                preset.ProbeFeed = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.ProbeFeed;
                preset.PierceHeight = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.PierceHeight;
                preset.PierceDelay = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.PierceDelay;
                preset.CuttingHeight = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.CuttingHeight;
                preset.DurationArcTransfer = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.DurationArcTransfer;
                preset.RapidHeight = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.RapidHeight;
                preset.ProbeRadius = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.ProbeRadius;
                preset.NozzleHeight = AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.NozzleHeight;
                preset.VoltageDesired = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.VoltageDesired;
                preset.VoltageExcess = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.VoltageExcess;
                preset.VoltageDivider = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.VoltageDivider;
                preset.RegulationDelay = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.RegulationDelay;
                preset.SmartBurnHeight = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.SmartBurnHeight;
                preset.RegulationSpeed = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.RegulationSpeed;
                preset.RegulationSpeedMin = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.RegulationSpeedMin;
                preset.TubeDiameter = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.TubeDiameter;
                preset.ArcSlowdownRadius = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.ArcSlowdownRadius;
                preset.ArcSlowdownPercent = NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.ArcSlowdownPercent;

                // This saves only the selected preset. The other presets do not receive these
                // values; that copying happens in Preset_CuttingParameterChanged.
                LAMKKGGGHNHBJEOKFDCMIAFOHHDMHNIIGMMP.SavePreset(preset);
                return;
            }

            // The name comes from the current local time formatted with a resource pattern. Two
            // stores within the resolution of that format produce the same name, and nothing here
            // prevents the duplicate.
            var presetName = string.Concat(Strings.PresetViewModel_NewPresetName, Strings.PresetViewModel_NewPresetNameSeparator, DateTime.Now.ToString(Strings.PresetViewModel_NewPresetNameDateFormat));
            var clientUnits = BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ClientSettings.System.DistanceUnits;

            var metadata = new PresetMetadata(presetName);
            // The metadata is forced to metric regardless of the client setting. Because of this,
            // every value below must be converted into metric before it is stored, or it would be
            // read in the wrong units.
            metadata.DistanceUnits = DistanceUnits.Metric;

            var newPreset = new Preset(metadata);

            // Values are stored in metric units where the parameter needs conversion
            newPreset.CuttingFeed = PMID.PlasmaCuttingFeed.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.CuttingFeed, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.CuttingFeed;
            // This follows the same pattern as the assignment above. Parameters whose flag is
            // false, such as delays or voltages if so flagged, are copied unchanged. Parameters
            // flagged true are converted from the client units into metric.
            newPreset.ProbeStartHeight = PMID.PlasmaProbeStartHeight.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.ProbeStartHeight, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.ProbeStartHeight;
            newPreset.ProbeFeed = PMID.PlasmaProbeFeed.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.ProbeFeed, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.ProbeFeed;
            newPreset.PierceHeight = PMID.PlasmaPierceHeight.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.PierceHeight, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.PierceHeight;
            newPreset.PierceDelay = PMID.PlasmaPierceDelay.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.PierceDelay, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.PierceDelay;
            newPreset.CuttingHeight = PMID.PlasmaCuttingHeight.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.CuttingHeight, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.CuttingHeight;
            newPreset.DurationArcTransfer = PMID.PlasmaDurationArcTransfer.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.DurationArcTransfer, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.DurationArcTransfer;
            newPreset.RapidHeight = PMID.PlasmaRapidHeight.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.RapidHeight, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.RapidHeight;
            newPreset.ProbeRadius = PMID.PlasmaProbeRadius.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.ProbeRadius, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.ProbeRadius;
            newPreset.NozzleHeight = PMID.PlasmaNozzleHeight.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.NozzleHeight, false)
                : AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN.NozzleHeight;
            newPreset.VoltageDesired = PMID.PlasmaVoltageDesired.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.VoltageDesired, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.VoltageDesired;
            newPreset.VoltageExcess = PMID.PlasmaVoltageExcess.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.VoltageExcess, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.VoltageExcess;
            newPreset.VoltageDivider = PMID.PlasmaVoltageDivider.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.VoltageDivider, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.VoltageDivider;
            newPreset.RegulationDelay = PMID.PlasmaRegulationDelay.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.RegulationDelay, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.RegulationDelay;
            newPreset.SmartBurnHeight = PMID.PlasmaSmartBurnHeight.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.SmartBurnHeight, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.SmartBurnHeight;
            newPreset.RegulationSpeed = PMID.PlasmaRegulationSpeed.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.RegulationSpeed, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.RegulationSpeed;
            newPreset.RegulationSpeedMin = PMID.PlasmaRegulationSpeedMin.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.RegulationSpeedMin, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.RegulationSpeedMin;
            newPreset.TubeDiameter = PMID.PlasmaTubeDiameter.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.TubeDiameter, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.TubeDiameter;
            newPreset.ArcSlowdownRadius = PMID.PlasmaArcSlowdownRadius.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.ArcSlowdownRadius, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.ArcSlowdownRadius;
            newPreset.ArcSlowdownPercent = PMID.PlasmaArcSlowdownPercent.UnitConversionNecessary
                ? BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.ConvertControlValue(clientUnits, DistanceUnits.Metric, NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.ArcSlowdownPercent, false)
                : NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL.ArcSlowdownPercent;

            // The order here matters. The preset is added first so that SelectPreset can find it
            // in the collection. The notification is raised once selection has changed, and the
            // list is refreshed last.
            AEOBKNIMNJKJAMFKMADEHKOFLDALFNDMLPOP.Add(newPreset);
            SelectPreset(newPreset);
            ONGOBPOPMCFJLFGOPONDHDFCDKGNPPMFFOBI.Raise(this);
            RefreshPresets(null);
        }

        /// <summary>
        /// Copies each listed parameter from the selected preset into every preset in the
        /// collection, including the selected preset itself, and saves each one. Duplicate entries
        /// in the list copy the same value twice but still lead to a single save per preset.
        /// </summary>
        private void Preset_CuttingParameterChanged(object sender, EventArgs<List<CuttingParameterType>> e)
        {
            // Exceptions are logged and swallowed. Presets handled before the failure keep their
            // new values and saved state, and the rest stay unchanged.
            try
            {
                // A null argument, null data or an empty list is a no-op and produces no log line.
                if (e == null || e.Data == null || e.Data.Count <= 0)
                    return;

                Logger.LogMessage(string.Format(Strings.PresetViewModel_Preset_CuttingParameterChanged_Processing_0__cutting_parameter_s, e.Data.Count));

                // The selected preset is read once, so all presets receive values from the same
                // source even if selection changes during the loop. If SelectedPreset is null, the
                // first copy throws and the catch block logs it.
                var preset = SelectedPreset;

                foreach (var availablePreset in AEOBKNIMNJKJAMFKMADEHKOFLDALFNDMLPOP)
                {
                    var parameterUpdated = false;

                    foreach (var cuttingParameter in e.Data)
                    {
                        // Parameter types with no case here fall through without copying anything.
                        switch (cuttingParameter)
                        {
                            case CuttingParameterType.CuttingFeed:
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

                        // This is set after every entry, whether or not it matched a case. As a
                        // result, every preset is saved whenever the list is non-empty.
                        parameterUpdated = true;
                    }

                    if (parameterUpdated)
                    {
                        LAMKKGGGHNHBJEOKFDCMIAFOHHDMHNIIGMMP.SavePreset(availablePreset);
                    }
                }
                // The second count is the total number of presets in the collection. Since every
                // preset is saved once the list is non-empty, it also equals the number saved.
                Logger.LogMessage(string.Format(Strings.PresetViewModel_Preset_CuttingParameterChanged_Processed_0__cutting_parameter_s_for_1__Preset_s, e.Data.Count, AEOBKNIMNJKJAMFKMADEHKOFLDALFNDMLPOP.Count));
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
            }
        }

        /// <summary>
        /// Handles the increment command by publishing a step of +1 for the given parameter.
        /// </summary>
        private void PublishCuttingFeed(CuttingParameterType cuttingParameterType)
        {
            PublishCuttingFeed(cuttingParameterType, 1);
        }

        /// <summary>
        /// Both the increment and decrement guards return the same flag, so the two commands are
        /// always enabled or disabled together. The parameter argument is not used.
        /// </summary>
        private bool CanCuttingFeedIncrement(CuttingParameterType arg)
        {
            return POPNEHCFDJGJJMPHOLFEDENAGJDEAKJFFPDC;
        }

        /// <summary>
        /// Handles the decrement command by publishing a step of -1 for the given parameter.
        /// </summary>
        private void DecrementCuttingFeed(CuttingParameterType cuttingParameterType)
        {
            PublishCuttingFeed(cuttingParameterType, -1);
        }

        private bool CanCuttingFeedDecrement(CuttingParameterType arg)
        {
            return POPNEHCFDJGJJMPHOLFEDENAGJDEAKJFFPDC;
        }

        #endregion

    }
}
