/*
 * Backs a dialog in which the user ticks which cutting parameters to carry over, one boolean flag
 * per CuttingParameterType value. The view binds to the flags and to two commands. Replace turns
 * the ticked flags into a list and publishes it through OnReplaceParameters, while Cancel
 * publishes nothing. Both then clear every flag through CheckAllParameters and set CloseTrigger,
 * so the next opening of the dialog starts with nothing ticked. The flags are the only shared
 * state: the view writes them, Replace reads them and CheckAllParameters resets them.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.EventArgs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Plasma.Enumerations;
#endregion

namespace Plasma.ViewModels
{
    /// <summary>
    /// Holds no reference to any preset. The result of the dialog is only the list of parameter
    /// types delivered to whoever subscribes to OnReplaceParameters.
    /// </summary>
    public class PresetApplyForEachViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Created on first access by the command getters and then reused, so the view always binds
        /// to the same instance.
        /// </summary>
        private ICommand _replaceCommand;
        private ICommand _cancelCommand;

        /// <summary>
        /// Signal for the view to close the dialog. It is only ever set to true here and is never
        /// cleared back to false.
        /// </summary>
        private bool _closeTrigger;
        /// <summary>
        /// One flag per parameter type. All twenty start false and are read by Replace and reset by
        /// CheckAllParameters.
        /// </summary>
        private bool _cuttingFeedIsChecked;
        private bool _probeStartHeightIsChecked;
        private bool _probeFeedIsChecked;
        private bool _pierceHeightIsChecked;
        private bool _pierceDelayIsChecked;
        private bool _cuttingHeightIsChecked;
        private bool _durationArcTransferIsChecked;
        private bool _rapidHeightIsChecked;
        private bool _probeRadiusIsChecked;
        private bool _nozzleHeightIsChecked;
        private bool _voltageDesiredIsChecked;
        private bool _voltageExcessIsChecked;
        private bool _voltageDividerIsChecked;
        private bool _regulationDelay_IsChecked;
        private bool _smartBurnHeight_IsChecked;
        private bool _regulationSpeedIsChecked;
        private bool _regulationSpeedMinIsChecked;
        private bool _tubeDiameterIsChecked;
        private bool arcSlowdownRadiusIsChecked;
        private bool _arcSlowdownPercentIsChecked;
        #endregion

        #region Public Events

        /// <summary>
        /// Raised once per Replace with the chosen types in a fixed order. The list can be empty
        /// when nothing was ticked, and it is still raised in that case.
        /// </summary>
        public event EventHandler<EventArgs<List<CuttingParameterType>>> OnReplaceParameters;
        #endregion
        #region Properties

        #region Public

        public bool CloseTrigger
        {
            get { return _closeTrigger; }
            set
            {
                // Notification fires only on an actual change, so assigning true while it is
                // already true raises nothing.
                if (_closeTrigger != value)
                {
                    _closeTrigger = value;
                    RaisePropertyChanged("CloseTrigger");
                }
            }
        }

        /// <summary>
        /// Like the other flag properties below, this is a plain pass-through setter that raises no
        /// PropertyChanged, unlike CloseTrigger.
        /// </summary>
        public bool CuttingFeedIsChecked
        {
            get { return _cuttingFeedIsChecked; }
            set { _cuttingFeedIsChecked = value; }
        }

        public bool ProbeStartHeightIsChecked
        {
            get { return _probeStartHeightIsChecked; }
            set { _probeStartHeightIsChecked = value; }
        }

        public bool ProbeFeedIsChecked
        {
            get { return _probeFeedIsChecked; }
            set { _probeFeedIsChecked = value; }
        }

        public bool PierceHeightIsChecked
        {
            get { return _pierceHeightIsChecked; }
            set { _pierceHeightIsChecked = value; }
        }

        public bool PierceDelayIsChecked
        {
            get { return _pierceDelayIsChecked; }
            set { _pierceDelayIsChecked = value; }
        }

        public bool CuttingHeightIsChecked
        {
            get { return _cuttingHeightIsChecked; }
            set { _cuttingHeightIsChecked = value; }
        }

        public bool DurationArcTransferIsChecked
        {
            get { return _durationArcTransferIsChecked; }
            set { _durationArcTransferIsChecked = value; }
        }

        public bool RapidHeightIsChecked
        {
            get { return _rapidHeightIsChecked; }
            set { _rapidHeightIsChecked = value; }
        }

        public bool ProbeRadiusIsChecked
        {
            get { return _probeRadiusIsChecked; }
            set { _probeRadiusIsChecked = value; }
        }

        public bool NozzleHeightIsChecked
        {
            get { return _nozzleHeightIsChecked; }
            set { _nozzleHeightIsChecked = value; }
        }

        public bool VoltageDesiredIsChecked
        {
            get { return _voltageDesiredIsChecked; }
            set { _voltageDesiredIsChecked = value; }
        }

        public bool VoltageExcessIsChecked
        {
            get { return _voltageExcessIsChecked; }
            set { _voltageExcessIsChecked = value; }
        }

        public bool VoltageDividerIsChecked
        {
            get { return _voltageDividerIsChecked; }
            set { _voltageDividerIsChecked = value; }
        }

        public bool RegulationDelayIsChecked
        {
            get { return _regulationDelay_IsChecked; }
            set { _regulationDelay_IsChecked = value; }
        }

        public bool SmartBurnHeightIsChecked
        {
            get { return _smartBurnHeight_IsChecked; }
            set { _smartBurnHeight_IsChecked = value; }
        }

        public bool RegulationSpeedIsChecked
        {
            get { return _regulationSpeedIsChecked; }
            set { _regulationSpeedIsChecked = value; }
        }

        public bool RegulationSpeedMinIsChecked
        {
            get { return _regulationSpeedMinIsChecked; }
            set { _regulationSpeedMinIsChecked = value; }
        }

        public bool TubeDiameterIsChecked
        {
            get { return _tubeDiameterIsChecked; }
            set { _tubeDiameterIsChecked = value; }
        }

        public bool ArcSlowdownRadiusIsChecked
        {
            get { return arcSlowdownRadiusIsChecked; }
            set { arcSlowdownRadiusIsChecked = value; }
        }

        public bool ArcSlowdownPercentIsChecked
        {
            get { return _arcSlowdownPercentIsChecked; }
            set { _arcSlowdownPercentIsChecked = value; }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The RelayCommand is built without a can-execute predicate, so it can always run
        /// regardless of how many flags are ticked.
        /// </summary>
        public ICommand ReplaceCommand
        {
            get
            {
                return _replaceCommand ?? (_replaceCommand = new RelayCommand(Replace));
            }
        }

        /// <summary>
        /// Cached the same way as ReplaceCommand, and likewise always executable.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }
        #endregion

        #endregion

        #region Constructor

        public PresetApplyForEachViewModel()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the selection, publishes it, then resets and closes. Handlers run before the
        /// flags are cleared. They receive a list that is local to this call, so the reset does not
        /// alter what they were given.
        /// </summary>
        private void Replace()
        {
            // A new list on each call, so a subscriber that keeps it is not affected by later
            // Replace calls.
            List<CuttingParameterType> parameterTypes = new List<CuttingParameterType>();

            // Each check appends at most one entry. The list order follows this sequence of
            // checks, not the order in which the user ticked boxes. For example, with PierceDelay
            // and CuttingFeed ticked, the list is CuttingFeed followed by PierceDelay.
            if (CuttingFeedIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.CuttingFeed);
            }

            if (ProbeStartHeightIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.ProbeStartHeight);
            }

            if (ProbeFeedIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.ProbeFeed);
            }

            if (PierceHeightIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.PierceHeight);
            }

            if (PierceDelayIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.PierceDelay);
            }

            if (CuttingHeightIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.CuttingHeight);
            }

            if (DurationArcTransferIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.DurationArcTransfer);
            }

            if (RapidHeightIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.RapidHeight);
            }

            if (ProbeRadiusIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.ProbeRadius);
            }

            if (NozzleHeightIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.NozzleHeight);
            }

            if (VoltageDesiredIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.VoltageDesired);
            }

            if (VoltageExcessIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.VoltageExcess);
            }

            if (VoltageDividerIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.VoltageDivider);
            }

            if (RegulationDelayIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.RegulationDelay);
            }

            if (SmartBurnHeightIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.SmartBurnHeight);
            }

            if (RegulationSpeedIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.RegulationSpeed);
            }

            if (RegulationSpeedMinIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.RegulationSpeedMin);
            }

            if (TubeDiameterIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.TubeDiameter);
            }

            if (ArcSlowdownRadiusIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.ArcSlowdownRadius);
            }

            if (ArcSlowdownPercentIsChecked)
            {
                parameterTypes.Add(CuttingParameterType.ArcSlowdownPercent);
            }

            // The event is raised synchronously, so every handler finishes before the flags are
            // reset and CloseTrigger is set.
            DoReplaceParameters(parameterTypes);

            // Clears the ticks so a reused instance does not carry this selection into the next
            // use of the dialog.
            CheckAllParameters(false);

            // Set last, after handlers have run, so closing the dialog follows the replacement.
            CloseTrigger = true;
        }

        /// <summary>
        /// Discards the selection without raising OnReplaceParameters. It clears and closes in the
        /// same order as Replace.
        /// </summary>
        private void Cancel()
        {
            CheckAllParameters(false);

            CloseTrigger = true;
        }

        /// <summary>
        /// Assigns the same value to all twenty flags through their properties. Every flag read by
        /// Replace also appears here, so calling it with false leaves Replace with an empty list
        /// until the user ticks again.
        /// </summary>
        private void CheckAllParameters(bool checkState)
        {
            CuttingFeedIsChecked = checkState;
            ProbeFeedIsChecked = checkState;

            PierceHeightIsChecked = checkState;
            PierceDelayIsChecked = checkState;
            TubeDiameterIsChecked = checkState;
            SmartBurnHeightIsChecked = checkState;
            NozzleHeightIsChecked = checkState;
            CuttingHeightIsChecked = checkState;
            VoltageDesiredIsChecked = checkState;
            VoltageExcessIsChecked = checkState;
            VoltageDividerIsChecked = checkState;
            RegulationDelayIsChecked = checkState;
            DurationArcTransferIsChecked = checkState;
            ProbeStartHeightIsChecked = checkState;
            ProbeRadiusIsChecked = checkState;
            RapidHeightIsChecked = checkState;
            RegulationSpeedIsChecked = checkState;
            RegulationSpeedMinIsChecked = checkState;
            ArcSlowdownRadiusIsChecked = checkState;
            ArcSlowdownPercentIsChecked = checkState;
        }

        /// <summary>
        /// Wraps the event raise so Replace need not check for subscribers itself.
        /// </summary>
        private void DoReplaceParameters(List<CuttingParameterType> types)
        {
            // With no subscriber attached, the selection is dropped and Replace still goes on to
            // reset and close.
            if (OnReplaceParameters != null)
            {
                OnReplaceParameters(this, new EventArgs<List<CuttingParameterType>>(types));
            }
        }
        #endregion
    }
}
