/*
 * Builds the default XInput pendant profile for one module type. Build first creates an
 * XInputProfile with its id, general module type, generated name and the static device list, then
 * fills it according to the module. Oxyfuel, Milling and Plasma each get the common set from
 * FillGeneralShortcuts followed by their own module button shortcuts. Sktb uses FillSktbShortcuts
 * alone, which adds its own full set of modifiers, axes, stick jogs and buttons, with the fourth
 * axis mapped to C instead of A. The fill methods only append to the profile's Modifiers,
 * AnalogAxisMappings, StickMapping and ButtonShortcuts collections, and they share no state except
 * the device list.
 */
using System.Collections.Generic;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Helpers;
using Plugins.Pendant.Models;
using Plugins.Pendant.XInputModule;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;

namespace Plugins.Pendant.Persistence
{
    /// <summary>
    /// Class <c>XInputProfileBuilder</c> implements building a default XInput profile.
    /// </summary>
    /// <seealso cref="Plugins.Pendant.Abstract.IProfileBuilder"/>
    class XInputProfileBuilder : IProfileBuilder
    {
        /// <summary>
        /// Device ids assigned to DevicesSupported on every profile Build creates. Because the
        /// field is static, one list object serves every call, and editing its entries changes the
        /// devices that each default XInput profile lists.
        /// </summary>
        private static readonly List<DeviceId> DeviceSupported = new List<DeviceId>()
        {
            new DeviceId(1118, 654),
            new DeviceId(1118, 673),
            new DeviceId(1118, 746),
            new DeviceId(1118, 767),
            new DeviceId(1118, 736),
        };

        /// <summary>
        /// Builds the default XInput profile.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="supportedModules">The supported modules.</param>
        public PendantProfile Build(int id, ModuleType supportedModules)
        {
            // The profile is created, named and given its devices before the switch, so every path
            // returns a profile with id, general module type, input type, name and devices set.
            // This includes the unsupported-module default.
            var profile = new XInputProfile(
                id,
                supportedModules.GetGeneralModuleType(),
                PendantInputType.XInput)
            {
                Name = ProfileNameBuilder.BuildName(PendantInputType.XInput, supportedModules),
                DevicesSupported = DeviceSupported
            };

            // Matches the exact ModuleType value. Any value other than the four cases below falls
            // to default.
            switch (supportedModules)
            {
                // Oxyfuel gets the general set first and then the Oxy buttons, which add to
                // ButtonShortcuts only and depend on the M1 and M2 modifiers that the general set
                // registers.
                case ModuleType.Oxyfuel:
                    FillGeneralShortcuts(profile);
                    FillOxyShortcuts(profile);
                    break;
                // Milling follows the same two-step pattern as Oxyfuel, with milling buttons
                // appended after the general ones.
                case ModuleType.Milling:
                    FillGeneralShortcuts(profile);
                    FillMillingShortcuts(profile);
                    break;
                // Sktb skips FillGeneralShortcuts because FillSktbShortcuts adds its own
                // modifiers, axes and stick jogs. Calling both would register the four modifiers
                // and every stick combination twice.
                case ModuleType.Sktb:
                    FillSktbShortcuts(profile);
                    break;
                // Plasma follows the same general-then-module order as Oxyfuel and Milling.
                case ModuleType.Plasma:
                    FillGeneralShortcuts(profile);
                    FillPlasmaShortcuts(profile);
                    break;
                default:
                    // The profile is still returned after this warning, but this class adds no
                    // modifiers, analog axes, stick jogs or button shortcuts to it.
                    Logger.LogMessage(
                        $"Unable to fill default XInput pendant profile shortcuts for module " +
                        $"<{supportedModules.ToString()}>. There is no implementation of the method",
                        Logger.Level.Warn,
                        PluginConstants.PluginLabel);
                    break;
            }

            return profile;
        }

        /// <summary>
        /// Fills the mappings shared by Oxyfuel, Milling and Plasma: four modifiers, analog jog on
        /// four stick axes, continuous and incremental digital jog, and the machine and zeroing
        /// buttons. The module fill methods only append button shortcuts afterwards, so any new
        /// modifier or axis for these modules belongs here.
        /// </summary>
        private static void FillGeneralShortcuts(XInputProfile profile)
        {
           // Buttons 14, 15, 12 and 13 become the M1 (normal), M2 (fast), M3 (shift) and M4
           // (X button) modifiers. The ModifierButtons values used by the shortcuts below are resolved
           // against these buttons.
           profile.Modifiers.Add(
               new ModifierMapping(ModifierButtons.M1, PendantControl.Button14));
           profile.Modifiers.Add(
               new ModifierMapping(ModifierButtons.M2, PendantControl.Button15));
           profile.Modifiers.Add(
               new ModifierMapping(ModifierButtons.M3, PendantControl.Button12));
           profile.Modifiers.Add(
               new ModifierMapping(ModifierButtons.M4, PendantControl.Button13));

           // Each analog jog reads one stick axis within DefaultAxisMinValue and
           // DefaultAxisMaxValue. The pairing is X to Axis0, Y to Axis1, Z to Axis3 and A to
           // Axis2, so Z and A are not in axis order, and the stick mappings below use the same
           // pairing.
           profile.AnalogAxisMappings.Add(
                 new AnalogMinMaxPendantFunction(
                     PMID.JogXAnalog,
                     PendantControl.Axis0,
                     PluginConstants.DefaultAxisMinValue,
                     PluginConstants.DefaultAxisMaxValue));
             profile.AnalogAxisMappings.Add(
                 new AnalogMinMaxPendantFunction(
                     PMID.JogYAnalog,
                     PendantControl.Axis1,
                     PluginConstants.DefaultAxisMinValue,
                     PluginConstants.DefaultAxisMaxValue));
             profile.AnalogAxisMappings.Add(
                 new AnalogMinMaxPendantFunction(
                     PMID.JogZAnalog,
                     PendantControl.Axis3,
                     PluginConstants.DefaultAxisMinValue,
                     PluginConstants.DefaultAxisMaxValue));
             profile.AnalogAxisMappings.Add(
                 new AnalogMinMaxPendantFunction(
                     PMID.JogAAnalog,
                     PendantControl.Axis2,
                     PluginConstants.DefaultAxisMinValue,
                     PluginConstants.DefaultAxisMaxValue));

            // With M1, each stick axis gets a ControlCombination key whose ActionMappingPair holds
            // a minus and a plus continuous jog action together with ThresholdForContJog.
            var xCombinationNormal = new ControlCombination(PendantControl.Axis0, ModifierButtons.M1);

            // The value is built from xCombinationNormal.Control rather than a literal axis, so
            // the pair always names the same control as its key. Editing one axis here cannot
            // leave key and value on different axes.
            profile.StickMapping.Add(
                xCombinationNormal,
                new ActionMappingPair(
                    xCombinationNormal.Control,
                    PMID.BtnJogPendContXMinusId,
                    PMID.BtnJogPendContXPlusId,
                    PluginConstants.ThresholdForContJog
                ));

            // Same as the X entry, with Y on Axis1.
            var yCombinationNormal = new ControlCombination(PendantControl.Axis1, ModifierButtons.M1);
            profile.StickMapping.Add(
                yCombinationNormal,
                new ActionMappingPair(
                    yCombinationNormal.Control,
                    PMID.BtnJogPendContYMinusId,
                    PMID.BtnJogPendContYPlusId,
                    PluginConstants.ThresholdForContJog
                ));

            // Z uses Axis3, matching its analog mapping above.
            var zCombinationNormal = new ControlCombination(PendantControl.Axis3, ModifierButtons.M1);
            profile.StickMapping.Add(
                zCombinationNormal,
                new ActionMappingPair(
                    zCombinationNormal.Control,
                    PMID.BtnJogPendContZMinusId,
                    PMID.BtnJogPendContZPlusId,
                    PluginConstants.ThresholdForContJog
                ));

            // A uses Axis2, matching JogAAnalog above.
            var aCombinationNormal = new ControlCombination(PendantControl.Axis2, ModifierButtons.M1);
            profile.StickMapping.Add(
                aCombinationNormal,
                new ActionMappingPair(
                    aCombinationNormal.Control,
                    PMID.BtnJogPendContAMinusId,
                    PMID.BtnJogPendContAPlusId,
                    PluginConstants.ThresholdForContJog
                ));

            // The M2 combinations on the same four axes map to the incremental BtnJogPendIncr
            // actions with ThresholdForStepJog. Each axis therefore has two StickMapping keys that
            // differ only in modifier: M1 for continuous and M2 for incremental.
            var xCombinationFast = new ControlCombination(PendantControl.Axis0, ModifierButtons.M2);
            profile.StickMapping.Add(
                xCombinationFast,
                new ActionMappingPair(
                    xCombinationFast.Control,
                    PMID.BtnJogPendIncrXMinusId,
                    PMID.BtnJogPendIncrXPlusId,
                    PluginConstants.ThresholdForStepJog
                ));

            // Y incremental jog on Axis1 with M2.
            var yCombinationFast = new ControlCombination(PendantControl.Axis1, ModifierButtons.M2);
            profile.StickMapping.Add(
                yCombinationFast,
                new ActionMappingPair(
                    yCombinationFast.Control,
                    PMID.BtnJogPendIncrYMinusId,
                    PMID.BtnJogPendIncrYPlusId,
                    PluginConstants.ThresholdForStepJog
                ));

            // Z incremental jog on Axis3 with M2, keeping the Z-to-Axis3 pairing.
            var zCombinationFast = new ControlCombination(PendantControl.Axis3, ModifierButtons.M2);
            profile.StickMapping.Add(
                zCombinationFast,
                new ActionMappingPair(
                    zCombinationFast.Control,
                    PMID.BtnJogPendIncrZMinusId,
                    PMID.BtnJogPendIncrZPlusId,
                    PluginConstants.ThresholdForStepJog
                ));

            // A incremental jog on Axis2 with M2.
            var aCombinationFast = new ControlCombination(PendantControl.Axis2, ModifierButtons.M2);
            profile.StickMapping.Add(
                aCombinationFast,
                new ActionMappingPair(
                    aCombinationFast.Control,
                    PMID.BtnJogPendIncrAMinusId,
                    PMID.BtnJogPendIncrAPlusId,
                    PluginConstants.ThresholdForStepJog
                ));

            // The first three entries carry no modifier: Start maps to machine enable, Y to start
            // and A to stop. Y and A appear again below with modifiers for other actions.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnMachineEnableId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.Start]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnMachineStartId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.Y]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnMachineStopId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A]));

            // X maps to BtnZeroXId once with M1 and once with M2, the same two modifiers the stick
            // jogs use.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroXId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.X],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroXId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.X],
                    ModifierButtons.M2));

            // Y with M1 or M2 maps to BtnZeroYId, while Y alone above maps to machine start.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroYId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.Y],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroYId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.Y],
                    ModifierButtons.M2));

            // A carries three levels: alone it stops the machine, with M1 or M2 it zeroes all
            // axes, and with the two-modifier masks below it maps to homing and zero.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroAllAxes,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroAllAxes,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A],
                    ModifierButtons.M2));

            // Modifier values are combined with bitwise OR. M1|M3 and M2|M4 each name two
            // modifiers, adding M3 or M4 to the M1 or M2 already used on A for zeroing all axes.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnHomingAndZeroId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A],
                    ModifierButtons.M1 | ModifierButtons.M3));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnHomingAndZeroId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A],
                    ModifierButtons.M2 | ModifierButtons.M4));


        }

        /// <summary>
        /// Builds the complete Sktb set in one method. Its modifiers, stick jogs and machine and
        /// zero buttons match FillGeneralShortcuts, except that Axis2 drives C through JogCAnalog
        /// and the C jog actions instead of A. The same buttons as FillMillingShortcuts are
        /// appended at the end. A change to the shared part of FillGeneralShortcuts has to be
        /// repeated here to keep the two sets alike.
        /// </summary>
        private static void FillSktbShortcuts(XInputProfile profile)
        {
            // These are the same four modifier buttons as the general set, so shortcuts that name
            // M1 to M4 resolve the same way in both profiles.
            profile.Modifiers.Add(
                new ModifierMapping(ModifierButtons.M1, PendantControl.Button14));
            profile.Modifiers.Add(
                new ModifierMapping(ModifierButtons.M2, PendantControl.Button15));
            profile.Modifiers.Add(
                new ModifierMapping(ModifierButtons.M3, PendantControl.Button12));
            profile.Modifiers.Add(
                new ModifierMapping(ModifierButtons.M4, PendantControl.Button13));

            profile.AnalogAxisMappings.Add(
                new AnalogMinMaxPendantFunction(
                    PMID.JogXAnalog,
                    PendantControl.Axis0,
                    PluginConstants.DefaultAxisMinValue,
                    PluginConstants.DefaultAxisMaxValue));
            profile.AnalogAxisMappings.Add(
                new AnalogMinMaxPendantFunction(
                    PMID.JogYAnalog,
                    PendantControl.Axis1,
                    PluginConstants.DefaultAxisMinValue,
                    PluginConstants.DefaultAxisMaxValue));
            profile.AnalogAxisMappings.Add(
                new AnalogMinMaxPendantFunction(
                    PMID.JogZAnalog,
                    PendantControl.Axis3,
                    PluginConstants.DefaultAxisMinValue,
                    PluginConstants.DefaultAxisMaxValue));
            // Axis2 maps to C here, where the general set maps it to A.
            profile.AnalogAxisMappings.Add(
                new AnalogMinMaxPendantFunction(
                    PMID.JogCAnalog,
                    PendantControl.Axis2,
                    PluginConstants.DefaultAxisMinValue,
                    PluginConstants.DefaultAxisMaxValue));

            var xCombinationNormal = new ControlCombination(PendantControl.Axis0, ModifierButtons.M1);

            profile.StickMapping.Add(
                xCombinationNormal,
                new ActionMappingPair(
                    xCombinationNormal.Control,
                    PMID.BtnJogPendContXMinusId,
                    PMID.BtnJogPendContXPlusId,
                    PluginConstants.ThresholdForContJog
                ));

            var yCombinationNormal = new ControlCombination(PendantControl.Axis1, ModifierButtons.M1);
            profile.StickMapping.Add(
                yCombinationNormal,
                new ActionMappingPair(
                    yCombinationNormal.Control,
                    PMID.BtnJogPendContYMinusId,
                    PMID.BtnJogPendContYPlusId,
                    PluginConstants.ThresholdForContJog
                ));

            var zCombinationNormal = new ControlCombination(PendantControl.Axis3, ModifierButtons.M1);
            profile.StickMapping.Add(
                zCombinationNormal,
                new ActionMappingPair(
                    zCombinationNormal.Control,
                    PMID.BtnJogPendContZMinusId,
                    PMID.BtnJogPendContZPlusId,
                    PluginConstants.ThresholdForContJog
                ));

            // C continuous jog on Axis2 with M1, in the slot the general set gives to A.
            var cCombinationNormal = new ControlCombination(PendantControl.Axis2, ModifierButtons.M1);
            profile.StickMapping.Add(
                cCombinationNormal,
                new ActionMappingPair(
                    cCombinationNormal.Control,
                    PMID.BtnJogPendContCMinusId,
                    PMID.BtnJogPendContCPlusId,
                    PluginConstants.ThresholdForContJog
                ));

            var xCombinationFast = new ControlCombination(PendantControl.Axis0, ModifierButtons.M2);
            profile.StickMapping.Add(
                xCombinationFast,
                new ActionMappingPair(
                    xCombinationFast.Control,
                    PMID.BtnJogPendIncrXMinusId,
                    PMID.BtnJogPendIncrXPlusId,
                    PluginConstants.ThresholdForStepJog
                ));

            var yCombinationFast = new ControlCombination(PendantControl.Axis1, ModifierButtons.M2);
            profile.StickMapping.Add(
                yCombinationFast,
                new ActionMappingPair(
                    yCombinationFast.Control,
                    PMID.BtnJogPendIncrYMinusId,
                    PMID.BtnJogPendIncrYPlusId,
                    PluginConstants.ThresholdForStepJog
                ));

            var zCombinationFast = new ControlCombination(PendantControl.Axis3, ModifierButtons.M2);
            profile.StickMapping.Add(
                zCombinationFast,
                new ActionMappingPair(
                    zCombinationFast.Control,
                    PMID.BtnJogPendIncrZMinusId,
                    PMID.BtnJogPendIncrZPlusId,
                    PluginConstants.ThresholdForStepJog
                ));

            // C incremental jog on Axis2 with M2.
            var cCombinationFast = new ControlCombination(PendantControl.Axis2, ModifierButtons.M2);
            profile.StickMapping.Add(
                cCombinationFast,
                new ActionMappingPair(
                    cCombinationFast.Control,
                    PMID.BtnJogPendIncrCMinusId,
                    PMID.BtnJogPendIncrCPlusId,
                    PluginConstants.ThresholdForStepJog
                ));

            // From here to the homing entries, the buttons repeat FillGeneralShortcuts one for
            // one.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnMachineEnableId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.Start]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnMachineStartId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.Y]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnMachineStopId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroXId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.X],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroXId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.X],
                    ModifierButtons.M2));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroYId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.Y],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroYId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.Y],
                    ModifierButtons.M2));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroAllAxes,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroAllAxes,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A],
                    ModifierButtons.M2));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnHomingAndZeroId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A],
                    ModifierButtons.M1 | ModifierButtons.M3));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnHomingAndZeroId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.A],
                    ModifierButtons.M2 | ModifierButtons.M4));

            // From here the entries equal FillMillingShortcuts. B alone maps to BtnSpToggleId, and
            // B with M1 or M2 maps to BtnZeroZId at the end.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnSpToggleId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B]));

            // X alone maps to BtnProbeZ, while X with M1 or M2 is the zero-X entry above. The same
            // button therefore serves both, told apart by modifier.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnProbeZ,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.X]));

            // D-pad down and up alone map to BtnSpMinusId and BtnSpPlusId, with minus on down and
            // plus on up.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnSpMinusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadDown]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnSpPlusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadUp]));

            // D-pad left and right with M1 map to BtnFrMinusId and BtnFrPlusId. Without a
            // modifier, those two directions have no entry in this profile.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnFrMinusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadLeft],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnFrPlusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadRight],
                    ModifierButtons.M1));

            // B with M1 or M2 maps to BtnZeroZId, alongside B alone for BtnSpToggleId.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroZId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroZId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B],
                    ModifierButtons.M2));
        }

        /// <summary>
        /// Adds only button shortcuts. It relies on FillGeneralShortcuts, called before it in
        /// Build, for the modifier mappings that M1 and M2 refer to, and for the stick jogs.
        /// </summary>
        private static void FillMillingShortcuts(XInputProfile profile)
        {
            // B alone toggles via BtnSpToggleId. B with M1 or M2 is used further down for
            // BtnZeroZId.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnSpToggleId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B]));

            // X alone maps to BtnProbeZ, while the general set already uses X with M1 or M2 for
            // zeroing X.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnProbeZ,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.X]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnSpMinusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadDown]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnSpPlusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadUp]));

            // D-pad left and right need M1 for BtnFrMinusId and BtnFrPlusId, whereas D-pad up and
            // down are used without a modifier.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnFrMinusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadLeft],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnFrPlusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadRight],
                    ModifierButtons.M1));

            // B is registered with both M1 and M2 for BtnZeroZId, the same pattern the general set
            // uses for zeroing X and Y.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroZId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnZeroZId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B],
                    ModifierButtons.M2));
        }

        /// <summary>
        /// Plasma button set. Unmodified X, B and D-pad map to plasma actions, and every D-pad
        /// direction also has an M1 entry. Each direction therefore has two entries that differ
        /// only in modifier.
        /// </summary>
        private static void FillPlasmaShortcuts(XInputProfile profile)
        {
            // X alone maps to PlasmaBtnSetTorch, while X with M1 or M2 stays the general zero-X
            // entry.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.PlasmaBtnSetTorch,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.X]));

            // B alone maps to PlasmaBtnSetRegulationUsed. This module adds no entry for B with a
            // modifier.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.PlasmaBtnSetRegulationUsed,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B]));

            // D-pad left and right alone adjust the desired voltage. With M1, further down, they
            // map to BtnFrMinusId and BtnFrPlusId.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.PlasmaBtnVoltageDesiredMinus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadLeft]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.PlasmaBtnVoltageDesiredPlus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadRight]));

            // D-pad down and up alone change the regulation speed. With M1, further down, they
            // change the cutting feed.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.PlasmaBtnRegulationSpeedMinus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadDown]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.PlasmaBtnRegulationSpeedPlus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadUp]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnFrMinusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadLeft],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnFrPlusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadRight],
                    ModifierButtons.M1));

            // Up with M1 maps to the cutting-feed plus action and down with M1 to minus, keeping
            // the up-is-plus direction of the unmodified regulation speed entries.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.PlasmaBtnCuttingFeedPlus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadUp],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.PlasmaBtnCuttingFeedMinus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadDown],
                    ModifierButtons.M1));
        }

        /// <summary>
        /// Same layout as FillPlasmaShortcuts, but with oxyfuel actions. In addition, B carries
        /// three entries: alone it maps to OxyBtnSetPreheat, with M1 to
        /// OxyBtnAbortPreheatWithTraining, and with M2 to OxyBtnSetRegUsed.
        /// </summary>
        private static void FillOxyShortcuts(XInputProfile profile)
        {
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnSetTorch,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.X]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnSetPreheat,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B]));

            // D-pad left and right alone change the preheat delay, minus on left and plus on
            // right. With M1, further down, they map to BtnFrMinusId and BtnFrPlusId.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnPreheatDelayMinus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadLeft]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnPreheatDelayPlus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadRight]));

            // D-pad down and up alone map to OxyBtnDownOutput and OxyBtnUpOutput. With M1, further
            // down, they map to cutting feed minus and plus.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnDownOutput,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadDown]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnUpOutput,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadUp]));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnFrMinusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadLeft],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.BtnFrPlusId,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadRight],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnCuttingFeedPlus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadUp],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnCuttingFeedMinus,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.DPadDown],
                    ModifierButtons.M1));

            // In milling and Sktb, B with M1 and B with M2 both map to BtnZeroZId. Here the two
            // modifiers on B map to different actions.
            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnAbortPreheatWithTraining,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B],
                    ModifierButtons.M1));

            profile.ButtonShortcuts.Add(
                new ButtonFunction(
                    PMID.OxyBtnSetRegUsed,
                    PluginConstants.XInputButtonMappings[GamepadButtonFlags.B],
                    ModifierButtons.M2));
        }
    }
}
