/*
 * Holds one motor's identity, mapping flag, parent axis id and step and rollgang values for a
 * bindable UI model. The four double properties ignore every assignment while IsRollgang is true,
 * skip values within IsApproximatelyEqual of the current one, and raise a property-change
 * notification only when they store something. ID, Name, Mapped, ParentAxisID and StepOverridden
 * are plain fields that notify nobody. Setting StepOverridden to true copies AxisStepValue into
 * StepPerUnits when StepPerUnits is zero, so AxisStepValue and IsRollgang should hold their
 * intended values first.
 */
namespace Ui.Models
{
    using System;
    using Common.Helpers.Methods;
    using GalaSoft.MvvmLight;
    public class MotorInfo : ObservableObject
    {
        private int _id;
        private string _name;
        private bool _mapped;
        private int _relatedAxisId;
        private double _stepPerUnits;
        private double _rollgangDiameter;
        private double _baseStepValue;
        private bool _stepOverridden;
        private double _axisStepValue;
        private bool _isRollgang;

        public int ParentAxisID
        {
            get { return _relatedAxisId; }
            set { _relatedAxisId = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool Mapped
        {
            get { return _mapped; }
            set { _mapped = value; }
        }

        public bool StepOverridden
        {
            get => _stepOverridden;
            set
            {
                // The flag is stored even when true, and no notification is raised for it.
                _stepOverridden = value;
                if (!value)
                    return;
                // Only a StepPerUnits of zero is replaced. For example, with StepPerUnits 0 and
                // AxisStepValue 2.5, setting true makes StepPerUnits 2.5 and notifies, while
                // StepPerUnits 1.2 stays 1.2.
                if (Math.Abs(_stepPerUnits) > 0) return;

                // This goes through the StepPerUnits setter, so it does nothing while IsRollgang
                // is true.
                StepPerUnits = AxisStepValue;
            }
        }

        public double StepPerUnits
        {
            get => _stepPerUnits;
            set
            {
                // A rollgang motor's value is frozen, so IsRollgang must be cleared before it can
                // change.
                if (IsRollgang) return;
                if (_stepPerUnits.IsApproximatelyEqual(value)) return;

                _stepPerUnits = value;
                RaisePropertyChanged("StepPerUnits");
            }
        }

        public bool IsRollgang
        {
            get => _isRollgang;
            // Set stores the value and notifies only when it differs from the current one. It does
            // not reset the frozen step values.
            set => Set(ref _isRollgang, value);
        }

        public double RollgangDiameter
        {
            get => _rollgangDiameter;
            set
            {
                if (IsRollgang) return;
                if (_rollgangDiameter.IsApproximatelyEqual(value)) return;
                _rollgangDiameter = value;
                RaisePropertyChanged("RollgangDiameter");
            }
        }

        public double BaseStepValue
        {
            get => _baseStepValue;
            set
            {
                if (IsRollgang)
                    return;
                if (_baseStepValue.IsApproximatelyEqual(value))
                    return;
                _baseStepValue = value;
                RaisePropertyChanged("BaseStepValue");
            }
        }

        public double AxisStepValue
        {
            get => _axisStepValue;
            set
            {
                if (IsRollgang)
                    return;
                if (_axisStepValue.IsApproximatelyEqual(value))
                    return;

                _axisStepValue = value;
                RaisePropertyChanged("AxisStepValue");
            }
        }
    }
}
