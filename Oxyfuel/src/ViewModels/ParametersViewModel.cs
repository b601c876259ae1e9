/*
 * Exposes the oxyfuel cutting parameters and their plus/minus buttons to a WPF view, reading every
 * value, enabled flag and active flag live from the PmControls store resolved from the MvvmLight
 * container instead of keeping local copies. The value setters never write into the store; each
 * one only publishes a ControlAction through ControlActionDone. The plus/minus commands are the
 * only path that writes to the store directly, setting the pressed button's control to 1.0 before
 * publishing. Changes come back through OnControlsUpdated, which receives the changed control IDs
 * and uses propertyNamesById to raise PropertyChanged for every bound property tied to them.
 */
using Common.Constants;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Oxyfuel.Enumerations;
using Shared.Core;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Ui.Abstract;
using Ui.Core;

namespace Oxyfuel.ViewModels
{
    /// <summary>
    /// Publishes control actions and subscribes to control updates. The properties and the update
    /// handler work only when the constructor ran outside the designer, because pmControls and
    /// propertyNamesById are assigned nowhere else.
    /// </summary>
    public class ParametersViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {

        /// <summary>
        /// Raised for every edit meant to reach the store: by a value setter when the change passes
        /// the tolerance check, and by SetControlValue after a button press. The payload pairs the
        /// control ID with the new value, and for the two ArcSlowdownPercent properties that value
        /// is the fraction, not the percent.
        /// </summary>
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

        /// <summary>
        /// Bound once in the constructor to OnControlsUpdated and exposed read-only so a publisher
        /// of control updates can attach it. It stays null when the constructor returns early at
        /// design time.
        /// </summary>
        private readonly EventHandler<EventArgs<HashSet<CompositeID>>> controlsUpdatedEventHandler;
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        {
            get
            {
                return controlsUpdatedEventHandler;
            }
        }

        /// <summary>
        /// Maps each control ID to the property names whose bound values depend on it. Value IDs
        /// map to one name. Button IDs map to two, with the Enabled property first and the State
        /// property second, and SetControlValue relies on that order by reading index 1.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> propertyNamesById;
        /// <summary>
        /// Shared control store taken from the IoC container. Every getter queries it on each call,
        /// so a view re-reading a property always gets the store's current value.
        /// </summary>
        private readonly PmControls pmControls;
        private ICommand cutParamPlusCommand;
        public ICommand CutParamPlusCommand
        {
            get
            {
                // Created on first read and cached, so the view always gets the same command
                // instance. The bound CommandParameter must be an OxyfuelParameterType, and it
                // selects which parameter's plus button is pressed.
                return cutParamPlusCommand ?? (cutParamPlusCommand = new RelayCommand<OxyfuelParameterType>(IncreaseParameter));
            }
        }

        private ICommand cutParamMinusCommand;
        public ICommand CutParamMinusCommand
        {
            get
            {
                // Same lazy, cached pattern as CutParamPlusCommand, but it routes the parameter
                // type to DecreaseParameter.
                return cutParamMinusCommand ?? (cutParamMinusCommand = new RelayCommand<OxyfuelParameterType>(DecreaseParameter));
            }
        }

        public ParametersViewModel()
        {
            // In the designer the constructor stops here, leaving pmControls, propertyNamesById
            // and controlsUpdatedEventHandler null. This means no service is resolved from the
            // container on the design surface.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }
            // Resolves the shared PmControls instance from SimpleIoc.Default, so it must be
            // registered in the container before this view model is created.
            pmControls = SimpleIoc.Default.GetInstance<PmControls>();
            // Each name here must match a property of this class exactly, because these strings
            // are passed straight to RaisePropertyChanged. A misspelt or missing entry means the
            // view never refreshes that property when the store reports a change. Button entries
            // must keep the Enabled name before the State name, because SetControlValue reads
            // index 1. PipeMaxValueId is listed even though PipeMaxValue has no setter, so that
            // its getter is re-read when the store changes it.
            propertyNamesById = new Dictionary<CompositeID, string[]>
            {
                { PMID.OxyCuttingFeed, new string[] { "CuttingFeed" } },
                {
                    PMID.OxyCuttingFeedIncVal,
                    new string[] { "CuttingFeedIncVal" }
                },
                {
                    PMID.OxyProbeStartHeight,
                    new string[] { "ProbeStartHeight" }
                },
                {
                    PMID.OxyProbeStartHeightIncVal,
                    new string[] { "ProbeStartHeightIncVal" }
                },
                {
                    PMID.OxyProbeFeed,
                    new string[] { "ProbeFeed" }
                },
                {
                    PMID.OxyProbeFeedIncVal,
                    new string[] { "ProbeFeedIncVal" }
                },
                {
                    PMID.OxyCuttingHeight,
                    new string[] { "CuttingHeight" }
                },
                {
                    PMID.OxyCuttingHeightIncVal,
                    new string[] { "CuttingHeightIncVal" }
                },
                {
                    PMID.OxyRapidHeight,
                    new string[] { "RapidHeight" }
                },
                {
                    PMID.OxyRapidHeightIncVal,
                    new string[] { "RapidHeightIncVal" }
                },
                {
                    PMID.OxyProbeRadius,
                    new string[] { "ProbeRadius" }
                },
                {
                    PMID.OxyProbeRadiusIncVal,
                    new string[] { "ProbeRadiusIncVal" }
                },
                {
                    PMID.OxyNozzleHeight,
                    new string[] { "NozzleHeight" }
                },
                {
                    PMID.OxyNozzleHeightIncVal,
                    new string[] { "NozzleHeightIncVal" }
                },
                {
                    PMID.OxyRegDelay,
                    new string[] { "RegDelay" }
                },
                {
                    PMID.OxyRegDelayIncVal,
                    new string[] { "RegDelayIncVal" }
                },
                {
                    PMID.OxyRegSpeed,
                    new string[] { "RegSpeed" }
                },
                {
                    PMID.OxyRegSpeedIncVal,
                    new string[] { "RegSpeedIncVal" }
                },
                {
                    PMID.PipeDiameterId,
                    new string[] { "PipeDiameter" }
                },
                {
                    PMID.PipeDiameterIncValId,
                    new string[] { "PipeDiameterIncVal" }
                },
                {
                    PMID.PipeMaxValueId,
                    new string[] { "PipeMaxValue" }
                },
                {
                    PMID.OxyArcSlowdownRadius,
                    new string[] { "ArcSlowdownRadius" }
                },
                {
                    PMID.OxyArcSlowdownRadiusIncVal,
                    new string[] { "ArcSlowdownRadiusIncVal" }
                },
                {
                    PMID.OxyArcSlowdownPercent,
                    new string[] { "ArcSlowdownPercent" }
                },
                {
                    PMID.OxyArcSlowdownPercentIncVal,
                    new string[] { "ArcSlowdownPercentIncVal" }
                },
                {
                    PMID.OxyBtnCuttingFeedPlus,
                    new string[] { "BtnCuttingFeedPlusEnabled", "BtnCuttingFeedPlusState" }
                },
                {
                    PMID.OxyBtnCuttingFeedMinus,
                    new string[] { "BtnCuttingFeedMinusEnabled", "BtnCuttingFeedMinusState" }
                },
                {
                    PMID.OxyBtnProbeStartHeightPlus,
                    new string[] { "BtnProbeStartHeightPlusEnabled", "BtnProbeStartHeightPlusState" }
                },
                {
                    PMID.OxyBtnProbeStartHeightMinus,
                    new string[] { "BtnProbeStartHeightMinusEnabled", "BtnProbeStartHeightMinusState" }
                },
                {
                    PMID.OxyBtnProbeFeedPlus,
                    new string[] { "BtnProbeFeedPlusEnabled", "BtnProbeFeedPlusState" }
                },
                {
                    PMID.OxyBtnProbeFeedMinus,
                    new string[] { "BtnProbeFeedMinusEnabled", "BtnProbeFeedMinusState" }
                },
                {
                    PMID.OxyBtnCuttingHeightPlus,
                    new string[] { "BtnCuttingHeightPlusEnabled", "BtnCuttingHeightPlusState" }
                },
                {
                    PMID.OxyBtnCuttingHeightMinus,
                    new string[] { "BtnCuttingHeightMinusEnabled", "BtnCuttingHeightMinusState" }
                },
                {
                    PMID.OxyBtnRapidHeightPlus,
                    new string[] { "BtnRapidHeightPlusEnabled", "BtnRapidHeightPlusState" }
                },
                {
                    PMID.OxyBtnRapidHeightMinus,
                    new string[] { "BtnRapidHeightMinusEnabled", "BtnRapidHeightMinusState" }
                },
                {
                    PMID.OxyBtnProbeRadiusPlus,
                    new string[] { "BtnProbeRadiusPlusEnabled", "BtnProbeRadiusPlusState" }
                },
                {
                    PMID.OxyBtnProbeRadiusMinus,
                    new string[] { "BtnProbeRadiusMinusEnabled", "BtnProbeRadiusMinusState" }
                },
                {
                    PMID.OxyBtnNozzleHeightPlus,
                    new string[] { "BtnNozzleHeightPlusEnabled", "BtnNozzleHeightPlusState" }
                },
                {
                    PMID.OxyBtnNozzleHeightMinus,
                    new string[] { "BtnNozzleHeightMinusEnabled", "BtnNozzleHeightMinusState" }
                },
                {
                    PMID.OxyBtnRegDelayPlus,
                    new string[] { "BtnRegDelayPlusEnabled", "BtnRegDelayPlusState" }
                },
                {
                    PMID.OxyBtnRegDelayMinus,
                    new string[] { "BtnRegDelayMinusEnabled", "BtnRegDelayMinusState" }
                },
                {
                    PMID.OxyBtnRegSpeedPlus,
                    new string[] { "BtnRegSpeedPlusEnabled", "BtnRegSpeedPlusState" }
                },
                {
                    PMID.OxyBtnRegSpeedMinus,
                    new string[] { "BtnRegSpeedMinusEnabled", "BtnRegSpeedMinusState" }
                },
                {
                    PMID.BtnPipeDiameterPlusId,
                    new string[] { "BtnPipeDiameterPlusEnabled", "BtnPipeDiameterPlusState" }
                },
                {
                    PMID.BtnPipeDiameterMinusId,
                    new string[] { "BtnPipeDiameterMinusEnabled", "BtnPipeDiameterMinusState" }
                },
                {
                    PMID.OxyBtnArcSlowdownRadiusMinus,
                    new string[] { "BtnArcSlowdownRadiusMinusEnabled", "BtnArcSlowdownRadiusMinusState" }
                },
                {
                    PMID.OxyBtnArcSlowdownRadiusPlus,
                    new string[] { "BtnArcSlowdownRadiusPlusEnabled", "BtnArcSlowdownRadiusPlusState" }
                },
                {
                    PMID.OxyBtnArcSlowdownPercentMinus,
                    new string[] { "BtnArcSlowdownPercentMinusEnabled", "BtnArcSlowdownPercentMinusState" }
                },
                {
                    PMID.OxyBtnArcSlowdownPercentPlus,
                    new string[] { "BtnArcSlowdownPercentPlusEnabled", "BtnArcSlowdownPercentPlusState" }
                }
            };
            // Wraps OnControlsUpdated in a delegate stored in a readonly field, so
            // ControlsUpdatedEventHandler returns the same instance on every read.
            controlsUpdatedEventHandler = OnControlsUpdated;
        }

        /// <summary>
        /// Handles CutParamPlusCommand by choosing the plus-button control for the given parameter
        /// and passing it to SetControlValue with 1.0. That call writes the value to the store,
        /// refreshes the button's State property and publishes a ControlAction. For example,
        /// RegDelay writes 1.0 to OxyBtnRegDelayPlus and raises BtnRegDelayPlusState. The
        /// parameter's value property is not touched here, and its bound view only refreshes when
        /// OnControlsUpdated later raises its name.
        /// </summary>
        private void IncreaseParameter(OxyfuelParameterType e)
        {
            switch (e)
            {
                case OxyfuelParameterType.ProbeFeed:
                    SetControlValue(PMID.OxyBtnProbeFeedPlus, 1.0);
                    break;
                case OxyfuelParameterType.ArcSlowdownRadius:
                    SetControlValue(PMID.OxyBtnArcSlowdownRadiusPlus, 1.0);
                    break;
                case OxyfuelParameterType.CuttingHeight:
                    SetControlValue(PMID.OxyBtnCuttingHeightPlus, 1.0);
                    break;
                case OxyfuelParameterType.ProbeRadius:
                    SetControlValue(PMID.OxyBtnProbeRadiusPlus, 1.0);
                    break;
                case OxyfuelParameterType.ArcSlowdownPercent:
                    SetControlValue(PMID.OxyBtnArcSlowdownPercentPlus, 1.0);
                    break;
                case OxyfuelParameterType.CuttingFeed:
                    SetControlValue(PMID.OxyBtnCuttingFeedPlus, 1.0);
                    break;
                case OxyfuelParameterType.NozzleHeight:
                    SetControlValue(PMID.OxyBtnNozzleHeightPlus, 1.0);
                    break;
                case OxyfuelParameterType.RapidHeight:
                    SetControlValue(PMID.OxyBtnRapidHeightPlus, 1.0);
                    break;
                case OxyfuelParameterType.PipeDiameter:
                    SetControlValue(PMID.BtnPipeDiameterPlusId, 1.0);
                    break;
                case OxyfuelParameterType.RegDelay:
                    SetControlValue(PMID.OxyBtnRegDelayPlus, 1.0);
                    break;
                case OxyfuelParameterType.ProbeStartHeight:
                    SetControlValue(PMID.OxyBtnProbeStartHeightPlus, 1.0);
                    break;
                case OxyfuelParameterType.RegSpeed:
                    SetControlValue(PMID.OxyBtnRegSpeedPlus, 1.0);
                    break;
                // Any selects no button, so the press is ignored without writing, publishing or
                // logging.
                case OxyfuelParameterType.Any:
                    break;
                // A value without a case here is only logged as an error with its name in the
                // message. Nothing is written or published, and no exception leaves the command.
                default:
                    Logger.LogMessage(string.Format("{0} should not enter here !!! IncreaseParameter", e), Logger.Level.Error, "");
                    break;
            }
        }

        /// <summary>
        /// Mirror of IncreaseParameter for CutParamMinusCommand: the same parameter types map to
        /// their minus-button controls, and each is also set to 1.0. The direction is therefore
        /// carried by which button ID is written, not by the sign of the value.
        /// </summary>
        private void DecreaseParameter(OxyfuelParameterType e)
        {
            switch (e)
            {
                case OxyfuelParameterType.ProbeFeed:
                    SetControlValue(PMID.OxyBtnProbeFeedMinus, 1.0);
                    break;
                case OxyfuelParameterType.ArcSlowdownRadius:
                    SetControlValue(PMID.OxyBtnArcSlowdownRadiusMinus, 1.0);
                    break;
                case OxyfuelParameterType.CuttingHeight:
                    SetControlValue(PMID.OxyBtnCuttingHeightMinus, 1.0);
                    break;
                case OxyfuelParameterType.ProbeRadius:
                    SetControlValue(PMID.OxyBtnProbeRadiusMinus, 1.0);
                    break;
                case OxyfuelParameterType.ArcSlowdownPercent:
                    SetControlValue(PMID.OxyBtnArcSlowdownPercentMinus, 1.0);
                    break;
                case OxyfuelParameterType.CuttingFeed:
                    SetControlValue(PMID.OxyBtnCuttingFeedMinus, 1.0);
                    break;
                case OxyfuelParameterType.NozzleHeight:
                    SetControlValue(PMID.OxyBtnNozzleHeightMinus, 1.0);
                    break;
                case OxyfuelParameterType.RapidHeight:
                    SetControlValue(PMID.OxyBtnRapidHeightMinus, 1.0);
                    break;
                case OxyfuelParameterType.PipeDiameter:
                    SetControlValue(PMID.BtnPipeDiameterMinusId, 1.0);
                    break;
                case OxyfuelParameterType.RegDelay:
                    SetControlValue(PMID.OxyBtnRegDelayMinus, 1.0);
                    break;
                case OxyfuelParameterType.ProbeStartHeight:
                    SetControlValue(PMID.OxyBtnProbeStartHeightMinus, 1.0);
                    break;
                case OxyfuelParameterType.RegSpeed:
                    SetControlValue(PMID.OxyBtnRegSpeedMinus, 1.0);
                    break;
                // As in IncreaseParameter, Any is a silent no-op.
                case OxyfuelParameterType.Any:
                    break;
                // Unmatched values are logged under the DecreaseParameter label so the two
                // handlers can be told apart in the log.
                default:
                    Logger.LogMessage(string.Format("{0} should not enter here !!! DecreaseParameter", e), Logger.Level.Error, "");
                    break;
            }
        }

        /// <summary>
        /// Every value property below follows this pattern. The getter reads the store live. The
        /// setter compares the incoming value with the store's current value, and only if they
        /// differ by at least CommonSharedConstants.DoubleValueDifference does it publish a
        /// ControlAction and raise PropertyChanged. The setter never writes to pmControls. If no
        /// ControlActionDone handler updates the store, the re-read getter returns the old value
        /// and the view reverts to it.
        /// </summary>
        public double CuttingFeed
        {
            get
            {
                return pmControls.GetValue(PMID.OxyCuttingFeed);
            }
            set
            {
                // Differences smaller than the tolerance publish nothing and raise nothing. The
                // comparison is against the store, not a cached field, so the result depends on
                // what the store holds at the moment of the write.
                if (Math.Abs(pmControls.GetValue(PMID.OxyCuttingFeed) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    // Publishing happens before the change notification. If a ControlActionDone
                    // handler updates the store synchronously, the getter the view re-reads
                    // already returns the new value.
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyCuttingFeed, value)));
                    RaisePropertyChanged("CuttingFeed");
                }
            }
        }

        /// <summary>
        /// Step size paired with CuttingFeed. It goes through the same compare-and-publish path
        /// under its own ID, and editing it raises no notification for CuttingFeed itself.
        /// </summary>
        public double CuttingFeedIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyCuttingFeedIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyCuttingFeedIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyCuttingFeedIncVal, value)));
                    RaisePropertyChanged("CuttingFeedIncVal");
                }
            }
        }

        /// <summary>
        /// Bound value for PMID.OxyProbeStartHeight. The plus/minus commands for ProbeStartHeight
        /// do not set it; they press its button IDs, and this property refreshes only when
        /// OxyProbeStartHeight is reported through OnControlsUpdated.
        /// </summary>
        public double ProbeStartHeight
        {
            get
            {
                return pmControls.GetValue(PMID.OxyProbeStartHeight);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyProbeStartHeight) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyProbeStartHeight, value)));
                    RaisePropertyChanged("ProbeStartHeight");
                }
            }
        }

        /// <summary>
        /// Step size for ProbeStartHeight, published under its own IncVal ID and refreshed
        /// independently of the value it belongs to.
        /// </summary>
        public double ProbeStartHeightIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyProbeStartHeightIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyProbeStartHeightIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyProbeStartHeightIncVal, value)));
                    RaisePropertyChanged("ProbeStartHeightIncVal");
                }
            }
        }

        /// <summary>
        /// Bound value for PMID.OxyProbeFeed, with the same read-live, publish-on-change rules as
        /// CuttingFeed.
        /// </summary>
        public double ProbeFeed
        {
            get
            {
                return pmControls.GetValue(PMID.OxyProbeFeed);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyProbeFeed) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyProbeFeed, value)));
                    RaisePropertyChanged("ProbeFeed");
                }
            }
        }

        public double ProbeFeedIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyProbeFeedIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyProbeFeedIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyProbeFeedIncVal, value)));
                    RaisePropertyChanged("ProbeFeedIncVal");
                }
            }
        }

        /// <summary>
        /// Bound value for PMID.OxyCuttingHeight. The name raised here must match the CuttingHeight
        /// entry in propertyNamesById so that setter and update notifications refresh the same
        /// binding.
        /// </summary>
        public double CuttingHeight
        {
            get
            {
                return pmControls.GetValue(PMID.OxyCuttingHeight);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyCuttingHeight) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyCuttingHeight, value)));
                    RaisePropertyChanged("CuttingHeight");
                }
            }
        }

        public double CuttingHeightIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyCuttingHeightIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyCuttingHeightIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyCuttingHeightIncVal, value)));
                    RaisePropertyChanged("CuttingHeightIncVal");
                }
            }
        }

        /// <summary>
        /// Bound value for PMID.OxyRapidHeight, published through ControlActionDone rather than
        /// written to the store.
        /// </summary>
        public double RapidHeight
        {
            get
            {
                return pmControls.GetValue(PMID.OxyRapidHeight);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyRapidHeight) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyRapidHeight, value)));
                    RaisePropertyChanged("RapidHeight");
                }
            }
        }

        public double RapidHeightIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyRapidHeightIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyRapidHeightIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyRapidHeightIncVal, value)));
                    RaisePropertyChanged("RapidHeightIncVal");
                }
            }
        }

        /// <summary>
        /// Bound value for PMID.OxyProbeRadius, following the same tolerance check before anything
        /// is published.
        /// </summary>
        public double ProbeRadius
        {
            get
            {
                return pmControls.GetValue(PMID.OxyProbeRadius);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyProbeRadius) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyProbeRadius, value)));
                    RaisePropertyChanged("ProbeRadius");
                }
            }
        }

        public double ProbeRadiusIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyProbeRadiusIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyProbeRadiusIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyProbeRadiusIncVal, value)));
                    RaisePropertyChanged("ProbeRadiusIncVal");
                }
            }
        }

        /// <summary>
        /// Bound value for PMID.OxyNozzleHeight. Its plus/minus buttons are OxyBtnNozzleHeightPlus
        /// and OxyBtnNozzleHeightMinus, which are separate IDs with their own entries in the table.
        /// </summary>
        public double NozzleHeight
        {
            get
            {
                return pmControls.GetValue(PMID.OxyNozzleHeight);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyNozzleHeight) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyNozzleHeight, value)));
                    RaisePropertyChanged("NozzleHeight");
                }
            }
        }

        public double NozzleHeightIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyNozzleHeightIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyNozzleHeightIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyNozzleHeightIncVal, value)));
                    RaisePropertyChanged("NozzleHeightIncVal");
                }
            }
        }

        /// <summary>
        /// Bound value for PMID.OxyRegDelay, compared against the store before publishing like the
        /// other values.
        /// </summary>
        public double RegDelay
        {
            get
            {
                return pmControls.GetValue(PMID.OxyRegDelay);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyRegDelay) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyRegDelay, value)));
                    RaisePropertyChanged("RegDelay");
                }
            }
        }

        public double RegDelayIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyRegDelayIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyRegDelayIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyRegDelayIncVal, value)));
                    RaisePropertyChanged("RegDelayIncVal");
                }
            }
        }

        /// <summary>
        /// Bound value for PMID.OxyRegSpeed. Its step size is RegSpeedIncVal, refreshed under its
        /// own ID.
        /// </summary>
        public double RegSpeed
        {
            get
            {
                return pmControls.GetValue(PMID.OxyRegSpeed);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyRegSpeed) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyRegSpeed, value)));
                    RaisePropertyChanged("RegSpeed");
                }
            }
        }

        public double RegSpeedIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyRegSpeedIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyRegSpeedIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyRegSpeedIncVal, value)));
                    RaisePropertyChanged("RegSpeedIncVal");
                }
            }
        }

        /// <summary>
        /// Bound value published under PMID.PipeDiameterId. Unlike most IDs in this class, this one
        /// and its IncVal and button IDs are used as they stand without the Oxy prefix, and the
        /// table entries use the same IDs.
        /// </summary>
        public double PipeDiameter
        {
            get
            {
                return pmControls.GetValue(PMID.PipeDiameterId);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.PipeDiameterId) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.PipeDiameterId, value)));
                    RaisePropertyChanged("PipeDiameter");
                }
            }
        }

        /// <summary>
        /// Step size for PipeDiameter, published under PMID.PipeDiameterIncValId.
        /// </summary>
        public double PipeDiameterIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.PipeDiameterIncValId);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.PipeDiameterIncValId) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.PipeDiameterIncValId, value)));
                    RaisePropertyChanged("PipeDiameterIncVal");
                }
            }
        }

        /// <summary>
        /// Read-only. A stored value above 0.0 is returned unchanged, while 0.0 or a negative value
        /// yields double.MaxValue. For example, a stored 500.0 returns 500.0 and a stored 0.0
        /// returns double.MaxValue, so a binding that uses it as a maximum sets no practical limit.
        /// It refreshes only through OnControlsUpdated, via its PipeMaxValueId entry.
        /// </summary>
        public double PipeMaxValue
        {
            get
            {
                if (pmControls.GetValue(PMID.PipeMaxValueId) > 0.0)
                {
                    return pmControls.GetValue(PMID.PipeMaxValueId);
                }
                // A NaN read from the store also lands here, because NaN > 0.0 is false.
                return double.MaxValue;
            }
        }

        /// <summary>
        /// Bound value for PMID.OxyArcSlowdownRadius, stored and published in the same units the
        /// view shows, unlike the percent properties that follow.
        /// </summary>
        public double ArcSlowdownRadius
        {
            get
            {
                return pmControls.GetValue(PMID.OxyArcSlowdownRadius);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyArcSlowdownRadius) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyArcSlowdownRadius, value)));
                    RaisePropertyChanged("ArcSlowdownRadius");
                }
            }
        }

        public double ArcSlowdownRadiusIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyArcSlowdownRadiusIncVal);
            }
            set
            {
                if (Math.Abs(pmControls.GetValue(PMID.OxyArcSlowdownRadiusIncVal) - value) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyArcSlowdownRadiusIncVal, value)));
                    RaisePropertyChanged("ArcSlowdownRadiusIncVal");
                }
            }
        }

        /// <summary>
        /// The store keeps this value as a fraction and the view shows a percent. The getter
        /// multiplies by 100, and the setter divides by 100 before comparing and publishing. For
        /// example, a stored 0.25 reads as 25; setting 30 gives a fraction of 0.3, which is
        /// compared with 0.25 and published as 0.3.
        /// </summary>
        public double ArcSlowdownPercent
        {
            get
            {
                return pmControls.GetValue(PMID.OxyArcSlowdownPercent) * 100.0;
            }
            set
            {
                double fraction = value / 100.0;
                // The tolerance is applied in fraction units, so measured in percent points it is
                // 100 times coarser. A change of 0.5 percent is a difference of only 0.005 in this
                // comparison.
                if (Math.Abs(pmControls.GetValue(PMID.OxyArcSlowdownPercent) - fraction) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyArcSlowdownPercent, fraction)));
                    RaisePropertyChanged("ArcSlowdownPercent");
                }
            }
        }

        /// <summary>
        /// Applies the same percent-to-fraction scaling as ArcSlowdownPercent to the step size. A
        /// step of 5 in the view is compared and published as 0.05.
        /// </summary>
        public double ArcSlowdownPercentIncVal
        {
            get
            {
                return pmControls.GetValue(PMID.OxyArcSlowdownPercentIncVal) * 100.0;
            }
            set
            {
                double fraction = value / 100.0;
                if (Math.Abs(pmControls.GetValue(PMID.OxyArcSlowdownPercentIncVal) - fraction) >= CommonSharedConstants.DoubleValueDifference)
                {
                    ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.OxyArcSlowdownPercentIncVal, fraction)));
                    RaisePropertyChanged("ArcSlowdownPercentIncVal");
                }
            }
        }

        /// <summary>
        /// The Enabled properties below are read-only views of pmControls.IsEnabled for each button
        /// ID. The view re-reads them only when OnControlsUpdated raises their name, because
        /// SetControlValue refreshes only the State property of a pressed button.
        /// </summary>
        public bool BtnCuttingFeedPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnCuttingFeedPlus);
            }
        }

        public bool BtnCuttingFeedMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnCuttingFeedMinus);
            }
        }

        public bool BtnProbeStartHeightPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnProbeStartHeightPlus);
            }
        }

        public bool BtnProbeStartHeightMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnProbeStartHeightMinus);
            }
        }

        public bool BtnProbeFeedPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnProbeFeedPlus);
            }
        }

        public bool BtnProbeFeedMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnProbeFeedMinus);
            }
        }

        public bool BtnCuttingHeightPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnCuttingHeightPlus);
            }
        }

        public bool BtnCuttingHeightMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnCuttingHeightMinus);
            }
        }

        public bool BtnRapidHeightPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnRapidHeightPlus);
            }
        }

        public bool BtnRapidHeightMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnRapidHeightMinus);
            }
        }

        public bool BtnProbeRadiusPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnProbeRadiusPlus);
            }
        }

        public bool BtnProbeRadiusMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnProbeRadiusMinus);
            }
        }

        public bool BtnNozzleHeightPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnNozzleHeightPlus);
            }
        }

        public bool BtnNozzleHeightMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnNozzleHeightMinus);
            }
        }

        public bool BtnRegDelayPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnRegDelayPlus);
            }
        }

        public bool BtnRegDelayMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnRegDelayMinus);
            }
        }

        public bool BtnRegSpeedPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnRegSpeedPlus);
            }
        }

        public bool BtnRegSpeedMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnRegSpeedMinus);
            }
        }

        /// <summary>
        /// Uses BtnPipeDiameterPlusId, the unprefixed pipe button ID that also keys this property's
        /// table entry.
        /// </summary>
        public bool BtnPipeDiameterPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.BtnPipeDiameterPlusId);
            }
        }

        public bool BtnPipeDiameterMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.BtnPipeDiameterMinusId);
            }
        }

        /// <summary>
        /// The table lists the ArcSlowdown minus buttons before the plus buttons, which has no
        /// effect because lookups go by ID.
        /// </summary>
        public bool BtnArcSlowdownRadiusPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnArcSlowdownRadiusPlus);
            }
        }

        public bool BtnArcSlowdownRadiusMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnArcSlowdownRadiusMinus);
            }
        }

        public bool BtnArcSlowdownPercentPlusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnArcSlowdownPercentPlus);
            }
        }

        public bool BtnArcSlowdownPercentMinusEnabled
        {
            get
            {
                return pmControls.IsEnabled(PMID.OxyBtnArcSlowdownPercentMinus);
            }
        }

        /// <summary>
        /// The State properties below read pmControls.IsActive for the same button IDs.
        /// SetControlValue raises the matching State name right after a press, and
        /// OnControlsUpdated raises it again whenever the store reports that button's ID.
        /// </summary>
        public bool BtnCuttingFeedPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnCuttingFeedPlus);
            }
        }

        public bool BtnCuttingFeedMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnCuttingFeedMinus);
            }
        }

        public bool BtnProbeStartHeightPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnProbeStartHeightPlus);
            }
        }

        public bool BtnProbeStartHeightMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnProbeStartHeightMinus);
            }
        }

        public bool BtnProbeFeedPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnProbeFeedPlus);
            }
        }

        public bool BtnProbeFeedMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnProbeFeedMinus);
            }
        }

        public bool BtnCuttingHeightPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnCuttingHeightPlus);
            }
        }

        public bool BtnCuttingHeightMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnCuttingHeightMinus);
            }
        }

        public bool BtnRapidHeightPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnRapidHeightPlus);
            }
        }

        public bool BtnRapidHeightMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnRapidHeightMinus);
            }
        }

        public bool BtnProbeRadiusPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnProbeRadiusPlus);
            }
        }

        public bool BtnProbeRadiusMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnProbeRadiusMinus);
            }
        }

        public bool BtnNozzleHeightPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnNozzleHeightPlus);
            }
        }

        public bool BtnNozzleHeightMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnNozzleHeightMinus);
            }
        }

        public bool BtnRegDelayPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnRegDelayPlus);
            }
        }

        public bool BtnRegDelayMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnRegDelayMinus);
            }
        }

        public bool BtnRegSpeedPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnRegSpeedPlus);
            }
        }

        public bool BtnRegSpeedMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnRegSpeedMinus);
            }
        }

        /// <summary>
        /// Active flag for the pipe diameter plus button, raised as index 1 of the
        /// BtnPipeDiameterPlusId entry.
        /// </summary>
        public bool BtnPipeDiameterPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.BtnPipeDiameterPlusId);
            }
        }

        public bool BtnPipeDiameterMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.BtnPipeDiameterMinusId);
            }
        }

        public bool BtnArcSlowdownRadiusPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnArcSlowdownRadiusPlus);
            }
        }

        public bool BtnArcSlowdownRadiusMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnArcSlowdownRadiusMinus);
            }
        }

        public bool BtnArcSlowdownPercentPlusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnArcSlowdownPercentPlus);
            }
        }

        /// <summary>
        /// Last State property. Together with the Enabled set, each button ID has exactly one
        /// Enabled and one State property, matching its two-name table entry.
        /// </summary>
        public bool BtnArcSlowdownPercentMinusState
        {
            get
            {
                return pmControls.IsActive(PMID.OxyBtnArcSlowdownPercentMinus);
            }
        }

        /// <summary>
        /// Writes the value into the store, raises PropertyChanged for one bound name, then
        /// publishes a ControlAction with the same ID and value. When propertyName is null, the
        /// name comes from index 1 of the ID's table entry, which for button IDs is the State
        /// property. Without propertyName, the ID must be a button ID present in the table: value
        /// IDs have one-element entries, so index 1 would throw IndexOutOfRangeException, and an
        /// absent ID throws KeyNotFoundException.
        /// </summary>
        private void SetControlValue(CompositeID id, double value, string propertyName = null)
        {
            // The store is written before the notification, so the view re-reads the store after
            // the write.
            pmControls.SetValue(id, value);
            RaisePropertyChanged(propertyName ?? propertyNamesById[id][1]);
            // Publishing comes after the local write here, whereas the value setters publish
            // without writing to the store at all.
            ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(id, value)));
        }

        /// <summary>
        /// Receives the set of changed control IDs and raises PropertyChanged for every property
        /// name mapped to each ID found in both the set and propertyNamesById. IDs in the set with
        /// no table entry are ignored, and an empty set raises nothing. For example, a set holding
        /// OxyBtnRegDelayPlus and OxyRegDelay raises BtnRegDelayPlusEnabled, BtnRegDelayPlusState
        /// and RegDelay.
        /// </summary>
        private void OnControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // Walks the table's keys and probes the HashSet for each, so the work grows with the
            // table size rather than with the set. Notifications are grouped per table key, not
            // ordered by the set's contents.
            foreach (CompositeID key in propertyNamesById.Keys)
            {
                if (!e.Data.Contains(key))
                {
                    continue;
                }
                // Every name for a matching key is raised, so a button ID refreshes both its
                // Enabled and its State property in one pass.
                for (int i = 0; i < propertyNamesById[key].Length; i++)
                {
                    RaisePropertyChanged(propertyNamesById[key][i]);
                }
            }
        }
    }
}
