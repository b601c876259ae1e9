using Shared.Models;
using Shared.Constants;

namespace Ui.Constants
{
    public static partial class PMConstants
    {
        /// <summary>
        /// This is a getter rather than a const, so it is read from SharedConstants on every
        /// access. Callers see any value SharedConstants exposes at that moment, not one copied
        /// when this class loads.
        /// </summary>
        public static string SoftwareName
        {
            get
            {
                return SharedConstants.SoftwareName;
            }
        }

#if FOREIGN_CONSTANTS
        /// <summary>
        /// The product name comes from the licensing library, not from SoftwareName, so the two can
        /// differ. Use this one for text shown in messages to the operator.
        /// </summary>
        public static string SoftwareNameForMessages
        {
            get
            {
                // This is rebuilt on every read, with a fixed suffix after the licensed product
                // name. If ProductName is empty, the result is only the suffix after a leading
                // space.
                return string.Format("{0} 2021", PumotixLib.License.ProductName);
            }
        }
#endif

        /// <summary>
        /// This forwards to SharedConstants on each read, so the UI and shared code always resolve
        /// profiles from the same root.
        /// </summary>
        public static string RootProfileDirectory
        {
            get
            {
                return SharedConstants.RootProfileDirectory;
            }
        }

        private static string _profileDirectory;

        /// <summary>
        /// This forwards to SharedConstants, so the UI and shared code poll the host at the same
        /// interval. Its unit is set in SharedConstants.
        /// </summary>
        public static int HostPollInterval { get { return SharedConstants.HostPollInterval; } }

        /// <summary>
        /// These ids are typed as object. If a PMID member is a value type, every read boxes a new
        /// copy, so two reads of the same id are not reference-equal. Compare ids with Equals, not
        /// with == on object.
        /// </summary>
        public static object BtnGCodeFirstLineId
        {
            // Each button id forwards to PMID, so the UI and the code handling button presses
            // share one source of ids. To add a button, add its id to PMID first, then expose it
            // here the same way.
            get { return PMID.BtnGCodeFirstLineId; }
        }

        public static object BtnGCodeFastLineUpId
        {
            get { return PMID.BtnGCodeFastLineUpId; }
        }

        public static object BtnGCodeOneLineUpId
        {
            get { return PMID.BtnGCodeOneLineUpId; }
        }

        public static object BtnGCodeOneLineDownId
        {
            get { return PMID.BtnGCodeOneLineDownId; }
        }

        public static object BtnGCodeFastLineDownId
        {
            get { return PMID.BtnGCodeFastLineDownId; }
        }

        public static object BtnGCodeLastLineId
        {
            get { return PMID.BtnGCodeLastLineId; }
        }

        /// <summary>
        /// The one-line properties below follow the same forwarding rule as the G-code navigation
        /// ids above.
        /// </summary>
        public static object BtnMdiEnterId { get { return PMID.BtnMdiEnterId; } }
        public static object BtnGCodePrevContourId { get { return PMID.BtnGCodePrevContourId; } }
        public static object BtnGCodeNextContourId { get { return PMID.BtnGCodeNextContourId; } }
        public static object BtnCalculateTimeId { get { return PMID.BtnCalculateTimeId; } }
        /// <summary>
        /// Unlike most ids here, this name has no Id suffix. Bindings that refer to it by name must
        /// use it exactly as written.
        /// </summary>
        public static object BtnClientNewGcode { get { return PMID.BtnClientNewGcode; } }
        public static object BtnGCodeExecuteLineId { get { return PMID.BtnGCodeExecuteLineId; } }
        public static object BtnSetCurrentLineToExecuteId { get { return PMID.BtnSetCurrentLineToExecuteId; } }
        public static object BtnLoadRecentGCodeId { get { return PMID.BtnLoadRecentGCodeId; } }
        public static object BtnLoadGCodeId { get { return PMID.BtnLoadGCodeId; } }
        public static object BtnEditGCodeId { get { return PMID.BtnEditGCodeId; } }
        public static object BtnCloseGCodeId { get { return PMID.BtnCloseGCodeId; } }
        /// <summary>
        /// Zero, home, jog and half ids run in the same axis order: X, Y, Z, A, B, C, U, V, W. Keep
        /// that order when adding an axis so that the groups stay aligned.
        /// </summary>
        public static object BtnZeroXId { get { return PMID.BtnZeroXId; } }
        public static object BtnZeroYId { get { return PMID.BtnZeroYId; } }
        public static object BtnZeroZId { get { return PMID.BtnZeroZId; } }
        public static object BtnZeroAId { get { return PMID.BtnZeroAId; } }
        public static object BtnZeroBId { get { return PMID.BtnZeroBId; } }
        public static object BtnZeroCId { get { return PMID.BtnZeroCId; } }
        public static object BtnZeroUId { get { return PMID.BtnZeroUId; } }
        public static object BtnZeroVId { get { return PMID.BtnZeroVId; } }
        public static object BtnZeroWId { get { return PMID.BtnZeroWId; } }
        public static object BtnZeroAllAxes { get { return PMID.BtnZeroAllAxes; } }
        public static object BtnHomeXId { get { return PMID.BtnHomeXId; } }
        public static object BtnHomeYId { get { return PMID.BtnHomeYId; } }
        public static object BtnHomeZId { get { return PMID.BtnHomeZId; } }
        public static object BtnHomeAId { get { return PMID.BtnHomeAId; } }
        public static object BtnHomeBId { get { return PMID.BtnHomeBId; } }
        public static object BtnHomeCId { get { return PMID.BtnHomeCId; } }
        public static object BtnHomeUId { get { return PMID.BtnHomeUId; } }
        public static object BtnHomeVId { get { return PMID.BtnHomeVId; } }
        public static object BtnHomeWId { get { return PMID.BtnHomeWId; } }
        public static object BtnHomingAndZeroId { get { return PMID.BtnHomingAndZeroId; } }
        public static object BtnHomingId { get { return PMID.BtnHomingId; } }
        public static object BtnSoftLimitsId { get { return PMID.BtnSoftLimitsId; } }
        public static object BtnMCoordId { get { return PMID.BtnMCoordId; } }
        /// <summary>
        /// Fr ids step or set the feed rate. Jr ids change the jog rate.
        /// </summary>
        public static object BtnFrPlusId { get { return PMID.BtnFrPlusId; } }
        public static object BtnFrMinusId { get { return PMID.BtnFrMinusId; } }
        public static object BtnFrMinId { get { return PMID.BtnFrMinId; } }
        public static object BtnFrNormalId { get { return PMID.BtnFrNormalId; } }
        public static object BtnFrMaxId { get { return PMID.BtnFrMaxId; } }
        public static object BtnJrPlusId { get { return PMID.BtnJrPlusId; } }
        public static object BtnJrMinusId { get { return PMID.BtnJrMinusId; } }
        public static object BtnJogZeroId { get { return PMID.BtnJogZeroId; } }
        public static object BtnJogModeContId { get { return PMID.BtnJogModeContId; } }
        public static object BtnJogModeStepId { get { return PMID.BtnJogModeStepId; } }
        public static object BtnJogUnitsModeId { get { return PMID.BtnJogUnitsModeId; } }
        public static object BtnZoom3DInId { get { return PMID.BtnZoom3DInId; } }
        public static object BtnDown3DId { get { return PMID.BtnDown3DId; } }
        public static object BtnZoom3DOutId { get { return PMID.BtnZoom3DOutId; } }
        public static object BtnLeft3DId { get { return PMID.BtnLeft3DId; } }
        public static object BtnReset3DId { get { return PMID.BtnReset3DId; } }
        public static object BtnReset3DRightId { get { return PMID.BtnReset3DRightId; } }
        public static object BtnReset3DForwardId { get { return PMID.BtnReset3DForwardId; } }
        public static object BtnReset3DPerspectiveId { get { return PMID.BtnReset3DPerspectiveId; } }
        public static object BtnRight3DId { get { return PMID.BtnRight3DId; } }
        public static object BtnSetRotateModeId { get { return PMID.BtnSetRotateModeId; } }
        public static object BtnUp3DId { get { return PMID.BtnUp3DId; } }
        public static object BtnSetMoveModeId { get { return PMID.BtnSetMoveModeId; } }
        public static object BtnMachineStartId { get { return PMID.BtnMachineStartId; } }
        public static object BtnMachineStopId { get { return PMID.BtnMachineStopId; } }
        public static object BtnMachineEnableId { get { return PMID.BtnMachineEnableId; } }
        public static object BtnFloodToggleId { get { return PMID.BtnFloodToggleId; } }
        public static object BtnMistToggleId { get { return PMID.BtnMistToggleId; } }
        /// <summary>
        /// Jog ids come in minus/plus pairs per axis. The pair order differs between axes, so look
        /// ids up by name, not by position.
        /// </summary>
        public static object BtnJogYPlusId { get { return PMID.BtnJogYPlusId; } }
        public static object BtnJogYMinusId { get { return PMID.BtnJogYMinusId; } }
        public static object BtnJogXMinusId { get { return PMID.BtnJogXMinusId; } }
        public static object BtnJogXPlusId { get { return PMID.BtnJogXPlusId; } }
        public static object BtnJogZMinusId { get { return PMID.BtnJogZMinusId; } }
        public static object BtnJogZPlusId { get { return PMID.BtnJogZPlusId; } }
        public static object BtnJogAMinusId { get { return PMID.BtnJogAMinusId; } }
        public static object BtnJogAPlusId { get { return PMID.BtnJogAPlusId; } }
        public static object BtnJogBMinusId { get { return PMID.BtnJogBMinusId; } }
        public static object BtnJogBPlusId { get { return PMID.BtnJogBPlusId; } }
        public static object BtnJogCMinusId { get { return PMID.BtnJogCMinusId; } }
        public static object BtnJogCPlusId { get { return PMID.BtnJogCPlusId; } }
        public static object BtnJogUMinusId { get { return PMID.BtnJogUMinusId; } }
        public static object BtnJogUPlusId { get { return PMID.BtnJogUPlusId; } }
        public static object BtnJogVMinusId { get { return PMID.BtnJogVMinusId; } }
        public static object BtnJogVPlusId { get { return PMID.BtnJogVPlusId; } }
        public static object BtnJogWMinusId { get { return PMID.BtnJogWMinusId; } }
        public static object BtnJogWPlusId { get { return PMID.BtnJogWPlusId; } }
        public static object BtnGcodeRewindId { get { return PMID.BtnGcodeRewindId; } }
        /// <summary>
        /// Macro ids are numbered with two digits, from 01 to 20. A new slot needs a matching PMID
        /// member.
        /// </summary>
        public static object BtnExecuteMacro01 { get { return PMID.BtnExecuteMacro01; } }
        public static object BtnExecuteMacro02 { get { return PMID.BtnExecuteMacro02; } }
        public static object BtnExecuteMacro03 { get { return PMID.BtnExecuteMacro03; } }
        public static object BtnExecuteMacro04 { get { return PMID.BtnExecuteMacro04; } }
        public static object BtnExecuteMacro05 { get { return PMID.BtnExecuteMacro05; } }
        public static object BtnExecuteMacro06 { get { return PMID.BtnExecuteMacro06; } }
        public static object BtnExecuteMacro07 { get { return PMID.BtnExecuteMacro07; } }
        public static object BtnExecuteMacro08 { get { return PMID.BtnExecuteMacro08; } }
        public static object BtnExecuteMacro09 { get { return PMID.BtnExecuteMacro09; } }
        public static object BtnExecuteMacro10 { get { return PMID.BtnExecuteMacro10; } }
        public static object BtnExecuteMacro11 { get { return PMID.BtnExecuteMacro11; } }
        public static object BtnExecuteMacro12 { get { return PMID.BtnExecuteMacro12; } }
        public static object BtnExecuteMacro13 { get { return PMID.BtnExecuteMacro13; } }
        public static object BtnExecuteMacro14 { get { return PMID.BtnExecuteMacro14; } }
        public static object BtnExecuteMacro15 { get { return PMID.BtnExecuteMacro15; } }
        public static object BtnExecuteMacro16 { get { return PMID.BtnExecuteMacro16; } }
        public static object BtnExecuteMacro17 { get { return PMID.BtnExecuteMacro17; } }
        public static object BtnExecuteMacro18 { get { return PMID.BtnExecuteMacro18; } }
        public static object BtnExecuteMacro19 { get { return PMID.BtnExecuteMacro19; } }
        public static object BtnExecuteMacro20 { get { return PMID.BtnExecuteMacro20; } }
        /// <summary>
        /// These ids also have no Id suffix, unlike their neighbours.
        /// </summary>
        public static object BtnJogIncCycleStepSwitcher { get { return PMID.BtnJogIncCycleStepSwitcher; } }
        public static object BtnSafeZId { get { return PMID.BtnSafeZId; } }
        public static object BtnGCodeReverseRunId { get { return PMID.BtnGCodeReverseRunId; } }
        public static object BtnHalfXId { get { return PMID.BtnHalfXId; } }
        public static object BtnHalfYId { get { return PMID.BtnHalfYId; } }
        public static object BtnHalfZId { get { return PMID.BtnHalfZId; } }
        public static object BtnHalfAId { get { return PMID.BtnHalfAId; } }
        public static object BtnHalfBId { get { return PMID.BtnHalfBId; } }
        public static object BtnHalfCId { get { return PMID.BtnHalfCId; } }
        public static object BtnHalfUId { get { return PMID.BtnHalfUId; } }
        public static object BtnHalfVId { get { return PMID.BtnHalfVId; } }
        public static object BtnHalfWId { get { return PMID.BtnHalfWId; } }
        public static object BtnFirstAlignmentPositionId { get { return PMID.BtnFirstAlignmentPositionId; } }
        public static object BtnSecondAlignmentPositionId { get { return PMID.BtnSecondAlignmentPositionId; } }
        public static object BtnClearAlignmentId { get { return PMID.BtnClearAlignmentId; } }
        public static object BtnJogModeMpgId { get { return PMID.BtnJogModeMpgId; } }
        public static object BtnReopenWithoutCache { get { return PMID.BtnReopenWithoutCache; } }
        /// <summary>
        /// Per-axis soft-limit ids cover only X, Y and Z. BtnSoftLimitsId above is a separate id.
        /// </summary>
        public static object BtnSoftLimitsX { get { return PMID.BtnSoftLimitsX; } }
        public static object BtnSoftLimitsY { get { return PMID.BtnSoftLimitsY; } }
        public static object BtnSoftLimitsZ { get { return PMID.BtnSoftLimitsZ; } }
    }
}
