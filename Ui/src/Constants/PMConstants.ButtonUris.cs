/*
 * Builds a Uri object from each identifier string held by PMID, one static field per button, so
 * the UI can pass and compare button identities as Uri instances instead of raw strings. The
 * fields are grouped by function: soft limits and hold-run, Sp and Rr buttons, probing, G54 to G59
 * selection, per-axis jog lock and inverted analog jog, the Plasma and Oxy button sets, jog rates,
 * and a few general and simulation buttons. The values are created by the static field
 * initializers when PMConstants is first used, and nothing in this file reads or changes them
 * afterwards.
 */
using System;
using Shared.Models;

namespace Ui.Constants
{
    public static partial class PMConstants
    {
        /// <summary>
        /// Unlike the fields from the Sp group onward, the soft-limit and hold-run fields are not
        /// readonly, so any code with access to PMConstants can replace them at runtime, and a Uri
        /// cached earlier may then differ from the field's current value.
        /// </summary>
        public static Uri BtnSoftLimitsAId = new Uri(PMID.BtnSoftLimitsA);
        public static Uri BtnSoftLimitsBId = new Uri(PMID.BtnSoftLimitsB);
        public static Uri BtnSoftLimitsCId = new Uri(PMID.BtnSoftLimitsC);
        public static Uri BtnSoftLimitsUId = new Uri(PMID.BtnSoftLimitsU);
        public static Uri BtnSoftLimitsVId = new Uri(PMID.BtnSoftLimitsV);
        public static Uri BtnSoftLimitsWId = new Uri(PMID.BtnSoftLimitsW);
        public static Uri BtnHoldRunForwardId = new Uri(PMID.BtnHoldRunForward);
        public static Uri BtnHoldRunReverseId = new Uri(PMID.BtnHoldRunReverse);

        /// <summary>
        /// Each initializer parses a PMID string with the single-argument Uri constructor, which
        /// accepts only absolute URIs; a null or relative string throws during static
        /// initialization, surfacing as a TypeInitializationException that makes the whole
        /// PMConstants class unusable, not just one field. The PMID member read here ends in CWId
        /// rather than Clockwise, so search by the PMID name when tracing a button.
        /// </summary>
        public static readonly Uri BtnSpCwClockwiseId = new Uri(PMID.BtnSpCWId);
        public static readonly Uri BtnSpCcwCounterClockwiseId = new Uri(PMID.BtnSpCCWId);
        public static readonly Uri BtnSpPlusId = new Uri(PMID.BtnSpPlusId);
        public static readonly Uri BtnSpMinusId = new Uri(PMID.BtnSpMinusId);
        public static readonly Uri BtnSpNormalId = new Uri(PMID.BtnSpNormalId);
        public static readonly Uri BtnSpToggleId = new Uri(PMID.BtnSpToggleId);
        /// <summary>
        /// The Rr and probe fields drop the Id suffix their neighbours carry, yet each is built the
        /// same way from its PMID entry.
        /// </summary>
        public static readonly Uri BtnRrPlus = new Uri(PMID.BtnRrPlus);
        public static readonly Uri BtnRrMinus = new Uri(PMID.BtnRrMinus);
        public static readonly Uri BtnRrMin = new Uri(PMID.BtnRrMin);
        public static readonly Uri BtnRrMax = new Uri(PMID.BtnRrMax);
        public static readonly Uri BtnProbeZ = new Uri(PMID.BtnProbeZ);
        public static readonly Uri BtnProbeXMinus = new Uri(PMID.BtnProbeXMinus);
        public static readonly Uri BtnProbeXPlus = new Uri(PMID.BtnProbeXPlus);
        public static readonly Uri BtnProbeYMinus = new Uri(PMID.BtnProbeYMinus);
        public static readonly Uri BtnProbeYPlus = new Uri(PMID.BtnProbeYPlus);
        public static readonly Uri BtnSelectG54Id = new Uri(PMID.BtnSelectG54Id);
        public static readonly Uri BtnSelectG55Id = new Uri(PMID.BtnSelectG55Id);
        public static readonly Uri BtnSelectG56Id = new Uri(PMID.BtnSelectG56Id);
        public static readonly Uri BtnSelectG57Id = new Uri(PMID.BtnSelectG57Id);
        public static readonly Uri BtnSelectG58Id = new Uri(PMID.BtnSelectG58Id);
        public static readonly Uri BtnSelectG59Id = new Uri(PMID.BtnSelectG59Id);
        /// <summary>
        /// Jog lock has one field for each of the nine axes X, Y, Z, A, B, C, U, V and W, whereas
        /// the soft-limit group covers only A, B, C, U, V and W.
        /// </summary>
        public static readonly Uri BtnJogLockX = new Uri(PMID.BtnJogLockX);
        public static readonly Uri BtnJogLockY = new Uri(PMID.BtnJogLockY);
        public static readonly Uri BtnJogLockZ = new Uri(PMID.BtnJogLockZ);
        public static readonly Uri BtnJogLockA = new Uri(PMID.BtnJogLockA);
        public static readonly Uri BtnJogLockB = new Uri(PMID.BtnJogLockB);
        public static readonly Uri BtnJogLockC = new Uri(PMID.BtnJogLockC);
        public static readonly Uri BtnJogLockU = new Uri(PMID.BtnJogLockU);
        public static readonly Uri BtnJogLockV = new Uri(PMID.BtnJogLockV);
        public static readonly Uri BtnJogLockW = new Uri(PMID.BtnJogLockW);

        /// <summary>
        /// These field names say InvertAnalogJog while the PMID members they read say
        /// InvertedAnalogJog; only the axis letter varies across the nine fields.
        /// </summary>
        public static readonly Uri BtnInvertAnalogJogX = new Uri(PMID.BtnInvertedAnalogJogX);
        public static readonly Uri BtnInvertAnalogJogY = new Uri(PMID.BtnInvertedAnalogJogY);
        public static readonly Uri BtnInvertAnalogJogZ = new Uri(PMID.BtnInvertedAnalogJogZ);
        public static readonly Uri BtnInvertAnalogJogA = new Uri(PMID.BtnInvertedAnalogJogA);
        public static readonly Uri BtnInvertAnalogJogB = new Uri(PMID.BtnInvertedAnalogJogB);
        public static readonly Uri BtnInvertAnalogJogC = new Uri(PMID.BtnInvertedAnalogJogC);
        public static readonly Uri BtnInvertAnalogJogU = new Uri(PMID.BtnInvertedAnalogJogU);
        public static readonly Uri BtnInvertAnalogJogV = new Uri(PMID.BtnInvertedAnalogJogV);
        public static readonly Uri BtnInvertAnalogJogW = new Uri(PMID.BtnInvertedAnalogJogW);

        public static readonly Uri PlasmaBtnSetTorch = new Uri(PMID.PlasmaBtnSetTorch);
        public static readonly Uri PlasmaBtnSetRegulationUsed = new Uri(PMID.PlasmaBtnSetRegulationUsed);
        public static readonly Uri PlasmaBtnVoltageAutoCapture = new Uri(PMID.PlasmaBtnVoltageAutoCapture);
        public static readonly Uri PlasmaBtnMoveTorchUp = new Uri(PMID.PlasmaBtnMoveTorchUp);
        public static readonly Uri PlasmaBtnMoveTorchDown = new Uri(PMID.PlasmaBtnMoveTorchDown);
        public static readonly Uri PlasmaBtnVoltageDesiredMinus = new Uri(PMID.PlasmaBtnVoltageDesiredMinus);
        public static readonly Uri PlasmaBtnVoltageDesiredPlus = new Uri(PMID.PlasmaBtnVoltageDesiredPlus);
        public static readonly Uri PlasmaBtnRegulationSpeedMinus = new Uri(PMID.PlasmaBtnRegulationSpeedMinus);
        public static readonly Uri PlasmaBtnRegulationSpeedPlus = new Uri(PMID.PlasmaBtnRegulationSpeedPlus);
        public static readonly Uri PlasmaBtnCuttingFeedMinus = new Uri(PMID.PlasmaBtnCuttingFeedMinus);
        public static readonly Uri PlasmaBtnCuttingFeedPlus = new Uri(PMID.PlasmaBtnCuttingFeedPlus);
        /// <summary>
        /// The ProbeHeight fields read PMID members named ProbeStartHeight, and PlasmaBtnStartProbe
        /// below reads PMID.PlasmaBtnProbeStart, so field and source names do not match word for
        /// word.
        /// </summary>
        public static readonly Uri PlasmaBtnProbeHeightMinus = new Uri(PMID.PlasmaBtnProbeStartHeightMinus);
        public static readonly Uri PlasmaBtnProbeHeightPlus = new Uri(PMID.PlasmaBtnProbeStartHeightPlus);
        /// <summary>
        /// These three fields carry no Plasma prefix although they sit in this block; their
        /// placement has no effect on how they are built.
        /// </summary>
        public static readonly Uri BtnSetSimulationActive = new Uri(PMID.BtnSetSimulationActive);
        public static readonly Uri BtnSetSimulationMarking = new Uri(PMID.BtnSetSimulationMarking);
        public static readonly Uri BtnSetAspirationManualControl = new Uri(PMID.BtnSetAspirationManualControl);
        public static readonly Uri PlasmaBtnStartProbe = new Uri(PMID.PlasmaBtnProbeStart);
        public static readonly Uri PlasmaBtnSetArcOkUsed = new Uri(PMID.PlasmaBtnSetArcOkUsed);

        /// <summary>
        /// The Oxy set repeats some Plasma controls (torch, regulation used, cutting feed, probe
        /// height), but each field reads its own Oxy-prefixed PMID entry.
        /// </summary>
        public static readonly Uri OxyBtnSetTorch = new Uri(PMID.OxyBtnSetTorch);
        public static readonly Uri OxyBtnSetIgniter = new Uri(PMID.OxyBtnSetIgniter);
        public static readonly Uri OxyBtnSetPreheat = new Uri(PMID.OxyBtnSetPreheat);
        public static readonly Uri OxyBtnSetRegUsed = new Uri(PMID.OxyBtnSetRegUsed);
        public static readonly Uri OxyBtnUpOutput = new Uri(PMID.OxyBtnUpOutput);
        public static readonly Uri OxyBtnDownOutput = new Uri(PMID.OxyBtnDownOutput);
        public static readonly Uri OxyBtnAbortPreheat = new Uri(PMID.OxyBtnAbortPreheat);
        public static readonly Uri OxyBtnAbortPreheatWithTraining = new Uri(PMID.OxyBtnAbortPreheatWithTraining);
        public static readonly Uri OxyBtnRegUpManual = new Uri(PMID.OxyBtnRegUpManual);
        public static readonly Uri OxyBtnRegDownManual = new Uri(PMID.OxyBtnRegDownManual);
        public static readonly Uri OxyBtnCuttingFeedMinus = new Uri(PMID.OxyBtnCuttingFeedMinus);
        public static readonly Uri OxyBtnCuttingFeedPlus = new Uri(PMID.OxyBtnCuttingFeedPlus);
        public static readonly Uri OxyBtnSetManualPreheatMode = new Uri(PMID.OxyBtnSetManualPreheatMode);
        /// <summary>
        /// ReguSpeed in these field names corresponds to RegSpeed in the PMID members they read.
        /// </summary>
        public static readonly Uri OxyBtnReguSpeedMinus = new Uri(PMID.OxyBtnRegSpeedMinus);
        public static readonly Uri OxyBtnReguSpeedPlus = new Uri(PMID.OxyBtnRegSpeedPlus);
        public static readonly Uri OxyBtnActiveOutput = new Uri(PMID.OxyBtnActiveOutput);
        public static readonly Uri OxyBtnIncreasePreheatTime = new Uri(PMID.OxyBtnIncreasePreheatTime);
        public static readonly Uri OxyBtnProbeHeightMinus = new Uri(PMID.OxyBtnProbeStartHeightMinus);
        public static readonly Uri OxyBtnProbeHeightPlus = new Uri(PMID.OxyBtnProbeStartHeightPlus);
        public static readonly Uri OxyBtnTurnAllGasOutputs = new Uri(PMID.OxyBtnTurnAllGasOutputs);
        public static readonly Uri OxyBtnArcSlowdownRadiusMinus = new Uri(PMID.OxyBtnArcSlowdownRadiusMinus);
        public static readonly Uri OxyBtnArcSlowdownRadiusPlus = new Uri(PMID.OxyBtnArcSlowdownRadiusPlus);
        public static readonly Uri OxyBtnArcSlowdownPercentMinus = new Uri(PMID.OxyBtnArcSlowdownPercentMinus);
        public static readonly Uri OxyBtnArcSlowdownPercentPlus = new Uri(PMID.OxyBtnArcSlowdownPercentPlus);

        /// <summary>
        /// The 25, 50, 75 and 100 are part of each field's name only; nothing here computes a rate
        /// from them.
        /// </summary>
        public static readonly Uri BtnJogRate25 = new Uri(PMID.BtnJogRate25);
        public static readonly Uri BtnJogRate50 = new Uri(PMID.BtnJogRate50);
        public static readonly Uri BtnJogRate75 = new Uri(PMID.BtnJogRate75);
        public static readonly Uri BtnJogRate100 = new Uri(PMID.BtnJogRate100);
        public static readonly Uri BtnLockFroSroId = new Uri(PMID.BtnLockFroSroId);

        public static readonly Uri BtnSetActiveMotorsAll = new Uri(PMID.BtnSetActiveMotorsAll);
        public static readonly Uri BtnGenericActionConfirmationId = new Uri(PMID.BtnGenericActionConfirmationId);

        public static readonly Uri BtnUseSimulationFeedPrimary = new Uri(PMID.BtnUseSimulationFeedPrimary);
        public static readonly Uri BtnUseSimulationFeedAlternate = new Uri(PMID.BtnUseSimulationFeedAlternate);
    }
}
