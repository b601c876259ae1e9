/*
 * Builds the default mapping of buttons, modifier, axis switch and jog-rate switch for the gray
 * WHB04B pendant, as a Whb04BPendantProfile tagged PendantInputType.Whb04BGray. Build creates the
 * profile, fills the mappings that every module shares, then adds a small set for the one module
 * type passed in, and returns it. Every helper fills the same profile object in place. The
 * module-specific helpers use only button and modifier pairs that the general set leaves free.
 * Buttons are looked up through PluginConstants.Whb04BPendantButtonMappings, and axis or switch
 * positions through PluginConstants.Whb04BPendantAxisMappings.
 */
using System.Collections.Generic;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;

namespace Plugins.Pendant.Persistence
{
    /// <summary>
    /// Implements IProfileBuilder and keeps no per-instance state: apart from Build, every member
    /// is static, and the only shared data is the device list.
    /// </summary>
    internal class Whb04BGrayProfileBuilder : IProfileBuilder
    {
        /// <summary>
        /// Device ids this profile accepts. The static constructor fills it once with a single
        /// entry, which every built profile is given as DevicesSupported.
        /// </summary>
        private static readonly List<DeviceId> DeviceSupported;

        static Whb04BGrayProfileBuilder()
        {
            // The entry pairs the XHC vendor id with the integer value of XhcDevice.Whb04B.
            DeviceSupported = new List<DeviceId> {new DeviceId(PluginConstants.XhcVendorId, (int)XhcDevice.Whb04B)};
        }

        /// <summary>
        /// Returns a new profile for the given id. supportedModules is used three ways: converted
        /// by PendantHelpers.GetGeneralModuleType for the constructor, passed unconverted to the
        /// name builder, and used unconverted to choose the module shortcuts.
        /// </summary>
        public PendantProfile Build(int id, ModuleType supportedModules)
        {
            // EncoderFullSpeedValue starts at the plugin's default WHB encoder speed divider, and
            // Name is built from the same gray input type used for the profile.
            var profile = new Whb04BPendantProfile(id, PendantHelpers.GetGeneralModuleType(supportedModules),
                PendantInputType.Whb04BGray)
            {
                Name = ProfileNameBuilder.BuildName(PendantInputType.Whb04BGray, supportedModules),
                DevicesSupported = DeviceSupported,
                EncoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerDefault
            };

            // The general mappings go in first, so the module shortcuts are appended after them in
            // ButtonShortcuts.
            FillGeneralShortcuts(profile);

            // Only the exact values Oxyfuel, Plasma and Milling add module shortcuts.
            switch (supportedModules)
            {
                case ModuleType.Oxyfuel:
                    FillOxyShortcuts(profile);
                    break;
                case ModuleType.Plasma:
                    FillPlasmaShortcuts(profile);
                    break;
                case ModuleType.Milling:
                    FillMillingShortcuts(profile);
                    break;
                // Any other module value does not stop the build: a warning naming the module is
                // logged, and the profile is still returned with only the general mappings.
                default:
                    Logger.LogMessage(
                        string.Format(
                            "Unable to fill default WHB04B gray pendant profile shortcuts for module <{0}>. There is no implementation of the method",
                            supportedModules.ToString()),
                        Logger.Level.Warn, PluginConstants.PluginLabel);
                    break;
            }


            return profile;
        }

        /// <summary>
        /// Fills the mappings shared by all modules: one modifier binding, button shortcuts with
        /// and without M1, MPG jog ids for six axes, step and continuous jog action pairs, and the
        /// jog switch positions.
        /// </summary>
        private static void FillGeneralShortcuts(Whb04BPendantProfile profile)
        {
            // This must be registered before any shortcut that names ModifierButtons.M1,
            // because that modifier only means something once it is tied to the physical axis
            // control.
            profile.Modifiers.Add(new ModifierMapping(ModifierButtons.M1,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Function]));

            // Plain presses, with no modifier: each of these nine physical buttons maps to exactly
            // one PMID action.
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMachineEnableId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Start]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMachineStopId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Stop]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMachineStartId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindleToggle]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnFrPlusId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.FeedPlus]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnFrMinusId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.FeedMinus]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnHomingAndZeroId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.MOrigin]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSafeZId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SafeZ]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnJogZeroId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.WOrigin]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMCoordId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SwitchCoord]));


            // Each entry from here on reuses a button that is already mapped above but adds
            // ModifierButtons.M1, which is bound to the Function button, so the same key gets a
            // second action. For example, Stop alone gives BtnMachineStopId, and Stop with M1
            // gives BtnGcodeRewindId.
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnGcodeRewindId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Stop], ModifierButtons.M1));

            // SpindleToggle, SpindleMinus and SpindlePlus with M1 carry
            // PluginConstants.DefaultCompositeId instead of a named PMID action.
            profile.ButtonShortcuts.Add(new ButtonFunction(PluginConstants.DefaultCompositeId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindleToggle],
                ModifierButtons.M1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnJrPlusId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.FeedPlus],
                ModifierButtons.M1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnJrMinusId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.FeedMinus],
                ModifierButtons.M1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PluginConstants.DefaultCompositeId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindleMinus],
                ModifierButtons.M1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PluginConstants.DefaultCompositeId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindlePlus],
                ModifierButtons.M1));

            // MOrigin splits the same way as Stop: alone it gives BtnHomingAndZeroId, and with M1
            // it gives BtnHomingId. SafeZ with M1 gives BtnHalfCurrentAxis.
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnHomingId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.MOrigin],
                ModifierButtons.M1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnHalfCurrentAxis,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SafeZ],
                ModifierButtons.M1));


            // One MPG jog id for each axis position of the selector switch, X through C, with the
            // axis control looked up by switch position.
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgXId,
                PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.X]));
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgYId,
                PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.Y]));
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgZId,
                PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.Z]));
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgAId,
                PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.A]));
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgBId,
                PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.B]));
            profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgCId,
                PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.C]));


            // Step jog is keyed by the axis control. Each value pairs the minus and plus increment
            // action ids, and the control is stored inside the pair as well.
            PendantControl control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.X];
            profile.StepJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendIncrXMinusId, PMID.BtnJogPendIncrXPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.Y];
            profile.StepJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendIncrYMinusId, PMID.BtnJogPendIncrYPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.Z];
            profile.StepJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendIncrZMinusId, PMID.BtnJogPendIncrZPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.A];
            profile.StepJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendIncrAMinusId, PMID.BtnJogPendIncrAPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.B];
            profile.StepJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendIncrBMinusId, PMID.BtnJogPendIncrBPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.C];
            profile.StepJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendIncrCMinusId, PMID.BtnJogPendIncrCPlusId));


            // Continuous jog uses the same six axis controls as keys, but with the Cont action ids
            // instead of the Incr ones. A control's step and continuous actions therefore live in
            // separate maps.
            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.X];
            profile.ContJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendContXMinusId, PMID.BtnJogPendContXPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.Y];
            profile.ContJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendContYMinusId, PMID.BtnJogPendContYPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.Z];
            profile.ContJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendContZMinusId, PMID.BtnJogPendContZPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.A];
            profile.ContJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendContAMinusId, PMID.BtnJogPendContAPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.B];
            profile.ContJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendContBMinusId, PMID.BtnJogPendContBPlusId));

            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.C];
            profile.ContJogMappings.Add(control,
                new ActionMappingPair(control, PMID.BtnJogPendContCMinusId, PMID.BtnJogPendContCPlusId));

            // Each rate switch writes a fixed multiplier into PMID.JogRate. For example, the JogTen
            // position sets the rate to 10.0, which is ten times the JogOne setting.
            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.JogOne];
            profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.JogRate, 1.0));
            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.JogTen];
            profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.JogRate, 10.0));
            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.JogHundred];
            profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.JogRate, 100.0));
            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.JogMPG];
            // The JogMPG and JogLead positions write no rate. Both set PMID.CurrentJogModeId to
            // PendantJogMode.Mpg, so the mode is written to a different id than the rate values
            // from JogOne, JogTen and JogHundred.
            profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.CurrentJogModeId,
                PendantJogMode.Mpg));
            control = PluginConstants.Whb04BPendantAxisMappings[WHB04BSwitchControl.JogLead];
            profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.CurrentJogModeId,
                PendantJogMode.Mpg));
        }

        /// <summary>
        /// Milling adds Z probing on WOrigin with M1, and spindle toggle, spindle plus and spindle
        /// minus on Reset, SpindlePlus and SpindleMinus without a modifier. None of these button
        /// and modifier pairs is used by the general set.
        /// </summary>
        private static void FillMillingShortcuts(Whb04BPendantProfile profile)
        {
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnProbeZ,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.WOrigin], ModifierButtons.M1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSpToggleId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Reset]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSpPlusId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindlePlus]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSpMinusId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindleMinus]));
        }

        /// <summary>
        /// Plasma fills the same four slots as milling: WOrigin with M1 starts probing, Reset sets
        /// the torch, and SpindlePlus and SpindleMinus without a modifier take DefaultCompositeId.
        /// </summary>
        private static void FillPlasmaShortcuts(Whb04BPendantProfile profile)
        {
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.PlasmaBtnProbeStart,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.WOrigin], ModifierButtons.M1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PluginConstants.DefaultCompositeId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindlePlus]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PluginConstants.DefaultCompositeId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindleMinus]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.PlasmaBtnSetTorch,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Reset]));
        }

        /// <summary>
        /// Oxyfuel uses the plasma layout with the oxy probe and set-torch ids. Only the order in
        /// which Reset and the two spindle buttons are added differs.
        /// </summary>
        private static void FillOxyShortcuts(Whb04BPendantProfile profile)
        {
            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.OxyBtnProbeStart,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.WOrigin], ModifierButtons.M1));

            profile.ButtonShortcuts.Add(new ButtonFunction(PMID.OxyBtnSetTorch,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.Reset]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PluginConstants.DefaultCompositeId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindlePlus]));

            profile.ButtonShortcuts.Add(new ButtonFunction(PluginConstants.DefaultCompositeId,
                PluginConstants.Whb04BPendantButtonMappings[WHB04BPendantControl.SpindleMinus]));
        }
    }
}
