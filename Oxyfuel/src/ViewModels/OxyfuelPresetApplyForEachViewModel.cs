/*
 * Backs a dialog where the user ticks which oxyfuel parameters and delays to replace, and reports
 * the choice as one list of enum values. Boolean properties hold the ticks. The Replace command
 * turns the ticked ones into a list that mixes OxyfuelParameterType and OxyfuelDelayType values,
 * raises OnReplaceParameters with it, clears those ticks and sets CloseTrigger. Cancel clears the
 * same ticks and sets CloseTrigger without raising anything. Initialize clears the ticks and lets
 * the caller put CloseTrigger back to false, which matters because CloseTrigger only notifies when
 * its value changes.
 */
namespace Oxyfuel.ViewModels
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    using Common.EventArgs;
    using Common.Helpers.Methods;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    using Oxyfuel.Enumerations;

    #endregion

    public class OxyfuelPresetApplyForEachViewModel : ViewModelBase
    {
        #region Public Events

        /// <summary>
        /// The ticked items travel as one list of Enum so that values from both
        /// OxyfuelParameterType and OxyfuelDelayType fit together, and subscribers must check each
        /// item's type to tell them apart.
        /// </summary>
        public event EventHandler<EventArgs<List<Enum>>> OnReplaceParameters;

        #endregion

        #region Public Properties

        /// <summary>
        /// The setter raises PropertyChanged only when the value actually changes. A view watching
        /// it therefore sees true only once, unless something puts it back to false in between, as
        /// Initialize(false) can.
        /// </summary>
        public bool CloseTrigger
        {
            get { return _closeTrigger; }
            set
            {
                if (_closeTrigger == value) return;
                _closeTrigger = value;
                RaisePropertyChanged(() => CloseTrigger);
            }
        }

        /// <summary>
        /// Like the other tick properties below, this setter only stores the value and raises no
        /// PropertyChanged.
        /// </summary>
        public bool CuttingFeedIsChecked
        {
            get { return _checkCuttingFeed; }
            set { _checkCuttingFeed = value; }
        }

        public bool ProbeStartHeightIsChecked
        {
            get { return _checkProbeStartHeightParam; }
            set { _checkProbeStartHeightParam = value; }
        }

        public bool ProbeFeedIsChecked
        {
            get { return _checkProbeFeedParam; }
            set { _checkProbeFeedParam = value; }
        }

        public bool CuttingHeightIsChecked
        {
            get { return _checkCuttingHeight; }
            set { _checkCuttingHeight = value; }
        }

        public bool RapidHeightIsChecked
        {
            get { return _checkRapidHeightParam; }
            set { _checkRapidHeightParam = value; }
        }

        public bool ProbeRadiusIsChecked
        {
            get { return _checkProbeRadius; }
            set { _checkProbeRadius = value; }
        }

        public bool NozzleHeightIsChecked
        {
            get { return _checkNozzleHeightParam; }
            set { _checkNozzleHeightParam = value; }
        }

        public bool RegDelayIsChecked
        {
            get { return _checkRegDelayParam; }
            set { _checkRegDelayParam = value; }
        }

        public bool RegSpeedIsChecked
        {
            get { return _checkRegSpeedParam; }
            set { _checkRegSpeedParam = value; }
        }

        public bool PipeDiameterIsChecked
        {
            get { return _checkPipeDiameter; }
            set { _checkPipeDiameter = value; }
        }

        public bool ArcSlowdownRadiusIsChecked
        {
            get { return _checkArcSlowdownRadius; }
            set { _checkArcSlowdownRadius = value; }
        }

        public bool ArcSlowdownPercentIsChecked
        {
            get { return _checkArcSlowdownPrcnt; }
            set { _checkArcSlowdownPrcnt = value; }
        }

        public bool FiringSparkPrepDelayIsChecked
        {
            get { return _checkFiringSparkPrepDelay; }
            set { _checkFiringSparkPrepDelay = value; }
        }

        public bool FiringSparkDelayIsChecked
        {
            get { return _checkFiringSparkDelay; }
            set { _checkFiringSparkDelay = value; }
        }

        public bool PreheatDelayIsChecked
        {
            get { return _checkPreheatDelay; }
            set { _checkPreheatDelay = value; }
        }

        public bool BurningDelayIsChecked
        {
            get { return _checkBurningDelay; }
            set { _checkBurningDelay = value; }
        }

        public bool CutOffDelayIsChecked
        {
            get { return _checkCutOffDelay; }
            set { _checkCutOffDelay = value; }
        }

        public bool PreheatOffDelayIsChecked
        {
            get { return _checkPreheatOffDelay; }
            set { _checkPreheatOffDelay = value; }
        }

        public ICommand ReplaceCommand
        {
            // The command is created on first read and cached, so every read returns the same
            // RelayCommand. It is built without a can-execute check, so it is always enabled.
            get { return _replaceCommand ?? (_replaceCommand = new RelayCommand(Replace)); }
        }

        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
        }

        #endregion

        #region Methods

        private void Replace()
        {
            // Items are added in a fixed order, parameter types first and delays after. For
            // example, with CuttingHeight and Burning ticked the list is
            // [OxyfuelParameterType.CuttingHeight, OxyfuelDelayType.Burning]. With nothing ticked
            // the list is empty and is still passed on.
            List<Enum> enums = new List<Enum>();

            if (CuttingFeedIsChecked)
                enums.Add(OxyfuelParameterType.CuttingFeed);

            if (ProbeStartHeightIsChecked)
                enums.Add(OxyfuelParameterType.ProbeStartHeight);

            if (ProbeFeedIsChecked)
                enums.Add(OxyfuelParameterType.ProbeFeed);

            if (CuttingHeightIsChecked)
                enums.Add(OxyfuelParameterType.CuttingHeight);

            if (RapidHeightIsChecked)
                enums.Add(OxyfuelParameterType.RapidHeight);

            if (ProbeRadiusIsChecked)
                enums.Add(OxyfuelParameterType.ProbeRadius);

            if (NozzleHeightIsChecked)
                enums.Add(OxyfuelParameterType.NozzleHeight);

            if (RegDelayIsChecked)
                enums.Add(OxyfuelParameterType.RegDelay);

            if (RegSpeedIsChecked)
                enums.Add(OxyfuelParameterType.RegSpeed);

            if (PipeDiameterIsChecked)
                enums.Add(OxyfuelParameterType.PipeDiameter);

            if (ArcSlowdownRadiusIsChecked)
                enums.Add(OxyfuelParameterType.ArcSlowdownRadius);

            if (ArcSlowdownPercentIsChecked)
                enums.Add(OxyfuelParameterType.ArcSlowdownPercent);

            // Delay ticks map onto OxyfuelDelayType rather than OxyfuelParameterType. They are
            // added in the order Preheat, PreheatOff, Burning, CutOff, whatever order the
            // properties are declared in.
            if (PreheatDelayIsChecked)
                enums.Add(OxyfuelDelayType.Preheat);

            if (PreheatOffDelayIsChecked)
                enums.Add(OxyfuelDelayType.PreheatOff);

            if (BurningDelayIsChecked)
                enums.Add(OxyfuelDelayType.Burning);

            if (CutOffDelayIsChecked)
                enums.Add(OxyfuelDelayType.CutOff);

            OnReplaceParameters.Raise(this, new EventArgs<List<Enum>>(enums));

            // The ticks are cleared only after the list has been built and passed on, so the next
            // opening starts empty. CloseTrigger is set last, after the list has gone out.
            DeselectAll();
            CloseTrigger = true;
        }

        /// <summary>
        /// Readies the dialog for another opening: nothing ticked, and the close trigger set to the
        /// given value.
        /// </summary>
        /// <param name="closeTrigger">The close trigger's value; false keeps the dialog open.</param>
        internal void Initialize(bool closeTrigger)
        {
            DeselectAll();
            // Passing false here re-arms CloseTrigger. Because its setter ignores unchanged
            // values, a later Replace or Cancel that sets it to true would otherwise raise no
            // notification.
            CloseTrigger = closeTrigger;
        }

        private void Cancel()
        {
            // This does the same clearing and closing as Replace but raises no event, so
            // subscribers never see a cancelled selection.
            DeselectAll();
            CloseTrigger = true;
        }

        /// <summary>
        /// This resets exactly the flags that Replace reads, though in a different order. The order
        /// here has no effect, since each is an independent field.
        /// </summary>
        private void DeselectAll()
        {
            CuttingFeedIsChecked = false;
            ProbeStartHeightIsChecked = false;
            PreheatDelayIsChecked = false;
            PreheatOffDelayIsChecked = false;
            BurningDelayIsChecked = false;
            ProbeFeedIsChecked = false;
            CuttingHeightIsChecked = false;
            RapidHeightIsChecked = false;
            ProbeRadiusIsChecked = false;
            NozzleHeightIsChecked = false;
            CutOffDelayIsChecked = false;
            RegDelayIsChecked = false;
            RegSpeedIsChecked = false;
            PipeDiameterIsChecked = false;
            ArcSlowdownRadiusIsChecked = false;
            ArcSlowdownPercentIsChecked = false;
        }

        #endregion

        #region Fields

        /// <summary>
        /// The bool fields are read and written only through the properties above, and
        /// _closeTrigger only through CloseTrigger.
        /// </summary>
        private ICommand _cancelCommand;
        private bool _checkArcSlowdownPrcnt;
        private bool _checkArcSlowdownRadius;
        private bool _checkCutOffDelay;
        private bool _checkCuttingFeed;
        private bool _checkCuttingHeight;
        private bool _checkFiringSparkDelay;
        private bool _checkFiringSparkPrepDelay;
        private bool _checkBurningDelay;
        private bool _checkNozzleHeightParam;
        private bool _checkPipeDiameter;
        private bool _checkPreheatDelay;
        private bool _checkPreheatOffDelay;
        private bool _checkProbeFeedParam;
        private bool _checkProbeRadius;
        private bool _checkProbeStartHeightParam;
        private bool _checkRapidHeightParam;
        private bool _checkRegDelayParam;
        private bool _checkRegSpeedParam;
        private ICommand _replaceCommand;
        private bool _closeTrigger;

        #endregion
    }
}
