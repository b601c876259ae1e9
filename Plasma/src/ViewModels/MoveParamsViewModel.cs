/*
 * Presents ten plasma cutting parameters to a view without holding any of their state itself. Each
 * parameter has a value, an increment value and a minus/plus button pair. Every getter reads the
 * shared PmControls instance by a PMID key, while every setter and button command only publishes a
 * ControlAction through ControlActionDone; applying that action to PmControls is left to whoever
 * handles the event. When PmControls reports which controls changed, OnControlsRefreshed uses the
 * constructor's id-to-property map to raise PropertyChanged for just the affected bindings. The
 * plus and minus commands carry a CuttingParameterType, and two switches route it to one handler
 * per parameter and direction.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Plasma.Enumerations;
using Shared.Models;
using System.Windows.Input;
using Ui.Abstract;
using Ui.Core;

#endregion

namespace Plasma.ViewModels
{
    /// <summary>
    /// Implements IControlActionEventPublisher so user edits leave as events, and
    /// IControlsUpdatedEventSubscriber so changed control ids come back in through
    /// ControlsUpdatedEventHandler. Every value shown to the view is read from controlsVm, never
    /// from a field of this class.
    /// </summary>
    public class MoveParamsViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {        
        #region Event & Invocation

        /// <summary>
        /// Raised once per accepted edit or enabled button press; each ControlAction pairs a PMID
        /// key with the requested value.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// The null-conditional invoke makes a publish with no subscribers a silent no-op, so
        /// without a listener no edit reaches PmControls and the getters keep returning the old
        /// values. An override in a derived class changes how every setter and every button handler
        /// publishes, since all of them go through here.
        /// </summary>
        protected virtual void OnControlActionDone(ControlAction action)
        {
            this.ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(action));
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Builds the id-to-property map, resolves PmControls and caches the refresh delegate.
        /// Every getter dereferences controlsVm, so no property can be read before this constructor
        /// has finished.
        /// </summary>
        public MoveParamsViewModel()
        {
            // Keys are the PMID ids that PmControls may report as updated, and values are the
            // property names whose bindings read that id. Value and increment ids map to one
            // property each. Each button id maps to both its State and Enabled properties, because
            // both getters read the same id. A property added below needs an entry here, or its
            // binding is never refreshed when its control changes.
            this.controlToPropertyNameMap = new Dictionary<CompositeID, string[]>
            {
                { PMID.PlasmaCuttingFeed, new[] { nameof(this.CuttingFeed) } },
                { PMID.PlasmaCuttingFeedIncVal, new[] { nameof(this.CuttingFeedIncValue) } },
                { PMID.PlasmaProbeStartHeight, new[] { nameof(this.ProbeStartHeight) } },
                { PMID.PlasmaProbeStartHeightIncVal, new[] { nameof(this.ProbeStartHeightIncValue) } },
                { PMID.PlasmaProbeFeed, new[] { nameof(this.ProbeFeed) } },
                { PMID.PlasmaProbeFeedIncVal, new[] { nameof(this.ProbeFeedIncValue) } },
                { PMID.PlasmaPierceHeight, new[] { nameof(this.PierceHeight) } },
                { PMID.PlasmaPierceHeightIncVal, new[] { nameof(this.PierceHeightIncValue) } },
                { PMID.PlasmaPierceDelay, new[] { nameof(this.PierceDelay) } },
                { PMID.PlasmaPierceDelayIncVal, new[] { nameof(this.PierceDelayIncValue) } },
                { PMID.PlasmaCuttingHeight, new[] { nameof(this.CuttingHeight) } },
                { PMID.PlasmaCuttingHeightIncVal, new[] { nameof(this.CuttingHeightIncValue) } },
                { PMID.PlasmaDurationArcTransfer, new[] { nameof(this.DurationArcTransfer) } },
                { PMID.PlasmaDurationArcTransferIncVal, new[] { nameof(this.DurationArcTransferIncValue) } },
                { PMID.PlasmaRapidHeight, new[] { nameof(this.RapidHeight) } },
                { PMID.PlasmaRapidHeightIncVal, new[] { nameof(this.RapidHeightIncValue) } },
                { PMID.PlasmaProbeRadius, new[] { nameof(this.ProbeRadius) } },
                { PMID.PlasmaProbeRadiusIncVal, new[] { nameof(this.ProbeRadiusIncValue) } },
                { PMID.PlasmaNozzleHeight, new[] { nameof(this.NozzleHeight) } },
                { PMID.PlasmaNozzleHeightIncVal, new[] { nameof(this.NozzleHeightIncValue) } },
                { PMID.PlasmaBtnCuttingFeedMinus , new[]
                {
                    nameof(this.BtnCutFeedMinusState),
                    nameof(this.BtnCutFeedMinusEnabled),
                }},
                { PMID.PlasmaBtnCuttingFeedPlus , new[]
                {
                    nameof(this.BtnCutFeedPlusState),
                    nameof(this.BtnCutFeedPlusEnabled),
                }},
                { PMID.PlasmaBtnProbeStartHeightMinus , new[]
                {
                    nameof(this.BtnProbeStartHeightMinusState),
                    nameof(this.BtnProbeStartHeightMinusEnabled),
                }},
                { PMID.PlasmaBtnProbeStartHeightPlus , new[]
                {
                    nameof(this.BtnProbeStartHeightPlusState),
                    nameof(this.BtnProbeStartHeightPlusEnabled),
                }},
                { PMID.PlasmaBtnProbeFeedMinus , new[]
                {
                    nameof(this.BtnProbeFeedMinusState),
                    nameof(this.BtnProbeFeedMinusEnabled),
                }},
                { PMID.PlasmaBtnProbeFeedPlus , new[]
                {
                    nameof(this.BtnProbeFeedPlusState),
                    nameof(this.BtnProbeFeedPlusEnabled),
                }},
                { PMID.PlasmaBtnPierceHeightMinus , new[]
                {
                    nameof(this.BtnPierceHeightMinusState),
                    nameof(this.BtnPierceHeightMinusEnabled),
                }},
                { PMID.PlasmaBtnPierceHeightPlus , new[]
                {
                    nameof(this.BtnPierceHeightPlusState),
                    nameof(this.BtnPierceHeightPlusEnabled),
                }},
                { PMID.PlasmaBtnPierceDelayMinus , new[]
                {
                    nameof(this.BtnPierceDelayMinusState),
                    nameof(this.BtnPierceDelayMinusEnabled),
                }},
                { PMID.PlasmaBtnPierceDelayPlus , new[]
                {
                    nameof(this.BtnPierceDelayPlusState),
                    nameof(this.BtnPierceDelayPlusEnabled),
                }},
                { PMID.PlasmaBtnCuttingHeightMinus , new[]
                {
                    nameof(this.BtnCuttingHeightMinusState),
                    nameof(this.BtnCuttingHeightMinusEnabled),
                }},
                { PMID.PlasmaBtnCuttingHeightPlus , new[]
                {
                    nameof(this.BtnCuttingHeightPlusState),
                    nameof(this.BtnCuttingHeightPlusEnabled),
                }},
                { PMID.PlasmaBtnDurationArcTransferMinus , new[]
                {
                    nameof(this.BtnDurationArcTransferMinusState),
                    nameof(this.BtnDurationArcTransferMinusEnabled),
                }},
                { PMID.PlasmaBtnDurationArcTransferPlus , new[]
                {
                    nameof(this.BtnDurationArcTransferPlusState),
                    nameof(this.BtnDurationArcTransferPlusEnabled),
                }},
                { PMID.PlasmaBtnRapidHeightMinus , new[]
                {
                    nameof(this.BtnRapidHeightMinusState),
                    nameof(this.BtnRapidHeightMinusEnabled),
                }},
                { PMID.PlasmaBtnRapidHeightPlus , new[]
                {
                    nameof(this.BtnRapidHeightPlusState),
                    nameof(this.BtnRapidHeightPlusEnabled),
                }},
                { PMID.PlasmaBtnProbeRadiusMinus , new[]
                {
                    nameof(this.BtnProbeRadiusMinusState),
                    nameof(this.BtnProbeRadiusMinusEnabled),
                }},
                { PMID.PlasmaBtnProbeRadiusPlus , new[]
                {
                    nameof(this.BtnProbeRadiusPlusState),
                    nameof(this.BtnProbeRadiusPlusEnabled),
                }},
                { PMID.PlasmaBtnNozzleHeightMinus , new[]
                {
                    nameof(this.BtnNozzleHeightMinusState),
                    nameof(this.BtnNozzleHeightMinusEnabled),
                }},
                { PMID.PlasmaBtnNozzleHeightPlus , new[]
                {
                    nameof(this.BtnNozzleHeightPlusState),
                    nameof(this.BtnNozzleHeightPlusEnabled),
                }}
            };

            // GetInstance without a key returns the container's default instance, so PmControls
            // has to be registered with SimpleIoc.Default before this view model is built, and
            // every view model resolved this way reads the same object.
            this.controlsVm = SimpleIoc.Default.GetInstance<PmControls>();

            // Stored once so ControlsUpdatedEventHandler hands out the identical delegate on every
            // read, letting a publisher unsubscribe with the same reference it subscribed with.
            this.updateControlsEventHandler = this.OnControlsRefreshed;
        }

        #endregion

        #region Property Plus/Minus Step

        /// <summary>
        /// Created on first read and cached in btnParameterPlusCommand. The command parameter must
        /// be a CuttingParameterType, which OnPlusClicked turns into a call to exactly one handler.
        /// </summary>
        public ICommand ParameterPlusCommand => this.btnParameterPlusCommand ?? (this.btnParameterPlusCommand =
            new RelayCommand<CuttingParameterType>(this.OnPlusClicked));

        /// <summary>
        /// Mirrors ParameterPlusCommand: it is cached in btnParameterMinusCommand and routed
        /// through OnMinusClicked.
        /// </summary>
        public ICommand ParameterMinusCommand => this.btnParameterMinusCommand ?? (this.btnParameterMinusCommand =
            new RelayCommand<CuttingParameterType>(this.OnMinusClicked));

        /// <summary>
        /// Filled only in the constructor and read only by OnControlsRefreshed. It holds forty
        /// entries: a value id and an increment id for each of the ten parameters, plus a minus id
        /// and a plus id for each.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> controlToPropertyNameMap;

        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> updateControlsEventHandler;

        private readonly PmControls controlsVm;

        private ICommand btnParameterPlusCommand;

        private ICommand btnParameterMinusCommand;

        /// <summary>
        /// Initialized to true and never assigned afterwards, so ShowIncrementBlock always reports
        /// true.
        /// </summary>
        private readonly bool isIncrementEnable = true;

        /// <summary>
        /// Subscription point for the controls-updated source. Each argument carries the set of
        /// CompositeID values whose state changed in PmControls.
        /// </summary>
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => this.updateControlsEventHandler;

        /// <summary>
        /// Walks the map rather than the incoming set, so ids with no entry are ignored. Example: a
        /// set holding PlasmaCuttingFeed and PlasmaBtnCuttingFeedPlus raises PropertyChanged for
        /// CuttingFeed, BtnCutFeedPlusState and BtnCutFeedPlusEnabled, which is three
        /// notifications, and nothing else.
        /// </summary>
        private void OnControlsRefreshed(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (var compositeId in this.controlToPropertyNameMap.Keys)
            {
                // Contains is a hashing lookup on the incoming HashSet, so each of the forty map
                // keys costs one lookup however large the reported set is.
                if (!e.Data.Contains(compositeId)) continue;

                var names = this.controlToPropertyNameMap[compositeId];
                // Raises every name listed for the id, so a button id refreshes both its State and
                // Enabled bindings in one pass.
                for (var i = 0; i < names.Length; i++) this.RaisePropertyChanged(names[i]);
            }
        }

        /// <summary>
        /// Bound by the view to show or hide the increment controls; it always returns the fixed
        /// isIncrementEnable value.
        /// </summary>
        public bool ShowIncrementBlock => this.isIncrementEnable;

        #region Cutting Feed

        /// <summary>
        /// State reads IsActive and Enabled reads IsEnabled for the same id, so both follow
        /// PmControls and change only when it does. The click handlers below test the Enabled flag
        /// before they publish anything.
        /// </summary>
        public bool BtnCutFeedMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnCuttingFeedMinus);
        public bool BtnCutFeedMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnCuttingFeedMinus);

        public bool BtnCutFeedPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnCuttingFeedPlus);
        public bool BtnCutFeedPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnCuttingFeedPlus);

        /// <summary>
        /// Nothing is stored here. The getter reads PmControls under PlasmaCuttingFeed, and the
        /// setter only requests a change.
        /// </summary>
        public double CuttingFeed
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaCuttingFeed); }
            set
            {
                // Compares against what PmControls currently holds, using IsApproximatelyEqual, so
                // re-entering the displayed value publishes nothing and raises no notification.
                if (this.CuttingFeed.IsApproximatelyEqual(value)) return;

                // The event is raised before PropertyChanged, so a handler that updates PmControls
                // synchronously has already applied the value by the time the binding re-reads the
                // getter.
                this.OnControlActionDone(new ControlAction(PMID.PlasmaCuttingFeed, value));
                // If PmControls has not yet taken the new value, the binding re-reads the old one
                // and the view shows it until OnControlsRefreshed reports PlasmaCuttingFeed.
                this.RaisePropertyChanged(nameof(this.CuttingFeed));
            }
        }

        /// <summary>
        /// Step size for cutting feed. It follows the same publish-then-notify path under its own
        /// id, PlasmaCuttingFeedIncVal; this class reads it only for display and never uses it in
        /// any arithmetic.
        /// </summary>
        public double CuttingFeedIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaCuttingFeedIncVal); }
            set
            {
                if (this.CuttingFeedIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaCuttingFeedIncVal, value));
                this.RaisePropertyChanged(nameof(this.CuttingFeedIncValue));
            }
        }

        #endregion

        #region Probe Start Height

        /// <summary>
        /// Same pattern as cutting feed: both button properties read the PlasmaBtnProbeStartHeight
        /// ids and are refreshed through the constructor map.
        /// </summary>
        public bool BtnProbeStartHeightMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnProbeStartHeightMinus);
        public bool BtnProbeStartHeightMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnProbeStartHeightMinus);

        public bool BtnProbeStartHeightPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnProbeStartHeightPlus);
        public bool BtnProbeStartHeightPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnProbeStartHeightPlus);

        /// <summary>
        /// Read from PmControls under PlasmaProbeStartHeight. Setting a different value publishes a
        /// ControlAction with that id and value, then asks the binding to re-read.
        /// </summary>
        public double ProbeStartHeight
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaProbeStartHeight); }
            set
            {
                if (this.ProbeStartHeight.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaProbeStartHeight, value));
                this.RaisePropertyChanged(nameof(this.ProbeStartHeight));
            }
        }

        /// <summary>
        /// Its id differs from ProbeStartHeight's, so a refresh that reports only
        /// PlasmaProbeStartHeight leaves this binding untouched, and the reverse also holds.
        /// </summary>
        public double ProbeStartHeightIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaProbeStartHeightIncVal); }
            set
            {
                if (this.ProbeStartHeightIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaProbeStartHeightIncVal, value));
                this.RaisePropertyChanged(nameof(this.ProbeStartHeightIncValue));
            }
        }

        #endregion

        #region Probe Feed

        /// <summary>
        /// Both flags are evaluated on every read instead of being cached, so a binding sees the
        /// current PmControls state whenever PropertyChanged prompts it to read.
        /// </summary>
        public bool BtnProbeFeedMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnProbeFeedMinus);
        public bool BtnProbeFeedMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnProbeFeedMinus);

        public bool BtnProbeFeedPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnProbeFeedPlus);
        public bool BtnProbeFeedPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnProbeFeedPlus);

        /// <summary>
        /// Example: with PmControls holding 500 and the view setting 500, the guard returns early.
        /// Setting 600 raises ControlActionDone with PlasmaProbeFeed and 600, then PropertyChanged
        /// for ProbeFeed.
        /// </summary>
        public double ProbeFeed
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaProbeFeed); }
            set
            {
                if (this.ProbeFeed.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaProbeFeed, value));
                this.RaisePropertyChanged(nameof(this.ProbeFeed));
            }
        }

        /// <summary>
        /// Step size for probe feed, published under PlasmaProbeFeedIncVal and refreshed when that
        /// id appears in a controls update.
        /// </summary>
        public double ProbeFeedIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaProbeFeedIncVal); }
            set
            {
                if (this.ProbeFeedIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaProbeFeedIncVal, value));
                this.RaisePropertyChanged(nameof(this.ProbeFeedIncValue));
            }
        }

        #endregion

        #region Pierce Height

        /// <summary>
        /// Button flags for pierce height. Their ids are separate map keys, so a refresh reporting
        /// only the minus id leaves the plus bindings alone.
        /// </summary>
        public bool BtnPierceHeightMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnPierceHeightMinus);
        public bool BtnPierceHeightMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnPierceHeightMinus);

        public bool BtnPierceHeightPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnPierceHeightPlus);
        public bool BtnPierceHeightPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnPierceHeightPlus);

        /// <summary>
        /// The setter neither validates nor clamps. Any range limit for pierce height can only come
        /// from ControlActionDone handlers or from PmControls.
        /// </summary>
        public double PierceHeight
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaPierceHeight); }
            set
            {
                if (this.PierceHeight.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaPierceHeight, value));
                this.RaisePropertyChanged(nameof(this.PierceHeight));
            }
        }


        /// <summary>
        /// Step size for pierce height, published under PlasmaPierceHeightIncVal.
        /// </summary>
        public double PierceHeightIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaPierceHeightIncVal); }
            set
            {
                if (this.PierceHeightIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaPierceHeightIncVal, value));
                this.RaisePropertyChanged(nameof(this.PierceHeightIncValue));
            }
        }

        #endregion

        #region Pierce Delay

        /// <summary>
        /// Button flags for pierce delay, read from PmControls by the PlasmaBtnPierceDelay ids on
        /// every access.
        /// </summary>
        public bool BtnPierceDelayMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnPierceDelayMinus);
        public bool BtnPierceDelayMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnPierceDelayMinus);

        public bool BtnPierceDelayPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnPierceDelayPlus);
        public bool BtnPierceDelayPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnPierceDelayPlus);

        /// <summary>
        /// Same publish-then-notify path as the other values. The comparison reads the getter
        /// first, so each set costs one PmControls lookup before anything is published.
        /// </summary>
        public double PierceDelay
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaPierceDelay); }
            set
            {
                if (this.PierceDelay.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaPierceDelay, value));
                this.RaisePropertyChanged(nameof(this.PierceDelay));
            }
        }

        /// <summary>
        /// Step size for pierce delay, published under PlasmaPierceDelayIncVal.
        /// </summary>
        public double PierceDelayIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaPierceDelayIncVal); }
            set
            {
                if (this.PierceDelayIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaPierceDelayIncVal, value));
                this.RaisePropertyChanged(nameof(this.PierceDelayIncValue));
            }
        }

        #endregion

        #region Cutting Height

        /// <summary>
        /// Button flags for cutting height. OnCuttingHeightMinusClicked and
        /// OnCuttingHeightPlusClicked consult the Enabled ones before publishing.
        /// </summary>
        public bool BtnCuttingHeightMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnCuttingHeightMinus);
        public bool BtnCuttingHeightMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnCuttingHeightMinus);

        public bool BtnCuttingHeightPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnCuttingHeightPlus);
        public bool BtnCuttingHeightPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnCuttingHeightPlus);

        /// <summary>
        /// Reads and requests changes under PlasmaCuttingHeight. A plus or minus press does not
        /// raise this property; it changes only when PmControls reports the id.
        /// </summary>
        public double CuttingHeight
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaCuttingHeight); }
            set
            {
                if (this.CuttingHeight.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaCuttingHeight, value));
                this.RaisePropertyChanged(nameof(this.CuttingHeight));
            }
        }

        /// <summary>
        /// Step size for cutting height, published under PlasmaCuttingHeightIncVal.
        /// </summary>
        public double CuttingHeightIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaCuttingHeightIncVal); }
            set
            {
                if (this.CuttingHeightIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaCuttingHeightIncVal, value));
                this.RaisePropertyChanged(nameof(this.CuttingHeightIncValue));
            }
        }

        #endregion

        #region Duration Arc Transfer

        /// <summary>
        /// Button flags for duration arc transfer, mapped in the constructor so that both State and
        /// Enabled refresh together.
        /// </summary>
        public bool BtnDurationArcTransferMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnDurationArcTransferMinus);
        public bool BtnDurationArcTransferMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnDurationArcTransferMinus);

        public bool BtnDurationArcTransferPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnDurationArcTransferPlus);
        public bool BtnDurationArcTransferPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnDurationArcTransferPlus);

        /// <summary>
        /// Same pattern as the other values, under PlasmaDurationArcTransfer. When
        /// IsApproximatelyEqual holds, nothing is published.
        /// </summary>
        public double DurationArcTransfer
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaDurationArcTransfer); }
            set
            {
                if (this.DurationArcTransfer.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaDurationArcTransfer, value));
                this.RaisePropertyChanged(nameof(this.DurationArcTransfer));
            }
        }

        /// <summary>
        /// Step size for duration arc transfer, published under PlasmaDurationArcTransferIncVal.
        /// </summary>
        public double DurationArcTransferIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaDurationArcTransferIncVal); }
            set
            {
                if (this.DurationArcTransferIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaDurationArcTransferIncVal, value));
                this.RaisePropertyChanged(nameof(this.DurationArcTransferIncValue));
            }
        }

        #endregion

        #region Rapid Height

        /// <summary>
        /// Button flags for rapid height, read through IsActive and IsEnabled on the
        /// PlasmaBtnRapidHeight ids.
        /// </summary>
        public bool BtnRapidHeightMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnRapidHeightMinus);
        public bool BtnRapidHeightMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnRapidHeightMinus);

        public bool BtnRapidHeightPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnRapidHeightPlus);
        public bool BtnRapidHeightPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnRapidHeightPlus);

        /// <summary>
        /// Reads and requests changes under PlasmaRapidHeight, so the displayed value is whatever
        /// PmControls holds at the time of the read.
        /// </summary>
        public double RapidHeight
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaRapidHeight); }
            set
            {
                if (this.RapidHeight.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaRapidHeight, value));
                this.RaisePropertyChanged(nameof(this.RapidHeight));
            }
        }

        /// <summary>
        /// Step size for rapid height, published under PlasmaRapidHeightIncVal.
        /// </summary>
        public double RapidHeightIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaRapidHeightIncVal); }
            set
            {
                if (this.RapidHeightIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaRapidHeightIncVal, value));
                this.RaisePropertyChanged(nameof(this.RapidHeightIncValue));
            }
        }

        #endregion

        #region Probe Radius

        /// <summary>
        /// Button flags for probe radius, refreshed through the constructor map when their ids are
        /// reported.
        /// </summary>
        public bool BtnProbeRadiusMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnProbeRadiusMinus);
        public bool BtnProbeRadiusMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnProbeRadiusMinus);

        public bool BtnProbeRadiusPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnProbeRadiusPlus);
        public bool BtnProbeRadiusPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnProbeRadiusPlus);

        /// <summary>
        /// Reads and requests changes under PlasmaProbeRadius. The ControlAction carries the raw
        /// double that the view supplied.
        /// </summary>
        public double ProbeRadius
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaProbeRadius); }
            set
            {
                if (this.ProbeRadius.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaProbeRadius, value));
                this.RaisePropertyChanged(nameof(this.ProbeRadius));
            }
        }

        /// <summary>
        /// Step size for probe radius, published under PlasmaProbeRadiusIncVal.
        /// </summary>
        public double ProbeRadiusIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaProbeRadiusIncVal); }
            set
            {
                if (this.ProbeRadiusIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaProbeRadiusIncVal, value));
                this.RaisePropertyChanged(nameof(this.ProbeRadiusIncValue));
            }
        }

        #endregion

        #region Nozzle height

        /// <summary>
        /// Button flags for nozzle height, the last pair in both the map and the command switches.
        /// </summary>
        public bool BtnNozzleHeightMinusState => this.controlsVm.IsActive(PMID.PlasmaBtnNozzleHeightMinus);
        public bool BtnNozzleHeightMinusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnNozzleHeightMinus);

        public bool BtnNozzleHeightPlusState => this.controlsVm.IsActive(PMID.PlasmaBtnNozzleHeightPlus);
        public bool BtnNozzleHeightPlusEnabled => this.controlsVm.IsEnabled(PMID.PlasmaBtnNozzleHeightPlus);

        /// <summary>
        /// Reads and requests changes under PlasmaNozzleHeight, following the same compare, publish
        /// and notify order as every other value.
        /// </summary>
        public double NozzleHeight
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaNozzleHeight); }
            set
            {
                if (this.NozzleHeight.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaNozzleHeight, value));
                this.RaisePropertyChanged(nameof(this.NozzleHeight));
            }
        }

        /// <summary>
        /// Step size for nozzle height, published under PlasmaNozzleHeightIncVal.
        /// </summary>
        public double NozzleHeightIncValue
        {
            get { return this.controlsVm.GetValue(PMID.PlasmaNozzleHeightIncVal); }
            set
            {
                if (this.NozzleHeightIncValue.IsApproximatelyEqual(value)) return;

                this.OnControlActionDone(new ControlAction(PMID.PlasmaNozzleHeightIncVal, value));
                this.RaisePropertyChanged(nameof(this.NozzleHeightIncValue));
            }
        }


        #endregion

        /// <summary>
        /// Each case calls exactly one handler, so a single press publishes at most one
        /// ControlAction, and none if that button is disabled in PmControls.
        /// </summary>
        private void OnPlusClicked(CuttingParameterType param)
        {
            switch (param)
            {
                case CuttingParameterType.CuttingFeed:
                    {
                        this.OnCuttingFeedPlusClicked();
                        break;
                    }
                case CuttingParameterType.ProbeStartHeight:
                    {
                        this.OnProbeStartHeightPlusClicked();
                        break;
                    }
                case CuttingParameterType.ProbeFeed:
                    {
                        this.OnProbeFeedPlusClicked();
                        break;
                    }
                case CuttingParameterType.PierceHeight:
                    {
                        this.OnPierceHeightPlusClicked();
                        break;
                    }
                case CuttingParameterType.PierceDelay:
                    {
                        this.OnPierceDelayPlusClicked();
                        break;
                    }
                case CuttingParameterType.CuttingHeight:
                    {
                        this.OnCuttingHeightPlusClicked();
                        break;
                    }
                case CuttingParameterType.DurationArcTransfer:
                    {
                        this.OnDurationArcTransferPlusClicked();
                        break;
                    }
                case CuttingParameterType.RapidHeight:
                    {
                        this.OnRapidHeightPlusClicked();
                        break;
                    }
                case CuttingParameterType.ProbeRadius:
                    {
                        this.OnProbeRadiusPlusClicked();
                        break;
                    }
                case CuttingParameterType.NozzleHeight:
                    {
                        this.OnNozzleHeightPlusClicked();
                        break;
                    }
                // A CuttingParameterType value with no case here, such as an integer cast to the
                // enum that names no member, throws while the command executes.
                default:
                    throw new ArgumentOutOfRangeException(nameof(param), param, null);
            }
        }

        /// <summary>
        /// Same routing as OnPlusClicked, using the minus handlers. Both switches list the same ten
        /// cases, so a parameter added to only one of them would make the other direction throw.
        /// </summary>
        private void OnMinusClicked(CuttingParameterType param)
        {
            switch (param)
            {
                case CuttingParameterType.CuttingFeed:
                    {
                        this.OnCuttingFeedMinusClicked();
                        break;
                    }
                case CuttingParameterType.ProbeStartHeight:
                    {
                        this.OnProbeStartHeightMinusClicked();
                        break;
                    }
                case CuttingParameterType.ProbeFeed:
                    {
                        this.OnProbeFeedMinusClicked();
                        break;
                    }
                case CuttingParameterType.PierceHeight:
                    {
                        this.OnPierceHeightMinusClicked();
                        break;
                    }
                case CuttingParameterType.PierceDelay:
                    {
                        this.OnPierceDelayMinusClicked();
                        break;
                    }
                case CuttingParameterType.CuttingHeight:
                    {
                        this.OnCuttingHeightMinusClicked();
                        break;
                    }
                case CuttingParameterType.DurationArcTransfer:
                    {
                        this.OnDurationArcTransferMinusClicked();
                        break;
                    }
                case CuttingParameterType.RapidHeight:
                    {
                        this.OnRapidHeightMinusClicked();
                        break;
                    }
                case CuttingParameterType.ProbeRadius:
                    {
                        this.OnProbeRadiusMinusClicked();
                        break;
                    }
                case CuttingParameterType.NozzleHeight:
                    {
                        this.OnNozzleHeightMinusClicked();
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(param), param, null);
            }
        }

        /// <summary>
        /// Each button handler has this shape: test the Enabled flag from PmControls, publish the
        /// button's id with the fixed value 1, then refresh only the State binding. The Enabled
        /// binding is not raised here; it changes when OnControlsRefreshed reports this button id.
        /// </summary>
        private void OnCuttingFeedMinusClicked()
        {
            // Covers a press that arrives while PmControls reports the button disabled, for
            // example when the view has not yet re-read the flag. In that case nothing is
            // published and no binding changes.
            if (!this.BtnCutFeedMinusEnabled) return;

            // The payload is 1 whatever the current value or increment is; this class never
            // computes the value plus or minus the step itself.
            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnCuttingFeedMinus, 1));
            // Re-reads IsActive for this button, which differs from before only if a
            // ControlActionDone handler has already updated PmControls.
            this.RaisePropertyChanged(nameof(this.BtnCutFeedMinusState));
        }

        /// <summary>
        /// Publishes PlasmaBtnCuttingFeedPlus, not PlasmaCuttingFeed, so CuttingFeed on screen
        /// changes only after PmControls reports the value id through OnControlsRefreshed.
        /// </summary>
        private void OnCuttingFeedPlusClicked()
        {
            if (!this.BtnCutFeedPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnCuttingFeedPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnCutFeedPlusState));
        }

        /// <summary>
        /// Checks BtnProbeStartHeightMinusEnabled, then publishes PlasmaBtnProbeStartHeightMinus
        /// with 1.
        /// </summary>
        private void OnProbeStartHeightMinusClicked()
        {
            if (!this.BtnProbeStartHeightMinusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnProbeStartHeightMinus, 1));
            this.RaisePropertyChanged(nameof(this.BtnProbeStartHeightMinusState));
        }

        /// <summary>
        /// Checks BtnProbeStartHeightPlusEnabled, then publishes PlasmaBtnProbeStartHeightPlus with
        /// 1 and re-reads its State.
        /// </summary>
        private void OnProbeStartHeightPlusClicked()
        {
            if (!this.BtnProbeStartHeightPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnProbeStartHeightPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnProbeStartHeightPlusState));
        }

        /// <summary>
        /// Checks BtnProbeFeedMinusEnabled; a disabled button ends the call before anything is
        /// raised.
        /// </summary>
        private void OnProbeFeedMinusClicked()
        {
            if (!this.BtnProbeFeedMinusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnProbeFeedMinus, 1));
            this.RaisePropertyChanged(nameof(this.BtnProbeFeedMinusState));
        }

        /// <summary>
        /// Publishes PlasmaBtnProbeFeedPlus when enabled; ProbeFeed itself waits for a controls
        /// update.
        /// </summary>
        private void OnProbeFeedPlusClicked()
        {
            if (!this.BtnProbeFeedPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnProbeFeedPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnProbeFeedPlusState));
        }

        /// <summary>
        /// Checks BtnPierceHeightMinusEnabled, then publishes PlasmaBtnPierceHeightMinus with 1.
        /// </summary>
        private void OnPierceHeightMinusClicked()
        {
            if (!this.BtnPierceHeightMinusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnPierceHeightMinus, 1));
            this.RaisePropertyChanged(nameof(this.BtnPierceHeightMinusState));
        }

        /// <summary>
        /// Checks BtnPierceHeightPlusEnabled, then publishes PlasmaBtnPierceHeightPlus with 1.
        /// </summary>
        private void OnPierceHeightPlusClicked()
        {
            if (!this.BtnPierceHeightPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnPierceHeightPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnPierceHeightPlusState));
        }

        /// <summary>
        /// Checks BtnPierceDelayMinusEnabled, then publishes PlasmaBtnPierceDelayMinus with 1.
        /// </summary>
        private void OnPierceDelayMinusClicked()
        {
            if (!this.BtnPierceDelayMinusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnPierceDelayMinus, 1));
            this.RaisePropertyChanged(nameof(this.BtnPierceDelayMinusState));
        }

        /// <summary>
        /// Checks BtnPierceDelayPlusEnabled, then publishes PlasmaBtnPierceDelayPlus with 1.
        /// </summary>
        private void OnPierceDelayPlusClicked()
        {
            if (!this.BtnPierceDelayPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnPierceDelayPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnPierceDelayPlusState));
        }

        /// <summary>
        /// Checks BtnCuttingHeightMinusEnabled, then publishes PlasmaBtnCuttingHeightMinus with 1.
        /// </summary>
        private void OnCuttingHeightMinusClicked()
        {
            if (!this.BtnCuttingHeightMinusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnCuttingHeightMinus, 1));
            this.RaisePropertyChanged(nameof(this.BtnCuttingHeightMinusState));
        }

        /// <summary>
        /// Checks BtnCuttingHeightPlusEnabled, then publishes PlasmaBtnCuttingHeightPlus with 1.
        /// </summary>
        private void OnCuttingHeightPlusClicked()
        {
            if (!this.BtnCuttingHeightPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnCuttingHeightPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnCuttingHeightPlusState));
        }

        /// <summary>
        /// Checks BtnDurationArcTransferMinusEnabled, then publishes
        /// PlasmaBtnDurationArcTransferMinus with 1.
        /// </summary>
        private void OnDurationArcTransferMinusClicked()
        {
            if (!this.BtnDurationArcTransferMinusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnDurationArcTransferMinus, 1));
            this.RaisePropertyChanged(nameof(this.BtnDurationArcTransferMinusState));
        }

        /// <summary>
        /// Checks BtnDurationArcTransferPlusEnabled, then publishes
        /// PlasmaBtnDurationArcTransferPlus with 1.
        /// </summary>
        private void OnDurationArcTransferPlusClicked()
        {
            if (!this.BtnDurationArcTransferPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnDurationArcTransferPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnDurationArcTransferPlusState));
        }

        /// <summary>
        /// Checks BtnRapidHeightMinusEnabled, then publishes PlasmaBtnRapidHeightMinus with 1.
        /// </summary>
        private void OnRapidHeightMinusClicked()
        {
            if (!this.BtnRapidHeightMinusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnRapidHeightMinus, 1));
            this.RaisePropertyChanged(nameof(this.BtnRapidHeightMinusState));
        }

        /// <summary>
        /// Checks BtnRapidHeightPlusEnabled, then publishes PlasmaBtnRapidHeightPlus with 1.
        /// </summary>
        private void OnRapidHeightPlusClicked()
        {
            if (!this.BtnRapidHeightPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnRapidHeightPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnRapidHeightPlusState));
        }

        /// <summary>
        /// Checks BtnProbeRadiusMinusEnabled, then publishes PlasmaBtnProbeRadiusMinus with 1.
        /// </summary>
        private void OnProbeRadiusMinusClicked()
        {
            if (!this.BtnProbeRadiusMinusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnProbeRadiusMinus, 1));
            this.RaisePropertyChanged(nameof(this.BtnProbeRadiusMinusState));
        }

        /// <summary>
        /// Checks BtnProbeRadiusPlusEnabled, then publishes PlasmaBtnProbeRadiusPlus with 1.
        /// </summary>
        private void OnProbeRadiusPlusClicked()
        {
            if (!this.BtnProbeRadiusPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnProbeRadiusPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnProbeRadiusPlusState));
        }

        /// <summary>
        /// Checks BtnNozzleHeightMinusEnabled, then publishes PlasmaBtnNozzleHeightMinus with 1.
        /// </summary>
        private void OnNozzleHeightMinusClicked()
        {
            if (!this.BtnNozzleHeightMinusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnNozzleHeightMinus, 1));
            this.RaisePropertyChanged(nameof(this.BtnNozzleHeightMinusState));
        }

        /// <summary>
        /// Checks BtnNozzleHeightPlusEnabled, then publishes PlasmaBtnNozzleHeightPlus with 1; like
        /// every handler, it re-raises only the State property.
        /// </summary>
        private void OnNozzleHeightPlusClicked()
        {
            if (!this.BtnNozzleHeightPlusEnabled) return;

            this.OnControlActionDone(new ControlAction(PMID.PlasmaBtnNozzleHeightPlus, 1));
            this.RaisePropertyChanged(nameof(this.BtnNozzleHeightPlusState));
        }

        #endregion
    }
}
