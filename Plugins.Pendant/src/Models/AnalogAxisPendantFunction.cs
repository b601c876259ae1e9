/*
 * Maps an analog reading to a ControlAction for a single function. A reading within the shared
 * float tolerance of zero produces 0.0; otherwise only the sign of the reading matters and picks
 * +ValueChange or -ValueChange, rounded to a whole number. DeepClone copies every property through
 * a private constructor, while equality and hashing consider only Control and Func.
 */
using System;

using Common.Cloneable;
using Common.Constants;
using Plugins.Pendant.Abstract;
using Shared.Models;

namespace Plugins.Pendant.Models
{
    [Serializable]
    public class AnalogAxisPendantFunction : PendantFunction, IDeepCloneable<AnalogAxisPendantFunction>, IEquatable<AnalogAxisPendantFunction>
    {
        public sealed override PendantControl Control { get; set; }

        public override ControlAction CreateAction(float arg)
        {
            // Treats tiny readings as a neutral stick so noise near zero still sends an explicit
            // 0.0 value.
            if (Math.Abs(arg) < CommonSharedConstants.FloatValueDifference)
            {
                return new ControlAction(Func, 0.0);
            }
            // The magnitude of arg is ignored. Math.Round uses banker's rounding, so ValueChange
            // 1.6 with arg 0.7 gives 2, 2.5 gives 2, and 0.4 gives 0.
            return new ControlAction(Func, Math.Round(arg > 0 ? ValueChange : -ValueChange));
        }

        public CompositeID Func { get; set; }
        public double ValueChange { get; set; }
        public bool Inverse { get; set; } = false;

        public AnalogAxisPendantFunction(CompositeID func, PendantControl control, double valueChange)
        {
            Func = func;
            Control = control;
            ValueChange = valueChange;
        }

        public AnalogAxisPendantFunction(CompositeID func, PendantControl control, double valueChange, bool inverse) : this(func, control, valueChange)
        {
            Inverse = inverse;
        }

        /// <summary>
        /// Virtual so derived types can return their own copies through the same IDeepCloneable
        /// call.
        /// </summary>
        public virtual AnalogAxisPendantFunction DeepClone()
        {
            return new AnalogAxisPendantFunction(this);
        }

        private AnalogAxisPendantFunction(AnalogAxisPendantFunction other)
        {
            Func = other.Func;
            Control = other.Control;
            ValueChange = other.ValueChange;
            Inverse = other.Inverse;
        }

        public virtual bool Equals(AnalogAxisPendantFunction other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // ValueChange and Inverse are not compared, so two functions differing only in step
            // size or direction are equal and hash alike.
            return Control == other.Control && Equals(Func, other.Func);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((AnalogAxisPendantFunction)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((int)Control * 397) ^ (Func != null ? Func.GetHashCode() : 0);
            }
        }

        public static bool operator ==(AnalogAxisPendantFunction left, AnalogAxisPendantFunction right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(AnalogAxisPendantFunction left, AnalogAxisPendantFunction right)
        {
            return !Equals(left, right);
        }
    }
}
