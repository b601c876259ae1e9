/*
 * Exposes static getters on PmControls, each returning the PMID member whose name follows "Get",
 * typed as object. The getters keep no state of their own and need no call order: each reads its
 * PMID member at the moment it is called and returns it unchanged. Every getter carries
 * NoInlining, so the JIT keeps each one as a separate call and never folds the PMID read into the
 * caller. By name, the members cover model axes, per-motor indicators, machine action buttons,
 * status and profile, jog buttons and modes, pendant jogging, per-axis lock and analog values, and
 * jog rate settings.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Shared.Models;

namespace Ui.Core
{
    public sealed partial class PmControls
    {
        /// <summary>
        /// Every getter in this class is named Get plus the exact PMID member it returns. A new
        /// getter should follow that pattern so it can be found by name. The model axis set here
        /// runs Z, A, B, C, U, V, W, seven getters in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelAxisZId() => PMID.ModelAxisZId;

        /// <summary>
        /// The return type is object, so a value-type member arrives boxed. Two separate calls then
        /// give two boxes, and == on two object operands compares references. Callers comparing
        /// results should use Equals, which compares the boxed values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelAxisAId() => PMID.ModelAxisAId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelAxisBId() => PMID.ModelAxisBId;

        /// <summary>
        /// The getter adds no conversion or check. Whatever PMID holds, including null for a
        /// reference-type member, reaches the caller as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelAxisCId() => PMID.ModelAxisCId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelAxisUId() => PMID.ModelAxisUId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelAxisVId() => PMID.ModelAxisVId;

        /// <summary>
        /// W closes the model axis set. The per-axis jog sets further down use nine axes, X, Y, Z,
        /// A, B, C, U, V, W, so this set and those are not the same length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModelAxisWId() => PMID.ModelAxisWId;

        /// <summary>
        /// A single getter with no index, separate from the numbered motor sets that follow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnSetActiveMotorsAll() => PMID.BtnSetActiveMotorsAll;

        /// <summary>
        /// The configured set is indexed 0 through 11, twelve getters with one method per index.
        /// There is no lookup by number, so a caller holding motor n must choose the method itself.
        /// For example, n = 3 maps to GetLedMotorConfigured3, and n = 12 has no getter in this set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured0() => PMID.LedMotorConfigured0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured1() => PMID.LedMotorConfigured1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured2() => PMID.LedMotorConfigured2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured3() => PMID.LedMotorConfigured3;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured4() => PMID.LedMotorConfigured4;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured5() => PMID.LedMotorConfigured5;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured6() => PMID.LedMotorConfigured6;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured7() => PMID.LedMotorConfigured7;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured8() => PMID.LedMotorConfigured8;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured9() => PMID.LedMotorConfigured9;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured10() => PMID.LedMotorConfigured10;

        /// <summary>
        /// Index 11 ends the configured set. The disabled set below ends at the same index, so
        /// motor n has one getter in each set. Extending to another motor means adding to both sets
        /// to keep them the same length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorConfigured11() => PMID.LedMotorConfigured11;

        /// <summary>
        /// The disabled set mirrors the configured set index for index, 0 through 11. A caller that
        /// maps motor n to one set can use the same n for the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled0() => PMID.LedMotorDisabled0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled1() => PMID.LedMotorDisabled1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled2() => PMID.LedMotorDisabled2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled3() => PMID.LedMotorDisabled3;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled4() => PMID.LedMotorDisabled4;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled5() => PMID.LedMotorDisabled5;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled6() => PMID.LedMotorDisabled6;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled7() => PMID.LedMotorDisabled7;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled8() => PMID.LedMotorDisabled8;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled9() => PMID.LedMotorDisabled9;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled10() => PMID.LedMotorDisabled10;

        /// <summary>
        /// Last disabled getter. With the configured set this gives twenty-four per-motor getters,
        /// twelve indices times two sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMotorDisabled11() => PMID.LedMotorDisabled11;

        /// <summary>
        /// A confirmation and rejection pair returned as two separate objects. Nothing here ties
        /// them together, so a caller that needs both calls both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnGenericActionConfirmationId() => PMID.BtnGenericActionConfirmationId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnGenericActionRejectionId() => PMID.BtnGenericActionRejectionId;

        /// <summary>
        /// Start, stop and enable are independent getters. Calling one does not read, change or
        /// require a call to either of the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnMachineStartId() => PMID.BtnMachineStartId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnMachineStopId() => PMID.BtnMachineStopId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnMachineEnableId() => PMID.BtnMachineEnableId;

        /// <summary>
        /// Stop-and-rewind, safe Z and the two hold-run buttons follow the same pattern. Each
        /// returns its PMID member directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnStopAndRewind() => PMID.BtnStopAndRewind;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnSafeZId() => PMID.BtnSafeZId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnHoldRunForward() => PMID.BtnHoldRunForward;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnHoldRunReverse() => PMID.BtnHoldRunReverse;

        /// <summary>
        /// Status and profile getters return the PMID value current at the time of the call.
        /// Nothing is cached, so a caller that needs a fresh value simply calls again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentStatusId() => PMID.CurrentStatusId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentProfileId() => PMID.CurrentProfileId;

        /// <summary>
        /// The last of the multi-line getters. The ones below are written on one line each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedGcodePreparing() => PMID.LedGcodePreparing;

        /// <summary>
        /// From here each getter sits on one line with its attribute. The attribute still applies
        /// to the method on that line, so NoInlining and the behaviour are the same as in the
        /// getters above. The jog buttons that follow come in minus and plus pairs per axis, X, Y,
        /// Z, A, B, C, U, V, W, minus first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogZeroId() => PMID.BtnJogZeroId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogXMinusId() => PMID.BtnJogXMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogXPlusId() => PMID.BtnJogXPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogYMinusId() => PMID.BtnJogYMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogYPlusId() => PMID.BtnJogYPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogZMinusId() => PMID.BtnJogZMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogZPlusId() => PMID.BtnJogZPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogAMinusId() => PMID.BtnJogAMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogAPlusId() => PMID.BtnJogAPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogBMinusId() => PMID.BtnJogBMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogBPlusId() => PMID.BtnJogBPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogCMinusId() => PMID.BtnJogCMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogCPlusId() => PMID.BtnJogCPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogUMinusId() => PMID.BtnJogUMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogUPlusId() => PMID.BtnJogUPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogVMinusId() => PMID.BtnJogVMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogVPlusId() => PMID.BtnJogVPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogWMinusId() => PMID.BtnJogWMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogWPlusId() => PMID.BtnJogWPlusId;
        /// <summary>
        /// The Jr minus and plus pair stands outside the per-axis jog sequence and carries no axis
        /// letter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJrMinusId() => PMID.BtnJrMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJrPlusId() => PMID.BtnJrPlusId;
        /// <summary>
        /// Three mode getters, step, cont and mpg, followed by the units mode and the increment
        /// cycle step switcher. None takes an argument, so a caller picks the getter that matches
        /// the mode it wants.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogModeStepId() => PMID.BtnJogModeStepId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogModeContId() => PMID.BtnJogModeContId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogModeMpgId() => PMID.BtnJogModeMpgId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogUnitsModeId() => PMID.BtnJogUnitsModeId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogIncCycleStepSwitcher() => PMID.BtnJogIncCycleStepSwitcher;
        /// <summary>
        /// The pendant continuous set lists all nine minus getters first, then all nine plus
        /// getters. This differs from the per-axis jog pairs above, where minus and plus alternate.
        /// For axis A, the fourth in the X, Y, Z, A order, the minus getter is the fourth of this
        /// run and the plus getter is the fourth of the plus run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContXMinusId() => PMID.BtnJogPendContXMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContYMinusId() => PMID.BtnJogPendContYMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContZMinusId() => PMID.BtnJogPendContZMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContAMinusId() => PMID.BtnJogPendContAMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContBMinusId() => PMID.BtnJogPendContBMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContCMinusId() => PMID.BtnJogPendContCMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContUMinusId() => PMID.BtnJogPendContUMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContVMinusId() => PMID.BtnJogPendContVMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContWMinusId() => PMID.BtnJogPendContWMinusId;
        /// <summary>
        /// The plus run of the pendant continuous set uses the same nine-axis order as the minus
        /// run. Position k in one run matches position k in the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContXPlusId() => PMID.BtnJogPendContXPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContYPlusId() => PMID.BtnJogPendContYPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContZPlusId() => PMID.BtnJogPendContZPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContAPlusId() => PMID.BtnJogPendContAPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContBPlusId() => PMID.BtnJogPendContBPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContCPlusId() => PMID.BtnJogPendContCPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContUPlusId() => PMID.BtnJogPendContUPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContVPlusId() => PMID.BtnJogPendContVPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendContWPlusId() => PMID.BtnJogPendContWPlusId;
        /// <summary>
        /// The pendant increment set uses the same layout as the continuous set: nine minus
        /// getters, then nine plus getters, eighteen in all. So X minus is first and W plus is
        /// last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrXMinusId() => PMID.BtnJogPendIncrXMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrYMinusId() => PMID.BtnJogPendIncrYMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrZMinusId() => PMID.BtnJogPendIncrZMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrAMinusId() => PMID.BtnJogPendIncrAMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrBMinusId() => PMID.BtnJogPendIncrBMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrCMinusId() => PMID.BtnJogPendIncrCMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrUMinusId() => PMID.BtnJogPendIncrUMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrVMinusId() => PMID.BtnJogPendIncrVMinusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrWMinusId() => PMID.BtnJogPendIncrWMinusId;
        /// <summary>
        /// Plus run of the increment set, in X through W order like its minus run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrXPlusId() => PMID.BtnJogPendIncrXPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrYPlusId() => PMID.BtnJogPendIncrYPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrZPlusId() => PMID.BtnJogPendIncrZPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrAPlusId() => PMID.BtnJogPendIncrAPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrBPlusId() => PMID.BtnJogPendIncrBPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrCPlusId() => PMID.BtnJogPendIncrCPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrUPlusId() => PMID.BtnJogPendIncrUPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrVPlusId() => PMID.BtnJogPendIncrVPlusId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogPendIncrWPlusId() => PMID.BtnJogPendIncrWPlusId;
        /// <summary>
        /// Lock getters have one per axis with no sign, nine in all, in the X through W order used
        /// by the jog sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogLockX() => PMID.BtnJogLockX;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogLockY() => PMID.BtnJogLockY;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogLockZ() => PMID.BtnJogLockZ;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogLockA() => PMID.BtnJogLockA;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogLockB() => PMID.BtnJogLockB;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogLockC() => PMID.BtnJogLockC;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogLockU() => PMID.BtnJogLockU;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogLockV() => PMID.BtnJogLockV;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnJogLockW() => PMID.BtnJogLockW;
        /// <summary>
        /// The inverted analog getters follow the same nine-axis order. A caller that maps an axis
        /// to its position in the lock set finds the matching getter at the same position here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnInvertedAnalogJogX() => PMID.BtnInvertedAnalogJogX;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnInvertedAnalogJogY() => PMID.BtnInvertedAnalogJogY;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnInvertedAnalogJogZ() => PMID.BtnInvertedAnalogJogZ;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnInvertedAnalogJogA() => PMID.BtnInvertedAnalogJogA;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnInvertedAnalogJogB() => PMID.BtnInvertedAnalogJogB;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnInvertedAnalogJogC() => PMID.BtnInvertedAnalogJogC;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnInvertedAnalogJogU() => PMID.BtnInvertedAnalogJogU;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnInvertedAnalogJogV() => PMID.BtnInvertedAnalogJogV;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBtnInvertedAnalogJogW() => PMID.BtnInvertedAnalogJogW;
        /// <summary>
        /// Analog getters are one per axis in the same nine-axis order. Each returns its PMID
        /// member with no scaling or conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogXAnalog() => PMID.JogXAnalog;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogYAnalog() => PMID.JogYAnalog;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogZAnalog() => PMID.JogZAnalog;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogAAnalog() => PMID.JogAAnalog;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogBAnalog() => PMID.JogBAnalog;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogCAnalog() => PMID.JogCAnalog;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogUAnalog() => PMID.JogUAnalog;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogVAnalog() => PMID.JogVAnalog;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogWAnalog() => PMID.JogWAnalog;
        /// <summary>
        /// Five getters with no axis: rate, rate in units, step, minimum rate and maximum rate.
        /// Nothing here relates the minimum and maximum values to each other or to the rate; each
        /// is returned exactly as PMID holds it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogRate() => PMID.JogRate;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogRateInUnitsId() => PMID.JogRateInUnitsId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogStepId() => PMID.JogStepId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogRateMinId() => PMID.JogRateMinId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogRateMaxId() => PMID.JogRateMaxId;
        /// <summary>
        /// The pendant MPG set has four getters, X, Y, Z and A, against nine in the lock and analog
        /// sets. Code that loops over the nine axes cannot assume an MPG getter for each one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogPendMpgXId() => PMID.JogPendMpgXId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogPendMpgYId() => PMID.JogPendMpgYId;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogPendMpgZId() => PMID.JogPendMpgZId;
        /// <summary>
        /// Last getter of the class. Like every other one here it is static, has no parameters and
        /// returns its PMID member typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetJogPendMpgAId() => PMID.JogPendMpgAId;
    }
}
