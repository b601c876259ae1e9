/*
 * Builds the default button and switch layout for the orange WHB04B pendant and returns it as a
 * Whb04BPendantProfile. Build creates the profile with its device list, name and encoder value,
 * then calls FillGeneralShortcuts and after it at most one module method, chosen by
 * supportedModules. All fill methods only add entries to the profile they are given and keep no
 * state of their own. The only shared data is the static device list, which the static constructor
 * builds once and Build assigns to every profile. A module value without its own method is logged
 * as a warning, and the profile still comes back with the general layout only.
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
using Logger = Shared.Core.Logger;

namespace Plugins.Pendant.Persistence
{
  /// <summary>
  /// Implements IProfileBuilder with static helpers only, so each call to Build works on a fresh
  /// profile and nothing carries over between calls.
  /// </summary>
  internal class Whb04BOrangeProfileBuilder : IProfileBuilder
  {
    /// <summary>
    /// Filled once by the static constructor and assigned to every profile that Build returns.
    /// </summary>
    private static readonly List<DeviceId> DevicesSupported;

    /// <summary>
    /// The runtime runs the static constructor before the class is first used, so DevicesSupported
    /// is filled before any Build call reads it.
    /// </summary>
    static Whb04BOrangeProfileBuilder()
    {
      // Holds a single entry: the XHC vendor id paired with the Whb04B device value cast to int.
      DevicesSupported = new List<DeviceId> {
        new DeviceId(PluginConstants.XhcVendorId, (int)XhcDevice.Whb04B)
      };
    }

    /// <summary>
    /// id is passed straight to the profile. The profile's module type is the value that
    /// GetGeneralModuleType returns for supportedModules, but the name and the switch below use the
    /// raw supportedModules value.
    /// </summary>
    public PendantProfile Build(int id, ModuleType supportedModules)
    {
      // EncoderFullSpeedValue comes from the WhbEncoderSpeedDividerDefault constant. The pendant
      // input type Whb04BOrange is given to both the constructor and the name builder.
      var profile = new Whb04BPendantProfile(id, PendantHelpers.GetGeneralModuleType(supportedModules), PendantInputType.Whb04BOrange)
      {
        Name = ProfileNameBuilder.BuildName(PendantInputType.Whb04BOrange, supportedModules),
        DevicesSupported = DevicesSupported,
        EncoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerDefault
      };

      // General shortcuts go in first. The module methods below only add Function-modified entries
      // on MacroThree, MacroFour, MacroEight and MacroNine, which the general set leaves free under
      // that modifier.
      FillGeneralShortcuts(profile);
      // The switch compares supportedModules for an exact match. Any value other than exactly
      // Milling, Plasma or Oxyfuel goes to the default branch.
      switch (supportedModules) {
        case ModuleType.Milling:
          FillMillingShortcuts(profile);
          break;
        case ModuleType.Plasma:
          FillPlasmaShortcuts(profile);
          break;
        case ModuleType.Oxyfuel:
          FillOxyShortcuts(profile);
          break;
        // No exception is thrown here: a warning is logged and control falls through to the
        // return.
        default:
          Logger.LogMessage($"Unable to fill default WHB04B orange pendant profile shortcuts for module <{supportedModules.ToString()}>. There is no implementation of the method", Logger.Level.Warn, PluginConstants.PluginLabel);
          break;
      }

      // Returned in every case, including the default branch, where only the general shortcuts are
      // present.
      return profile;
    }

    /// <summary>
    /// Fills the modifier, the unmodified and Function-modified buttons, the MPG axis mappings, the
    /// step and continuous jog pairs, and the jog mode switch, in that order.
    /// </summary>
    private static void FillGeneralShortcuts(Whb04BPendantProfile profile)
    {
      // Function is registered as ModifierButtons.M1. Every shortcut below that passes
      // ModifierButtons.M1 is the second function of its button while this modifier is in
      // use.
      profile.Modifiers.Add(new ModifierMapping(ModifierButtons.M1, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.Function]));

      // Reset is mapped to machine enable. Stop and Start map to the matching machine commands.
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMachineEnableId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.Reset]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMachineStopId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.Stop]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnMachineStartId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.Start]));
      // Each macro button runs the macro of the same number.
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro01, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroOne]));
      // Macro buttons two through ten follow the same pattern, from BtnExecuteMacro02 up to
      // BtnExecuteMacro10.
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro02, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroTwo]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro03, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroThree]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro04, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroFour]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro05, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroFive]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro06, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroSix]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro07, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroSeven]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro08, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroEight]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro09, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroNine]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnExecuteMacro10, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroTen]));

      // The Continuous and Step buttons choose the jog mode, and with it the kind of jog the axis
      // mappings further down refer to.
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnJogModeContId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.Continuous]));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnJogModeStepId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.Step]));

      // With Function held, MacroOne and MacroTwo raise and lower the feed rate. MacroFive homes
      // and zeroes, MacroSix goes to safe Z and MacroSeven is jog zero. MacroTen gets no
      // Function-modified entry anywhere in this builder.
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnFrPlusId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroOne], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnFrMinusId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroTwo], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnHomingAndZeroId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroFive], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSafeZId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroSix], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnJogZeroId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroSeven], ModifierButtons.M1));

      // Each of the six axis switch positions, X through C, maps to the MPG jog action of the same
      // axis.
      profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgXId, PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.X]));
      profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgYId, PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.Y]));
      profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgZId, PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.Z]));
      profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgAId, PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.A]));
      profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgBId, PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.B]));
      profile.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgCId, PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.C]));

      // control is reused for each axis. It serves as the dictionary key and is also stored in the
      // pair, whose two ids are the minus and then the plus incremental jog action.
      PendantControl control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.X];
      profile.StepJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendIncrXMinusId, PMID.BtnJogPendIncrXPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.Y];
      profile.StepJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendIncrYMinusId, PMID.BtnJogPendIncrYPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.Z];
      profile.StepJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendIncrZMinusId, PMID.BtnJogPendIncrZPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.A];
      profile.StepJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendIncrAMinusId, PMID.BtnJogPendIncrAPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.B];
      profile.StepJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendIncrBMinusId, PMID.BtnJogPendIncrBPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.C];
      profile.StepJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendIncrCMinusId, PMID.BtnJogPendIncrCPlusId));

      // Uses the same axis controls as the step mappings, now with continuous jog ids. Each axis
      // position therefore has both a step pair and a continuous pair.
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.X];
      profile.ContJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendContXMinusId, PMID.BtnJogPendContXPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.Y];
      profile.ContJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendContYMinusId, PMID.BtnJogPendContYPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.Z];
      profile.ContJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendContZMinusId, PMID.BtnJogPendContZPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.A];
      profile.ContJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendContAMinusId, PMID.BtnJogPendContAPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.B];
      profile.ContJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendContBMinusId, PMID.BtnJogPendContBPlusId));
      control = PluginConstants.Whb04BRev2PendantAxisMappings[Whb04BOrangeAxisSwitch.C];
      profile.ContJogMappings.Add(control, new ActionMappingPair(control, PMID.BtnJogPendContCMinusId, PMID.BtnJogPendContCPlusId));

      // The first four positions set both JogRate and JogStepId. Going up the switch, the rate
      // runs 2, 5, 10 and 30 percent and the step runs 0.001, 0.01, 0.1 and 1.0, so each position
      // has a step ten times the one before.
      control = PluginConstants.Whb04BRev2PendantJogModeMappings[Whb04BOrangeJogModeSwitch.TwoPercent];
      profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.JogRate, 2.0, PMID.JogStepId, 0.001));
      control = PluginConstants.Whb04BRev2PendantJogModeMappings[Whb04BOrangeJogModeSwitch.FivePercent];
      profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.JogRate, 5.0, PMID.JogStepId, 0.01));
      control = PluginConstants.Whb04BRev2PendantJogModeMappings[Whb04BOrangeJogModeSwitch.TenPercent];
      profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.JogRate, 10.0, PMID.JogStepId, 0.1));
      control = PluginConstants.Whb04BRev2PendantJogModeMappings[Whb04BOrangeJogModeSwitch.ThirtyPercent];
      profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.JogRate, 30.0, PMID.JogStepId, 1.0));
      control = PluginConstants.Whb04BRev2PendantJogModeMappings[Whb04BOrangeJogModeSwitch.SixtyPercent];
      // The 60 and 100 percent positions use the overload without a step, so only the JogRate
      // value is given to them.
      profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.JogRate, 60.0));
      control = PluginConstants.Whb04BRev2PendantJogModeMappings[Whb04BOrangeJogModeSwitch.HundredPercent];
      profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.JogRate, 100.0));
      control = PluginConstants.Whb04BRev2PendantJogModeMappings[Whb04BOrangeJogModeSwitch.Lead];
      // Lead sets no rate. It sets CurrentJogModeId to PendantJogMode.Mpg.
      profile.JogModeMapping.Add(control, new JogModeSwitchFunction(control, PMID.CurrentJogModeId, PendantJogMode.Mpg));
    }

    /// <summary>
    /// All three module methods use the same four modified buttons: MacroNine for probing,
    /// MacroEight for spindle toggle or torch setting, and MacroThree/MacroFour for the plus/minus
    /// or up/down pair.
    /// Keeping that layout means a profile changes meaning, not buttons, between modules.
    /// </summary>
    private static void FillMillingShortcuts(Whb04BPendantProfile profile)
    {
      // For milling, Function-modified MacroNine probes Z and MacroEight toggles the spindle.
      // MacroThree and MacroFour raise and lower the spindle.
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnProbeZ, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroNine], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSpToggleId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroEight], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSpPlusId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroThree], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnSpMinusId, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroFour], ModifierButtons.M1));
    }

    /// <summary>
    /// Plasma puts probe start, torch setting and desired voltage plus and minus on the same four
    /// modified buttons.
    /// </summary>
    private static void FillPlasmaShortcuts(Whb04BPendantProfile profile)
    {
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.PlasmaBtnProbeStart, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroNine], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.PlasmaBtnSetTorch, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroEight], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.PlasmaBtnVoltageDesiredPlus, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroThree], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.PlasmaBtnVoltageDesiredMinus, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroFour], ModifierButtons.M1));
    }

    /// <summary>
    /// Oxyfuel uses the same four buttons for probe start, torch setting and manual regulation up
    /// and down.
    /// </summary>
    private static void FillOxyShortcuts(Whb04BPendantProfile profile)
    {
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.OxyBtnProbeStart, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroNine], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.OxyBtnSetTorch, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroEight], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.OxyBtnRegUpManual, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroThree], ModifierButtons.M1));
      profile.ButtonShortcuts.Add(new ButtonFunction(PMID.OxyBtnRegDownManual, PluginConstants.Whb04BOrangePendantButtonMappings[Whb04BOrangePendantButton.MacroFour], ModifierButtons.M1));
    }
  }
}
