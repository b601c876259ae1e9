using System;
using Common.Cloneable;
using Common.Constants;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Shared.Models;

namespace Plugins.Pendant.Models {
    /// <summary>
    /// Clamps an incoming velocity into the range MinValue to MaxValue and rounds it to two
    /// decimals before it becomes a ControlAction.
    /// </summary>
    [Serializable]
    public sealed class AxisMinMaxFunction : PendantFunction, IDeepCloneable<AxisMinMaxFunction> {
        /// <summary>
        /// Controls Minumum/Maximum Velocity Clamped, -1.0 or 0,0 to 1,0
        /// </summary>
        private double _minValue;

        /// <summary>
        /// Settings Minumum/Maximum Velocity Clamped, 0.0 or -1.0 to 1.0
        /// </summary>
        private double _maxValue;

        /// <inheritdoc />
        public override PendantControl Control { get; set; }

        /// <inheritdoc />
        public override ControlAction CreateAction(float arg) {
            //Velocity should have already been calculated before evaluation
            if (arg < MinValue)
                arg = (float)MinValue;

            // MinValue is applied first and MaxValue second, so when the range is inverted
            // MaxValue wins. For example, with min 1 and max 0, any input comes out as 0.
            if (arg > MaxValue)
                arg = (float)MaxValue;

            // Rounding to two places means an input of 0.456 clamped to the range 0 to 1 produces
            // 0.46.
            return new ControlAction(Func, Math.Round(arg, 2));
        }

        public CompositeID Func { get; set; }

        public double MaxValue {
            get { return _maxValue; }
            set {
                // A change smaller than the shared tolerance is ignored. No change notification is
                // raised for either bound.
                if (Math.Abs(_maxValue - value) <= CommonSharedConstants.DoubleValueDifference) return;

                _maxValue = value;
            }
        }

        public double MinValue {
            get { return _minValue; }
            set {
                if (Math.Abs(_minValue - value) <= CommonSharedConstants.DoubleValueDifference) return;

                _minValue = value;
            }
        }

        /// <summary>
        /// The parameterless constructor leaves both bounds at 0, so CreateAction would clamp every
        /// input to 0 until the bounds are set.
        /// </summary>
        public AxisMinMaxFunction() {}

        public AxisMinMaxFunction(CompositeID func, PendantControl control) {
            Control = control;
            Func = func;
            // The default range is -1 to 1, which allows full travel in both directions.
            _minValue = PluginConstants.DefaultAxisMinValue;
            _maxValue = PluginConstants.DefaultAxisMaxValue;
        }

        /// <summary>
        /// Construct a new AxisMinMaxFunction
        /// </summary>
        /// <param name="func">The CompositeID of the Jog Action</param>
        /// <param name="control">The Pendant Control to bind the Shuttle action to</param>
        /// <param name="minValue">Minimum Velocity Clamped Value</param>
        /// <param name="maxValue">Maximum Velocity Clamped Value</param>
        public AxisMinMaxFunction(CompositeID func, PendantControl control, double minValue, double maxValue) {
            Control = control;
            Func = func;
            // The bounds are assigned without any ordering check, so the caller has to pass min
            // less than or equal to max.
            _minValue = minValue;
            _maxValue = maxValue;
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        private AxisMinMaxFunction(AxisMinMaxFunction other) {
            Control = other.Control;
            Func = other.Func;
            _minValue = other.MinValue;
            _maxValue = other.MaxValue;
        }

        public AxisMinMaxFunction DeepClone() {
            return new AxisMinMaxFunction(this);
        }
    }
}
