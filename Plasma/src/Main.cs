/*
 * Connects the plasma module to the host application. Initialize sets up the module's view models,
 * gives the host the set of control IDs through PmControlsReady, and merges the language, theme
 * and style resources. Execute then takes the view models from the SimpleIoc default container and
 * links the settings events between them. It registers five of them with MainCore as
 * control-action publishers and six objects as controls-updated subscribers, and puts a new main
 * view into the host window's ModuleContent slot. Deactivate undoes each of those subscriptions
 * and registrations, then cleans up the locator; it looks the objects up again from the container,
 * so Cleanup has to come last. Settings applied in the configuration view model are reported back
 * to the host through ModuleSettingsUpdated.
 */
using GalaSoft.MvvmLight.Ioc;
using Plasma.ViewModels;
using Plasma.ViewModels.Settings;
using Plasma.Views;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.ViewModels;
using Common.Resources.Languages;

namespace Plasma
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Common;
    using Common.Collections;
    using Common.EventArgs;
    using Common.Helpers.Methods;
    using Common.Resources;
    using Common.Themes;
    using Shared.Enumerations;
    using Ui.Models;

    ///<summary>Plasma module class</summary>
    public class Main : IModule
    {
        /// <summary>
        /// Static and readonly, so it holds the same value for the whole lifetime of the module.
        /// GetModuleType returns it unchanged, which means the host gets ModuleType.Plasma from
        /// every call.
        /// </summary>
        private static readonly ModuleType Type = ModuleType.Plasma;
        /// <summary>
        /// The six axes X, Y, Z, A, B and C, in that order. GetSupportedAxes returns this array
        /// itself rather than a copy. readonly only stops the field from being reassigned, not its
        /// elements from being changed. So if a caller overwrites an element, every later caller
        /// sees the changed array.
        /// </summary>
        private static readonly Axis[] AxesList = new[] { Axis.X, Axis.Y, Axis.Z, Axis.A, Axis.B, Axis.C };

        /// <summary>
        ///     Event is raised when PmControls container is ready to be filled with data
        /// </summary>
        public event EventHandler<EventArgs<HashSet<CompositeID>>> PmControlsReady;

        /// <summary>
        ///     Event is raised when module request the host application to update appropriate global setting
        /// </summary>
        public event EventHandler<SettingsUpdatedEventArgs> ModuleSettingsUpdated;
        ///<summary>
        /// Initialize method. Called only once during the module lifetime, before call <see cref="Execute(object[])"/> method.
        ///</summary>
        public void Initialize()
        {
            // The locator's static constructor registers the module's view models, which Execute
            // resolves.
            new PlasmaViewModelLocator();

            // Builds the ID set and raises PmControlsReady here, during Initialize. This is the
            // only place in the class that raises that event, so a host handler attached after
            // Initialize has run never receives the set.
            RegisterPlasmaIDs();

            // Merges this module's language resources into the host's localization manager, which
            // loads them for the current culture.
            SimpleIoc.Default.GetInstance<LocalizationManager>().MergeResources(LanguageData.LanguageTemplatesList);

            // Theme resources go to the theme manager, just as the language templates above go to
            // the localization manager. The style files below are the only resources written
            // straight into the application resources.
            SimpleIoc.Default.GetInstance<ThemeManager>().MergeResources(ThemeData.AvailableThemesList);

            // Style resources go straight into the application-wide resources. After this call
            // they can be looked up anywhere in the application, not only in this module.
            ResourceManager.Instance.MergeToApplicationResources(ResourceData.FileResourcesList);
        }

        ///<summary>
        /// Execute method provide application internal interface to execute module. It is called by main application once during initialization, when all systems are ready.
        ///</summary>
        ///<param name="args"></param>
        public void Execute(object[] args)
        {
            // Read once and used for every registration below. Deactivate reads MainCore.Instance
            // again and unregisters from that object, so each register/unregister pair only
            // matches if both reads give the same core.
            var core = MainCore.Instance;

            // GetInstance without a key returns the SimpleIoc container's cached default instance
            // for a registered type. These are therefore the same objects the locator set up in
            // Initialize, and the same ones Deactivate looks up later to detach.
            var configurationVM = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
            // The plasma settings view model is wired three ways below: it handles
            // SettingsUpdated, publishes control actions into the core, and subscribes to control
            // updates from the core.
            var plasmaSettingsVM = SimpleIoc.Default.GetInstance<PlasmaSettingsViewModel>();
            // The ohmic sensor settings view model is only hooked to SettingsUpdated. It is not
            // registered with the core as either publisher or subscriber.
            var ohmicSensorSettingsVM = SimpleIoc.Default.GetInstance<OhmicSensorSettingsViewModel>();
            // The plasma main window view model handles the host window's child window requests.
            // It is also registered with the core on both the publisher side and the subscriber
            // side.
            var plasmaMainWindowVM = SimpleIoc.Default.GetInstance<PlasmaMainWindowViewModel>();
            // The host's main window view model. It is resolved here only as the source of the
            // ChildModuleWindowRequested event.
            var mainWindowVM = SimpleIoc.Default.GetInstance<MainWindowViewModel>();

            // global controls data source
            configurationVM.SettingsUpdated += plasmaSettingsVM.SettingsUpdatedEventHandler;
            // A second handler on the same SettingsUpdated event. Whenever the configuration view
            // model raises it, the ohmic sensor settings are notified as well as the plasma
            // settings handler attached just above.
            configurationVM.SettingsUpdated += ohmicSensorSettingsVM.SettingsUpdatedEventHandler;
            // Sends the host main window's child module window requests to the plasma main window
            // view model. Deactivate removes exactly this source and handler pair.
            mainWindowVM.ChildModuleWindowRequested += plasmaMainWindowVM.DoCloseChildModulRequestedEventHandler;

            // control layer
            core.RegisterControlActionEventPublisher(plasmaMainWindowVM);
            // No local variable is kept for this view model, because the container returns the
            // same cached object on each call. The instance registered here is therefore the one
            // Deactivate later passes to UnregisterControlActionEventPublisher.
            core.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<MoveParamsViewModel>());
            // The regulation parameters view model is registered as a publisher here and as a
            // subscriber in the data layer block.
            core.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<RegulationParamsViewModel>());
            // The working process view model is handled the same way: it publishes control actions
            // here and subscribes to control updates below.
            core.RegisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<WorkingProcessViewModel>());
            // Publisher side of the plasma settings view model. The same object is also a
            // subscriber below, so it both sends control actions into the core and receives
            // control updates from it.
            core.RegisterControlActionEventPublisher(plasmaSettingsVM);

            // data layer
            core.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<PlasmaClientVisualState>());
            // Six objects subscribe in total: the visual state on the line above, then the five
            // view models that were registered as publishers, in the same order.
            core.RegisterControlsUpdatedEventSubscriber(plasmaMainWindowVM);
            // Resolved again from the container, so this is the same move parameters object that
            // was registered as a publisher above.
            core.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<MoveParamsViewModel>());
            core.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<RegulationParamsViewModel>());
            core.RegisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<WorkingProcessViewModel>());
            // The last subscriber. Deactivate removes the subscribers in this same order, so each
            // registration can be checked against its removal line by line.
            core.RegisterControlsUpdatedEventSubscriber(plasmaSettingsVM);

            // The host is told of the module's settings once they are applied.
            configurationVM.SettingsApplying += this.HandleSettingsApplying;

            // The host's main window has a slot for the module's main view.
            var moduleContent = Application.Current.MainWindow?.FindName("ModuleContent") as ContentControl;
            // moduleContent is null if MainWindow is null, if FindName finds no element with that
            // name, or if the element is not a ContentControl. In any of these cases the view is
            // not placed, while all the event links and core registrations made above stay in
            // effect.
            if (moduleContent != null)
            {
                // A new main view is built on each call to Execute. Setting Content replaces
                // whatever the slot showed before, so only the latest view is displayed.
                moduleContent.Content = new mwUserControl();
            }
        }

        /// <summary>
        /// Reverses Execute. It detaches each event subscription and removes each core registration
        /// that Execute made, grouped the same way, and only then cleans up the view model locator.
        /// </summary>
        public void Deactivate()
        {
            #region init

            // Read again rather than kept in a field from Execute. The unregistrations below only
            // match if this gives the core that Execute registered with.
            var core = MainCore.Instance;

            // Resolved again from the container instead of being kept from Execute. These are the
            // objects Execute wired only while the container still holds the same default
            // instances, which is why PlasmaViewModelLocator.Cleanup runs at the very end.
            var configurationVM = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
            var plasmaSettingsVM = SimpleIoc.Default.GetInstance<PlasmaSettingsViewModel>();
            var ohmicSensorSettingsVM = SimpleIoc.Default.GetInstance<OhmicSensorSettingsViewModel>();
            var plasmaMainWindowVM = SimpleIoc.Default.GetInstance<PlasmaMainWindowViewModel>();
            // Resolved only so that the child module window handler attached in Execute can be
            // detached.
            var mainWindowVM = SimpleIoc.Default.GetInstance<MainWindowViewModel>();

            // global controls data source
            configurationVM.SettingsUpdated -= plasmaSettingsVM.SettingsUpdatedEventHandler;
            // Removal needs the same source and the same handler as the subscription in Execute.
            // After this line, the ohmic sensor settings no longer receive SettingsUpdated.
            configurationVM.SettingsUpdated -= ohmicSensorSettingsVM.SettingsUpdatedEventHandler;
            // An event holds a delegate that points at its handler's target. Until this removal,
            // the host's main window view model keeps the plasma main window view model reachable
            // and keeps calling its handler on child window requests.
            mainWindowVM.ChildModuleWindowRequested -= plasmaMainWindowVM.DoCloseChildModulRequestedEventHandler;

            #endregion

            // control layer
            core.UnregisterControlActionEventPublisher(plasmaMainWindowVM);
            // Publishers are removed in the same order they were registered, using the same cached
            // instances resolved from the container.
            core.UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<MoveParamsViewModel>());
            core.UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<RegulationParamsViewModel>());
            core.UnregisterControlActionEventPublisher(SimpleIoc.Default.GetInstance<WorkingProcessViewModel>());
            // The plasma settings view model is the fifth and last publisher removed, matching the
            // five publisher registrations in Execute.
            core.UnregisterControlActionEventPublisher(plasmaSettingsVM);

            // data layer
            core.UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<PlasmaClientVisualState>());
            // Subscriber side, removed in registration order. The visual state was removed just
            // above, and the five view models follow.
            core.UnregisterControlsUpdatedEventSubscriber(plasmaMainWindowVM);
            core.UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<MoveParamsViewModel>());
            core.UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<RegulationParamsViewModel>());
            core.UnregisterControlsUpdatedEventSubscriber(SimpleIoc.Default.GetInstance<WorkingProcessViewModel>());
            // The plasma settings view model leaves the subscriber list last. This completes the
            // six removals that match the six subscriber registrations in Execute.
            core.UnregisterControlsUpdatedEventSubscriber(plasmaSettingsVM);

            // A method group creates a new delegate, but delegates compare equal by target and
            // method, so this removes the handler Execute added. After this, later settings
            // applies no longer reach the host through HandleSettingsApplying.
            configurationVM.SettingsApplying -= this.HandleSettingsApplying;

            // Runs after every detach above, because each detach looks up its object through
            // SimpleIoc. After the locator is cleaned up, those lookups can no longer be relied on
            // to return the instances Execute wired.
            PlasmaViewModelLocator.Cleanup();
        }

        /// <summary>
        /// Returns the static Type field, so the result does not depend on whether Initialize or
        /// Execute has run.
        /// </summary>
        public ModuleType GetModuleType()
        {
            return Type;
        }

        public string GetId()
        {
            // The id the host's module table knows this module by.
            return ModuleManager.PlasmaModuleId;
        }

        /// <summary>
        /// The result is the same whether or not Initialize, Execute or Deactivate has run, and is
        /// not read from any configuration.
        /// </summary>
        public Axis[] GetSupportedAxes()
        {
            return AxesList;
        }

        /// <summary>
        /// Builds a new set of control IDs on each call and passes it to the host through
        /// PmControlsReady. Because it is a HashSet, an entry equal to one already added is dropped
        /// without error, so the host can receive fewer IDs than there are lines in the list.
        /// </summary>
        private void RegisterPlasmaIDs()
        {
            // Every control ID this module reads or drives must be in this set. An ID left out is
            // not part of what PmControlsReady hands to the host. The subscription asks for the
            // values in this order, so the periphs come before the configuration read with them.
            var pmControlCi = new HashSet<CompositeID>
                {
                    // The values the Ui's own panels show (spindle and coolant, tool, feed sync, rapid).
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
                    PMID.RrCurMinuteId,
                    PMID.RrCurRevId,
                    PMID.RrMinId,
                    PMID.RrNormalId,
                    PMID.RrMaxId,
                    PMID.BtnRrPlus,
                    PMID.BtnRrMinus,
                    PMID.BtnRrMin,
                    PMID.BtnRrMax,
                    PMID.BtnGcodeRewindId,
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
                    PMID.Periphs,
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
                    PMID.PlasmaLedThcMoveEnable,
                    PMID.PlasmaLedThcRegEnable,
                    PMID.PlasmaLedThcTorchOn,
                    PMID.PlasmaLedThcArcOk,
                    PMID.PlasmaLedThcUp,
                    PMID.PlasmaLedThcDown,
                    PMID.PlasmaLedThcPierced,
                    PMID.PlasmaLedThcOnline,
                    PMID.PlasmaLedThcPlcmOnline,
                    PMID.PlasmaLedThcVoltageAutoSnapEnable,
                    PMID.PlasmaLedThcLockedFeed,
                    PMID.PlasmaLedThcLockedVoltage,
                    PMID.PlasmaLedThcLockedCode,
                    PMID.PlasmaLedThcLockedLimits,
                    PMID.PlasmaLedThcLockedReg,
                    PMID.PlasmaThcAllDevices,
                    PMID.PlasmaThcSelectedDevice,
                    PMID.PlasmaDevThcNetworkSettings,
                    PMID.CurrentModuleTypeId,
                    PMID.DevTHCConnStateId,
                    PMID.PlasmaVoltageCurrent,
                    PMID.PlasmaVoltageCurrentRaw,
                    PMID.PlasmaThcZCorrection,
                    PMID.ThcSimulationHeight,
                    PMID.ThcSimulationFeedAlternate,
                    PMID.ThcSimulationFeed,
                    PMID.BtnUseSimulationFeedPrimary,
                    PMID.BtnUseSimulationFeedAlternate,
                    PMID.PlasmaCuttingFeed,
                    PMID.PlasmaCuttingFeedIncVal,
                    PMID.PlasmaProbeFeed,
                    PMID.PlasmaProbeFeedIncVal,
                    PMID.PlasmaPierceHeight,
                    PMID.PlasmaPierceHeightIncVal,
                    PMID.PlasmaPierceDelay,
                    PMID.PlasmaPierceDelayIncVal,
                    PMID.PlasmaCuttingHeight,
                    PMID.PlasmaCuttingHeightIncVal,
                    PMID.PlasmaSmartBurnHeight,
                    PMID.PlasmaSmartBurnHeightIncVal,
                    PMID.PlasmaRapidHeight,
                    PMID.PlasmaRapidHeightIncVal,
                    PMID.PlasmaProbeRadius,
                    PMID.PlasmaProbeRadiusIncVal,
                    PMID.PlasmaNozzleHeight,
                    PMID.PlasmaNozzleHeightIncVal,
                    PMID.PlasmaDurationArcTransfer,
                    PMID.PlasmaDurationArcTransferIncVal,
                    PMID.PlasmaVoltageDesired,
                    PMID.PlasmaVoltageDesiredIncVal,
                    PMID.PlasmaVoltageExcess,
                    PMID.PlasmaVoltageExcessIncVal,
                    PMID.PlasmaVoltageDivider,
                    PMID.PlasmaVoltageDividerIncVal,
                    PMID.PlasmaRegulationDelay,
                    PMID.PlasmaRegulationDelayIncVal,
                    PMID.PlasmaRegulationSpeed,
                    PMID.PlasmaRegulationSpeedIncVal,
                    PMID.PlasmaRegulationSpeedMin,
                    PMID.PlasmaRegulationSpeedMinIncVal,
                    PMID.PipeDiameterId,
                    PMID.PipeDiameterIncValId,
                    PMID.PipeMaxValueId,
                    PMID.PlasmaArcSlowdownRadius,
                    PMID.PlasmaArcSlowdownPercent,
                    PMID.PlasmaArcSlowdownRadiusIncVal,
                    PMID.PlasmaArcSlowdownPercentIncVal,
                    PMID.TokenPinStatesId,
                    PMID.PlasmaBtnCuttingFeedMinus,
                    PMID.PlasmaBtnCuttingFeedPlus,
                    PMID.PlasmaBtnProbeFeedMinus,
                    PMID.PlasmaBtnProbeFeedPlus,
                    PMID.PlasmaBtnPierceHeightMinus,
                    PMID.PlasmaBtnPierceHeightPlus,
                    PMID.PlasmaBtnPierceDelayMinus,
                    PMID.PlasmaBtnPierceDelayPlus,
                    PMID.PlasmaBtnCuttingHeightMinus,
                    PMID.PlasmaBtnCuttingHeightPlus,
                    PMID.PlasmaBtnSmartBurnHeightMinus,
                    PMID.PlasmaBtnSmartBurnHeightPlus,
                    PMID.PlasmaBtnRapidHeightMinus,
                    PMID.PlasmaBtnRapidHeightPlus,
                    PMID.PlasmaBtnProbeRadiusMinus,
                    PMID.PlasmaBtnProbeRadiusPlus,
                    PMID.PlasmaBtnNozzleHeightMinus,
                    PMID.PlasmaBtnNozzleHeightPlus,
                    PMID.PlasmaBtnDurationArcTransferMinus,
                    PMID.PlasmaBtnDurationArcTransferPlus,
                    PMID.PlasmaBtnVoltageDesiredMinus,
                    PMID.PlasmaBtnVoltageDesiredPlus,
                    PMID.PlasmaBtnVoltageExcessMinus,
                    PMID.PlasmaBtnVoltageExcessPlus,
                    PMID.PlasmaBtnVoltageDividerMinus,
                    PMID.PlasmaBtnVoltageDividerPlus,
                    PMID.PlasmaBtnRegulationDelayMinus,
                    PMID.PlasmaBtnRegulationDelayPlus,
                    PMID.PlasmaBtnRegulationSpeedMinus,
                    PMID.PlasmaBtnRegulationSpeedPlus,
                    PMID.PlasmaBtnRegulationSpeedMinMinus,
                    PMID.PlasmaBtnRegulationSpeedMinPlus,
                    PMID.BtnPipeDiameterMinusId,
                    PMID.BtnPipeDiameterPlusId,
                    PMID.PlasmaBtnArcSlowdownRadiusMinus,
                    PMID.PlasmaBtnArcSlowdownRadiusPlus,
                    PMID.PlasmaBtnArcSlowdownPercentMinus,
                    PMID.PlasmaBtnArcSlowdownPercentPlus,
                    PMID.PlasmaBtnSetTorch,
                    PMID.PlasmaBtnSetArcOkUsed,
                    PMID.PlasmaBtnSetRegulationUsed,
                    PMID.PlasmaBtnProbeStart,
                    PMID.PlasmaBtnVoltageAutoCapture,
                    PMID.PlasmaBtnMoveTorchUp,
                    PMID.PlasmaBtnMoveTorchDown,
                    PMID.BtnSetSimulationActive,
                    PMID.PlasmaProbeStartHeight,
                    PMID.PlasmaProbeStartHeightIncVal,
                    PMID.PlasmaBtnProbeStartHeightMinus,
                    PMID.PlasmaBtnProbeStartHeightPlus,
                    PMID.BtnSetDefaultDeviceConfigId,
                    PMID.BtnSetSimulationMarking,
                    PMID.BtnFirstAlignmentPositionId,
                    PMID.BtnSecondAlignmentPositionId,
                    PMID.BtnClearAlignmentId,
                    PMID.AxisXandYRotationId,
                    PMID.ChangeDeviceNameId,
                    PMID.FeedRateFromGcodeId,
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
                    PMID.RrCurPercent,
                    PMID.PlasmaLedThcRegDelay,
                    PMID.LedIgnoreMovesZIsActive,
                    PMID.BtnSelectG54Id,
                    PMID.BtnSelectG55Id,
                    PMID.BtnSelectG56Id,
                    PMID.BtnSelectG57Id,
                    PMID.BtnSelectG58Id,
                    PMID.BtnSelectG59Id,
                    PMID.BtnReopenWithoutCache,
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
                    PMID.AspirationConfig,
                    PMID.ModbusConfig,
                    PMID.CurrentJogModeId,
                    PMID.BtnJogModeMpgId,
                    PMID.BtnZeroAllAxes,
                    PMID.LedRotaryAxesAreConfiguredId,
                    PMID.LedGcodePreparing,
                    PMID.UsedCacheSize,
                    PMID.LicenseInfo,
                    PMID.RequestTrial,
                    PMID.BtnUpdateLicenseInfo,
                    PMID.LedAxisXConfigured,
                    PMID.LedAxisYConfigured,
                    PMID.LedAxisZConfigured,
                    PMID.LedAxisAConfigured,
                    PMID.LedAxisBConfigured,
                    PMID.LedAxisCConfigured,
                    PMID.BgndOperationsList,
                    PMID.BgndOperationStart,
                    PMID.BgndOperationStop,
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
                    PMID.LedAspirationTableNotReady,
                    PMID.LedAspirationTableBusy,
                    PMID.BtnSetAspirationManualControl,
                    PMID.LedAspirationTableConfigured,
                    PMID.LedAnyProbeInputConfigured,
                    PMID.LedProbe1InputConfigured,
                    PMID.LedProbe2InputConfigured,
                    PMID.LedProbe3InputConfigured,
                    PMID.PlasmaBtnUseOhmicSensor,
                    PMID.PlasmaOhmicSensorDelta,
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
                    PMID.BtnOpenPinLook,
                    PMID.GcodeDxVal,
                    PMID.GcodeDyVal,
                    PMID.GcodeDzVal,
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
                    PMID.BtnReturnToFirstAlignmentPosition
                };

            // The only place PmControlsReady is raised. Its handlers receive the set built above,
            // wrapped in the generic EventArgs.
            PmControlsReady.Raise(this, new EventArgs<HashSet<CompositeID>>(pmControlCi));
        }

        /// <summary>
        /// Internal, so other code in the assembly can report settings changes to the host through
        /// the same event that HandleSettingsApplying uses.
        /// </summary>
        internal void SendModuleSettingsUpdated(SettingsUpdatedEventArgs e)
        {
            // With no host subscribed, the null-conditional call does nothing and the arguments
            // are discarded. Otherwise the handlers run on the caller's thread before this method
            // returns.
            ModuleSettingsUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// Tells the host that the settings were applied, so it reads the module's settings again.
        /// </summary>
        private void HandleSettingsApplying(object sender, EventArgs e)
        {
            // Creates a new arguments object on each apply, with the first of its three flags set
            // and the other two cleared. What each flag selects is defined by
            // SettingsUpdatedEventArgs and the host's handler.
            SendModuleSettingsUpdated(new SettingsUpdatedEventArgs(true, false, false));
        }
    }
}
