using System;
using GalaSoft.MvvmLight;
using Common.Cloneable;
using Common.Collections;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Ui.Constants;
using Ui.XmlConfiguration.Enums;
using System.Windows;
using Common.ViewModels;

namespace Ui.XmlConfiguration.Models
{
    public partial class ConfigAxis : ObservableObject, IDeepCloneable<ConfigAxis>
    {
        /// <summary>
        /// Holds the Min Value for the Axis Velocity, Acceleration, SoftLimitHigh, SoftLimitLow, HomeVelocity and HomePosition.
        /// It determines the Min Value based on the Unit selected by the User (Inches or Mm).
        /// </summary>
        public double ParametersMinValue
        {
            get {
                // The minimum depends on the unit currently selected in the shared visual state,
                // so it is read on every get and can change without this axis changing.
                switch (SimpleIoc.Default.GetInstance<CommonVisualState>().CurrentUnits)
                {
                    case DistanceUnits.Inches:
                        return PMConstants.AxisParametersMinInc;
                    case DistanceUnits.Metric:
                        return PMConstants.AxisParametersMinMm;
                    default:
                        // Any unit other than inches or millimetres has no minimum defined here,
                        // so reading the property then throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
            // The setter ignores the value and only raises the change notice, which makes bound
            // views read the getter again after the unit changes.
            set {
                RaisePropertyChanged("ParametersMinValue");
            }
        }

        /// <summary>
        /// Id that reflects the SDK C++ Axis Enum (def. MACHINE_AXES_ENUM in MachineConfiguration.hpp) at the Time of AxisDialog creation
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Denotes the Spindle Axis.
        /// </summary>
        public bool IsSpindleAxis
        {
            get
            {
                // Spindle, linear and rotary are decided only by Id, so an Id that matches none of
                // the listed axes is none of the three.
                return Id == (int)MACHINE_AXES_ENUM.SPINDLE;
            }
        }
        /// <summary>
        /// Denotes a linear Axis.
        /// The Axis that can move in Continuous Mode (both forward and backward) and the moves are not limited by the Rotation of the cutting device.
        /// For e.g. Forward can be left to right on the cutting table depending our our orientation and backward will be the opposite.
        /// </summary>
        public bool IsLinearAxis
        {
            get
            {
                return Id == (int)MACHINE_AXES_ENUM.X || Id == (int)MACHINE_AXES_ENUM.Y ||
                       Id == (int)MACHINE_AXES_ENUM.Z || Id == (int)MACHINE_AXES_ENUM.U ||
                       Id == (int)MACHINE_AXES_ENUM.V || Id == (int)MACHINE_AXES_ENUM.W;
            }
        }

        /// <summary>
        ///  Denotes a rotary Axis.
        ///  The Axis that can move in Continuous Mode (both forward and backward) and the moves are limited by the Rotation of the cutting device.
        /// </summary>
        public bool IsRotaryAxis
        {
            get
            {
                return Id == (int)MACHINE_AXES_ENUM.R ||
                       Id == (int)MACHINE_AXES_ENUM.S ||
                       Id == (int)MACHINE_AXES_ENUM.T;
            }
        }

        ///<summary>
        /// Holds boolean value to set the Homing Requirements for the Jogging on Axes Bottom. 
        /// </summary>
        private bool _homingRequiredForJogs;
        /// <summary>
        /// Holds boolean value to set the Homing Requirements for the Jogging on Axes Bottom. 
        /// </summary>
        public bool HomingRequiredForJogs
        {
            get { return _homingRequiredForJogs; }
            set { Set( "HomingRequiredForJogs", ref _homingRequiredForJogs, value); }
        }


        /// <summary>
        ///Holds the Value for Toggling the SoftLimits for the Axis.
        /// </summary>
        private bool _softLimitsEnabled;

        /// <summary>
        /// Holds the Value for Toggling the SoftLimits for the Axis.
        /// </summary>
        public bool SoftLimitsEnabled
        {
            get { return _softLimitsEnabled; }
            set
            {
                // The flag is stored first, so views see the switch before the limits are cleared.
                Set("SoftLimitsEnabled", ref _softLimitsEnabled, value);
                // Turning soft limits off resets both limits to zero; turning them back on does
                // not restore the earlier values.
                if (!value)
                {
                    SoftLimitLow = 0;
                    SoftLimitHigh = 0;
                }
            }
        }
        /// <summary>
        /// Holds the Value for Toggling the Negative Sign with the Axis.
        /// Negative Configuartion of the axis will have negative instructions sent to the machine.
        /// </summary>
        private bool _isNegative;
        /// <summary>
        /// Holds the Value for Toggling the Negative Sign with the Axis.
        /// Negative Configuartion of the axis will have negative instructions sent to the machine.
        /// </summary>
        public bool IsNegative
        {
            get { return _isNegative; }
            set { Set("IsNegative", ref _isNegative, value); }
        }
        /// <summary>
        /// Holds the Value for the Homing MoveAway Distance for the Axis.
        /// </summary>
        private double _homingMoveAwayDist;
        /// <summary>
        /// Holds the Value for the Homing MoveAway Distance for the Axis.
        /// </summary>
        public double HomingMoveAwayDist
        {
            get { return _homingMoveAwayDist; }
            set
            {
                // Values approximately equal to the stored one are dropped, so tiny floating point
                // differences neither overwrite the field nor raise a change notice.
                if (_homingMoveAwayDist.IsApproximatelyEqual(value))
                {
                    return;
                }

                _homingMoveAwayDist = value;
                RaisePropertyChanged("HomingMoveAwayDist");
            }
        }

        /// <summary>
        /// Holds the Value for the Homing Velocity (Backward) for the Axis.
        /// </summary>
        private double _homeVelocityBackward;

        /// <summary>
        /// Holds the Value for the Homing Velocity (Backward) for the Axis.
        /// </summary>
        public double HomeVelocityBackward
        {
            get { return _homeVelocityBackward; }
            set
            {
                if (_homeVelocityBackward.IsApproximatelyEqual(value))
                {
                    return;
                }

                _homeVelocityBackward = value;
                RaisePropertyChanged("HomeVelocityBackward");
            }
        }
        /// <summary>
        /// Holds the Value for the Homing Velocity (Forward) for the Axis.
        /// </summary>
        private double _homeVelocityForward;
        /// <summary>
        /// Holds the Value for the Homing Velocity (Forward) for the Axis.
        /// </summary>
        public double HomeVelocityForward
        {
            get { return _homeVelocityForward; }
            set
            {
                if (_homeVelocityForward.IsApproximatelyEqual(value))
                {
                    return;
                }

                _homeVelocityForward = value;
                RaisePropertyChanged("HomeVelocityForward");
            }
        }
        /// <summary>
        /// Holds the Value for the Home Position for the Axis.
        /// </summary>
        private double _homePosition;
        /// <summary>
        /// Holds the Value for the Home Position for the Axis.
        /// </summary>
        public double HomePosition
        {
            get { return _homePosition; }
            set
            {
                if (_homePosition.IsApproximatelyEqual(value))
                {
                    return;
                }

                _homePosition = value;
                RaisePropertyChanged("HomePosition");
            }
        }
        /// <summary>
        /// Holds the Value for Enabling the Axis to be influenced by the Software.
        /// </summary>
        private bool _isEnabled;
        /// <summary>
        /// Holds the Value for Enabling the Axis to be influenced by the Software.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set("IsEnabled", ref _isEnabled, value); }
        }
        /// <summary>
        /// For GUI Representation and Use
        /// </summary>
        private string _axisName;
        /// <summary>
        /// For GUI Representation and Use, Auto Generated by the Id
        /// </summary>
        public string AxisName
        {
            get { return _axisName; }
            // The name is set only through ChangedName and raises no change notice, so a bound
            // view does not refresh on its own when it changes.
            private set { _axisName = value; }
        }

        /// <summary>
        /// Holds the Value for the Software Travel Limit for the Axis (High)
        /// </summary>
        private double _softLimitHigh;
        /// <summary>
        /// Holds the Value for the Software Travel Limit for the Axis (High)
        /// </summary>
        public double SoftLimitHigh
        {
            get { return _softLimitHigh; }
            set
            {
                if (_softLimitHigh.IsApproximatelyEqual(value))
                {
                    return;
                }

                _softLimitHigh = value;
                RaisePropertyChanged("SoftLimitHigh");
            }
        }
        /// <summary>
        /// Holds the Value for the Software Travel Limit for the Axis (Low)
        /// </summary>
        private double _softLimitLow;
        /// <summary>
        /// Holds the Value for the Software Travel Limit for the Axis (Low)
        /// </summary>
        public double SoftLimitLow
        {
            get { return _softLimitLow; }
            set
            {
                if (_softLimitLow.IsApproximatelyEqual(value))
                {
                    return;
                }

                _softLimitLow = value;
                RaisePropertyChanged("SoftLimitLow");
            }
        }

        /// <summary>
        /// Holds the Steps per Unit for the Axis.
        /// </summary>
        public double StepsPerUnit { get; set; }

        /// <summary>
        /// Holds the Value for the Axis Velocity.
        /// </summary>
        private double _velocity;
        /// <summary>
        /// Holds the Value for the Axis Velocity.
        /// </summary>
        public double Velocity
        {
            get { return _velocity; }
            set
            {
                if (_velocity.IsApproximatelyEqual(value))
                {
                    return;
                }

                // No change notice is raised here, so views bound to Velocity do not update when
                // it is set from code.
                _velocity = value;
            }
        }

        /// <summary>
        /// Holds the Value for the Axis Acceleration.
        /// </summary>
        private double _acceleration;
        /// <summary>
        /// Holds the Value for the Axis Acceleration.
        /// </summary>
        public double Acceleration
        {
            get { return _acceleration; }
            set
            {
                if (_acceleration.IsApproximatelyEqual(value))
                {
                    return;
                }

                _acceleration = value;
                RaisePropertyChanged("Acceleration");
            }
        }

        /// <summary>
        /// Holds the Values of Inverting Axis Jogs.
        /// If the Value is true, When Jogging to a Direction the Axis will be driven in the Opposite Direction.
        /// i.e. If The Head is set left/right. If this is clicked, then Movement due to Jogging in Left Direction would result in movement in Right Direction.
        /// </summary>
        private bool _inverseJogs;

        /// <summary>
        /// When true, a jog in one direction drives the axis the opposite way.
        /// </summary>
        public bool InverseJogs
        {
            get { return _inverseJogs; }
            set { Set("InverseJogs", ref _inverseJogs, value); }
        }

        private static string GetUnitName(int unitsType)
        {
            // The names come from one resource string separated by semicolons, indexed by the axis
            // Id; a missing or empty resource yields no names.
            var chars = Application.Current.TryFindResource("SettingConfigAxisNames") as string;
            // Empty entries are removed before indexing, so a doubled semicolon shifts every later
            // name down by one position.
            var charSplit = string.IsNullOrEmpty(chars)
                ? new string[0]
                : chars.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // A negative Id passes this check and would fail when indexing the array.
            if (charSplit.Length > unitsType) return charSplit[unitsType];
            // An Id past the end of the list gives the invalid setting text followed by the
            // number, for example "<invalid text> 9" when only six names exist.
            return Application.Current.FindResource("SettingInvalid") + " " + unitsType;
        }

        /// <summary>
        /// To Change Id of the Axis.
        /// </summary>
        /// <param name="id"></param>
        public void ChangedName(int id)
        {
            // Only the displayed name is recomputed; Id has no setter and keeps its value.
            AxisName = GetUnitName(id);
        }
       
        /// <summary>
        /// Axis X, as the XML serializer creates it before reading.
        /// </summary>
        public ConfigAxis()
            : this(0)
        {
        }

        public ConfigAxis(int id)
        {
            Id = id;
        }

        /// <summary>
        /// A copy of another axis.
        /// </summary>
        public ConfigAxis(ConfigAxis other)
            : this(other.Id)
        {
            _homingRequiredForJogs = other._homingRequiredForJogs;
            _softLimitsEnabled = other._softLimitsEnabled;
            _isNegative = other._isNegative;
            _homingMoveAwayDist = other._homingMoveAwayDist;
            _homeVelocityBackward = other._homeVelocityBackward;
            _homeVelocityForward = other._homeVelocityForward;
            _homePosition = other._homePosition;
            _isEnabled = other._isEnabled;
            _axisName = other._axisName;
            _softLimitHigh = other._softLimitHigh;
            _softLimitLow = other._softLimitLow;
            _velocity = other._velocity;
            _acceleration = other._acceleration;
            _inverseJogs = other._inverseJogs;
            StepsPerUnit = other.StepsPerUnit;
        }

        public ConfigAxis DeepClone()
        {
            // The copy is made by the copy constructor, so any new field has to be copied there as
            // well.
            return new ConfigAxis(this);
        }
    }
}
