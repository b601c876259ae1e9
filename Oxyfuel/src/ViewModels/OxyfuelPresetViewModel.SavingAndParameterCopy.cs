/*
 * Saves the values edited in the parameter, preheat and cutting child view models, either into the
 * selected preset or into a new user preset that is added to the library and selected. It also
 * copies chosen values from the selected preset into every preset in the library and saves each
 * one through the import/export service. Both save paths read only from the child view models and
 * from parent, while the copy path reads SelectedPreset and writes into presetLibrary members. The
 * remaining helpers sort and refresh the preset view, apply the selected preset, and gate
 * parameter increase and decrease on presetIsSelected.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Common.Collections;
using Common.Helpers.Methods;
using Oxyfuel.Enumerations;
using Oxyfuel.Models;
using Shared.Core;
using Shared.Models;

namespace Oxyfuel.ViewModels
{
    public partial class OxyfuelPresetViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        /// Stores the current parameter values either in <see cref="SelectedPreset"/> or in a newly created preset.
        /// </summary>
        /// <param name="saveAsNew">True to create a new preset from the current values.</param>
        internal void ExecuteSavePreset(bool saveAsNew = false)
        {
            // The two branches below read the current values only through these three locals.
            var parameters = parametersViewModel;
            var preheat = preheatViewModel;
            var cutting = cuttingViewModel;

            // Updating in place overwrites every saved feed, height and delay of SelectedPreset
            // through this view model's setters, which convert each value from the client's
            // distance units into the preset's own. Arc slowdown values are left as they were,
            // since this list does not copy them.
            if (false == saveAsNew)
            {
                // Each assignment must come before the Save call below, which persists
                // SelectedPreset in whatever state these setters leave it.
                CuttingFeed = parameters.CuttingFeed;
                ProbeStartHeight = parameters.ProbeStartHeight;
                ProbeFeed = parameters.ProbeFeed;
                CuttingHeight = parameters.CuttingHeight;
                RapidHeight = parameters.RapidHeight;
                ProbeRadius = parameters.ProbeRadius;
                NozzleHeight = parameters.NozzleHeight;
                RegDelay = parameters.RegDelay;
                RegSpeed = parameters.RegSpeed;
                PipeDiameter = parameters.PipeDiameter;
                PreheatDelay = preheat.PreheatDelay;
                PreheatOffDelay = preheat.PreheatOffDelay;
                BurningDelay = cutting.BurningDelay;
                CutOffDelay = cutting.CutOffDelay;

                // This branch returns right after saving, so presetLibrary, the selection and the
                // view are not touched when updating in place.
                oxyfuelPresetImportExportService.Save(SelectedPreset, default(bool?), null, null);
                return;
            }

            // If the resource is missing or is not a string, namePrefix is null, and the
            // concatenation treats null as empty, so the name then starts with a space.
            var namePrefix = Application.Current.TryFindResource("NewPresetName") as string;
            // The day and month use two digits and are separated by commas, and the hour has no
            // leading zero on a 24-hour clock. Two presets saved in the same minute therefore get
            // the same name, and nothing here checks for duplicates.
            var presetName = namePrefix + " " + DateTime.Now.ToString("dd,MM,yyyy H:mm");

            var panel = parent;
            // The client's units are read once and used as the source unit for every conversion
            // below.
            var clientUnits = panel.ClientSettings.System.DistanceUnits;

            var metadata = new OxyPresetMetadata(Shared.Enumerations.PresetType.UserDefaults, presetName)
            {
                DistanceUnits = DistanceUnits.Metric
            };

            // Each value is converted from the client's distance units to metric only when its
            // parameter is flagged for unit conversion, because the new preset's metadata is
            // always metric.
            var presetQ = new OxyPreset(metadata)
            {
                CuttingFeed = PMID.OxyCuttingFeed.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.CuttingFeed, false) : parameters.CuttingFeed,
                ProbeStartHeight = PMID.OxyProbeStartHeight.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.ProbeStartHeight, false) : parameters.ProbeStartHeight,
                ProbeFeed = PMID.OxyProbeFeed.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.ProbeFeed, false) : parameters.ProbeFeed,
                CuttingHeight = PMID.OxyCuttingHeight.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.CuttingHeight, false) : parameters.CuttingHeight,
                RapidHeight = PMID.OxyRapidHeight.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.RapidHeight, false) : parameters.RapidHeight,
                ProbeRadius = PMID.OxyProbeRadius.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.ProbeRadius, false) : parameters.ProbeRadius,
                NozzleHeight = PMID.OxyNozzleHeight.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.NozzleHeight, false) : parameters.NozzleHeight,
                RegDelay = PMID.OxyRegDelay.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.RegDelay, false) : parameters.RegDelay,
                RegSpeed = PMID.OxyRegSpeed.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.RegSpeed, false) : parameters.RegSpeed,
                PipeDiameter = PMID.PipeDiameterId.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, parameters.PipeDiameter, false) : parameters.PipeDiameter,
                PreheatDelay = PMID.OxyPreheatDelay.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, preheat.PreheatDelay, false) : preheat.PreheatDelay,
                PreheatOffDelay = PMID.OxyPreheatOffDelay.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, preheat.PreheatOffDelay, false) : preheat.PreheatOffDelay,
                BurningDelay = PMID.OxyBurningDelay.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, cutting.BurningDelay, false) : cutting.BurningDelay,
                CutOffDelay = PMID.OxyCutOffDelay.UnitConversionNecessary ? panel.ConvertControlValue(clientUnits, DistanceUnits.Metric, cutting.CutOffDelay, false) : cutting.CutOffDelay,
            };

            // The order is: add to the collection, run the handler for the new preset, raise the
            // change event, select the new preset, then apply and record it as the Select command does.
            presetLibrary.Add(presetQ);
            PresetSelectionChanged(presetQ);
            PresetLibraryChanged.Raise(this);
            SelectPreset(presetQ);
            // Select receives a null argument here.
            Select(null);
        }

        #region Initialization and Parameters Update Channel 

        /// <summary>
        /// Updates all exisiting presets with the new values from <see cref="SelectedPreset"/> using the parameters in the given event args.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void HandleCustomParametersChanged(object sender, Common.EventArgs.EventArgs<List<Enum>> args)
        {
            // Any exception is logged and swallowed. Presets saved before the failure keep their
            // new values, while the rest stay unchanged and unsaved.
            try
            {
                // A null args, a null Data list or an empty list ends the method with no logging
                // and no saves.
                if (args?.Data == null || args.Data.Count <= 0)
                    return;
                Logger.LogMessage($"Updating all presets using {args.Data.Count} custom parameters.", Logger.Level.Info);

                // Values are copied exactly as SelectedPreset stores them, with no unit
                // conversion, unlike the setter-based path in ExecuteSavePreset.
                foreach (var preset in presetLibrary)
                {
                    // Because Data is known to be non-empty here, this flag always ends up true
                    // after the inner loop, so each preset in the library is saved.
                    var parameterWasProcessed = false;
                    foreach (var parameter in args.Data)
                    {
                        // Enum values of any type other than OxyfuelParameterType or
                        // OxyfuelDelayType match neither branch and change nothing, but they still
                        // set the flag below.
                        if (parameter is OxyfuelParameterType oxyfuelParameterType)
                        {
                            switch (oxyfuelParameterType)
                            {
                                // For example, with Data holding CuttingFeed and Preheat, each
                                // preset receives SelectedPreset's CuttingFeed and PreheatDelay,
                                // and its other values stay as they were. A member with no case
                                // here is ignored.
                                case OxyfuelParameterType.CuttingFeed: preset.CuttingFeed = SelectedPreset.CuttingFeed; break;
                                case OxyfuelParameterType.ProbeStartHeight: preset.ProbeStartHeight = SelectedPreset.ProbeStartHeight; break;
                                case OxyfuelParameterType.ProbeFeed: preset.ProbeFeed = SelectedPreset.ProbeFeed; break;
                                case OxyfuelParameterType.CuttingHeight: preset.CuttingHeight = SelectedPreset.CuttingHeight; break;
                                case OxyfuelParameterType.RapidHeight: preset.RapidHeight = SelectedPreset.RapidHeight; break;
                                case OxyfuelParameterType.ProbeRadius: preset.ProbeRadius = SelectedPreset.ProbeRadius; break;
                                case OxyfuelParameterType.NozzleHeight: preset.NozzleHeight = SelectedPreset.NozzleHeight; break;
                                case OxyfuelParameterType.RegDelay: preset.RegDelay = SelectedPreset.RegDelay; break;
                                case OxyfuelParameterType.RegSpeed: preset.RegSpeed = SelectedPreset.RegSpeed; break;
                                case OxyfuelParameterType.PipeDiameter: preset.PipeDiameter = SelectedPreset.PipeDiameter; break;
                                case OxyfuelParameterType.ArcSlowdownRadius: preset.ArcSlowdownRadius = SelectedPreset.ArcSlowdownRadius; break;
                                case OxyfuelParameterType.ArcSlowdownPercent: preset.ArcSlowdownPercent = SelectedPreset.ArcSlowdownPercent; break;
                            }
                        }
                        else if (parameter is OxyfuelDelayType oxyfuelProcessDelayType)
                        {
                            // Delay values are copied from the matching delay property of
                            // SelectedPreset, one case per delay type.
                            switch (oxyfuelProcessDelayType)
                            {
                                case OxyfuelDelayType.Preheat: preset.PreheatDelay = SelectedPreset.PreheatDelay; break;
                                case OxyfuelDelayType.PreheatOff: preset.PreheatOffDelay = SelectedPreset.PreheatOffDelay; break;
                                case OxyfuelDelayType.Burning: preset.BurningDelay = SelectedPreset.BurningDelay; break;
                                case OxyfuelDelayType.CutOff: preset.CutOffDelay = SelectedPreset.CutOffDelay; break;
                            }
                        }

                        parameterWasProcessed = true;
                    }

                    if (parameterWasProcessed)
                    {
                        // Saves happen one preset at a time inside the loop, so an exception here
                        // stops the presets that follow from being updated or saved.
                        oxyfuelPresetImportExportService.Save(preset, default(bool?), null, null);
                    }
                }

                // The first count is the number of parameters and the second is the library size
                // at the end of the loop.
                Logger.LogMessage($"Updated {args.Data.Count} custom presets for {presetLibrary.Count} presets.", Logger.Level.Info);
            }
            catch (Exception ex)
            {
                // The exception goes to the log only and is not passed back to whoever raised the
                // event.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Settings-updated notifications arrive here and cause no action.
        /// </summary>
        private void HandleParameterSettingsUpdated(object sender, Ui.Models.SettingsUpdatedEventArgs args)
        {
        }

        #endregion

        /// <summary>
        /// Refreshes <see cref="AllPresetsView"/> on the UI thread.
        /// </summary>
        private void RefreshAllPresetsView()
        {
            // Sorting runs on the calling thread before the refresh, so the view shows the new
            // order. Only Refresh is marshalled to the dispatcher.
            presetLibrary.Sort();
            HelperMethods.RunInDispatcherThread(AllPresetsView.Refresh);
        }

        #region Helper Methods

        /// <summary>
        /// SelectedPreset is read at the moment of the call, so this applies whichever preset is
        /// selected then.
        /// </summary>
        private void ApplySelectedPreset()
        {
            ApplyPreset(SelectedPreset);
        }

        /// <summary>
        /// The answer depends only on presetIsSelected, never on which
        /// parameter is passed.
        /// </summary>
        private bool CanIncreaseParameter(Enum parameter)
        {
            return presetIsSelected;
        }

        /// <summary>
        /// This returns the same flag as CanIncreaseParameter, so increase and decrease are always
        /// enabled or disabled together.
        /// </summary>
        private bool CanDecreaseParameter(Enum parameter)
        {
            return presetIsSelected;
        }

        #endregion
    }
}
