/*
 * Loads the oxyfuel preset library from the import/export service and steps single cutting
 * parameters and delays up or down. LoadPresets refreshes the service and rebuilds presetLibrary
 * from what it reads. It then passes each preset back through UpdatePreset, selects the last used
 * or first preset, and raises PresetLibraryChanged followed by PresetSelected.
 * ApplyPresetParameters copies this view model's values into the parameters, preheat and cutting
 * sub-screen view models, and StepParameter reads its step sizes from those same sub-screens.
 * Failures while loading or selecting are logged, not thrown, while StepParameter throws for
 * values of its two enum types that it has no case for, apart from Any and Unknown.
 */
using System;
using System.Linq;
using Common.EventArgs;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Oxyfuel.Enumerations;
using Oxyfuel.Models;
using Oxyfuel.Properties;
using Shared.Core;
using static Shared.Core.Logger;
using Ui.XmlConfiguration.Client;

namespace Oxyfuel.ViewModels
{
    public partial class OxyfuelPresetViewModel : ViewModelBase
    {
        /// <summary>
        /// Reads every preset again from the service and replaces the library with them. If
        /// anything throws, the exception is logged and the method returns without raising either
        /// event. ClearPresets runs only after GetAllPresets has returned, so a failure while
        /// reading leaves the previous list in place.
        /// </summary>
        internal void LoadPresets()
        {
            try
            {
                // GetPresetData is called only while the service reports it is not initialized, so
                // on later loads Refresh is the first call made.
                if (!oxyfuelPresetImportExportService.IsInitialized)
                {
                    GetPresetData();
                }

                oxyfuelPresetImportExportService.Refresh();
                // When isComplete comes back false, a warning is logged and loading continues with
                // the presets that were read, so a partly read set still replaces the old library.
                var newPresetList = oxyfuelPresetImportExportService.GetAllPresets(out var isComplete);
                if (!isComplete)
                {
                    Logger.Log("Not all oxyfuel presets could be read.", Level.Warning, "");
                }

                // The collection is rebuilt from what was read, so a second load does not list
                // every preset twice.
                ClearPresets();
                presetLibrary.AddRange(newPresetList);

                // Clears any pending new preset name on every load, including loads that end with
                // an empty library.
                PresetNewName = string.Empty;

                // With no presets the method returns here, so neither PresetLibraryChanged nor
                // PresetSelected is raised and SelectedPreset keeps its earlier value.
                if (presetLibrary.IsEmpty())
                {
                    return;
                }

                // Each loaded preset is passed back to UpdatePreset, and the return value is
                // discarded here, unlike in PresetSelectionChanged, where it is logged.
                foreach (var preset in presetLibrary)
                {
                    oxyfuelPresetImportExportService.UpdatePreset(preset);
                }
                // The last used preset name is stored per module. If no entry exists for this
                // module, nothing is selected here, and the events below fire with whatever
                // SelectedPreset already holds, which may be null.
                if (parent.ClientSettings.Modules.Entities.TryGetValue(clientVisualState.LoadedModule, out var entity))
                {
                    // The name match is an exact, case-sensitive string comparison. If the stored
                    // name matches no preset, for example after that preset was removed, the first
                    // preset in the list is selected instead.
                    var latestPreset = presetLibrary.FirstOrDefault(x => x.Metadata.Name == entity.LastUsedProcess);
                    SelectPreset(latestPreset ?? presetLibrary.FirstOrDefault());
                }
                
                // The library event is raised before the selection event, so PresetSelected
                // handlers run after the list has already been rebuilt.
                PresetLibraryChanged?.Invoke(this, System.EventArgs.Empty);
                PresetSelected.Raise(this, new EventArgs<OxyPreset>(SelectedPreset));
            }
            catch (Exception exception)
            {
                Logger.Log(exception, Level.Error, Resources.LogMessage_CannotChangeOxyPresets);
            }
        }

        /// <summary>
        /// Passes a newly selected preset to the service. A null selection returns without any call
        /// or log entry. The result of UpdatePreset is logged at Debug level, and any exception is
        /// logged as an error instead of reaching the caller.
        /// </summary>
        private void PresetSelectionChanged(OxyPreset e)
        {
            try
            {
                if (e == null)
                {
                    return;
                }
                //Attempt the update of the preset and keep track of the success
                var result = oxyfuelPresetImportExportService.UpdatePreset(e);

                //Log the result
                Logger.Log($"The active preset was changed the value of the result: {result} and the preset that was selected is {e}", Level.Debug, Resources.LogMessage_CannotChangeOxyPresets);
            }
            catch (Exception exception)
            {
                Logger.Log(exception, Level.Error, Resources.LogMessage_CannotChangeOxyPresets);
            }
        }

        /// <summary>
        /// Copies the current values into the sub-screen objects, which send them to the
        /// controller.
        /// </summary>
        private void ApplyPresetParameters()
        {
            parametersViewModel.CuttingFeed = CuttingFeed;
            parametersViewModel.ProbeStartHeight = ProbeStartHeight;
            parametersViewModel.ProbeFeed = ProbeFeed;
            parametersViewModel.CuttingHeight = CuttingHeight;
            parametersViewModel.RapidHeight = RapidHeight;

            parametersViewModel.ProbeRadius = ProbeRadius;
            parametersViewModel.NozzleHeight = NozzleHeight;
            parametersViewModel.RegDelay = RegDelay;

            parametersViewModel.ArcSlowdownRadius = ArcSlowdownRadius;
            parametersViewModel.ArcSlowdownPercent = ArcSlowdownPercent;
            parametersViewModel.RegSpeed = RegSpeed;
            parametersViewModel.PipeDiameter = PipeDiameter;

            // The four delays go to two different sub-screens: preheat and preheat-off to
            // preheatViewModel, burning and cut-off to cuttingViewModel. StepParameter reads the
            // step sizes for these delays from the same two objects.
            preheatViewModel.PreheatDelay = PreheatDelay;
            preheatViewModel.PreheatOffDelay = PreheatOffDelay;
            cuttingViewModel.BurningDelay = BurningDelay;
            cuttingViewModel.CutOffDelay = CutOffDelay;
        }

        /// <summary>
        /// Raises change notifications for Property1 through Property6 so their bindings re-read
        /// them, then sets NewNameIsValid to true in every case without reading PresetNewName.
        /// </summary>
        private void ValidateNewPresetName()
        {
            RaisePropertyChanged("Property1");
            RaisePropertyChanged("Property2");
            RaisePropertyChanged("Property3");
            RaisePropertyChanged("Property4");
            RaisePropertyChanged("Property5");
            RaisePropertyChanged("Property6");
            NewNameIsValid = true;
        }

        /// <summary>
        /// Steps one value up or down by the step size (IncVal) of the matching value in the
        /// sub-screen objects. stepDown set means step down. Every result except NozzleHeight is clamped at zero, and
        /// ArcSlowdownPercent is also capped at 100. For example, CuttingFeed 5 with a step of 2
        /// becomes 3 when stepping down, while CuttingFeed 1 with the same step becomes 0, not -1.
        /// </summary>
        private void StepParameter(Enum e, Boolean stepDown)
        {
            // The constant cases match only when e is a boxed OxyfuelParameterType with that
            // value. An OxyfuelDelayType value never matches them, even if its underlying number
            // is equal; it falls through to the delayType type pattern below.
            switch (e)
            {
                case OxyfuelParameterType.CuttingFeed:
                    {
                        // The step size is read from the sub-screen on each call, so a change to
                        // CuttingFeedIncVal there takes effect on the next step. Negating it for
                        // stepDown lets a single addition serve both directions, and every case
                        // below follows this same pattern.
                        var myCuttingFeedDouble = parametersViewModel.CuttingFeedIncVal;
                        if (stepDown)
                        {
                            myCuttingFeedDouble = -myCuttingFeedDouble;
                        }
                        // Only the lower bound is enforced, so stepping up has no upper limit for
                        // this value. A sum of exactly 0 is stored unchanged.
                        CuttingFeed = CuttingFeed + myCuttingFeedDouble < 0 ? 0 : CuttingFeed + myCuttingFeedDouble;
                    }
                    break;
                case OxyfuelParameterType.ProbeStartHeight:
                    {
                        var myProbeStartHeightDouble = parametersViewModel.ProbeStartHeightIncVal;
                        if (stepDown)
                        {
                            myProbeStartHeightDouble = -myProbeStartHeightDouble;
                        }
                        ProbeStartHeight = ProbeStartHeight + myProbeStartHeightDouble < 0 ? 0 : ProbeStartHeight + myProbeStartHeightDouble;
                    }
                    break;
                case OxyfuelParameterType.ProbeFeed:
                    {
                        var myProbeFeedDouble = parametersViewModel.ProbeFeedIncVal;
                        if (stepDown)
                        {
                            myProbeFeedDouble = -myProbeFeedDouble;
                        }
                        ProbeFeed = ProbeFeed + myProbeFeedDouble < 0 ? 0 : ProbeFeed + myProbeFeedDouble;
                    }
                    break;
                case OxyfuelParameterType.CuttingHeight:
                    {
                        var myCuttingHeightDouble = parametersViewModel.CuttingHeightIncVal;
                        if (stepDown)
                        {
                            myCuttingHeightDouble = -myCuttingHeightDouble;
                        }
                        CuttingHeight = CuttingHeight + myCuttingHeightDouble < 0 ? 0 : CuttingHeight + myCuttingHeightDouble;
                        break;
                    }
                case OxyfuelParameterType.RapidHeight:
                    {
                        var myRapidHeightDouble = parametersViewModel.RapidHeightIncVal;
                        if (stepDown)
                        {
                            myRapidHeightDouble = -myRapidHeightDouble;
                        }
                        RapidHeight = RapidHeight + myRapidHeightDouble < 0 ? 0 : RapidHeight + myRapidHeightDouble;
                    }
                    break;
                case OxyfuelParameterType.ProbeRadius:
                    {
                        var myProbeRadiusDouble = parametersViewModel.ProbeRadiusIncVal;
                        if (stepDown)
                        {
                            myProbeRadiusDouble = -myProbeRadiusDouble;
                        }
                        ProbeRadius = ProbeRadius + myProbeRadiusDouble < 0 ? 0 : ProbeRadius + myProbeRadiusDouble;
                    }
                    break;
                case OxyfuelParameterType.NozzleHeight:
                    {
                        var myNozzleHeightDouble = parametersViewModel.NozzleHeightIncVal;
                        if (stepDown)
                        {
                            myNozzleHeightDouble = -myNozzleHeightDouble;
                        }
                        // The raw sum is stored, so for example a NozzleHeight of 1 stepped down
                        // by 2 becomes -1.
                        NozzleHeight += myNozzleHeightDouble;
                    }
                    break;
                case OxyfuelParameterType.RegDelay:
                    {
                        var myRegDelayDouble = parametersViewModel.RegDelayIncVal;
                        if (stepDown)
                        {
                            myRegDelayDouble = -myRegDelayDouble;
                        }
                        RegDelay = RegDelay + myRegDelayDouble < 0 ? 0 : RegDelay + myRegDelayDouble;
                    }
                    break;
                case OxyfuelParameterType.RegSpeed:
                    {
                        var myRegSpeedDouble = parametersViewModel.RegSpeedIncVal;
                        if (stepDown)
                        {
                            myRegSpeedDouble = -myRegSpeedDouble;
                        }
                        RegSpeed = RegSpeed + myRegSpeedDouble < 0 ? 0 : RegSpeed + myRegSpeedDouble;
                    }
                    break;
                case OxyfuelParameterType.PipeDiameter:
                    {
                        var myPipeDiameterDouble = parametersViewModel.PipeDiameterIncVal;
                        if (stepDown)
                        {
                            myPipeDiameterDouble = -myPipeDiameterDouble;
                        }
                        PipeDiameter = PipeDiameter + myPipeDiameterDouble < 0 ? 0 : PipeDiameter + myPipeDiameterDouble;
                    }
                    break;
                case OxyfuelParameterType.ArcSlowdownRadius:
                    {
                        var myArcSlowdownRadiusDouble = parametersViewModel.ArcSlowdownRadiusIncVal;
                        if (stepDown)
                        {
                            myArcSlowdownRadiusDouble = -myArcSlowdownRadiusDouble;
                        }
                        ArcSlowdownRadius = ArcSlowdownRadius + myArcSlowdownRadiusDouble < 0 ? 0 : ArcSlowdownRadius + myArcSlowdownRadiusDouble;
                    }
                    break;
                case OxyfuelParameterType.ArcSlowdownPercent:
                    {
                        var myArcSlowdownPercentDouble = parametersViewModel.ArcSlowdownPercentIncVal;
                        if (stepDown)
                        {
                            myArcSlowdownPercentDouble = -myArcSlowdownPercentDouble;
                        }
                        // Worked example: 98 plus a step of 5 gives 103, which the first case caps
                        // at 100. A value of 3 stepped down by 5 gives -2, which is set to 0.
                        // Values of exactly 0 or 100 take the default branch and are kept as they
                        // are.
                        var newArcSlowdownPercent = ArcSlowdownPercent + myArcSlowdownPercentDouble;
                        switch (newArcSlowdownPercent)
                        {
                            case var value when value > 100:
                                ArcSlowdownPercent = 100;
                                break;
                            case var value when value < 0:
                                ArcSlowdownPercent = 0;
                                break;
                            default:
                                ArcSlowdownPercent = newArcSlowdownPercent;
                                break;
                        }
                    }
                    break;
                // Reached for any OxyfuelDelayType value. The step sizes come from
                // preheatViewModel for preheat and preheat-off, and from cuttingViewModel for
                // burning and cut-off.
                case OxyfuelDelayType delayType:
                    {
                        switch (delayType)
                        {
                            case OxyfuelDelayType.Preheat:
                                {
                                    var myPreheatDelayDouble = preheatViewModel.PreheatDelayIncVal;
                                    if (stepDown)
                                    {
                                        myPreheatDelayDouble = -myPreheatDelayDouble;
                                    }
                                    PreheatDelay = PreheatDelay + myPreheatDelayDouble < 0 ? 0 : PreheatDelay + myPreheatDelayDouble;
                                }
                                break;
                            case OxyfuelDelayType.PreheatOff:
                                {
                                    var myPreheatOffDelayDouble = preheatViewModel.PreheatOffDelayIncVal;
                                    if (stepDown)
                                    {
                                        myPreheatOffDelayDouble = -myPreheatOffDelayDouble;
                                    }
                                    PreheatOffDelay = PreheatOffDelay + myPreheatOffDelayDouble < 0 ? 0 : PreheatOffDelay + myPreheatOffDelayDouble;
                                }
                                break;
                            case OxyfuelDelayType.Burning:
                                {
                                    var myBurningDelayDouble = cuttingViewModel.BurningDelayIncVal;
                                    if (stepDown)
                                    {
                                        myBurningDelayDouble = -myBurningDelayDouble;
                                    }
                                    BurningDelay = BurningDelay + myBurningDelayDouble < 0 ? 0 : BurningDelay + myBurningDelayDouble;
                                }
                                break;
                            case OxyfuelDelayType.CutOff:
                                {
                                    var myCutOffDelayDouble = cuttingViewModel.CutOffDelayIncVal;
                                    if (stepDown)
                                    {
                                        myCutOffDelayDouble = -myCutOffDelayDouble;
                                    }
                                    CutOffDelay = CutOffDelay + myCutOffDelayDouble < 0 ? 0 : CutOffDelay + myCutOffDelayDouble;
                                }
                                break;
                            // Unknown is accepted and leaves every value unchanged. Any other
                            // delay value without a case throws ArgumentOutOfRangeException naming
                            // e.
                            case OxyfuelDelayType.Unknown:
                                break;
                            default:
                                throw new ArgumentOutOfRangeException(nameof(e), e, null);
                        }
                    }
                    break;
                // Reached only by OxyfuelParameterType values that have no case of their own
                // above. Any is ignored, and every other such value throws
                // ArgumentOutOfRangeException.
                case OxyfuelParameterType parameterType:
                    {
                        switch (parameterType)
                        {
                            case OxyfuelParameterType.Any:
                                break;
                            default:
                                throw new ArgumentOutOfRangeException(nameof(e), e, null);
                        }
                    }
                    break;
                // A null e, or an enum value of any other type, lands here and changes nothing
                // without raising an error.
                default:
                    break;
            }
        }
    }
}
