/*
 * Exposes plasma cutting values, button states and LED states to the view, and turns edits and
 * button presses into ControlAction events. Each property getter reads its value live from the
 * shared PmControls store. Numeric setters and button handlers publish ControlActionDone and raise
 * PropertyChanged, and most button handlers also write 1 into PmControls under the button's id.
 * When a ControlsUpdated event delivers a set of changed ids, the id-to-property-name table built
 * in the constructor decides which property names to refresh. The constructor also hands ten of
 * the commands to KeyboardManager under the same ids, and one more command copies the cutting feed
 * into ManualControlViewModel's jog rate.
 */
namespace Plasma.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Common.EventArgs;
    using Shared.Models;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Ioc;
    using Ui.Abstract;
    using Ui.Core;
    using Ui.ViewModels;
    using Common.Helpers.Methods;
    using Common.Constants;
    using ProtectionRuntime;

    /// <summary>
    /// Publishes user actions through ControlActionDone and consumes control-update notifications
    /// through ControlsUpdatedEventHandler, so data flows out as actions and back in as id sets.
    /// </summary>
    public class WorkingProcessViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region IControlActionEventPublisher

        /// <summary>
        /// Carries a ControlAction made of a PMID and a double. Buttons send 1 and the numeric
        /// setters send the newly entered value.
        /// </summary>
        public event EventHandler<Common.EventArgs.EventArgs<ControlAction>> ControlActionDone;

        #endregion // IControlActionEventPublisher

        #region IControlsUpdatedEventSubscriber

        /// <summary>
        /// Returns the readonly delegate assigned once in the constructor, so every read yields the
        /// same instance. It is null only if read before the constructor finishes.
        /// </summary>
        public EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        {
            get { return this.ConnectToControlsUpdatedEventHandler; } 
        }

        #endregion // IControlsUpdatedEventSubscriber

        /// <summary>
        /// Reads the desired voltage from PmControls on every get. The setter never writes to
        /// PmControls, so the getter keeps reporting the store's value until the store itself
        /// changes.
        /// </summary>
        public double VoltageDesired
        {
            get { return this._pmControls.GetValue(PMID.PlasmaVoltageDesired); }
            set
            {
                // Compares against the value the store currently reports. For example, if a
                // binding writes back the same value the getter returns, the error is 0 and, with
                // a positive tolerance constant, the setter returns without raising anything.
                double error = Math.Abs(this.VoltageDesired - value);
                if (error < Common.Constants.CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                // The action is published before PropertyChanged, so listeners that update
                // PmControls synchronously can make the re-read triggered by the notification see
                // the new value.
                this.ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<ControlAction>(new ControlAction(PMID.PlasmaVoltageDesired, value)));
                this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.VoltageDesired));
            }
        }
        
        /// <summary>
        /// Follows the same tolerance, publish and notify pattern as VoltageDesired, keyed by
        /// PlasmaVoltageCurrent.
        /// </summary>
        public double VoltageCurrent
        {
            get { return this._pmControls.GetValue(PMID.PlasmaVoltageCurrent); }
            set
            {
                double error = Math.Abs(this.VoltageCurrent - value);
                if (error < Common.Constants.CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<ControlAction>(new ControlAction(PMID.PlasmaVoltageCurrent, value)));
                this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.VoltageCurrent));
            }
        }

        /// <summary>
        /// Has no setter. The view learns of changes only when FrRrCurMinuteId appears in a
        /// ControlsUpdated id set.
        /// </summary>
        public double FeedRateCurrent
        {
            get { return this._pmControls.GetValue(PMID.FrRrCurMinuteId); }
        }

        /// <summary>
        /// Uses the same pattern as VoltageDesired, keyed by PlasmaCuttingFeed.
        /// OnCuttingFeedToManualDFeedCopy also reads this value to fill the jog rate.
        /// </summary>
        public double CuttingFeed
        {
            get { return this._pmControls.GetValue(PMID.PlasmaCuttingFeed); }
            set
            {
                double error = Math.Abs(this.CuttingFeed - value);
                if (error < Common.Constants.CommonSharedConstants.DoubleValueDifference)
                {
                    return;
                }

                this.ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<ControlAction>(new ControlAction(PMID.PlasmaCuttingFeed, value)));
                this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.CuttingFeed));
            }
        }

        
        /// <summary>
        /// Each button has a State/Enabled pair over the same PMID. State comes from IsActive and
        /// Enabled from IsEnabled, and the button's handler checks Enabled before acting.
        /// </summary>
        public bool BtnVoltageDesiredMinusState
        {
            get { return this._pmControls.IsActive(PMID.PlasmaBtnVoltageDesiredMinus); }
        }

        public bool BtnVoltageDesiredMinusEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.PlasmaBtnVoltageDesiredMinus); }
        }

        public bool BtnVoltageDesiredPlusState
        {
            get { return this._pmControls.IsActive(PMID.PlasmaBtnVoltageDesiredPlus); }
        }

        
        public bool BtnVoltageDesiredPlusEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.PlasmaBtnVoltageDesiredPlus); }
        }

        
        public bool BtnCutFeedMinusState
        {
            get { return this._pmControls.IsActive(PMID.PlasmaBtnCuttingFeedMinus); }
        }

        public bool BtnCutFeedMinusEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.PlasmaBtnCuttingFeedMinus); }
        }

        public bool BtnCutFeedPlusState
        {
            get { return this._pmControls.IsActive(PMID.PlasmaBtnCuttingFeedPlus); }
        }

        public bool BtnCutFeedPlusEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.PlasmaBtnCuttingFeedPlus); }
        }

        public bool BtnSetTorchState
        {
            get { return this._pmControls.IsActive(PMID.PlasmaBtnSetTorch); }
        }

        
        public bool BtnSetTorchEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.PlasmaBtnSetTorch); }
        }

        public bool BtnSetArcOkUsedState
        {
            get { return this._pmControls.IsActive(PMID.PlasmaBtnSetArcOkUsed); }
        }

        public bool BtnSetArcOkUsedEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.PlasmaBtnSetArcOkUsed); }
        }

        public bool BtnSetRegulationUsedState
        {
            get { return this._pmControls.IsActive(PMID.PlasmaBtnSetRegulationUsed); }
        }

        public bool BtnSetRegulationUsedEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.PlasmaBtnSetRegulationUsed); }
        }

        public bool BtnProbeStartState
        {
            get { return this._pmControls.IsActive(PMID.PlasmaBtnProbeStart); }
        }

        public bool BtnProbeStartEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.PlasmaBtnProbeStart); }
        }

        /// <summary>
        /// This name differs from the other State properties, and the id table and
        /// OnVoltageAutoCapture both refer to it by this exact name.
        /// </summary>
        public bool BtnVoltageAutoCaptureCommandState
        {
            get { return this._pmControls.IsActive(PMID.PlasmaBtnVoltageAutoCapture); }
        }

        public bool BtnVoltageAutoCaptureEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.PlasmaBtnVoltageAutoCapture); }
        }

        /// <summary>
        /// The three LED properties read IsActive only. Each one maps to a single property name in
        /// the id table.
        /// </summary>
        public bool AspirationTableConfigured
        {
            get { return this._pmControls.IsActive(PMID.LedAspirationTableConfigured); }
        }

        public bool TableNotReady
        {
            get { return this._pmControls.IsActive(PMID.LedAspirationTableNotReady); }
        }

        public bool SystemIsBusy
        {
            get { return this._pmControls.IsActive(PMID.LedAspirationTableBusy); }
        }

        /// <summary>
        /// Exposes the aspiration manual-control toggle as a checked state. OnAspirationControl
        /// notifies this name right after a press.
        /// </summary>
        public bool BtnSetAspirationManualControlIsChecked
        {
            get { return this._pmControls.IsActive(PMID.BtnSetAspirationManualControl); }
        }

        public bool BtnSetAspirationManualControlIsEnabled
        {
            get { return this._pmControls.IsEnabled(PMID.BtnSetAspirationManualControl); }
        }

        /// <summary>
        /// Each command is created lazily on first read and then cached in its backing field.
        /// Because the constructor reads ten of these getters for keyboard registration, those
        /// instances already exist once construction ends.
        /// </summary>
        public ICommand VoltageDesiredMinusCommand
        {
            get
            {
                return this._voltageDesiredMinusCommand ??
                       (this._voltageDesiredMinusCommand = new RelayCommand(OnVoltageDesiredMinus));
            }
        }

        public ICommand VoltageDesiredPlusCommand
        {
            get
            {
                return this._voltageDesiredPlusCommand ??
                       (this._voltageDesiredPlusCommand = new RelayCommand(OnVoltageDesiredPlus));
            }
        }

        public ICommand CuttingFeedMinusCommand
        {
            get
            {
                return this._cuttingFeedMinusCommand ??
                       (this._cuttingFeedMinusCommand = new RelayCommand(OnCuttingFeedMinus));
            }
        }

        public ICommand CuttingFeedPlusCommand
        {
            get
            {
                return this._cuttingFeedPlusCommand ?? (this._cuttingFeedPlusCommand = new RelayCommand(OnCuttingFeedPlus));
            }
        }

        /// <summary>
        /// Not passed to KeyboardManager and has no Enabled check; it runs whenever it is invoked.
        /// </summary>
        public ICommand CuttingFeedToManualDFeedCopyCommand
        {
            get
            {
                return _cuttingFeedToManualDFeedCopyCommand ??
                       (_cuttingFeedToManualDFeedCopyCommand = new RelayCommand( OnCuttingFeedToManualDFeedCopy));
            }
        }

        public ICommand SetTorchCommand
        {
            get
            {
                return this._torchCommand ??
                       (this._torchCommand = new RelayCommand(OnSetTorch));
            }
        }

        public ICommand SetArcOkUsedCommand
        {
            get
            {
                return this._arcOkUsedCommand ??
                       (this._arcOkUsedCommand = new RelayCommand(OnSetArcOkUsed));
            }
        }

        public ICommand SetRegulationUsedCommand
        {
            get
            {
                return this._regulationUsedCommand ??
                       (this._regulationUsedCommand = new RelayCommand(OnSetRegulationUsed));
            }
        }

        public ICommand ProbeStartCommand
        {
            get
            {
                return this._probeStartCommand ??
                       (this._probeStartCommand = new RelayCommand(OnProbeStart));
            }
        }

        public ICommand VoltageAutoCaptureCommand
        {
            get
            {
                return this._voltageAutoCaptureCommand ??
                       (this._voltageAutoCaptureCommand = new RelayCommand(OnVoltageAutoCapture));
            }
        }

        /// <summary>
        /// Wraps OnAspirationControl, which, unlike the other button handlers, does not write into
        /// PmControls.
        /// </summary>
        public ICommand SetAspirationControlCommand
        {
            get
            {
                return this._setAspirationControlCommand ??
                       (this._setAspirationControlCommand = new RelayCommand(OnAspirationControl));
            }
        }

        #region ctor

        /// <summary>
        /// Resolves shared services from SimpleIoc, builds the id-to-property table, registers
        /// keyboard commands and finally wires the update handler.
        /// </summary>
        public WorkingProcessViewModel()
        {
            this.RegisterLocal();

            // Every getter depends on this instance, so no property may be read before this
            // assignment.
            this._pmControls = SimpleIoc.Default.GetInstance<Ui.Core.PmControls>();
            // This view model is resolved from the container. The cutting-feed copy command writes
            // into it, so its jog rate changes wherever that shared instance is bound.
            _manualControlVm = SimpleIoc.Default.GetInstance<ManualControlViewModel>();

            // Maps each PMID to the property names that depend on it. Value ids and LEDs map to
            // one name, and buttons map to two, their State and Enabled. ConnectToControlsUpdate
            // ignores any id not listed here, so a new property bound to a PMID must also be added
            // here or it will never refresh.
            this._idsVsProperties = new Dictionary<CompositeID, string[]>
            {
                {PMID.PlasmaVoltageCurrent, new string[] {PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.VoltageCurrent)}},
                {PMID.PlasmaVoltageDesired, new string[] {PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.VoltageDesired)}},
                {PMID.PlasmaCuttingFeed, new string[] {PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.CuttingFeed)}},
                {PMID.FrRrCurMinuteId, new string[] {PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.FeedRateCurrent)}},
                {
                    PMID.PlasmaBtnVoltageDesiredMinus, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnVoltageDesiredMinusState),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnVoltageDesiredMinusEnabled)
                    }
                },
                {
                    PMID.PlasmaBtnVoltageDesiredPlus, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnVoltageDesiredPlusState),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnVoltageDesiredPlusEnabled)
                    }
                },
                {
                    PMID.PlasmaBtnCuttingFeedMinus, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnCutFeedMinusState),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnCutFeedMinusEnabled)
                    }
                },
                {
                    PMID.PlasmaBtnCuttingFeedPlus, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnCutFeedPlusState),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnCutFeedPlusEnabled)
                    }
                },
                {
                    PMID.PlasmaBtnSetTorch, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnSetTorchState),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnSetTorchEnabled)
                    }
                },
                {
                    PMID.PlasmaBtnSetArcOkUsed, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnSetArcOkUsedState),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnSetArcOkUsedEnabled)
                    }
                },
                {
                    PMID.PlasmaBtnSetRegulationUsed, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnSetRegulationUsedState),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnSetRegulationUsedEnabled)
                    }
                },
                {
                    PMID.PlasmaBtnProbeStart, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnProbeStartState),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnProbeStartEnabled)
                    }
                },
                {
                    PMID.PlasmaBtnVoltageAutoCapture, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnVoltageAutoCaptureCommandState),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnVoltageAutoCaptureEnabled)
                    }
                },
                {
                    PMID.BtnSetAspirationManualControl, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnSetAspirationManualControlIsChecked),
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.BtnSetAspirationManualControlIsEnabled)
                    }
                },
                {
                    PMID.LedAspirationTableBusy, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.SystemIsBusy),
                    }
                },
                {
                    PMID.LedAspirationTableNotReady, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.TableNotReady),
                    }
                },
                {
                    PMID.LedAspirationTableConfigured, new string[]
                    {
                        PropertyHelper<WorkingProcessViewModel>
                        .GetPropertyName(vm => vm.AspirationTableConfigured),
                    }
                }
            };

            // Binds the same PMIDs used for the buttons to their commands. Reading the command
            // properties here forces their creation.
            SimpleIoc.Default.GetInstance<KeyboardManager>().RegisterAllCommands(new Dictionary<CompositeID, ICommand>()
            {
                { PMID.PlasmaBtnVoltageDesiredMinus, this.VoltageDesiredMinusCommand },
                { PMID.PlasmaBtnVoltageDesiredPlus, this.VoltageDesiredPlusCommand },
                { PMID.PlasmaBtnCuttingFeedMinus, this.CuttingFeedMinusCommand },
                { PMID.PlasmaBtnCuttingFeedPlus, this.CuttingFeedPlusCommand },
                { PMID.PlasmaBtnSetArcOkUsed, this.SetArcOkUsedCommand },
                { PMID.PlasmaBtnProbeStart, this.ProbeStartCommand },
                { PMID.PlasmaBtnSetTorch, this.SetTorchCommand },
                { PMID.PlasmaBtnSetRegulationUsed, this.SetRegulationUsedCommand },
                { PMID.PlasmaBtnVoltageAutoCapture, this.VoltageAutoCaptureCommand },
                { PMID.BtnSetAspirationManualControl,this.SetAspirationControlCommand},
            });

            // Assigned last, after the table it relies on exists. ControlsUpdatedEventHandler
            // returns this delegate.
            this.ConnectToControlsUpdatedEventHandler = this.ConnectToControlsUpdate;
        }

        /// <summary>
        /// Skips silently when the toggle is disabled. Otherwise it refreshes IsChecked from the
        /// store and publishes value 1 through the null-checked helper instead of the Raise
        /// extension used elsewhere.
        /// </summary>
        private void OnAspirationControl()
        {
            if (!BtnSetAspirationManualControlIsEnabled)
            {
                return;
            }
            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnSetAspirationManualControlIsChecked));
            this.RaiseControlActionDone(new ControlAction(PMID.BtnSetAspirationManualControl, 1d));
        }

        #endregion // ctor

        #region other methods

        /// <summary>
        /// Every plus/minus and toggle handler below follows this shape. When disabled it returns
        /// with no side effects; when enabled it writes 1 to the button id in PmControls, notifies
        /// the State property, then publishes the same id with 1. For example, with
        /// BtnCutFeedMinusEnabled true, PlasmaBtnCuttingFeedMinus is set to 1, BtnCutFeedMinusState
        /// is re-read, and ControlAction(PlasmaBtnCuttingFeedMinus, 1) is sent.
        /// </summary>
        void OnCuttingFeedMinus()
        {
            if (this.BtnCutFeedMinusEnabled)
            {
                // Writing before the notification lets the State getter, which reads IsActive from
                // the same store, reflect the press when the view re-reads it.
                this._pmControls.SetValue(PMID.PlasmaBtnCuttingFeedMinus, 1d);
            }
            else
            {
                return;
            }

            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnCutFeedMinusState));
            this.ControlActionDone.Raise(this,
                new Common.EventArgs.EventArgs<ControlAction>
                (new ControlAction(PMID.PlasmaBtnCuttingFeedMinus, 1d)));
        }

        void OnCuttingFeedPlus()
        {
            if (this.BtnCutFeedPlusEnabled)
            {
                this._pmControls.SetValue(PMID.PlasmaBtnCuttingFeedPlus, 1d);
            }
            else
            {
                return;
            }

            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnCutFeedPlusState));
            this.ControlActionDone.Raise(this,
                new Common.EventArgs.EventArgs<ControlAction>
                (new ControlAction(PMID.PlasmaBtnCuttingFeedPlus, 1d)));
        }

        /// <summary>
        /// Copies the current cutting feed into the manual-control jog rate, switching that view
        /// model's jog units first when BtnJogUnitsModeState is false.
        /// </summary>
        private void OnCuttingFeedToManualDFeedCopy()
        {
            if (this._manualControlVm.BtnJogUnitsModeState==false)
            {
                // Runs before the assignment, so the jog rate is written only after the unit mode
                // has been switched.
                this._manualControlVm.SwitchJogRateUnitsCommand.Execute(null);
            }
            // Reads CuttingFeed from PmControls at the moment of the copy. The value is passed
            // without conversion.
            this._manualControlVm.JogRate = this.CuttingFeed;
        }

        /// <summary>
        /// Uses the shared handler pattern for the desired-voltage minus button.
        /// </summary>
        void OnVoltageDesiredMinus()
        {
            if (this.BtnVoltageDesiredMinusEnabled)
            {
                this._pmControls.SetValue(PMID.PlasmaBtnVoltageDesiredMinus, 1d);
            }
            else
            {
                return;
            }

            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnVoltageDesiredMinusState));
            this.ControlActionDone.Raise(this,
                new Common.EventArgs.EventArgs<ControlAction>
                (new ControlAction(PMID.PlasmaBtnVoltageDesiredMinus, 1d)));
        }

        /// <summary>
        /// Uses the shared handler pattern for the desired-voltage plus button.
        /// </summary>
        void OnVoltageDesiredPlus()
        {
            if (this.BtnVoltageDesiredPlusEnabled)
            {
                this._pmControls.SetValue(PMID.PlasmaBtnVoltageDesiredPlus, 1d);
            }
            else
            {
                return;
            }

            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnVoltageDesiredPlusState));
            this.ControlActionDone.Raise(this,
                new Common.EventArgs.EventArgs<ControlAction>
                (new ControlAction(PMID.PlasmaBtnVoltageDesiredPlus, 1d)));
        }

        /// <summary>
        /// Uses the shared handler pattern for the torch button.
        /// </summary>
        void OnSetTorch()
        {
            if (this.BtnSetTorchEnabled)
            {
                this._pmControls.SetValue(PMID.PlasmaBtnSetTorch, 1d);
            }
            else
            {
                return;
            }

            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnSetTorchState));
            this.ControlActionDone.Raise(this,
                       new Common.EventArgs.EventArgs<ControlAction>
                        (new ControlAction(PMID.PlasmaBtnSetTorch, 1d)));
        }

        /// <summary>
        /// Uses the shared handler pattern for the arc-ok button.
        /// </summary>
        void OnSetArcOkUsed()
        {
            if (this.BtnSetArcOkUsedEnabled)
            {
                this._pmControls.SetValue(PMID.PlasmaBtnSetArcOkUsed, 1d);
            }
            else
            {
                return;
            }

            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnSetArcOkUsedState));
            this.ControlActionDone.Raise(this,
                       new Common.EventArgs.EventArgs<ControlAction>
                        (new ControlAction(PMID.PlasmaBtnSetArcOkUsed, 1d)));
        }

        /// <summary>
        /// Uses the shared handler pattern for the regulation button.
        /// </summary>
        void OnSetRegulationUsed()
        {
            if (this.BtnSetRegulationUsedEnabled)
            {
                this._pmControls.SetValue(PMID.PlasmaBtnSetRegulationUsed, 1d);
            }
            else
            {
                return;
            }

            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnSetRegulationUsedState));
            this.ControlActionDone.Raise(this,
                       new Common.EventArgs.EventArgs<ControlAction>
                        (new ControlAction(PMID.PlasmaBtnSetRegulationUsed, 1d)));
        }

        /// <summary>
        /// Uses the shared handler pattern for the probe-start button.
        /// </summary>
        void OnProbeStart()
        {
            if (this.BtnProbeStartEnabled)
            {
                this._pmControls.SetValue(PMID.PlasmaBtnProbeStart, 1d);
            }
            else
            {
                return;
            }
            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnProbeStartState));
            this.ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<ControlAction>
                                                   (new ControlAction(PMID.PlasmaBtnProbeStart, 1d)));
        }

        /// <summary>
        /// Uses the shared handler pattern, notifying BtnVoltageAutoCaptureCommandState.
        /// </summary>
        void OnVoltageAutoCapture()
        {
            if (this.BtnVoltageAutoCaptureEnabled)
            {
                this._pmControls.SetValue(PMID.PlasmaBtnVoltageAutoCapture, 1d);
            }
            else
            {
                return;
            }

            this.RaisePropertyChanged(PropertyHelper<WorkingProcessViewModel>.GetPropertyName(vm => vm.BtnVoltageAutoCaptureCommandState));
            this.ControlActionDone.Raise(this, new Common.EventArgs.EventArgs<ControlAction>(new ControlAction(PMID.PlasmaBtnVoltageAutoCapture, 1d)));
        }

        /// <summary>
        /// Copies the delegate to a local before the null test, so an unsubscribe between the test
        /// and the call cannot turn it into a null invocation. With no subscribers the action is
        /// dropped.
        /// </summary>
        private void RaiseControlActionDone(ControlAction action)
        {
            var handler = this.ControlActionDone;
            if (handler != null)
            {
                handler(this, new Common.EventArgs.EventArgs<ControlAction>(action));
            }
        }

        /// <summary>
        /// Walks the 17 table keys rather than the incoming set and uses HashSet.Contains for each
        /// one, so the work depends on the table size. For example, a set holding PlasmaBtnSetTorch
        /// and an unmapped id raises BtnSetTorchState and BtnSetTorchEnabled and nothing else.
        /// e.Data must not be null.
        /// </summary>
        private void ConnectToControlsUpdate(object sender, Common.EventArgs.EventArgs<HashSet<CompositeID>> e)
        {
            foreach (CompositeID id in this._idsVsProperties.Keys)
            {
                if (e.Data.Contains(id))
                {
                    var data = this._idsVsProperties[id];
                    for (int i = 0; i < data.Length; ++i)
                    {
                        // Only raises PropertyChanged. The bound view then calls the getters,
                        // which pull fresh values from PmControls.
                        this.RaisePropertyChanged(data[i]);
                    }
                }
            }
        }

        #endregion // other methods

        /// <summary>
        /// Holds the bound ConnectToControlsUpdate method so the interface property can hand out
        /// one stable delegate.
        /// </summary>
        private readonly EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> ConnectToControlsUpdatedEventHandler;
        /// <summary>
        /// Shared store of control values and active and enabled flags, keyed by PMID, and the
        /// single data source for every getter.
        /// </summary>
        private readonly PmControls _pmControls;
        /// <summary>
        /// Target of the cutting-feed copy. Only its jog units state, switch command and JogRate
        /// are used.
        /// </summary>
        private readonly ManualControlViewModel _manualControlVm;

        /// <summary>
        /// Built once in the constructor and only read afterwards, by ConnectToControlsUpdate.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _idsVsProperties;

        #region commands

        /// <summary>
        /// These backing fields start null and each is filled the first time its command property
        /// is read.
        /// </summary>
        private ICommand _voltageDesiredMinusCommand;
        private ICommand _voltageDesiredPlusCommand;
        private ICommand _cuttingFeedMinusCommand;
        private ICommand _cuttingFeedPlusCommand;
        private ICommand _cuttingFeedToManualDFeedCopyCommand;
        private ICommand _torchCommand;
        private ICommand _arcOkUsedCommand;
        private ICommand _regulationUsedCommand;
        private ICommand _probeStartCommand;
        private ICommand _voltageAutoCaptureCommand;
        private ICommand _setAspirationControlCommand;
        #endregion
    }
}
