/*
 * Holds boolean flags for the preset view model's minus and plus buttons, with one private backing
 * field and one public property per flag. Each getter returns its field as stored. Each setter
 * goes through MvvmLight's ViewModelBase.Set, which stores the new value and raises
 * PropertyChanged under the given name so that views bound to the property refresh. Because the
 * class is partial, these flags share instance state with the rest of PresetViewModel. No code in
 * this part reads one flag to decide another.
 */
namespace Plasma.ViewModels
{
    using System.Windows;
    using GalaSoft.MvvmLight;
    using Wpf.DialogService;

    public partial class PresetViewModel : ViewModelBase
    {
        /// <summary>
        /// Each backing field starts as false, the default for bool, so every button state reads
        /// false until its setter is given true. Writing a field directly instead of through its
        /// property skips change notification, and a bound view would keep showing the old state.
        /// </summary>
        bool btnPierceHeightPlusState;
        bool btnPierceDelayMinusState;
        bool btnPierceDelayPlusState;
        bool btnCuttingHeightMinusState;
        bool btnCuttingHeightPlusState;
        bool btnDurationArcTransferMinusState;
        bool btnDurationArcTransferPlusState;
        bool btnRapidHeightMinusState;
        bool btnRapidHeightPlusState;
        bool btnProbeRadiusMinusState;
        bool btnProbeRadiusPlusState;
        bool btnNozzleHeightMinusState;
        bool btnNozzleHeightPlusState;
        bool btnVoltageDesiredMinusState;
        bool btnVoltageDesiredPlusState;
        bool btnVoltageExcessMinusState;
        bool btnVoltageExcessPlusState;
        bool btnVoltageDividerMinusState;
        bool btnVoltageDividerPlusState;
        bool btnRegulationDelayMinusState;
        bool btnRegulationDelayPlusState;
        bool btnSmartBurnHeightMinusState;
        bool btnSmartBurnHeightPlusState;
        bool btnRegulationSpeedMinusState;
        bool btnRegulationSpeedPlusState;
        bool btnRegulationSpeedMinMinusState;
        bool btnRegulationSpeedMinPlusState;
        bool btnTubeDiameterMinusState;
        bool btnTubeDiameterPlusState;
        bool btnArcSlowdownRadiusMinusState;
        bool btnArcSlowdownRadiusPlusState;
        bool btnArcSlowdownPercentMinusState;
        bool btnArcSlowdownPercentPlusState;
        
        public bool BtnPierceHeightPlusState
        {
            get { return btnPierceHeightPlusState; }
            // The first argument must match the property name exactly, because PropertyChanged
            // carries this string and bindings match on it. If the property is renamed and the
            // literal is left as it is, the view reads a stale value.
            set { Set("BtnPierceHeightPlusState", ref btnPierceHeightPlusState, value, false); }
        }

        public bool BtnPierceDelayMinusState
        {
            get { return btnPierceDelayMinusState; }
            // The trailing false is the broadcast argument. With it set to false, ViewModelBase
            // raises only the PropertyChanged event and sends no PropertyChangedMessage through
            // the Messenger, so listeners on the messenger never see these toggles.
            set { Set("BtnPierceDelayMinusState", ref btnPierceDelayMinusState, value, false); }
        }

        public bool BtnPierceDelayPlusState
        {
            get { return btnPierceDelayPlusState; }
            set { Set("BtnPierceDelayPlusState", ref btnPierceDelayPlusState, value, false); }
        }

        public bool BtnCuttingHeightMinusState
        {
            get { return btnCuttingHeightMinusState; }
            // Set compares the old and new values with the default equality comparer. For example,
            // if the field is false and true is assigned, the field becomes true and one
            // PropertyChanged is raised for this name. Assigning true again finds them equal, so
            // Set returns false and raises nothing.
            set { Set("BtnCuttingHeightMinusState", ref btnCuttingHeightMinusState, value, false); }
        }

        public bool BtnCuttingHeightPlusState
        {
            get { return btnCuttingHeightPlusState; }
            // Set's bool result, which tells whether the value changed, is discarded here. A
            // caller that needs to know whether an assignment took effect has to compare the value
            // itself before setting.
            set { Set("BtnCuttingHeightPlusState", ref btnCuttingHeightPlusState, value, false); }
        }

        public bool BtnDurationArcTransferMinusState
        {
            get { return btnDurationArcTransferMinusState; }
            set { Set("BtnDurationArcTransferMinusState", ref btnDurationArcTransferMinusState, value, false); }
        }

        public bool BtnDurationArcTransferPlusState
        {
            get { return btnDurationArcTransferPlusState; }
            set { Set("BtnDurationArcTransferPlusState", ref btnDurationArcTransferPlusState, value, false); }
        }

        public bool BtnRapidHeightMinusState
        {
            get { return btnRapidHeightMinusState; }
            // A minus flag and its plus partner are stored separately, and each setter here
            // touches only its own field. Turning one on or off never changes the other.
            set { Set("BtnRapidHeightMinusState", ref btnRapidHeightMinusState, value, false); }
        }

        public bool BtnRapidHeightPlusState
        {
            get { return btnRapidHeightPlusState; }
            set { Set("BtnRapidHeightPlusState", ref btnRapidHeightPlusState, value, false); }
        }

        public bool BtnProbeRadiusMinusState
        {
            get { return btnProbeRadiusMinusState; }
            set { Set("BtnProbeRadiusMinusState", ref btnProbeRadiusMinusState, value, false); }
        }

        public bool BtnProbeRadiusPlusState
        {
            get { return btnProbeRadiusPlusState; }
            set { Set("BtnProbeRadiusPlusState", ref btnProbeRadiusPlusState, value, false); }
        }

        public bool BtnNozzleHeightMinusState
        {
            get { return btnNozzleHeightMinusState; }
            set { Set("BtnNozzleHeightMinusState", ref btnNozzleHeightMinusState, value, false); }
        }

        public bool BtnNozzleHeightPlusState
        {
            get { return btnNozzleHeightPlusState; }
            set { Set("BtnNozzleHeightPlusState", ref btnNozzleHeightPlusState, value, false); }
        }

        public bool BtnVoltageDesiredMinusState
        {
            get { return btnVoltageDesiredMinusState; }
            // The getter does no work beyond returning the field, so reading the property is
            // cheap. It always reflects the last value passed through the setter or written to the
            // field.
            set { Set("BtnVoltageDesiredMinusState", ref btnVoltageDesiredMinusState, value, false); }
        }

        public bool BtnVoltageDesiredPlusState
        {
            get { return btnVoltageDesiredPlusState; }
            set { Set("BtnVoltageDesiredPlusState", ref btnVoltageDesiredPlusState, value, false); }
        }

        public bool BtnVoltageExcessMinusState
        {
            get { return btnVoltageExcessMinusState; }
            set { Set("BtnVoltageExcessMinusState", ref btnVoltageExcessMinusState, value, false); }
        }

        public bool BtnVoltageExcessPlusState
        {
            get { return btnVoltageExcessPlusState; }
            set { Set("BtnVoltageExcessPlusState", ref btnVoltageExcessPlusState, value, false); }
        }

        public bool BtnVoltageDividerMinusState
        {
            get { return btnVoltageDividerMinusState; }
            // The same pattern repeats for every flag, so adding another button means adding a
            // field and a property like this one. That includes a literal name that matches the
            // new property.
            set { Set("BtnVoltageDividerMinusState", ref btnVoltageDividerMinusState, value, false); }
        }

        public bool BtnVoltageDividerPlusState
        {
            get { return btnVoltageDividerPlusState; }
            set { Set("BtnVoltageDividerPlusState", ref btnVoltageDividerPlusState, value, false); }
        }

        public bool BtnRegulationDelayMinusState
        {
            get { return btnRegulationDelayMinusState; }
            set { Set("BtnRegulationDelayMinusState", ref btnRegulationDelayMinusState, value, false); }
        }

        public bool BtnRegulationDelayPlusState
        {
            get { return btnRegulationDelayPlusState; }
            set { Set("BtnRegulationDelayPlusState", ref btnRegulationDelayPlusState, value, false); }
        }

        public bool BtnSmartBurnHeightMinusState
        {
            get { return btnSmartBurnHeightMinusState; }
            set { Set("BtnSmartBurnHeightMinusState", ref btnSmartBurnHeightMinusState, value, false); }
        }

        public bool BtnSmartBurnHeightPlusState
        {
            get { return btnSmartBurnHeightPlusState; }
            set { Set("BtnSmartBurnHeightPlusState", ref btnSmartBurnHeightPlusState, value, false); }
        }

        public bool BtnRegulationSpeedMinusState
        {
            get { return btnRegulationSpeedMinusState; }
            set { Set("BtnRegulationSpeedMinusState", ref btnRegulationSpeedMinusState, value, false); }
        }

        public bool BtnRegulationSpeedPlusState
        {
            get { return btnRegulationSpeedPlusState; }
            set { Set("BtnRegulationSpeedPlusState", ref btnRegulationSpeedPlusState, value, false); }
        }

        public bool BtnRegulationSpeedMinMinusState
        {
            get { return btnRegulationSpeedMinMinusState; }
            // This literal and the one for BtnRegulationSpeedMinusState differ only by Min. If one
            // is copied into the other's setter, the wrong binding is notified and nothing reports
            // the error.
            set { Set("BtnRegulationSpeedMinMinusState", ref btnRegulationSpeedMinMinusState, value, false); }
        }

        public bool BtnRegulationSpeedMinPlusState
        {
            get { return btnRegulationSpeedMinPlusState; }
            set { Set("BtnRegulationSpeedMinPlusState", ref btnRegulationSpeedMinPlusState, value, false); }
        }

        public bool BtnTubeDiameterMinusState
        {
            get { return btnTubeDiameterMinusState; }
            set { Set("BtnTubeDiameterMinusState", ref btnTubeDiameterMinusState, value, false); }
        }

        public bool BtnTubeDiameterPlusState
        {
            get { return btnTubeDiameterPlusState; }
            set { Set("BtnTubeDiameterPlusState", ref btnTubeDiameterPlusState, value, false); }
        }

        public bool BtnArcSlowdownRadiusMinusState
        {
            get { return btnArcSlowdownRadiusMinusState; }
            // Notifications are raised on whichever thread calls the setter. Bindings then read
            // the new value back through the getter.
            set { Set("BtnArcSlowdownRadiusMinusState", ref btnArcSlowdownRadiusMinusState, value, false); }
        }

        public bool BtnArcSlowdownRadiusPlusState
        {
            get { return btnArcSlowdownRadiusPlusState; }
            set { Set("BtnArcSlowdownRadiusPlusState", ref btnArcSlowdownRadiusPlusState, value, false); }
        }

        public bool BtnArcSlowdownPercentMinusState
        {
            get { return btnArcSlowdownPercentMinusState; }
            set { Set("BtnArcSlowdownPercentMinusState", ref btnArcSlowdownPercentMinusState, value, false); }
        }

        public bool BtnArcSlowdownPercentPlusState
        {
            get { return btnArcSlowdownPercentPlusState; }
            // A property that is never assigned keeps its initial false, and its bound view never
            // receives a change notification for it.
            set { Set("BtnArcSlowdownPercentPlusState", ref btnArcSlowdownPercentPlusState, value, false); }
        }
    }
}
