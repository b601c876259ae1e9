using System.Timers;
using System.Windows;
using Ui.Abstract;
using Ui.Utils;
using Shared.Models;

namespace Ui.Core
{
    public partial class KeyboardManager: IControlActionEventPublisher
                                 ,IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Each field aliases a PMID value under a local name; nothing reads these fields.
        /// </summary>
#if FOREIGN_KEY_CONTROLS
        // Controls this program's controller does not define (no PMID); nothing reads them.
        private static object BtnIsKeyPressedId = PMID.BtnIsKeyPressedId;
        private static object btnHeadNoAxisInd = PMID.BtnHeadNoAxisInd;
        private static object btnAltAxisInd = PMID.BtnAltAxisInd;
        private static object btnKeyboardJoggingEnabled = PMID.BtnKeyboardJoggingEnabled;
#endif
        private static object btnZeroXId = PMID.BtnZeroXId;
        private static object btnZeroYId = PMID.BtnZeroYId;
        private static object btnZeroZId = PMID.BtnZeroZId;
        private static object btnZeroAId = PMID.BtnZeroAId;
        private static object btnZeroBId = PMID.BtnZeroBId;
        private static object btnZeroCId = PMID.BtnZeroCId;
        private static object btnZeroUId = PMID.BtnZeroUId;
        private static object btnZeroVId = PMID.BtnZeroVId;
        private static object btnZeroWId = PMID.BtnZeroWId;
        private static object btnZeroAllAxes = PMID.BtnZeroAllAxes;
        private static object btnHomeXId = PMID.BtnHomeXId;
        private static object btnHomeYId = PMID.BtnHomeYId;
        private static object btnHomeZId = PMID.BtnHomeZId;
        private static object btnHomeAId = PMID.BtnHomeAId;
        private static object btnHomeBId = PMID.BtnHomeBId;
        private static object btnHomeCId = PMID.BtnHomeCId;
        private static object btnHomeUId = PMID.BtnHomeUId;
        private static object btnHomeVId = PMID.BtnHomeVId;
        private static object btnHomeWId = PMID.BtnHomeWId;
        private static object btnHomingAndZeroId = PMID.BtnHomingAndZeroId;
        private static object btnHomingId = PMID.BtnHomingId;
        private static object btnSoftLimitsId = PMID.BtnSoftLimitsId;
        private static object btnMCoordId = PMID.BtnMCoordId;
        private static object btnHalfXId = PMID.BtnHalfXId;
        private static object btnHalfYId = PMID.BtnHalfYId;
        private static object btnHalfZId = PMID.BtnHalfZId;
        private static object btnHalfAId = PMID.BtnHalfAId;
        private static object btnHalfBId = PMID.BtnHalfBId;
        private static object btnHalfCId = PMID.BtnHalfCId;
        private static object btnHalfUId = PMID.BtnHalfUId;
        private static object btnHalfVId = PMID.BtnHalfVId;
        private static object btnHalfWId = PMID.BtnHalfWId;
        private static object btnZoom3DInId = PMID.BtnZoom3DInId;
        private static object btnZoom3DOutId = PMID.BtnZoom3DOutId;
        private static object btnDown3DId = PMID.BtnDown3DId;
        private static object btnUp3DId = PMID.BtnUp3DId;
        private static object btnLeft3DId = PMID.BtnLeft3DId;
        private static object btnRight3DId = PMID.BtnRight3DId;
        private static object btnReset3DId = PMID.BtnReset3DId;
        private static object btnReset3DRightId = PMID.BtnReset3DRightId;
        private static object btnReset3DForwardId = PMID.BtnReset3DForwardId;
        private static object btnReset3DPerspectiveId = PMID.BtnReset3DPerspectiveId;
        private static object btnSetRotateModeId = PMID.BtnSetRotateModeId;
        private static object btnSetMoveModeId = PMID.BtnSetMoveModeId;
        private static object btnJrPlusId = PMID.BtnJrPlusId;
        private static object btnJrMinusId = PMID.BtnJrMinusId;
        private static object btnJogZeroId = PMID.BtnJogZeroId;
        private static object btnJogModeContId = PMID.BtnJogModeContId;
        private static object btnJogModeStepId = PMID.BtnJogModeStepId;
        private static object btnJogModeMpgId = PMID.BtnJogModeMpgId;
        private static object btnJogXMinusId = PMID.BtnJogXMinusId;
        private static object btnJogXPlusId = PMID.BtnJogXPlusId;
        private static object btnJogYMinusId = PMID.BtnJogYMinusId;
        private static object btnJogYPlusId = PMID.BtnJogYPlusId;
        private static object btnJogZMinusId = PMID.BtnJogZMinusId;
        private static object btnJogZPlusId = PMID.BtnJogZPlusId;
        private static object btnJogAMinusId = PMID.BtnJogAMinusId;
        private static object btnJogAPlusId = PMID.BtnJogAPlusId;
        private static object btnJogBMinusId = PMID.BtnJogBMinusId;
        private static object btnJogBPlusId = PMID.BtnJogBPlusId;
        private static object btnJogCMinusId = PMID.BtnJogCMinusId;
        private static object btnJogCPlusId = PMID.BtnJogCPlusId;
        private static object btnJogUMinusId = PMID.BtnJogUMinusId;
        private static object btnJogUPlusId = PMID.BtnJogUPlusId;
        private static object btnJogVMinusId = PMID.BtnJogVMinusId;
        private static object btnJogVPlusId = PMID.BtnJogVPlusId;
        private static object btnJogWMinusId = PMID.BtnJogWMinusId;
        private static object btnJogWPlusId = PMID.BtnJogWPlusId;
        private static object btnJogUnitsModeId = PMID.BtnJogUnitsModeId;
        private static object btnFrPlusId = PMID.BtnFrPlusId;
        private static object btnFrMinusId = PMID.BtnFrMinusId;
        private static object btnFrMinId = PMID.BtnFrMinId;
        private static object btnFrNormalId = PMID.BtnFrNormalId;
        private static object btnFrMaxId = PMID.BtnFrMaxId;
        private static object btnMachineStartId = PMID.BtnMachineStartId;
        private static object btnMachineStopId = PMID.BtnMachineStopId;
        private static object btnMachineEnableId = PMID.BtnMachineEnableId;
        private static object btnSpCWId = PMID.BtnSpCWId;
        private static object btnSpCCWId = PMID.BtnSpCCWId;
        private static object btnSpPlusId = PMID.BtnSpPlusId;
        private static object btnSpMinusId = PMID.BtnSpMinusId;
        private static object btnSpNormalId = PMID.BtnSpNormalId;
        private static object btnSpToggleId = PMID.BtnSpToggleId;
        private static object btnFloodToggleId = PMID.BtnFloodToggleId;
        private static object btnMistToggleId = PMID.BtnMistToggleId;
        private static object btnProbeZ = PMID.BtnProbeZ;
        private static object btnProbeXPlus = PMID.BtnProbeXPlus;
        private static object btnProbeYPlus = PMID.BtnProbeYPlus;
        private static object btnProbeXMinus = PMID.BtnProbeXMinus;
        private static object btnProbeYMinus = PMID.BtnProbeYMinus;
        private static object btnExecuteMacro01 = PMID.BtnExecuteMacro01;
        /// <summary>
        /// The field name drops the Id suffix that PMID.BtnSetCurrentLineToExecuteId carries, as do
        /// the other G-code navigation fields below, so a search by the PMID name will not find the
        /// local alias.
        /// </summary>
        private static object btnSetCurrentLineToExecute = PMID.BtnSetCurrentLineToExecuteId;
        private static object btnGCodePrevContour = PMID.BtnGCodePrevContourId;
        private static object btnFirstLine = PMID.BtnGCodeFirstLineId;
        private static object btnFastLineUp = PMID.BtnGCodeFastLineUpId;
        private static object btnLineUp = PMID.BtnGCodeOneLineUpId;
        private static object btnLineDown = PMID.BtnGCodeOneLineDownId;
        private static object btnFastLineDown = PMID.BtnGCodeFastLineDownId;
        private static object btnLastLine = PMID.BtnGCodeLastLineId;
        private static object btnMdiEnter = PMID.BtnMdiEnterId;
        private static object btnJogRate25 = PMID.BtnJogRate25;
        private static object btnJogRate50 = PMID.BtnJogRate50;
        private static object btnJogRate75 = PMID.BtnJogRate75;
        private static object btnJogRate100 = PMID.BtnJogRate100;
        
        private static object btnSetSimulationActive = PMID.BtnSetSimulationActive;
        private static object btnSetSimulationMarking = PMID.BtnSetSimulationMarking;
        private static object btnSoftLimitsX = PMID.BtnSoftLimitsX;
        private static object btnSoftLimitsY = PMID.BtnSoftLimitsY;
        private static object btnSoftLimitsZ = PMID.BtnSoftLimitsZ;
        private static object btnSoftLimitsA = PMID.BtnSoftLimitsA;
        private static object btnSoftLimitsB = PMID.BtnSoftLimitsB;
        private static object btnSoftLimitsC = PMID.BtnSoftLimitsC;
        private static object btnSoftLimitsU = PMID.BtnSoftLimitsU;
        private static object btnSoftLimitsV = PMID.BtnSoftLimitsV;
        private static object btnSoftLimitsW = PMID.BtnSoftLimitsW;
        /// <summary>
        /// From here the plasma group maps to PMID names prefixed Plasma, except
        /// btnSetAspirationManualControl, which maps to an unprefixed PMID member.
        /// </summary>
        private static object btnSetRegulationUsed = PMID.PlasmaBtnSetRegulationUsed;
        private static object btnVoltageCapture = PMID.PlasmaBtnVoltageAutoCapture;
        private static object btnProbeStartHeightMinus = PMID.PlasmaBtnProbeStartHeightMinus;
        private static object btnProbeStartHeightPlus = PMID.PlasmaBtnProbeStartHeightPlus;
        private static object btnSetAspirationManualControl = PMID.BtnSetAspirationManualControl;
        private static object btnMoveTorchUp = PMID.PlasmaBtnMoveTorchUp;
        private static object btnMoveTorchDown = PMID.PlasmaBtnMoveTorchDown;

        /// <summary>
        /// The oxy-fuel group maps to Oxy-prefixed PMID members. Several field names here differ
        /// from their PMID names, for example btnSetRegUsed against btnSetRegulationUsed in the
        /// plasma group, so the two groups can be told apart only by the field name, not by the
        /// action it describes.
        /// </summary>
        private static object btnSetIgniter = PMID.OxyBtnSetIgniter;
        private static object btnSetPreheat = PMID.OxyBtnSetPreheat;
        private static object btnSetRegUsed = PMID.OxyBtnSetRegUsed;
        private static object btnUpOutput = PMID.OxyBtnUpOutput;
        private static object btnDownOutput = PMID.OxyBtnDownOutput;
        private static object btnAbortPreheat = PMID.OxyBtnAbortPreheat;
        private static object btnAbortPreheatWithTraining = PMID.OxyBtnAbortPreheatWithTraining;
        private static object btnRegUpManual = PMID.OxyBtnRegUpManual;
        private static object btnRegDownManual = PMID.OxyBtnRegDownManual;
        private static object btnCuttingFeedMinus = PMID.OxyBtnCuttingFeedMinus;
        private static object btnCuttingFeedPlus = PMID.OxyBtnCuttingFeedPlus;
        private static object btnSetManualPreheatMode = PMID.OxyBtnSetManualPreheatMode;
        private static object btnActiveOutput = PMID.OxyBtnActiveOutput;
        private static object btnIncreasePreheatTime = PMID.OxyBtnIncreasePreheatTime;
        /// <summary>
        /// The prb prefix and Button suffix differ from the btn pattern used elsewhere, and these
        /// two fields must stay distinct from btnProbeStartHeightMinus and btnProbeStartHeightPlus,
        /// which alias the plasma PMID members rather than the oxy ones.
        /// </summary>
        private static object prbProbeStartHeightMinusButton = PMID.OxyBtnProbeStartHeightMinus;
        private static object prbProbeStartHeightPlusButton = PMID.OxyBtnProbeStartHeightPlus;
        /// <summary>
        /// The field is named for turning all gases off, while the PMID member it aliases is
        /// OxyBtnTurnAllGasOutputs; the local name is the one other parts of the class use.
        /// </summary>
        private static object oxyBtnTurnAlloff = PMID.OxyBtnTurnAllGasOutputs;


        #region GCODE
        /// <summary>
        /// Kept in a separate region for G-code file handling; these aliases follow the same
        /// pattern as the fields above and could be moved without effect, since the region has no
        /// meaning to the compiler.
        /// </summary>
        private static object btnLoadGCode = PMID.BtnLoadGCodeId;
        private static object btnEditGCode = PMID.BtnEditGCodeId;
        private static object btnCloseGCode = PMID.BtnCloseGCodeId;
        #endregion
    }
}
