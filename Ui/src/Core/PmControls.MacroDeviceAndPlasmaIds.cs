/*
 * Exposes members of Shared.Models.PMID as parameterless internal static accessors on PmControls,
 * and each one returns its member unchanged, typed as object. The accessors read no PmControls
 * state, cache nothing and make no checks, so they can be called in any order and from anywhere in
 * the assembly. Each is marked NoInlining, so the JIT keeps it as a separate call instead of
 * folding it into its callers. The names run in rough groups: pipe and 3D view controls, twenty
 * numbered macro buttons, macro editor, server, backup, device and licence entries, and a long
 * plasma block of Minus/Plus pairs, actions and Led state entries.
 */
using System.Runtime.CompilerServices;

namespace Ui.Core
{
  public sealed partial class PmControls
  {
    /// <summary>
    /// Every accessor has the same shape: it reads one PMID member and returns it as object. A
    /// caller that needs the concrete type must cast or pattern-match. A cast to the wrong type
    /// fails only at run time with InvalidCastException, because the object return type hides the
    /// member's type from the compiler.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnPipeDiameterPlusId()
    {
      // If BtnPipeDiameterPlusId is a value type, this return boxes it into a new object on every
      // call. Two results then compare equal with Equals but not with == on object, which compares
      // references. Callers matching ids should use Equals or unbox first.
      return Shared.Models.PMID.BtnPipeDiameterPlusId;
    }

    /// <summary>
    /// MethodImplOptions.NoInlining applies only to the method it marks, which is why it is
    /// repeated on every accessor. Without it the JIT may inline these one-line bodies into
    /// callers, so the accessor frames would vanish from stack traces and profiles.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPipeDiameterId()
    {
      // If PipeDiameterId is declared const, the compiler copies its value into this method when
      // this assembly is built. A changed PMID value then reaches these accessors only after this
      // assembly is rebuilt. A static field or property is read when the call runs.
      return Shared.Models.PMID.PipeDiameterId;
    }

    /// <summary>
    /// PipeDiameterIncValId is a separate member from PipeDiameterId, so the value entry and its
    /// IncVal entry are fetched through two independent accessors. Nothing here ties them together
    /// or checks that they belong to the same control.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPipeDiameterIncValId()
    {
      return Shared.Models.PMID.PipeDiameterIncValId;
    }

    /// <summary>
    /// Like its neighbours, this accessor applies no range check. It returns only the PMID member,
    /// never a value derived from it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPipeMaxValueId()
    {
      return Shared.Models.PMID.PipeMaxValueId;
    }

    /// <summary>
    /// Accessor names are Get followed by the exact PMID member name, Led and Btn prefixes
    /// included. Searching for a member name therefore finds its accessor directly.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetLedRotaryAxesAreConfiguredId()
    {
      return Shared.Models.PMID.LedRotaryAxesAreConfiguredId;
    }

    /// <summary>
    /// GetBtnSetMoveModeId and GetBtnSetRotateModeId return two distinct members. This class holds
    /// no current mode, so neither accessor depends on the other having been called first.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnSetMoveModeId()
    {
      return Shared.Models.PMID.BtnSetMoveModeId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnSetRotateModeId()
    {
      return Shared.Models.PMID.BtnSetRotateModeId;
    }

    /// <summary>
    /// The 3D accessors come as Up/Down and Left/Right pairs, then four reset variants and a Zoom
    /// In/Out pair. Each returns its own member, so removing or renaming one affects only that
    /// accessor's callers.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnUp3DId()
    {
      return Shared.Models.PMID.BtnUp3DId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnDown3DId()
    {
      return Shared.Models.PMID.BtnDown3DId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnLeft3DId()
    {
      return Shared.Models.PMID.BtnLeft3DId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnRight3DId()
    {
      return Shared.Models.PMID.BtnRight3DId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnReset3DId()
    {
      return Shared.Models.PMID.BtnReset3DId;
    }

    /// <summary>
    /// The reset variants differ only in the member they read. No default is chosen among them
    /// here, and a caller picks the variant by calling the matching accessor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnReset3DRightId()
    {
      return Shared.Models.PMID.BtnReset3DRightId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnReset3DForwardId()
    {
      return Shared.Models.PMID.BtnReset3DForwardId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnReset3DPerspectiveId()
    {
      return Shared.Models.PMID.BtnReset3DPerspectiveId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnZoom3DInId()
    {
      return Shared.Models.PMID.BtnZoom3DInId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnZoom3DOutId()
    {
      return Shared.Models.PMID.BtnZoom3DOutId;
    }

    /// <summary>
    /// Here the PMID member name has no Id suffix, so the accessor name has none either. The Get
    /// plus member name rule still holds, as it does for GetBtnDecreaseValue and most later
    /// accessors.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnIncreaseValue()
    {
      return Shared.Models.PMID.BtnIncreaseValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnDecreaseValue()
    {
      return Shared.Models.PMID.BtnDecreaseValue;
    }

    /// <summary>
    /// Twenty numbered macro accessors follow, 01 to 20, each bound to its own PMID member. There
    /// is no lookup by index here. A caller that picks a macro by number maps the number to the
    /// method itself, for example 7 to GetBtnExecuteMacro07.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro01()
    {
      return Shared.Models.PMID.BtnExecuteMacro01;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro02()
    {
      return Shared.Models.PMID.BtnExecuteMacro02;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro03()
    {
      return Shared.Models.PMID.BtnExecuteMacro03;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro04()
    {
      return Shared.Models.PMID.BtnExecuteMacro04;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro05()
    {
      return Shared.Models.PMID.BtnExecuteMacro05;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro06()
    {
      return Shared.Models.PMID.BtnExecuteMacro06;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro07()
    {
      return Shared.Models.PMID.BtnExecuteMacro07;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro08()
    {
      return Shared.Models.PMID.BtnExecuteMacro08;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro09()
    {
      return Shared.Models.PMID.BtnExecuteMacro09;
    }

    /// <summary>
    /// The numbers are zero-padded to two digits, so Macro10 sorts after Macro09 in name order.
    /// Keep that padding if more slots are added.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro10()
    {
      return Shared.Models.PMID.BtnExecuteMacro10;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro11()
    {
      return Shared.Models.PMID.BtnExecuteMacro11;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro12()
    {
      return Shared.Models.PMID.BtnExecuteMacro12;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro13()
    {
      return Shared.Models.PMID.BtnExecuteMacro13;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro14()
    {
      return Shared.Models.PMID.BtnExecuteMacro14;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro15()
    {
      return Shared.Models.PMID.BtnExecuteMacro15;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro16()
    {
      return Shared.Models.PMID.BtnExecuteMacro16;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro17()
    {
      return Shared.Models.PMID.BtnExecuteMacro17;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro18()
    {
      return Shared.Models.PMID.BtnExecuteMacro18;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro19()
    {
      return Shared.Models.PMID.BtnExecuteMacro19;
    }

    /// <summary>
    /// This is the last numbered macro accessor. A 21st slot would need both a new PMID member and
    /// a new accessor named GetBtnExecuteMacro21 in the same pattern.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnExecuteMacro20()
    {
      return Shared.Models.PMID.BtnExecuteMacro20;
    }

    /// <summary>
    /// The path, editor list and editor command accessors return the PMID members themselves, not a
    /// path string or list built here. No file system or editor state is touched in this class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetMacrosCurrentPath()
    {
      return Shared.Models.PMID.MacrosCurrentPath;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetMacrosEditorList()
    {
      return Shared.Models.PMID.MacrosEditorList;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetMacrosEditorCommand()
    {
      return Shared.Models.PMID.MacrosEditorCommand;
    }

    /// <summary>
    /// The server group starts here. The shutdown button entry and the status entries that follow
    /// are plain member reads, so calling this accessor does not shut anything down.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnShutdownServerId()
    {
      return Shared.Models.PMID.BtnShutdownServerId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetLedCurrentServerUnitsId()
    {
      return Shared.Models.PMID.LedCurrentServerUnitsId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetCurSrvClientsConnectedId()
    {
      return Shared.Models.PMID.CurSrvClientsConnectedId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetCurrentModuleTypeId()
    {
      return Shared.Models.PMID.CurrentModuleTypeId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetExecutingMacroId()
    {
      return Shared.Models.PMID.ExecutingMacroId;
    }

    /// <summary>
    /// GetServerProtocolVersion and GetClientProtocolVersion read two separate members. No
    /// comparison or compatibility check between them happens in this class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetServerProtocolVersion()
    {
      return Shared.Models.PMID.ServerProtocolVersion;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetClientProtocolVersion()
    {
      return Shared.Models.PMID.ClientProtocolVersion;
    }

    /// <summary>
    /// GetSrvWarningId and GetSrvErrorId are kept apart as distinct members, so code that handles
    /// both must call both accessors.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetSrvWarningId()
    {
      return Shared.Models.PMID.SrvWarningId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetSrvErrorId()
    {
      return Shared.Models.PMID.SrvErrorId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetSrvVersionId()
    {
      return Shared.Models.PMID.SrvVersionId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetSrvNameId()
    {
      return Shared.Models.PMID.SrvNameId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetSrvConfigId()
    {
      return Shared.Models.PMID.SrvConfigId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetServerLocaleId()
    {
      return Shared.Models.PMID.ServerLocaleId;
    }

    /// <summary>
    /// GetStrListBackupConfig and GetStrSelectedBackupConfig form a list/selection pair of members.
    /// This class does not check that the selected entry belongs to the list.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetStrListBackupConfig()
    {
      return Shared.Models.PMID.StrListBackupConfig;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetStrSelectedBackupConfig()
    {
      return Shared.Models.PMID.StrSelectedBackupConfig;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnOpenPinLook()
    {
      return Shared.Models.PMID.BtnOpenPinLook;
    }

    /// <summary>
    /// Device configuration and connection entries follow. Each accessor returns a member and does
    /// not depend on a device being connected.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnSetDefaultDeviceConfigId()
    {
      return Shared.Models.PMID.BtnSetDefaultDeviceConfigId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetDevConnStateId()
    {
      return Shared.Models.PMID.DevConnStateId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetLicenseTypeId()
    {
      return Shared.Models.PMID.LicenseTypeId;
    }

    /// <summary>
    /// Activation and deactivation of an output use two separate members rather than one toggle
    /// with a flag. A caller picks the member that matches the action.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetActivateOutputId()
    {
      return Shared.Models.PMID.ActivateOutputId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetDeactivateOutputId()
    {
      return Shared.Models.PMID.DeactivateOutputId;
    }

    /// <summary>
    /// GetCurDeviceId and GetAllDevicesId return different members, so a single-device caller and
    /// an all-devices caller are told apart by which accessor they use.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetCurDeviceId()
    {
      return Shared.Models.PMID.CurDeviceId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetAllDevicesId()
    {
      return Shared.Models.PMID.AllDevicesId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetDevNetworkSettingsId()
    {
      return Shared.Models.PMID.DevNetworkSettingsId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetDevLicenseStateId()
    {
      return Shared.Models.PMID.DevLicenseStateId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetChangeDeviceNameId()
    {
      return Shared.Models.PMID.ChangeDeviceNameId;
    }

    /// <summary>
    /// GetPeriphs follows the Get plus member name rule with no Id suffix, the same as the other
    /// suffixless accessors.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPeriphs()
    {
      return Shared.Models.PMID.Periphs;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnUpdateLicenseInfo()
    {
      return Shared.Models.PMID.BtnUpdateLicenseInfo;
    }

    /// <summary>
    /// GetRequestTrial sits between the licence update and licence info accessors. Like them, it
    /// returns a member and performs no request itself.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetRequestTrial()
    {
      return Shared.Models.PMID.RequestTrial;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetLicenseInfo()
    {
      return Shared.Models.PMID.LicenseInfo;
    }

    /// <summary>
    /// The plasma block starts with Minus/Plus pairs, and in every pair shown here the Minus
    /// accessor comes directly before the Plus one. Both halves of a pair are independent members,
    /// so a step in one direction maps to one accessor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnCuttingFeedMinus()
    {
      return Shared.Models.PMID.PlasmaBtnCuttingFeedMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnCuttingFeedPlus()
    {
      return Shared.Models.PMID.PlasmaBtnCuttingFeedPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnProbeFeedMinus()
    {
      return Shared.Models.PMID.PlasmaBtnProbeFeedMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnProbeFeedPlus()
    {
      return Shared.Models.PMID.PlasmaBtnProbeFeedPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnPierceHeightMinus()
    {
      return Shared.Models.PMID.PlasmaBtnPierceHeightMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnPierceHeightPlus()
    {
      return Shared.Models.PMID.PlasmaBtnPierceHeightPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnPierceDelayMinus()
    {
      return Shared.Models.PMID.PlasmaBtnPierceDelayMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnPierceDelayPlus()
    {
      return Shared.Models.PMID.PlasmaBtnPierceDelayPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnCuttingHeightMinus()
    {
      return Shared.Models.PMID.PlasmaBtnCuttingHeightMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnCuttingHeightPlus()
    {
      return Shared.Models.PMID.PlasmaBtnCuttingHeightPlus;
    }

    /// <summary>
    /// The SmartBurnHeight pair follows the same Minus then Plus order as the pairs around it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnSmartBurnHeightMinus()
    {
      return Shared.Models.PMID.PlasmaBtnSmartBurnHeightMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnSmartBurnHeightPlus()
    {
      return Shared.Models.PMID.PlasmaBtnSmartBurnHeightPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnRapidHeightMinus()
    {
      return Shared.Models.PMID.PlasmaBtnRapidHeightMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnRapidHeightPlus()
    {
      return Shared.Models.PMID.PlasmaBtnRapidHeightPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnProbeRadiusMinus()
    {
      return Shared.Models.PMID.PlasmaBtnProbeRadiusMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnProbeRadiusPlus()
    {
      return Shared.Models.PMID.PlasmaBtnProbeRadiusPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnNozzleHeightMinus()
    {
      return Shared.Models.PMID.PlasmaBtnNozzleHeightMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnNozzleHeightPlus()
    {
      return Shared.Models.PMID.PlasmaBtnNozzleHeightPlus;
    }

    /// <summary>
    /// In DurationArcTransfer the measured quantity comes first in the name, unlike the Height
    /// pairs. The member name is used exactly as PMID spells it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnDurationArcTransferMinus()
    {
      return Shared.Models.PMID.PlasmaBtnDurationArcTransferMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnDurationArcTransferPlus()
    {
      return Shared.Models.PMID.PlasmaBtnDurationArcTransferPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnProbeStartHeightMinus()
    {
      return Shared.Models.PMID.PlasmaBtnProbeStartHeightMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnProbeStartHeightPlus()
    {
      return Shared.Models.PMID.PlasmaBtnProbeStartHeightPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnVoltageDesiredMinus()
    {
      return Shared.Models.PMID.PlasmaBtnVoltageDesiredMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnVoltageDesiredPlus()
    {
      return Shared.Models.PMID.PlasmaBtnVoltageDesiredPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnVoltageExcessMinus()
    {
      return Shared.Models.PMID.PlasmaBtnVoltageExcessMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnVoltageExcessPlus()
    {
      return Shared.Models.PMID.PlasmaBtnVoltageExcessPlus;
    }

    /// <summary>
    /// The VoltageDivider pair sits with the VoltageDesired and VoltageExcess pairs. Each returns
    /// its own member, and no voltage arithmetic happens in this class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnVoltageDividerMinus()
    {
      return Shared.Models.PMID.PlasmaBtnVoltageDividerMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnVoltageDividerPlus()
    {
      return Shared.Models.PMID.PlasmaBtnVoltageDividerPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnRegulationDelayMinus()
    {
      return Shared.Models.PMID.PlasmaBtnRegulationDelayMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnRegulationDelayPlus()
    {
      return Shared.Models.PMID.PlasmaBtnRegulationDelayPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnRegulationSpeedMinus()
    {
      return Shared.Models.PMID.PlasmaBtnRegulationSpeedMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnRegulationSpeedPlus()
    {
      return Shared.Models.PMID.PlasmaBtnRegulationSpeedPlus;
    }

    /// <summary>
    /// RegulationSpeedMin has its own pair, separate from RegulationSpeed, so the minimum is
    /// adjusted through different members than the speed itself.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnRegulationSpeedMinMinus()
    {
      return Shared.Models.PMID.PlasmaBtnRegulationSpeedMinMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnRegulationSpeedMinPlus()
    {
      return Shared.Models.PMID.PlasmaBtnRegulationSpeedMinPlus;
    }

    /// <summary>
    /// Single action entries follow the Minus/Plus pairs: set torch, Arc Ok and regulation toggles,
    /// probe start, voltage auto capture, and torch up and down. Each is a lone member with no
    /// paired counterpart.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnSetTorch()
    {
      return Shared.Models.PMID.PlasmaBtnSetTorch;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnSetArcOkUsed()
    {
      return Shared.Models.PMID.PlasmaBtnSetArcOkUsed;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnSetRegulationUsed()
    {
      return Shared.Models.PMID.PlasmaBtnSetRegulationUsed;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnProbeStart()
    {
      return Shared.Models.PMID.PlasmaBtnProbeStart;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnVoltageAutoCapture()
    {
      return Shared.Models.PMID.PlasmaBtnVoltageAutoCapture;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnMoveTorchUp()
    {
      return Shared.Models.PMID.PlasmaBtnMoveTorchUp;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnMoveTorchDown()
    {
      return Shared.Models.PMID.PlasmaBtnMoveTorchDown;
    }

    /// <summary>
    /// The ArcSlowdown Radius and Percent pairs come back to the Minus then Plus layout after the
    /// single actions.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnArcSlowdownRadiusMinus()
    {
      return Shared.Models.PMID.PlasmaBtnArcSlowdownRadiusMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnArcSlowdownRadiusPlus()
    {
      return Shared.Models.PMID.PlasmaBtnArcSlowdownRadiusPlus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnArcSlowdownPercentMinus()
    {
      return Shared.Models.PMID.PlasmaBtnArcSlowdownPercentMinus;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnArcSlowdownPercentPlus()
    {
      return Shared.Models.PMID.PlasmaBtnArcSlowdownPercentPlus;
    }

    /// <summary>
    /// This accessor has no Plasma prefix even though it sits inside the plasma block. Its name is
    /// used as it stands, following the Get plus member name rule.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnSetAspirationManualControl()
    {
      return Shared.Models.PMID.BtnSetAspirationManualControl;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaBtnUseOhmicSensor()
    {
      return Shared.Models.PMID.PlasmaBtnUseOhmicSensor;
    }

    /// <summary>
    /// The Led state entries start here. Each accessor returns a member used to address a state,
    /// and it reads no state value itself.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcMoveEnable()
    {
      return Shared.Models.PMID.PlasmaLedThcMoveEnable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcRegEnable()
    {
      return Shared.Models.PMID.PlasmaLedThcRegEnable;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcTorchOn()
    {
      return Shared.Models.PMID.PlasmaLedThcTorchOn;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcArcOk()
    {
      return Shared.Models.PMID.PlasmaLedThcArcOk;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcUp()
    {
      return Shared.Models.PMID.PlasmaLedThcUp;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcDown()
    {
      return Shared.Models.PMID.PlasmaLedThcDown;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcPierced()
    {
      return Shared.Models.PMID.PlasmaLedThcPierced;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcOnline()
    {
      return Shared.Models.PMID.PlasmaLedThcOnline;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcPlcmOnline()
    {
      return Shared.Models.PMID.PlasmaLedThcPlcmOnline;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcVoltageAutoSnapEnable()
    {
      return Shared.Models.PMID.PlasmaLedThcVoltageAutoSnapEnable;
    }

    /// <summary>
    /// The Locked entries each return a separate member for Feed, Voltage, Code, Limits and Reg. A
    /// caller that needs all of them must call each accessor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcLockedFeed()
    {
      return Shared.Models.PMID.PlasmaLedThcLockedFeed;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcLockedVoltage()
    {
      return Shared.Models.PMID.PlasmaLedThcLockedVoltage;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcLockedCode()
    {
      return Shared.Models.PMID.PlasmaLedThcLockedCode;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcLockedLimits()
    {
      return Shared.Models.PMID.PlasmaLedThcLockedLimits;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcLockedReg()
    {
      return Shared.Models.PMID.PlasmaLedThcLockedReg;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaLedThcRegDelay()
    {
      return Shared.Models.PMID.PlasmaLedThcRegDelay;
    }

    /// <summary>
    /// PlasmaCuttingFeed and PlasmaCuttingFeedIncVal are separate members, which matches the
    /// PipeDiameterId and PipeDiameterIncValId pairing near the top of the class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaCuttingFeed()
    {
      return Shared.Models.PMID.PlasmaCuttingFeed;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaCuttingFeedIncVal()
    {
      return Shared.Models.PMID.PlasmaCuttingFeedIncVal;
    }

    /// <summary>
    /// This is the last accessor, and it has the same shape as the rest. It uses no state and
    /// depends on no call order, so it can be called at any time.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPlasmaProbeFeed()
    {
      return Shared.Models.PMID.PlasmaProbeFeed;
    }
  }
}
