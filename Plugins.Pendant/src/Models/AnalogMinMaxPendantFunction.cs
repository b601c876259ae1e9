using System;
using Shared.Models;

namespace Plugins.Pendant.Models
{
    /// <summary>
    /// An analog axis whose value is sent as it is, clamped into MinValue to MaxValue, such as a
    /// thumb stick deflection or an override knob position.
    /// </summary>
    [Serializable]
    public class AnalogMinMaxPendantFunction : AnalogAxisPendantFunction
    {
        public double MinValue { get; set; }
        public double MaxValue { get; set; }

        public AnalogMinMaxPendantFunction(CompositeID func, PendantControl control, double minValue, double maxValue) : base(func, control, 0)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public override ControlAction CreateAction(float arg)
        {
            return new ControlAction(Func, Math.Min(Math.Max(arg, MinValue), MaxValue));
        }

        public override AnalogAxisPendantFunction DeepClone()
        {
            return new AnalogMinMaxPendantFunction(Func, Control, MinValue, MaxValue) { ValueChange = ValueChange, Inverse = Inverse };
        }
    }
}
