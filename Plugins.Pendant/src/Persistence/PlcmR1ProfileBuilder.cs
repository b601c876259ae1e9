using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Shared.Enumerations;
using Shared.Models;

namespace Plugins.Pendant.Persistence
{
    /// <summary>
    /// Builds the default profile for the PLCM-R1 pendant: the wheel jogs the selected axis, the
    /// FRO knob sets the feed rate override, Minus/Plus step the value under the wheel and the
    /// function keys are left for the user to assign.
    /// </summary>
    internal class PlcmR1ProfileBuilder : IProfileBuilder
    {
        public PendantProfile Build(int id, ModuleType supportedModules)
        {
            var profile = new PlcmR1PendantProfile(id, supportedModules.GetGeneralModuleType(), PendantInputType.PlPendant)
            {
                Name = ProfileNameBuilder.BuildName(PendantInputType.PlPendant, supportedModules)
            };

            foreach (var button in new[] { PLPendantButton.F1, PLPendantButton.F2, PLPendantButton.F3, PLPendantButton.F4, PLPendantButton.F5 })
            {
                profile.ButtonShortcuts.Add(new ButtonFunction(PluginConstants.DefaultCompositeId, PluginConstants.PlPendantButtonMappings[button]));
            }

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnDecreaseValue, PluginConstants.PlPendantButtonMappings[PLPendantButton.Minus]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnIncreaseValue, PluginConstants.PlPendantButtonMappings[PLPendantButton.Plus]));

            profile.AnalogAxisMappings.Add(new AnalogMinMaxPendantFunction(PMID.FrCurPercent,
                PluginConstants.PlPendantAxisMappings[PLPendantAxis.FRO],
                PluginConstants.DefaultPercentMinValue, PluginConstants.DefaultPercentMaxValue));

            AddAxis(profile, PLPendantAxis.X, PMID.JogPendMpgXId, PMID.BtnJogPendIncrXMinusId, PMID.BtnJogPendIncrXPlusId, PMID.BtnJogPendContXMinusId, PMID.BtnJogPendContXPlusId);
            AddAxis(profile, PLPendantAxis.Y, PMID.JogPendMpgYId, PMID.BtnJogPendIncrYMinusId, PMID.BtnJogPendIncrYPlusId, PMID.BtnJogPendContYMinusId, PMID.BtnJogPendContYPlusId);
            AddAxis(profile, PLPendantAxis.Z, PMID.JogPendMpgZId, PMID.BtnJogPendIncrZMinusId, PMID.BtnJogPendIncrZPlusId, PMID.BtnJogPendContZMinusId, PMID.BtnJogPendContZPlusId);
            AddAxis(profile, PLPendantAxis.A, PMID.JogPendMpgAId, PMID.BtnJogPendIncrAMinusId, PMID.BtnJogPendIncrAPlusId, PMID.BtnJogPendContAMinusId, PMID.BtnJogPendContAPlusId);

            return profile;
        }

        private static void AddAxis(PlcmR1PendantProfile profile, PLPendantAxis axis, CompositeID mpg,
            CompositeID stepMinus, CompositeID stepPlus, CompositeID contMinus, CompositeID contPlus)
        {
            var control = PluginConstants.PlPendantAxisMappings[axis];
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(mpg, control));
            profile.StepJogMappings.Add(control, new ActionMappingPair(control, stepMinus, stepPlus));
            profile.ContJogMappings.Add(control, new ActionMappingPair(control, contMinus, contPlus));
        }
    }
}
