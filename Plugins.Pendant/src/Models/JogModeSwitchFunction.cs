using System;
using Plugins.Pendant.Abstract;
using Shared.Models;

namespace Plugins.Pendant.Models
{
    /// <summary>
    /// A position of the jog mode switch. It sets Func to Value; a position that also carries a
    /// step size sets StepFunc to StepValue instead while the host is in step jog mode.
    /// </summary>
    [Serializable]
    public sealed class JogModeSwitchFunction : PendantFunction
    {
        public override PendantControl Control { get; set; }

        public CompositeID Func { get; set; }
        public double Value { get; set; }
        public CompositeID StepFunc { get; set; }
        public double StepValue { get; set; }

        public JogModeSwitchFunction(PendantControl control, CompositeID func, double value)
        {
            Control = control;
            Func = func;
            Value = value;
        }

        public JogModeSwitchFunction(PendantControl control, CompositeID func, double value, CompositeID stepFunc, double stepValue) : this(control, func, value)
        {
            StepFunc = stepFunc;
            StepValue = stepValue;
        }

        public JogModeSwitchFunction(PendantControl control, CompositeID func, PendantJogMode jogMode) : this(control, func, (int)jogMode)
        {
        }

        /// <summary>
        /// The argument is the host's current jog mode.
        /// </summary>
        public override ControlAction CreateAction(float arg)
        {
            if (StepFunc != null && ((PendantJogMode)(int)arg).HasFlag(PendantJogMode.Step))
            {
                return new ControlAction(StepFunc, StepValue);
            }

            return new ControlAction(Func, Value);
        }
    }
}
