namespace Ui.Core
{
    #region Using

    using System.Windows;

    using Shared.Models;

    #endregion

    public sealed partial class PmControls
    {
        /// <summary>
        /// Plasma Probe Feed Inc value
        /// </summary>
        public static PmControl PlasmaProbeFeedIncVal => new PmControlUi { Id = PMID.PlasmaProbeFeedIncVal };

        /// <summary>
        /// Plasma Pierce Height
        /// </summary>
        public static PmControl PlasmaPierceHeight => new PmControlUi { Id = PMID.PlasmaPierceHeight };

        /// <summary>
        /// Plasma Pierce Height Inc value
        /// </summary>
        public static PmControl PlasmaPierceHeightIncVal => new PmControlUi { Id = PMID.PlasmaPierceHeightIncVal };

        /// <summary>
        /// Plasma Pierce Delay
        /// </summary>
        public static PmControl PlasmaPierceDelay => new PmControlUi { Id = PMID.PlasmaPierceDelay };

        /// <summary>
        /// Plasma Pierce Delay Inc value
        /// </summary>
        public static PmControl PlasmaPierceDelayIncVal => new PmControlUi { Id = PMID.PlasmaPierceDelayIncVal };

        /// <summary>
        /// Plasma Cutting Height
        /// </summary>
        public static PmControl PlasmaCuttingHeight => new PmControlUi { Id = PMID.PlasmaCuttingHeight };

        /// <summary>
        /// Plasma Cutting Height Inc value
        /// </summary>
        public static PmControl PlasmaCuttingHeightIncVal => new PmControlUi { Id = PMID.PlasmaCuttingHeightIncVal };

        /// <summary>
        /// Plasma Smart burn height
        /// </summary>
        public static PmControl PlasmaSmartBurnHeight => new PmControlUi { Id = PMID.PlasmaSmartBurnHeight };

        /// <summary>
        /// Plasma Smart Burn Height inc value
        /// </summary>
        public static PmControl PlasmaSmartBurnHeightIncVal => new PmControlUi { Id = PMID.PlasmaSmartBurnHeightIncVal };

        /// <summary>
        /// Plasma Rapid Height
        /// </summary>
        public static PmControl PlasmaRapidHeight => new PmControlUi { Id = PMID.PlasmaRapidHeight };

        /// <summary>
        /// Plasma Rapid Height Inc value
        /// </summary>
        public static PmControl PlasmaRapidHeightIncVal => new PmControlUi { Id = PMID.PlasmaRapidHeightIncVal };

        /// <summary>
        /// Plasma Probe Radius
        /// </summary>
        public static PmControl PlasmaProbeRadius => new PmControlUi { Id = PMID.PlasmaProbeRadius };

        /// <summary>
        /// Plasma Probe Radius Inc value
        /// </summary>
        public static PmControl PlasmaProbeRadiusIncVal => new PmControlUi { Id = PMID.PlasmaProbeRadiusIncVal };

        /// <summary>
        /// Plasma Nozzle Height
        /// </summary>
        public static PmControl PlasmaNozzleHeight => new PmControlUi { Id = PMID.PlasmaNozzleHeight };

        /// <summary>
        /// Plasma Nozzle Height Inc value
        /// </summary>
        public static PmControl PlasmaNozzleHeightIncVal => new PmControlUi { Id = PMID.PlasmaNozzleHeightIncVal };

        /// <summary>
        /// Plasma Duration Arc Transfer
        /// </summary>
        public static PmControl PlasmaDurationArcTransfer => new PmControlUi { Id = PMID.PlasmaDurationArcTransfer };

        /// <summary>
        /// Plasma Duration Arc Transfer Incremental value
        /// </summary>
        public static PmControl PlasmaDurationArcTransferIncVal => new PmControlUi { Id = PMID.PlasmaDurationArcTransferIncVal };

        /// <summary>
        /// Plasma Probe Start Height
        /// </summary>
        public static PmControl PlasmaProbeStartHeight => new PmControlUi { Id = PMID.PlasmaProbeStartHeight };

        /// <summary>
        /// Plasma Probe Start Height Inc value
        /// </summary>
        public static PmControl PlasmaProbeStartHeightIncVal => new PmControlUi { Id = PMID.PlasmaProbeStartHeightIncVal };

        /// <summary>
        /// Plasma Voltage desired
        /// </summary>
        public static PmControl PlasmaVoltageDesired => new PmControlUi { Id = PMID.PlasmaVoltageDesired };

        /// <summary>
        /// Plasma Voltage desired Inc value
        /// </summary>
        public static PmControl PlasmaVoltageDesiredIncVal => new PmControlUi { Id = PMID.PlasmaVoltageDesiredIncVal };

        /// <summary>
        /// Plasma Voltage Excess
        /// </summary>
        public static PmControl PlasmaVoltageExcess => new PmControlUi { Id = PMID.PlasmaVoltageExcess };

        /// <summary>
        /// Plasma Voltage Excess Inc value
        /// </summary>
        public static PmControl PlasmaVoltageExcessIncVal => new PmControlUi { Id = PMID.PlasmaVoltageExcessIncVal };

        /// <summary>
        /// Plasma Voltage Divider
        /// </summary>
        public static PmControl PlasmaVoltageDivider => new PmControlUi { Id = PMID.PlasmaVoltageDivider };

        /// <summary>
        /// Plasma Voltage Divider Inc value
        /// </summary>
        public static PmControl PlasmaVoltageDividerIncVal => new PmControlUi { Id = PMID.PlasmaVoltageDividerIncVal };

        /// <summary>
        /// Plasma Regulation Delay
        /// </summary>
        public static PmControl PlasmaRegulationDelay => new PmControlUi { Id = PMID.PlasmaRegulationDelay };

        /// <summary>
        /// Plasma Regulation Delay Inc value
        /// </summary>
        public static PmControl PlasmaRegulationDelayIncVal => new PmControlUi { Id = PMID.PlasmaRegulationDelayIncVal };

        /// <summary>
        /// Plasma Regulation Speed
        /// </summary>
        public static PmControl PlasmaRegulationSpeed => new PmControlUi { Id = PMID.PlasmaRegulationSpeed };

        /// <summary>
        /// Plasma Regulation Speed Inc value
        /// </summary>
        public static PmControl PlasmaRegulationSpeedIncVal => new PmControlUi { Id = PMID.PlasmaRegulationSpeedIncVal };

        /// <summary>
        /// Plasma regulation speed min
        /// </summary>
        public static PmControl PlasmaRegulationSpeedMin => new PmControlUi { Id = PMID.PlasmaRegulationSpeedMin };

        /// <summary>
        /// Plasma regulation speed min Inc value
        /// </summary>
        public static PmControl PlasmaRegulationSpeedMinIncVal => new PmControlUi { Id = PMID.PlasmaRegulationSpeedMinIncVal };

        /// <summary>
        /// Plasma Arc Slowdown Radius
        /// </summary>
        public static PmControl PlasmaArcSlowdownRadius => new PmControlUi { Id = PMID.PlasmaArcSlowdownRadius };      

        /// <summary>
        /// Plasma Arc Slowdown Percent
        /// </summary>
        public static PmControl PlasmaArcSlowdownPercent => new PmControlUi { Id = PMID.PlasmaArcSlowdownPercent };

        /// <summary>
        /// Plasma Arc Slowdown Radius Inc value
        /// </summary>
        public static PmControl PlasmaArcSlowdownRadiusIncVal => new PmControlUi { Id = PMID.PlasmaArcSlowdownRadiusIncVal };

        /// <summary>
        /// Plasma Arc Slowdown Percent Inc Val
        /// </summary>
        public static PmControl PlasmaArcSlowdownPercentIncVal => new PmControlUi { Id = PMID.PlasmaArcSlowdownPercentIncVal };

        /// <summary>
        /// Plasma Voltage Current
        /// </summary>
        public static PmControl PlasmaVoltageCurrent => new PmControlUi { Id = PMID.PlasmaVoltageCurrent };

        /// <summary>
        /// Plasma Voltage Current raw
        /// </summary>
        public static PmControl PlasmaVoltageCurrentRaw => new PmControlUi { Id = PMID.PlasmaVoltageCurrentRaw };

        /// <summary>
        /// Plasma Thc Z Correction
        /// </summary>
        public static PmControl PlasmaThcZCorrection => new PmControlUi { Id = PMID.PlasmaThcZCorrection };

        /// <summary>
        /// Thc Simulation height
        /// </summary>
        public static PmControl ThcSimulationHeight => new PmControlUi { Id = PMID.ThcSimulationHeight };

        /// <summary>
        /// Thc Simulation Feed alternate
        /// </summary>
        public static PmControl ThcSimulationFeedAlternate => new PmControlUi { Id = PMID.ThcSimulationFeedAlternate };

        /// <summary>
        /// Thc Simulation Feed
        /// </summary>
        public static PmControl ThcSimulationFeed => new PmControlUi { Id = PMID.ThcSimulationFeed };

        /// <summary>
        /// Dev Thc ConnStateId
        /// </summary>
        public static PmControl DevTHCConnStateId => new PmControlUi { Id = PMID.DevTHCConnStateId };
        
        /// <summary>
        /// Thc Delta ohmic sensor height
        /// </summary>
        public static PmControl PlasmaOhmicSensorDelta => new PmControlUi { Id = PMID.PlasmaOhmicSensorDelta };

        /// <summary>
        /// Thc All devices
        /// </summary>
        public static PmControl PlasmaThcAllDevices => new PmControlUi { Id = PMID.PlasmaThcAllDevices };

        /// <summary>
        /// Thc Selected Device
        /// </summary>
        public static PmControl PlasmaThcSelectedDevice => new PmControlUi { Id = PMID.PlasmaThcSelectedDevice };

        /// <summary>
        /// Thc Network Settings State
        /// </summary>        
        public static PmControl PlasmaDevThcNetworkSettings => new PmControlUi { Id = PMID.PlasmaDevThcNetworkSettings };

        #region PM controls for Oxy power

        /// <summary>
        /// Cutting Feed -
        /// </summary>
        public static PmControl OxyBtnCuttingFeedMinus => new PmControlUi { Id = PMID.OxyBtnCuttingFeedMinus };

        /// <summary>
        /// Cutting Feed +
        /// </summary>
        public static PmControl OxyBtnCuttingFeedPlus => new PmControlUi { Id = PMID.OxyBtnCuttingFeedPlus };

        /// <summary>
        /// Probe Feed -
        /// </summary>
        public static PmControl OxyBtnProbeFeedMinus => new PmControlUi { Id = PMID.OxyBtnProbeFeedMinus };

        /// <summary>
        /// Probe Feed +
        /// </summary>
        public static PmControl OxyBtnProbeFeedPlus => new PmControlUi { Id = PMID.OxyBtnProbeFeedPlus };

        /// <summary>
        /// Firing spark prep delay - 
        /// </summary>
        public static PmControl OxyBtnFiringSparkPrepDelayMinus => new PmControlUi
        {
            Id = PMID.OxyBtnFiringSparkPrepDelayMinus
        };

        /// <summary>
        /// Firing spark prep delay +
        /// </summary>
        public static PmControl OxyBtnFiringSparkPrepDelayPlus => new PmControlUi
        {
            Id = PMID.OxyBtnFiringSparkPrepDelayPlus
        };

        /// <summary>
        /// Firing spark delay - 
        /// </summary>
        public static PmControl OxyBtnFiringSparkDelayMinus => new PmControlUi { Id = PMID.OxyBtnFiringSparkDelayMinus };

        /// <summary>
        /// Firing spark delay +
        /// </summary>
        public static PmControl OxyBtnFiringSparkDelayPlus => new PmControlUi { Id = PMID.OxyBtnFiringSparkDelayPlus };

        /// <summary>
        /// Preheat prep delay -
        /// </summary>
        public static PmControl OxyBtnPreheatPrepDelayMinus => new PmControlUi
        {
            Id = PMID.OxyBtnPreheatPrepDelayMinus
        };

        /// <summary>
        /// Preheat prep delay +
        /// </summary>
        public static PmControl OxyBtnPreheatPrepDelayPlus => new PmControlUi
        {
            Id = PMID.OxyBtnPreheatPrepDelayPlus
        };

        /// <summary>
        /// Preheat delay -
        /// </summary>
        public static PmControl OxyBtnPreheatDelayMinus => new PmControlUi { Id = PMID.OxyBtnPreheatDelayMinus };

        /// <summary>
        /// Preheat delay +
        /// </summary>
        public static PmControl OxyBtnPreheatDelayPlus => new PmControlUi { Id = PMID.OxyBtnPreheatDelayPlus };

        /// <summary>
        /// Cutting prep delay -
        /// </summary>
        public static PmControl OxyBtnCuttingPrepDelayMinus => new PmControlUi
        {
            Id = PMID.OxyBtnCuttingPrepDelayMinus
        };

        /// <summary>
        /// Cutting prep delay +
        /// </summary>
        public static PmControl OxyBtnCuttingPrepDelayPlus => new PmControlUi
        {
            Id = PMID.OxyBtnCuttingPrepDelayPlus
        };

        /// <summary>
        /// Cutoff delay -
        /// </summary>
        public static PmControl OxyBtnCutOffDelayMinus => new PmControlUi { Id = PMID.OxyBtnCutOffDelayMinus };

        /// <summary>
        /// Cutoff delay +
        /// </summary>
        public static PmControl OxyBtnCutOffDelayPlus => new PmControlUi { Id = PMID.OxyBtnCutOffDelayPlus };

        /// <summary>
        /// Preheat off delay -
        /// </summary>
        public static PmControl OxyBtnPreheatOffDelayMinus => new PmControlUi
        {
            Id = PMID.OxyBtnPreheatOffDelayMinus
        };

        /// <summary>
        /// Preheat off delay +
        /// </summary>
        public static PmControl OxyBtnPreheatOffDelayPlus => new PmControlUi
        {
            Id = PMID.OxyBtnPreheatOffDelayPlus
        };

        /// <summary>
        /// Cutting Height (mm) -
        /// </summary>
        public static PmControl OxyBtnCuttingHeightMinus => new PmControlUi
        {
            Id = PMID.OxyBtnCuttingHeightMinus
        };

        /// <summary>
        /// Cutting Height (mm) +
        /// </summary>
        public static PmControl OxyBtnCuttingHeightPlus => new PmControlUi
        {
            Id = PMID.OxyBtnCuttingHeightPlus
        };

        /// <summary>
        /// Rapid Height (mm) -
        /// </summary>
        public static PmControl OxyBtnRapidHeightMinus => new PmControlUi
        {
            Id = PMID.OxyBtnRapidHeightMinus
        };

        /// <summary>
        /// Rapid Height (mm) +
        /// </summary>
        public static PmControl OxyBtnRapidHeightPlus => new PmControlUi
        {
            Id = PMID.OxyBtnRapidHeightPlus
        };

        /// <summary>
        /// Probe Radius (mm) -
        /// </summary>
        public static PmControl OxyBtnProbeRadiusMinus => new PmControlUi
        {
            Id = PMID.OxyBtnProbeRadiusMinus
        };

        /// <summary>
        /// Probe Radius (mm) +
        /// </summary>
        public static PmControl OxyBtnProbeRadiusPlus => new PmControlUi
        {
            Id = PMID.OxyBtnProbeRadiusPlus
        };

        /// <summary>
        /// Nozzle Height (mm) -
        /// </summary>
        public static PmControl OxyBtnNozzleHeightMinus => new PmControlUi
        {
            Id = PMID.OxyBtnNozzleHeightMinus
        };

        /// <summary>
        /// Nozzle Height (mm) +
        /// </summary>
        public static PmControl OxyBtnNozzleHeightPlus => new PmControlUi
        {
            Id = PMID.OxyBtnNozzleHeightPlus
        };

        /// <summary>
        /// Probe Start Height (mm) -
        /// </summary>
        public static PmControl OxyBtnProbeStartHeightMinus => new PmControlUi
        {
            Id = PMID.OxyBtnProbeStartHeightMinus
        };

        /// <summary>
        /// Probe Start Height (mm) +
        /// </summary>
        public static PmControl OxyBtnProbeStartHeightPlus => new PmControlUi
        {
            Id = PMID.OxyBtnProbeStartHeightPlus
        };

        /// <summary>
        /// Voltage Regulation Main Delay -
        /// </summary>
        public static PmControl OxyBtnRegDelayMinus => new PmControlUi
        {
            Id = PMID.OxyBtnRegDelayMinus
        };

        /// <summary>
        /// Voltage Regulation Main Delay +
        /// </summary>
        public static PmControl OxyBtnRegDelayPlus => new PmControlUi
        {
            Id = PMID.OxyBtnRegDelayPlus
        };

        /// <summary>
        /// Voltage Regulation Main Speed -
        /// </summary>
        public static PmControl OxyBtnRegSpeedMinus => new PmControlUi { Id = PMID.OxyBtnRegSpeedMinus };

        /// <summary>
        /// Voltage Regulation Main Speed +
        /// </summary>
        public static PmControl OxyBtnRegSpeedPlus => new PmControlUi { Id = PMID.OxyBtnRegSpeedPlus };

        /// <summary>
        /// Every read of this property builds a new PmControlUi, because the arrow body runs again
        /// on each access. Two reads give two different objects, so anything set on one is not seen
        /// through the other. Read it once and keep the reference when the same control must be
        /// shared. This holds for every member of this class.
        /// </summary>
        public static PmControl OxyBtnSetTorch => new PmControlUi
        {
            Id = PMID.OxyBtnSetTorch
        };

        /// <summary>
        /// Returned as the PmControl base type, although the object is a PmControlUi. Callers that
        /// need PmControlUi members have to cast. The only state set here is Id, taken from
        /// PMID.OxyBtnSetRegUsed; every other member keeps whatever default PmControlUi gives it.
        /// </summary>
        public static PmControl OxyBtnSetRegUsed => new PmControlUi
        {
            Id = PMID.OxyBtnSetRegUsed
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnProbeStart. Because the property is static and returns a
        /// new object each time, there is no shared instance to reset or dispose. Code that
        /// compares controls by reference sees a mismatch between two reads, so compare by Id
        /// instead.
        /// </summary>
        public static PmControl OxyBtnProbeStart => new PmControlUi
        {
            Id = PMID.OxyBtnProbeStart
        };

        /// <summary>
        /// Turn Preheat  Off/On
        /// </summary>
        public static PmControl OxyBtnSetPreheat => new PmControlUi
        {
            Id = PMID.OxyBtnSetPreheat
        };

        /// <summary>
        /// Turn Igniter Off/On
        /// </summary>
        public static PmControl OxyBtnSetIgniter => new PmControlUi
        {
            Id = PMID.OxyBtnSetIgniter
        };

        /// <summary>
        /// Keep Preheat Off/On
        /// </summary>
        public static PmControl OxyBtnSetKeepPreheat => new PmControlUi
        {
            Id = PMID.OxyBtnSetKeepPreheat
        };

        /// <summary>
        /// Keep Igniter Off/On
        /// </summary>
        public static PmControl OxyBtnSetKeepIgniter => new PmControlUi
        {
            Id = PMID.OxyBtnSetKeepIgniter
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnUpOutput, the counterpart of OxyBtnDownOutput below. Each
        /// pair here differs only in the PMID value it copies. Renaming or reordering a PMID entry
        /// silently changes which machine parameter the screen control drives, because nothing else
        /// ties the two together.
        /// </summary>
        public static PmControl OxyBtnUpOutput => new PmControlUi
        {
            Id = PMID.OxyBtnUpOutput
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnDownOutput. Like the other members, it is recreated on
        /// every access. If a binding re-reads the property, the new object starts again from
        /// PmControlUi defaults, with only Id set.
        /// </summary>
        public static PmControl OxyBtnDownOutput => new PmControlUi
        {
            Id = PMID.OxyBtnDownOutput
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnAbortPreheatWithTraining, which is kept apart from
        /// OxyBtnAbortPreheat below. The two carry different identifiers, so each reaches its own
        /// machine parameter and one does not stand in for the other.
        /// </summary>
        public static PmControl OxyBtnAbortPreheatWithTraining => new PmControlUi
        {
            Id = PMID.OxyBtnAbortPreheatWithTraining
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnAbortPreheat. Only the Id differs from
        /// OxyBtnAbortPreheatWithTraining above, so the two must stay bound to different PMID
        /// values.
        /// </summary>
        public static PmControl OxyBtnAbortPreheat => new PmControlUi
        {
            Id = PMID.OxyBtnAbortPreheat
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnSetManualPreheatMode. The object is built by an object
        /// initializer, so Id is assigned after the PmControlUi constructor has run. Anything the
        /// constructor does cannot see this Id yet.
        /// </summary>
        public static PmControl OxyBtnSetManualPreheatMode => new PmControlUi
        {
            Id = PMID.OxyBtnSetManualPreheatMode
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnIncreasePreheatTime. The class is partial, so the same
        /// property name must not be declared in another part of PmControls, or the build fails.
        /// </summary>
        public static PmControl OxyBtnIncreasePreheatTime => new PmControlUi
        {
            Id = PMID.OxyBtnIncreasePreheatTime
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnActiveOutput. Like every member here, it is a fresh object
        /// per read, so caching it in a field is what makes later reads share state.
        /// </summary>
        public static PmControl OxyBtnActiveOutput => new PmControlUi
        {
            Id = PMID.OxyBtnActiveOutput
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnRegUpManual, paired with OxyBtnRegDownManual below. Keep
        /// the two identifiers distinct, so the up and down requests reach separate parameters.
        /// </summary>
        public static PmControl OxyBtnRegUpManual => new PmControlUi
        {
            Id = PMID.OxyBtnRegUpManual
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnRegDownManual, the counterpart of OxyBtnRegUpManual above.
        /// </summary>
        public static PmControl OxyBtnRegDownManual => new PmControlUi
        {
            Id = PMID.OxyBtnRegDownManual
        };

        /// <summary>
        /// Minus control for the oxy arc slowdown radius, linked to
        /// PMID.OxyBtnArcSlowdownRadiusMinus. It follows the same minus/plus pattern as the other
        /// Oxy buttons. The control only carries the identifier; any step size or limits live
        /// outside this class.
        /// </summary>
        public static PmControl OxyBtnArcSlowdownRadiusMinus => new PmControlUi
        {
            Id = PMID.OxyBtnArcSlowdownRadiusMinus
        };

        /// <summary>
        /// Plus control for the oxy arc slowdown radius, linked to
        /// PMID.OxyBtnArcSlowdownRadiusPlus. Swapping it with the minus entry above would invert
        /// the button's direction without any compile error.
        /// </summary>
        public static PmControl OxyBtnArcSlowdownRadiusPlus => new PmControlUi
        {
            Id = PMID.OxyBtnArcSlowdownRadiusPlus
        };

        /// <summary>
        /// Minus control for the oxy arc slowdown percent, linked to
        /// PMID.OxyBtnArcSlowdownPercentMinus. Keep it distinct from the radius pair above; both
        /// pairs share the ArcSlowdown prefix, so a mix-up is easy to miss.
        /// </summary>
        public static PmControl OxyBtnArcSlowdownPercentMinus => new PmControlUi
        {
            Id = PMID.OxyBtnArcSlowdownPercentMinus
        };

        /// <summary>
        /// Plus control for the oxy arc slowdown percent, linked to
        /// PMID.OxyBtnArcSlowdownPercentPlus.
        /// </summary>
        public static PmControl OxyBtnArcSlowdownPercentPlus => new PmControlUi
        {
            Id = PMID.OxyBtnArcSlowdownPercentPlus
        };

        /// <summary>
        /// Control linked to PMID.OxyBtnTurnAllGasOutputs. It is a single control, not a minus/plus
        /// pair, and is recreated on each access like the rest.
        /// </summary>
        public static PmControl OxyBtnTurnAllGasOutputs => new PmControlUi
        {
            Id = PMID.OxyBtnTurnAllGasOutputs
        };

        /// <summary>
        /// XY Nozzle Movement enabled
        /// </summary>
        public static PmControl OxyLedMoveEna => new PmControlUi
        {
            Id = PMID.OxyLedMoveEna
        };

        /// <summary>
        /// Voltage Regulation Main is enabled
        /// </summary>
        public static PmControl OxyLedRegEna => new PmControlUi
        {
            Id = PMID.OxyLedRegEna
        };

        /// <summary>
        /// Turn Probe Up
        /// </summary>
        public static PmControl OxyLedUp => new PmControlUi
        {
            Id = PMID.OxyLedUp
        };

        /// <summary>
        /// Turn Probe Down
        /// </summary>
        public static PmControl OxyLedDown => new PmControlUi
        {
            Id = PMID.OxyLedDown
        };

        /// <summary>
        /// Server is Online
        /// </summary>
        public static PmControl OxyLedOnline => new PmControlUi
        {
            Id = PMID.OxyLedOnline
        };

        /// <summary>
        /// Turn Igniter On
        /// </summary>
        public static PmControl OxyLedIgniterOn => new PmControlUi
        {
            Id = PMID.OxyLedIgniterOn
        };

        /// <summary>
        /// Turn Prehetat on
        /// </summary>
        public static PmControl OxyLedPreheatOn => new PmControlUi
        {
            Id = PMID.OxyLedPreheatOn
        };

        /// <summary>
        /// Turn cutting on
        /// </summary>
        public static PmControl OxyLedCuttingOn => new PmControlUi
        {
            Id = PMID.OxyLedCuttingOn
        };

        /// <summary>
        /// Igniter changed
        /// </summary>
        public static PmControl OxyLedIgniterChg => new PmControlUi
        {
            Id = PMID.OxyLedIgniterChg
        };

        /// <summary>
        /// Preheat changed
        /// </summary>
        public static PmControl OxyLedPreheatChg => new PmControlUi
        {
            Id = PMID.OxyLedPreheatChg
        };

        /// <summary>
        /// Cutting changed
        /// </summary>
        public static PmControl OxyLedCuttingChg => new PmControlUi
        {
            Id = PMID.OxyLedCuttingChg
        };

        /// <summary>
        /// Preheat in progress
        /// </summary>
        public static PmControl OxyLedPreheatInProgress => new PmControlUi
        {
            Id = PMID.OxyLedPreheatInProgress
        };

        /// <summary>
        /// Cutting Feed
        /// </summary>
        public static PmControl OxyCuttingFeed => new PmControlUi
        {
            Id = PMID.OxyCuttingFeed
        };

        /// <summary>
        /// Cutting Feed incremental control
        /// </summary>
        public static PmControl OxyCuttingFeedIncVal => new PmControlUi { Id = PMID.OxyCuttingFeedIncVal };

        /// <summary>
        /// Probe Feed
        /// </summary>
        public static PmControl OxyProbeFeed => new PmControlUi
        {
            Id = PMID.OxyProbeFeed
        };

        /// <summary>
        /// Probe Feed incremental control
        /// </summary>
        public static PmControl OxyProbeFeedIncVal => new PmControlUi { Id = PMID.OxyProbeFeedIncVal };

        /// <summary>
        /// Preheat Delay
        /// </summary>
        public static PmControl OxyPreheatDelay => new PmControlUi { Id = PMID.OxyPreheatDelay };

        /// <summary>
        /// Preheat Delay incremenstal control
        /// </summary>
        public static PmControl OxyPreheatDelayIncVal => new PmControlUi { Id = PMID.OxyPreheatDelayIncVal };

        /// <summary>
        /// Preheat Time
        /// </summary>
        public static PmControl OxyBurningDelay => new PmControlUi { Id = PMID.OxyBurningDelay };

        /// <summary>
        /// Cutting Prep Delay incremenstal control
        /// </summary>
        public static PmControl OxyCuttingPrepDelayIncVal => new PmControlUi
        {
            Id = PMID.OxyCuttingPrepDelayIncVal
        };

        /// <summary>
        /// Cutoff Delay
        /// </summary>
        public static PmControl OxyCutOffDelay => new PmControlUi { Id = PMID.OxyCutOffDelay };

        /// <summary>
        /// Cutoff Delay incremental control
        /// </summary>
        public static PmControl OxyCutOffDelayIncVal => new PmControlUi { Id = PMID.OxyCutOffDelayIncVal };

        /// <summary>
        /// Off Preheat Delay
        /// </summary>
        public static PmControl OxyPreheatOffDelay => new PmControlUi { Id = PMID.OxyPreheatOffDelay };

        /// <summary>
        /// Off Preheat Delay incremental control
        /// </summary>
        public static PmControl OxyPreheatOffDelayIncVal => new PmControlUi
        {
            Id = PMID.OxyPreheatOffDelayIncVal
        };

        /// <summary>
        /// Cutting Height (mm)
        /// </summary>
        public static PmControl OxyCuttingHeight => new PmControlUi
        {
            Id = PMID.OxyCuttingHeight
        };

        /// <summary>
        /// Cutting Height (mm) incremental control
        /// </summary>
        public static PmControl OxyCuttingHeightIncVal => new PmControlUi
        {
            Id = PMID.OxyCuttingHeightIncVal
        };

        /// <summary>
        /// Rapid Height (mm)
        /// </summary>
        public static PmControl OxyRapidHeight => new PmControlUi
        {
            Id = PMID.OxyRapidHeight
        };

        /// <summary>
        /// Rapid Height (mm) incremental control
        /// </summary>
        public static PmControl OxyRapidHeightIncVal => new PmControlUi
        {
            Id = PMID.OxyRapidHeightIncVal
        };

        /// <summary>
        /// Probe Radius (mm)
        /// </summary>
        public static PmControl OxyProbeRadius => new PmControlUi
        {
            Id = PMID.OxyProbeRadius
        };

        /// <summary>
        /// Probe Radius (mm) incremental control
        /// </summary>
        public static PmControl OxyProbeRadiusIncVal => new PmControlUi
        {
            Id = PMID.OxyProbeRadiusIncVal
        };

        /// <summary>
        /// Nozzle Height (mm)
        /// </summary>
        public static PmControl OxyNozzleHeight => new PmControlUi
        {
            Id = PMID.OxyNozzleHeight
        };

        /// <summary>
        /// Nozzle Height (mm) incremental control
        /// </summary>
        public static PmControl OxyNozzleHeightIncVal => new PmControlUi
        {
            Id = PMID.OxyNozzleHeightIncVal
        };

        /// <summary>
        /// Oxy Mode
        /// </summary>
        public static PmControl OxyMode => new PmControlUi { Id = PMID.OxyMode };

        /// <summary>
        /// Probe Start Height (mm)
        /// </summary>
        public static PmControl OxyProbeStartHeight => new PmControlUi
        {
            Id = PMID.OxyProbeStartHeight
        };

        /// <summary>
        /// Probe Start Height (mm) incremental control
        /// </summary>
        public static PmControl OxyProbeStartHeightIncVal => new PmControlUi
        {
            Id = PMID.OxyProbeStartHeightIncVal
        };

        /// <summary>
        /// Voltage Regulation Main Delay
        /// </summary>
        public static PmControl OxyRegDelay => new PmControlUi { Id = PMID.OxyRegDelay };

        /// <summary>
        /// Voltage Regulation Main Delay incremental control
        /// </summary>
        public static PmControl OxyRegDelayIncVal => new PmControlUi { Id = PMID.OxyRegDelayIncVal };

        /// <summary>
        /// Voltage Regulation Main Speed
        /// </summary>
        public static PmControl OxyRegSpeed => new PmControlUi { Id = PMID.OxyRegSpeed };
        #endregion
    }
}
