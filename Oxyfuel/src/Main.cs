/*
 * Connects the Oxyfuel module to the host through IModule. Initialize builds the view model
 * locator, announces the control ids the module works with through PmControlsReady, and merges the
 * module's image, language and module resource dictionaries into the application. Execute resolves
 * the view models from SimpleIoc.Default and hooks the configuration view model to the shared
 * ConfigurationDataViewModel's SettingsApplying and SettingsUpdated events. It also registers the
 * view models with MainCore, as publishers of control actions and as subscribers of control
 * updates, and places the module's main view in the host window. Deactivate detaches those
 * configuration handlers and clears the locator, so the code expects the order Initialize,
 * Execute, Deactivate.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers.Methods;
using Shared.Enumerations;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Models;
using Ui.ViewModels;
using Common.Models;
using Common.Resources;
using Common.Resources.Languages;
using GalaSoft.MvvmLight.Ioc;
using Oxyfuel.ViewModels;
using Oxyfuel.ViewModels.Locator;
using Oxyfuel.Views.MainWindow;

namespace Oxyfuel {
	/// <summary>
	/// The module's entry object: the host drives it only through the IModule members and hears
	/// back from it through its two events.
	/// </summary>
	public class Main : IModule {
		/// <summary>
		/// The fixed type GetModuleType reports; no code here changes it.
		/// </summary>
		private static readonly ModuleType s_module = ModuleType.Oxyfuel;
		/// <summary>
		/// The axes the module drives. GetSupportedAxes hands out a copy, so a caller that writes
		/// into it changes nothing for the others.
		/// </summary>
		private static readonly Axis[] s_supportedAxes = { Axis.X, Axis.Y, Axis.Z, Axis.A, Axis.B };

		/// <summary>
		/// Builds the set of control ids the module works with and raises it once through
		/// PmControlsReady. Because it is a HashSet, an id listed twice counts once, and the set
		/// does not keep the listing order. The set is not derived from GetSupportedAxes. It names
		/// per-axis ids for C as well, and it has jog-lock and inverted-analog-jog ids for U, V and
		/// W.
		/// </summary>
		private void InitSharedControls() {
			// The set is built fresh on each call from static PMID members, so adding an id to the
			// module means adding a line here.
			var commonControls = new HashSet<CompositeID>
			{
				 // The values the Ui's own panels show (spindle and coolant, tool, feed sync) and the periph
				 // configuration that the pin states are read with.
				 PMID.SpCurPercent,
				 PMID.SpCurMinuteId,
				 PMID.SpLowId,
				 PMID.SpNormalId,
				 PMID.SpHighId,
				 PMID.SpindleSpeedFromGcodeId,
				 PMID.LedSpindleChangingId,
				 PMID.BtnSpPlusId,
				 PMID.BtnSpMinusId,
				 PMID.BtnSpCWId,
				 PMID.BtnSpCCWId,
				 PMID.BtnSpNormalId,
				 PMID.BtnSpToggleId,
				 PMID.BtnFloodToggleId,
				 PMID.BtnMistToggleId,
				 PMID.ToolNumberId,
				 PMID.ToolNumberNextId,
				 PMID.ToolHeightId,
				 PMID.ToolDiamId,
				 PMID.LedToolChangeId,
				 PMID.BtnLockFroSroId,
				 PMID.Periphs,
				 // The tool table and the probing panel (its parameters, results and running routines).
				 PMID.ToolTableConfigId,
				 PMID.DiamRoundHole,
				 PMID.LengthSquareHole,
				 PMID.WidthSquareHole,
				 PMID.CenterXRoundHole,
				 PMID.CenterYRoundHole,
				 PMID.CenterXSquareHole,
				 PMID.CenterYSquareHole,
				 PMID.CenterXRoundStock,
				 PMID.CenterYRoundStock,
				 PMID.CenterXSquareStock,
				 PMID.CenterYSquareStock,
				 PMID.FactLengthSquareStock,
				 PMID.FactWidthSquareStock,
				 PMID.FactDiamRoundStock,
				 PMID.LedProbingMacroRoundHole,
				 PMID.LedProbingMacroSquareHole,
				 PMID.LedProbingMacroRoudStock,
				 PMID.LedProbingMacroSquareStock,
				 PMID.OrientalDiamRoundStock,
				 PMID.AllowableHeightForSquareStock,
				 PMID.StepOnYForRotationCS,
				 PMID.AllowableHeightForRoundStock,
				 PMID.SearchingZoneForSquareStock,
				 PMID.BtnGcodeRewindId,
				 PMID.TokenPinStatesId,
				 PMID.TimeElapsedId,
				 PMID.TimeToCompleteId,
				 PMID.BtnCalculateTimeId,
				 PMID.BtnClearGCodeCacheId,
				 PMID.BtnCloseGCodeId,
				 PMID.BtnGCodeStartLineId,
				 PMID.BtnGCodeReverseRunId,
				 PMID.BtnGCodeExecuteLineId,
				 PMID.AxisXCoordId,
				 PMID.AxisYCoordId,
				 PMID.AxisZCoordId,
				 PMID.AxisACoordId,
				 PMID.AxisBCoordId,
				 PMID.AxisCCoordId,
				 PMID.BtnZeroXId,
				 PMID.BtnZeroYId,
				 PMID.BtnZeroZId,
				 PMID.BtnZeroAId,
				 PMID.BtnZeroBId,
				 PMID.BtnZeroCId,
				 PMID.BtnHomingAndZeroId,
				 PMID.BtnHomeXId,
				 PMID.BtnHomeYId,
				 PMID.BtnHomeZId,
				 PMID.BtnHomeAId,
				 PMID.BtnHomeBId,
				 PMID.BtnHomeCId,
				 PMID.BtnHomingId,
				 PMID.BtnSoftLimitsId,
				 PMID.LedHomingXStateId,
				 PMID.LedHomingYStateId,
				 PMID.LedHomingZStateId,
				 PMID.LedHomingAStateId,
				 PMID.LedHomingBStateId,
				 PMID.LedHomingCStateId,
				 PMID.LedCurrentServerUnitsId,
				 PMID.BtnMachineStartId,
				 PMID.BtnMachineStopId,
				 PMID.BtnMachineEnableId,
				 PMID.BtnJogZeroId,
				 PMID.BtnJogXPlusId,
				 PMID.BtnJogYPlusId,
				 PMID.BtnJogZPlusId,
				 PMID.BtnJogAPlusId,
				 PMID.BtnJogBPlusId,
				 PMID.BtnJogCPlusId,
				 PMID.BtnJogXMinusId,
				 PMID.BtnJogYMinusId,
				 PMID.BtnJogZMinusId,
				 PMID.BtnJogAMinusId,
				 PMID.BtnJogBMinusId,
				 PMID.BtnJogCMinusId,
				 PMID.BtnJrPlusId,
				 PMID.BtnJrMinusId,
				 PMID.BtnJogModeStepId,
				 PMID.BtnJogModeContId,
				 PMID.BtnJogUnitsModeId,
				 PMID.JogRate,
				 PMID.JogRateMinId,
				 PMID.JogRateMaxId,
				 PMID.JogRateInUnitsId,
				 PMID.JogXAnalog,
				 PMID.JogYAnalog,
				 PMID.JogZAnalog,
				 PMID.JogAAnalog,
				 PMID.JogBAnalog,
				 PMID.JogCAnalog,
				 PMID.JogStepId,
				 PMID.BtnProbeXMinus,
				 PMID.BtnProbeYMinus,
				 PMID.BtnProbeXPlus,
				 PMID.BtnProbeYPlus,
				 PMID.BtnProbeZ,
				 PMID.BtnRrPlus,
				 PMID.BtnRrMinus,
				 PMID.BtnRrMin,
				 PMID.BtnRrMax,
				 PMID.RrCurPercent,
				 PMID.RrCurMinuteId,
				 PMID.RrCurRevId,
				 PMID.RrMaxId,
				 PMID.RrMinId,
				 PMID.RrNormalId,
				 PMID.FrCurMinuteId,
				 PMID.FrCurPercent,
				 PMID.FrCurRevId,
				 PMID.FrMinId,
				 PMID.FrMaxId,
				 PMID.FrNormalId,
				 PMID.BtnFrMaxId,
				 PMID.BtnFrMinId,
				 PMID.BtnFrNormalId,
				 PMID.BtnFrMinusId,
				 PMID.BtnFrPlusId,
				 PMID.FrRrCurMinuteId,
				 PMID.AxisMCoordXId,
				 PMID.AxisMCoordYId,
				 PMID.AxisMCoordZId,
				 PMID.AxisMCoordAId,
				 PMID.AxisMCoordBId,
				 PMID.AxisMCoordCId,
				 PMID.AxisWorkOffsetXId,
				 PMID.AxisWorkOffsetYId,
				 PMID.AxisWorkOffsetZId,
				 PMID.AxisWorkOffsetAId,
				 PMID.AxisWorkOffsetBId,
				 PMID.AxisWorkOffsetCId,
				 PMID.AxisG92OffsetXId,
				 PMID.AxisG92OffsetYId,
				 PMID.AxisG92OffsetZId,
				 PMID.AxisG92OffsetAId,
				 PMID.AxisG92OffsetBId,
				 PMID.AxisG92OffsetCId,
				 PMID.AxisToolOffsetXId,
				 PMID.AxisToolOffsetYId,
				 PMID.AxisToolOffsetZId,
				 PMID.AxisToolOffsetAId,
				 PMID.AxisToolOffsetBId,
				 PMID.AxisToolOffsetCId,
				 PMID.AxisSoftLimitXMinusWrkId,
				 PMID.AxisSoftLimitXPlusWrkId,
				 PMID.AxisSoftLimitYMinusWrkId,
				 PMID.AxisSoftLimitYPlusWrkId,
				 PMID.AxisSoftLimitZMinusWrkId,
				 PMID.AxisSoftLimitZPlusWrkId,
				 PMID.AxisSoftLimitAMinusWrkId,
				 PMID.AxisSoftLimitAPlusWrkId,
				 PMID.AxisSoftLimitBMinusWrkId,
				 PMID.AxisSoftLimitBPlusWrkId,
				 PMID.AxisSoftLimitCMinusWrkId,
				 PMID.AxisSoftLimitCPlusWrkId,
				 PMID.CurStringNumberId,
				 PMID.TotalStringsCountId,
				 PMID.FileGCodeOutPortId,
				 PMID.FileGCodeInPortId,
				 PMID.File3DPortId,
				 PMID.LedFileLoadingId,
				 PMID.LedFileProcessingId,
				 PMID.LedGCodeRunningId,
				 PMID.LedMdiRunningId,
				 PMID.CurrentStatusId,
				 PMID.CurrentProfileId,
				 PMID.SrvErrorId,
				 PMID.SrvWarningId,
				 PMID.SrvVersionId,
				 PMID.SrvConfigId,
				 PMID.DevNetworkSettingsId,
				 PMID.SrvNameId,
				 PMID.CurDeviceId,
				 PMID.AllDevicesId,
				 PMID.FilePathId,
				 PMID.DevConnStateId,
				 PMID.DevLicenseStateId,
				 PMID.ServerLocaleId,
				 PMID.CurSrvClientsConnectedId,
				 PMID.CurModalStateId,
				 PMID.LicenseTypeId,
				 PMID.ActivateOutputId,
				 PMID.DeactivateOutputId,
				 PMID.OxyLedMoveEna,
				 PMID.OxyLedRegEna,
				 PMID.OxyLedUp,
				 PMID.OxyLedDown,
				 PMID.OxyLedPreheatInProgress,
				 PMID.OxyLedOnline,
				 PMID.OxyLedIgniterOn,
				 PMID.OxyLedPreheatOn,
				 PMID.OxyLedCuttingOn,
				 PMID.OxyLedIgniterChg,
				 PMID.OxyLedPreheatChg,
				 PMID.OxyLedCuttingChg,
				 PMID.OxyCuttingFeed,
				 PMID.OxyCuttingFeedIncVal,
				 PMID.OxyProbeFeed,
				 PMID.OxyProbeFeedIncVal,
				 PMID.OxyPreheatDelay,
				 PMID.OxyPreheatDelayIncVal,
				 PMID.OxyBurningDelay,
				 PMID.OxyCuttingPrepDelayIncVal,
				 PMID.OxyCutOffDelay,
				 PMID.OxyCutOffDelayIncVal,
				 PMID.OxyPreheatOffDelay,
				 PMID.OxyPreheatOffDelayIncVal,
				 PMID.OxyCuttingHeight,
				 PMID.OxyCuttingHeightIncVal,
				 PMID.OxyRapidHeight,
				 PMID.OxyRapidHeightIncVal,
				 PMID.OxyProbeRadius,
				 PMID.OxyProbeRadiusIncVal,
				 PMID.OxyNozzleHeight,
				 PMID.OxyNozzleHeightIncVal,
				 PMID.OxyMode,
				 PMID.OxyRegDelay,
				 PMID.OxyRegDelayIncVal,
				 PMID.OxyRegSpeed,
				 PMID.OxyRegSpeedIncVal,
				 PMID.PipeDiameterId,
				 PMID.PipeDiameterIncValId,
				 PMID.PipeMaxValueId,
				 PMID.OxyCorrection,
				 PMID.OxyPreheatTimeToComplete,
				 PMID.OxyPreheatTimeElapsed,
				 PMID.ThcSimulationHeight,
				 PMID.ThcSimulationFeed,
				 PMID.ThcSimulationFeedAlternate,
				 PMID.BtnUseSimulationFeedPrimary,
				 PMID.BtnUseSimulationFeedAlternate,
				 PMID.OxyBtnCuttingFeedMinus,
				 PMID.OxyBtnCuttingFeedPlus,
				 PMID.OxyBtnProbeFeedMinus,
				 PMID.OxyBtnProbeFeedPlus,
				 PMID.OxyBtnFiringSparkPrepDelayMinus,
				 PMID.OxyBtnFiringSparkPrepDelayPlus,
				 PMID.OxyBtnFiringSparkDelayMinus,
				 PMID.OxyBtnFiringSparkDelayPlus,
				 PMID.OxyBtnPreheatPrepDelayMinus,
				 PMID.OxyBtnPreheatPrepDelayPlus,
				 PMID.OxyBtnPreheatDelayMinus,
				 PMID.OxyBtnPreheatDelayPlus,
				 PMID.OxyBtnCuttingPrepDelayMinus,
				 PMID.OxyBtnCuttingPrepDelayPlus,
				 PMID.OxyBtnCutOffDelayMinus,
				 PMID.OxyBtnCutOffDelayPlus,
				 PMID.OxyBtnPreheatOffDelayMinus,
				 PMID.OxyBtnPreheatOffDelayPlus,
				 PMID.OxyBtnCuttingHeightMinus,
				 PMID.OxyBtnCuttingHeightPlus,
				 PMID.OxyBtnRapidHeightMinus,
				 PMID.OxyBtnRapidHeightPlus,
				 PMID.OxyBtnProbeRadiusMinus,
				 PMID.OxyBtnProbeRadiusPlus,
				 PMID.OxyBtnNozzleHeightMinus,
				 PMID.OxyBtnNozzleHeightPlus,
				 PMID.OxyBtnRegDelayMinus,
				 PMID.OxyBtnRegDelayPlus,
				 PMID.OxyBtnRegSpeedMinus,
				 PMID.OxyBtnRegSpeedPlus,
				 PMID.BtnPipeDiameterMinusId,
				 PMID.BtnPipeDiameterPlusId,
				 PMID.OxyBtnSetTorch,
				 PMID.OxyBtnSetRegUsed,
				 PMID.OxyBtnProbeStart,
				 PMID.OxyBtnSetPreheat,
				 PMID.OxyBtnSetIgniter,
				 PMID.OxyBtnSetKeepPreheat,
				 PMID.OxyBtnSetKeepIgniter,
				 PMID.OxyBtnUpOutput,
				 PMID.OxyBtnDownOutput,
				 PMID.OxyBtnAbortPreheatWithTraining,
				 PMID.OxyBtnAbortPreheat,
				 PMID.OxyBtnSetManualPreheatMode,
				 PMID.OxyBtnIncreasePreheatTime,
				 PMID.OxyBtnActiveOutput,
				 PMID.OxyBtnRegUpManual,
				 PMID.OxyBtnRegDownManual,
				 PMID.BtnSetSimulationActive,
				 PMID.OxyProbeStartHeight,
				 PMID.OxyProbeStartHeightIncVal,
				 PMID.OxyBtnProbeStartHeightMinus,
				 PMID.OxyBtnProbeStartHeightPlus,
				 PMID.BtnSetDefaultDeviceConfigId,
				 PMID.BtnSetSimulationMarking,
				 PMID.BtnFirstAlignmentPositionId,
				 PMID.BtnSecondAlignmentPositionId,
				 PMID.BtnClearAlignmentId,
				 PMID.AxisXandYRotationId,
				 PMID.ChangeDeviceNameId,
				 PMID.FeedRateFromGcodeId,
				 PMID.CurrentModuleTypeId,
				 PMID.BtnHalfXId,
				 PMID.BtnHalfYId,
				 PMID.BtnHalfZId,
				 PMID.BtnHalfAId,
				 PMID.BtnHalfBId,
				 PMID.BtnHalfCId,
				 PMID.BtnSafeZId,
				 PMID.ModelAxisXId,
				 PMID.ModelAxisYId,
				 PMID.ModelAxisZId,
				 PMID.ModelAxisAId,
				 PMID.ModelAxisBId,
				 PMID.ModelAxisCId,
				 PMID.LedIgnoreMovesZIsActive,
				 PMID.BtnSelectG54Id,
				 PMID.BtnSelectG55Id,
				 PMID.BtnSelectG56Id,
				 PMID.BtnSelectG57Id,
				 PMID.BtnSelectG58Id,
				 PMID.BtnSelectG59Id,
				 PMID.JogPendMpgXId,
				 PMID.JogPendMpgYId,
				 PMID.JogPendMpgZId,
				 PMID.JogPendMpgAId,
				 PMID.JogPendMpgBId,
				 PMID.JogPendMpgCId,
				 PMID.BtnJogPendContXMinusId,
				 PMID.BtnJogPendContYMinusId,
				 PMID.BtnJogPendContZMinusId,
				 PMID.BtnJogPendContAMinusId,
				 PMID.BtnJogPendContBMinusId,
				 PMID.BtnJogPendContCMinusId,
				 PMID.BtnJogPendContXPlusId,
				 PMID.BtnJogPendContYPlusId,
				 PMID.BtnJogPendContZPlusId,
				 PMID.BtnJogPendContAPlusId,
				 PMID.BtnJogPendContBPlusId,
				 PMID.BtnJogPendContCPlusId,
				 PMID.BtnJogPendIncrXMinusId,
				 PMID.BtnJogPendIncrYMinusId,
				 PMID.BtnJogPendIncrZMinusId,
				 PMID.BtnJogPendIncrAMinusId,
				 PMID.BtnJogPendIncrBMinusId,
				 PMID.BtnJogPendIncrCMinusId,
				 PMID.BtnJogPendIncrXPlusId,
				 PMID.BtnJogPendIncrYPlusId,
				 PMID.BtnJogPendIncrZPlusId,
				 PMID.BtnJogPendIncrAPlusId,
				 PMID.BtnJogPendIncrBPlusId,
				 PMID.BtnJogPendIncrCPlusId,
				 PMID.CurrentJogModeId,
				 PMID.BtnJogModeMpgId,
				 PMID.BtnZeroAllAxes,
				 PMID.LedRotaryAxesAreConfiguredId,
				 PMID.LedGcodePreparing,
				 PMID.UsedCacheSize,
				 PMID.OxyArcSlowdownRadius,
				 PMID.OxyArcSlowdownRadiusIncVal,
				 PMID.OxyArcSlowdownPercent,
				 PMID.OxyArcSlowdownPercentIncVal,
				 PMID.OxyBtnArcSlowdownRadiusMinus,
				 PMID.OxyBtnArcSlowdownRadiusPlus,
				 PMID.OxyBtnArcSlowdownPercentMinus,
				 PMID.OxyBtnArcSlowdownPercentPlus,
				 PMID.LicenseInfo,
				 PMID.RequestTrial,
				 PMID.BtnUpdateLicenseInfo,
				 PMID.OxyBtnTurnAllGasOutputs,
				 PMID.LedAxisXConfigured,
				 PMID.LedAxisYConfigured,
				 PMID.LedAxisZConfigured,
				 PMID.LedAxisAConfigured,
				 PMID.LedAxisBConfigured,
				 PMID.LedAxisCConfigured,
				 PMID.BtnReopenWithoutCache,
				 PMID.BgndOperationsList,
				 PMID.BgndOperationStart,
				 PMID.BgndOperationStop,
				 PMID.ModbusConfig,
				 PMID.ComPortsList,
				 PMID.ModbusMastersStatus,
				 PMID.ModbusRegistersStatus,
				 PMID.OperationResult,
				 PMID.BtnSoftLimitsX,
				 PMID.BtnSoftLimitsY,
				 PMID.BtnSoftLimitsZ,
				 PMID.BtnSoftLimitsA,
				 PMID.BtnSoftLimitsB,
				 PMID.BtnSoftLimitsC,
				 PMID.GantryAlignmentRectAlongX,
				 PMID.GantryAlignmentRectAlongY,
				 PMID.GantryWidth,
				 PMID.GantryAxisToAlignment,
				 PMID.LedGantryAlignmentAxisHomingDirectionPositive,
				 PMID.NumvalGantryAlignmentIdealDiagonal,
				 PMID.GantryCurrentMoveStage,
				 PMID.GantryPlasmaMark,
				 PMID.BtnGantryAlignmentResetMoveStage,
				 PMID.LedMotorDisabled0,
				 PMID.LedMotorDisabled1,
				 PMID.LedMotorDisabled2,
				 PMID.LedMotorDisabled3,
				 PMID.LedMotorDisabled4,
				 PMID.LedMotorDisabled5,
				 PMID.LedMotorDisabled6,
				 PMID.LedMotorDisabled7,
				 PMID.LedMotorDisabled8,
				 PMID.LedMotorDisabled9,
				 PMID.LedMotorDisabled10,
				 PMID.LedMotorDisabled11,
				 PMID.BtnSetActiveMotorsAll,
				 PMID.LedMdiExecutionAvailable,
				 PMID.MacrosCurrentPath,
				 PMID.BrainsCurrentPath,
				 PMID.MacrosEditorList,
				 PMID.MacrosEditorCommand,
				 PMID.BtnJogLockX,
				 PMID.BtnJogLockY,
				 PMID.BtnJogLockZ,
				 PMID.BtnJogLockA,
				 PMID.BtnJogLockB,
				 PMID.BtnJogLockC,
				 PMID.BtnJogLockU,
				 PMID.BtnJogLockV,
				 PMID.BtnJogLockW,
				 PMID.BtnInvertedAnalogJogX,
				 PMID.BtnInvertedAnalogJogY,
				 PMID.BtnInvertedAnalogJogZ,
				 PMID.BtnInvertedAnalogJogA,
				 PMID.BtnInvertedAnalogJogB,
				 PMID.BtnInvertedAnalogJogC,
				 PMID.BtnInvertedAnalogJogU,
				 PMID.BtnInvertedAnalogJogV,
				 PMID.BtnInvertedAnalogJogW,
				 PMID.BtnHoldRunForward,
				 PMID.BtnHoldRunReverse,
				 PMID.ConfigurationPasswordHash,
				 PMID.ServerProtocolVersion,
				 PMID.DistanceMotor0,
				 PMID.DistanceMotor1,
				 PMID.DistanceMotor2,
				 PMID.DistanceMotor3,
				 PMID.DistanceMotor4,
				 PMID.DistanceMotor5,
				 PMID.DistanceXY,
				 PMID.DistancePlasmaOnXY,
				 PMID.CountPierce,
				 PMID.CountOxyPierce,
				 PMID.DistanceXYOxyCutting,
				 PMID.TimePwr,
				 PMID.TimeIdle,
				 PMID.TimeGCode,
				 PMID.TimePlasmaOn,
				 PMID.TimeOxyCutting,
				 PMID.StrListBackupConfig,
				 PMID.StrSelectedBackupConfig,
				 PMID.GcodeDxVal,
				 PMID.GcodeDyVal,
				 PMID.GcodeDzVal,
				 PMID.BtnOpenPinLook,
				 PMID.MacrosDialogRequest,
				 PMID.MacrosDialogAnswer,
				 PMID.BtnRefForcedA,
				 PMID.BtnRefForcedB,
				 PMID.BtnRefForcedC,
				 PMID.BtnRefForcedW,
				 PMID.BtnRefForcedV,
				 PMID.BtnRefForcedU,
				 PMID.BtnRefForcedZ,
				 PMID.BtnRefForcedY,
				 PMID.BtnRefForcedX,
				 PMID.LedRefForcedA,
				 PMID.LedRefForcedB,
				 PMID.LedRefForcedC,
				 PMID.LedRefForcedU,
				 PMID.LedRefForcedV,
				 PMID.LedRefForcedW,
				 PMID.LedRefForcedZ,
				 PMID.LedRefForcedY,
				 PMID.LedRefForcedX,
				 PMID.BtnReturnToFirstAlignmentPosition,
			};

			// This is the only place the event is raised, and only Initialize calls this method. A
			// host that subscribes to PmControlsReady after Initialize never receives the id set.
			PmControlsReady.Raise(this, new EventArgs<HashSet<CompositeID>>(commonControls));
		}

		/// <summary>
		/// Prepares the module before Execute. It registers the view models through the locator,
		/// announces the control ids, and makes the module's resources available. It does not
		/// subscribe to any events or show any view.
		/// </summary>
		public void Initialize() {
			// The locator's static constructor registers the module's view models, which Execute
			// resolves.
			new Oxyfuel.ViewModels.Locator.ViewModelLocator();

			// Runs after the locator exists and before any resource is merged. Listeners on
			// PmControlsReady get the ids while the module's dictionaries are not yet in the
			// application resources.
			InitSharedControls();

			// The images are merged into the application resources under IMAGES_XAML_KEY. The Uri
			// names this assembly, so it resolves to the module's own dictionary.
			var resMgr = SimpleIoc.Default.GetInstance<ResourceManager>();
			// ResourceManager is fetched from SimpleIoc.Default, so the host must already have
			// registered it there before Initialize runs.
			resMgr.MergeToApplicationResources(
				new Uri("/Oxyfuel;component/Resources/Images.xaml", UriKind.Relative),
				ResourceUtils.IMAGES_XAML_KEY);

			// Localized strings go through the LocalizationManager rather than the
			// ResourceManager. Like the ResourceManager, it is taken from SimpleIoc.Default and
			// must already be registered there.
			var locMgr = SimpleIoc.Default.GetInstance<LocalizationManager>();
			// The dictionary is merged under LANGUAGES_XAML_KEY, the key the images use for their
			// own slot being IMAGES_XAML_KEY.
			locMgr.MergeResources(new Uri("/Oxyfuel;component/Resources/LanguagesRes.xaml", UriKind.Relative),
				ResourceUtils.LANGUAGES_XAML_KEY);

			// The module's locator and its settings page, which its views and the host's settings
			// window look up by key.
			resMgr.MergeToApplicationResources(new List<ResourceInfo> {
				new ResourceInfo(new Uri("/Oxyfuel;component/Resources/ModuleResources.xaml", UriKind.Relative))
			});
		}

		/// <summary>
		/// Undoes the event hooks Execute attached to ConfigurationDataViewModel, then clears the
		/// locator. It does not undo the MainCore registrations or the content placed in the host
		/// window.
		/// </summary>
		public void Deactivate() {
			// Both instances are fetched once and reused for the two -= lines below. Removal only
			// matches when the delegate's target is the same object that Execute subscribed.
			var commonData = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
			var module = SimpleIoc.Default.GetInstance<OxyConfigurationViewModel>();
			commonData.SettingsApplying -= module.SettingsApplyingEventHandler;
			// Removal matches only if this is the same Main object whose Execute added the
			// handler. A delegate to another Main instance's method would not be equal to it.
			commonData.SettingsApplying -= this.HandleSettingsApplying;

			// There is no SettingsUpdated handler on Main itself, so this one line detaches
			// everything Execute attached to that event.
			SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>().SettingsUpdated -=
				SimpleIoc.Default.GetInstance<OxyConfigurationViewModel>().SettingsUpdatedEventHandler;

			// The ResourceManager stays registered: it is the host's, shared with every module.
			// The handlers must be detached before the locator cleanup. If the order were
			// reversed, GetInstance could hand back fresh instances, the -= lines would match
			// nothing, and the old view models would stay subscribed to
			// ConfigurationDataViewModel.
			Oxyfuel.ViewModels.Locator.ViewModelLocator.Cleanup();
		}

		/// <summary>
		/// Wires the module into the running host. Each call adds its handlers again with +=, and
		/// each Deactivate removes one copy of each, so the two calls must pair up for the handlers
		/// to fire once per event.
		/// </summary>
		public void Execute(object[] args) {
			// MainCore is reached through its static Instance, not through SimpleIoc.
			var mainCore = MainCore.Instance;

			// SimpleIoc's GetInstance without a key returns its cached default instance. The view
			// model subscribed here is therefore the same object that is registered below and that
			// Deactivate later detaches, as long as the locator has not been cleaned up in
			// between.
			SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>().SettingsApplying +=
				SimpleIoc.Default.GetInstance<OxyConfigurationViewModel>().SettingsApplyingEventHandler;
			// Pairs with the SettingsUpdated removal in Deactivate; the handler belongs to the
			// configuration view model, not to Main.
			SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>().SettingsUpdated +=
				SimpleIoc.Default.GetInstance<OxyConfigurationViewModel>().SettingsUpdatedEventHandler;
			// Attached after the configuration's handler, so the host hears of the module's
			// settings once they have been sent.
			SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>().SettingsApplying += this.HandleSettingsApplying;

			// Seven view models are registered as sources of control actions, which MainCore
			// collects from them.
			mainCore.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<OxyMainWindowViewModel>());
			mainCore.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<mIgnitionViewModel>());
			mainCore.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<PreheatViewModel>());
			mainCore.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<CuttingViewModel>());
			mainCore.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<mSharedLEDsViewModel>());
			mainCore.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<ParametersViewModel>());
			mainCore.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<OxyConfigurationViewModel>());

			// Eight objects are registered as subscribers to control updates. OxyClientVisualState
			// is the one registered only here and not as a publisher.
			mainCore.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<OxyClientVisualState>());
			mainCore.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<OxyMainWindowViewModel>());
			mainCore.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<mIgnitionViewModel>());
			mainCore.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<PreheatViewModel>());
			mainCore.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<CuttingViewModel>());
			mainCore.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<mSharedLEDsViewModel>());
			mainCore.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<ParametersViewModel>());
			mainCore.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<OxyConfigurationViewModel>());

			// The host's main window has a slot for the module's main view.
			var moduleContent = Application.Current.MainWindow?.FindName("ModuleContent") as ContentControl;
			// If there is no main window, no element named ModuleContent, or that element is not a
			// ContentControl, the view is skipped silently and no exception is thrown.
			if (moduleContent != null) {
				// A new view is created on each Execute, and it replaces whatever the slot held
				// before.
				moduleContent.Content = new mwUserControl();
			}
		}

		/// <summary>
		/// Tells the host that the module's settings were applied, so it reads them again.
		/// </summary>
		private void HandleSettingsApplying(object sender, EventArgs e) {
			// Raised with the same three fixed flags on every SettingsApplying, whatever the
			// sender or arguments of that event.
			ModuleSettingsUpdated.Raise(this, new SettingsUpdatedEventArgs(true, false, false));
		}

		/// <summary>
		/// The id comes from ModuleManager's constant rather than from this class, so the module
		/// and the manager share one value.
		/// </summary>
		public string GetId() {
			return ModuleManager.OxyfuelModuleId;
		}

		/// <summary>
		/// Always ModuleType.Oxyfuel, taken from the static field.
		/// </summary>
		public ModuleType GetModuleType() {
			return s_module;
		}

		/// <summary>
		/// Clone returns object, hence the cast. Each call yields a new five-element array holding
		/// X, Y, Z, A and B, in that order.
		/// </summary>
		public Axis[] GetSupportedAxes() {
			return (Axis[])s_supportedAxes.Clone();
		}

		/// <summary>
		/// Raised only from HandleSettingsApplying, so it fires while Execute's SettingsApplying
		/// subscription is attached.
		/// </summary>
		public event EventHandler<SettingsUpdatedEventArgs> ModuleSettingsUpdated;

		/// <summary>
		/// Carries the id set built in InitSharedControls, and it is raised once per Initialize
		/// call.
		/// </summary>
		public event EventHandler<EventArgs<HashSet<CompositeID>>> PmControlsReady;
	}
}
