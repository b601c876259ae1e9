/*
 * Builds the default WHB04L pendant profile, binding pendant controls to machine functions for a
 * given module type. Build creates the profile and names it. It always adds the general shortcuts:
 * four-axis MPG, step and continuous jog, one analog override and the common buttons. It then adds
 * entries for milling, plasma or oxyfuel, and any other module value gets only the general set
 * plus a logged warning. Each binding pairs a PMID function with a control looked up in the
 * PluginConstants WHB axis or button mapping tables, so every control key used here must exist in
 * those tables.
 */
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;
using System.Collections.Generic;
using PMID = Shared.Models.PMID;

namespace Plugins.Pendant.Persistence
{
    internal class Whb04LProfileBuilder : IProfileBuilder
    {
        /// <summary>
        /// Holds the one vendor and product pair this builder targets, made from the XHC vendor id
        /// and the Whb04L device value; Build assigns it to each profile's DevicesSupported.
        /// </summary>
        private static readonly List<DeviceId> DeviceSupported = new List<DeviceId>
        {
            new DeviceId(PluginConstants.XhcVendorId, (int)XhcDevice.Whb04L)
        };

        /// <summary>
        /// The profile's module type comes from PendantHelpers.GetGeneralModuleType, while the name
        /// and the switch below use supportedModules exactly as passed in. The encoder full-speed
        /// value always starts at the WHB default divider.
        /// </summary>
        public PendantProfile Build(int id, ModuleType supportedModules)
        {
            var profile = new Whb04LPendantProfile(id, PendantHelpers.GetGeneralModuleType(supportedModules),
                PendantInputType.Whb04LPendant)
            {
                Name = ProfileNameBuilder.BuildName(PendantInputType.Whb04LPendant, supportedModules),
                DevicesSupported = DeviceSupported,
                EncoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerDefault
            };

            // General shortcuts are added before the module-specific ones, so ButtonShortcuts and
            // AnalogAxisMappings list the shared entries first and the module entries after them.
            FillGeneralShortcuts(profile);

            // The switch matches only the exact values Milling, Plasma and Oxyfuel.
            switch (supportedModules)
            {
                case ModuleType.Milling:
                    FillMillingShortcuts(profile);
                    break;
                case ModuleType.Plasma:
                    FillPlasmaShortcuts(profile);
                    break;
                case ModuleType.Oxyfuel:
                    FillOxyShortcuts(profile);
                    break;
                // For any other module, Build still returns a usable profile holding the general
                // shortcuts only. It logs a warning instead of throwing, so callers get no failure
                // signal beyond the log.
                default:
                    Logger.LogMessage(
                    $"Unable to fill default WHB04L pendant profile shortcuts for module <{supportedModules}>. There is no implementation of the method",
                    Logger.Level.Warn, PluginConstants.PluginLabel);
                    break;
            }

            return profile;
        }

        /// <summary>
        /// Fills the bindings that are the same for every module. MPG jog gets one entry for each
        /// of X, Y, Z and A. The step and continuous jog tables each get one entry per axis, keyed
        /// by that axis's mapping. After these come the feed override dial and the fixed buttons.
        /// </summary>
        private static void FillGeneralShortcuts(Whb04LPendantProfile profile)
        {
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgXId,
                PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchX]));
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgYId,
                PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchY]));
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgZId,
                PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchZ]));
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgAId,
                PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchA]));

            // The same axis mapping is used both as the table key and inside the
            // ActionMappingPair, so looking up the selected axis gives its minus and plus
            // functions. Because the tables are keyed by axis, each axis should appear only once
            // per table.
            var mappingPair = PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchX];
            profile.StepJogMappings.Add(mappingPair, new ActionMappingPair(mappingPair,
                PMID.BtnJogPendIncrXMinusId, PMID.BtnJogPendIncrXPlusId));

            mappingPair = PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchY];
            profile.StepJogMappings.Add(mappingPair, new ActionMappingPair(mappingPair,
                PMID.BtnJogPendIncrYMinusId, PMID.BtnJogPendIncrYPlusId));

            mappingPair = PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchZ];
            profile.StepJogMappings.Add(mappingPair,
                new ActionMappingPair(mappingPair, PMID.BtnJogPendIncrZMinusId, PMID.BtnJogPendIncrZPlusId));

            mappingPair = PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchA];
            profile.StepJogMappings.Add(mappingPair, new ActionMappingPair(mappingPair,
                PMID.BtnJogPendIncrAMinusId, PMID.BtnJogPendIncrAPlusId));

            // Continuous jog reuses the same four axis keys as step jog, but points them at the
            // continuous-jog minus and plus functions.
            mappingPair = PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchX];
            profile.ContJogMappings.Add(mappingPair, new ActionMappingPair(mappingPair,
                PMID.BtnJogPendContXMinusId, PMID.BtnJogPendContXPlusId));

            mappingPair = PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchY];
            profile.ContJogMappings.Add(mappingPair, new ActionMappingPair(mappingPair,
                PMID.BtnJogPendContYMinusId, PMID.BtnJogPendContYPlusId));

            mappingPair = PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchZ];
            profile.ContJogMappings.Add(mappingPair, new ActionMappingPair(mappingPair,
                PMID.BtnJogPendContZMinusId, PMID.BtnJogPendContZPlusId));

            mappingPair = PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchA];
            profile.ContJogMappings.Add(mappingPair, new ActionMappingPair(mappingPair,
                PMID.BtnJogPendContAMinusId, PMID.BtnJogPendContAPlusId));

            // The control keyed SwitchSpindle in the axis table is bound to the feed-rate override
            // incremental function with the value 1. The module methods bind SwitchFeed
            // separately.
            profile.AnalogAxisMappings.Add(new AnalogAxisPendantFunction(PMID.FrOverrideIncrementalId,
                PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchSpindle], 1));

            // The Reset control is bound to machine enable rather than to a reset function.
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMachineEnableId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Reset]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMachineStopId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Stop]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMachineStartId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Start]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnJogZeroId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.GoToZero]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnHalfCurrentAxis,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.DivideByTwo]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnHomingAndZeroId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.GoHome]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnZeroCurrentAxisId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.ZeroAxis]));
            // SafeZ, MPG and Step bind the safe-Z move and the two jog-mode selections; Rewind
            // binds G-code rewind.
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSafeZId, PluginConstants.WhbPendantButtonMappings[WHBPendantControl.SafeZ]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnJogModeMpgId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.MPG]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnJogModeStepId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Step]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnGcodeRewindId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Rewind]));
            // Only macros 1, 2, 3, 6 and 7 are bound here, so the Macro4 and Macro5 controls get
            // no function in these default profiles.
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro01,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro1]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro02,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro2]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro03,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro3]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro06,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro6]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro07,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Macro7]));
        }

        /// <summary>
        /// Milling binds SwitchFeed to spindle override incremental with value 1. It binds the
        /// Spindle button to spindle toggle and ProbeZ to Z probing.
        /// </summary>
        private static void FillMillingShortcuts(Whb04LPendantProfile profile)
        {
            profile.AnalogAxisMappings.Add(new AnalogAxisPendantFunction(PMID.SpOverrideIncrementalId,
                PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchFeed], 1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSpToggleId,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Spindle]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnProbeZ,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.ProbeZ]));
        }

        /// <summary>
        /// Plasma reuses the same three controls as milling: SwitchFeed adjusts plasma voltage
        /// incrementally, Spindle sets the torch, and ProbeZ starts probing. Moving a control here
        /// means checking the milling and oxyfuel bindings too.
        /// </summary>
        private static void FillPlasmaShortcuts(Whb04LPendantProfile profile)
        {
            profile.AnalogAxisMappings.Add(new AnalogAxisPendantFunction(PMID.PlasmaVoltageIncremental,
                PluginConstants.WhbPendantAxisMappings[WHBPendantControl.SwitchFeed], 1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.PlasmaBtnSetTorch,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Spindle]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.PlasmaBtnProbeStart,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.ProbeZ]));
        }

        /// <summary>
        /// Oxyfuel adds no analog mapping, so the SwitchFeed control stays unbound in oxyfuel
        /// profiles. Spindle and ProbeZ are reused for the oxyfuel torch and probe start.
        /// </summary>
        private static void FillOxyShortcuts(Whb04LPendantProfile profile)
        {
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.OxyBtnSetTorch,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.Spindle]));
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.OxyBtnProbeStart,
                PluginConstants.WhbPendantButtonMappings[WHBPendantControl.ProbeZ]));
        }
    }
}
