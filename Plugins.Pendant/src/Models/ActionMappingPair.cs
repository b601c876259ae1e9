/*
 * Turns a signed analog reading into discrete press and release actions for two functions, one for
 * the positive direction and one for the negative. CreateAction keeps state across calls in
 * _actionIsActive and FuncLastUsed. A held deflection therefore yields one press (value 1.0), and
 * the matching release (value 0.0) is emitted only once the reading returns inside a band around
 * zero scaled by HysteresisForReleaseFunc. Equality and hashing use Control and both functions,
 * ignoring Threshold and the press state.
 */
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Shared.Models;

using System;

namespace Plugins.Pendant.Models
{
    [Serializable]
    public sealed class ActionMappingPair : PendantFunction, IEquatable<ActionMappingPair>
    {
        /// <summary>
        /// True from a press until its release; while set, every further deflection returns null,
        /// even one in the opposite direction, so swinging straight from positive to negative
        /// presses nothing until a release is seen.
        /// </summary>
        private bool _actionIsActive;

        public override PendantControl Control { get; set; }

        public override ControlAction CreateAction(float arg)
        {
            // The comparison is strict, so a reading exactly equal to Threshold falls through to
            // the release branch.
            if (arg > Threshold)
            {
                if (_actionIsActive)
                {
                    return null;
                }
                else
                {
                    _actionIsActive = true;
                    FuncLastUsed = FuncPositive;
                    return new ControlAction(FuncPositive, 1.0);
                }
            }
            else if (arg < -Threshold)
            {
                if (_actionIsActive)
                {
                    return null;
                }
                else
                {
                    _actionIsActive = true;
                    FuncLastUsed = FuncNegative;
                    return new ControlAction(FuncNegative, 1.0);
                }
            }
            else
            {
                // A release is only emitted for a function that was pressed, so readings near zero
                // with nothing pressed yield null.
                if (FuncLastUsed != null)
                {
                    // With the default Threshold of 0, micro is 0 and only a reading of exactly 0
                    // releases the pressed function; readings between micro and Threshold return
                    // null and keep it pressed.
                    float micro = Threshold * PluginConstants.HysteresisForReleaseFunc;
                    if (arg <= micro && arg >= -micro)
                    {
                        _actionIsActive = false;
                        ControlAction action = new ControlAction(FuncLastUsed, 0.0);
                        FuncLastUsed = null;
                        return action;
                    }
                }
                return null;
            }
        }

        public CompositeID FuncPositive { get; }
        public CompositeID FuncNegative { get; }
        public CompositeID FuncLastUsed { get; private set; }
        /// <summary>
        /// Defaults to 0 with the three-argument constructor, so any positive or negative reading
        /// counts as a press.
        /// </summary>
        public float Threshold { get; } = 0f;

        public ActionMappingPair(PendantControl control, CompositeID funcNeg, CompositeID funcPos)
        {
            Control = control;
            FuncNegative = funcNeg;
            FuncPositive = funcPos;
        }

        public ActionMappingPair(PendantControl control, CompositeID funcNeg, CompositeID funcPos, float threshold) : this(control, funcNeg, funcPos)
        {
            Threshold = threshold;
        }

        public bool Equals(ActionMappingPair other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Threshold and the press state are left out, matching GetHashCode, so pairs differing
            // only in threshold compare equal.
            return Control == other.Control && Equals(FuncPositive, other.FuncPositive) && Equals(FuncNegative, other.FuncNegative);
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
            return Equals((ActionMappingPair)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Seeds the hash with the control's integer value, then mixes in each function
                // with the usual multiply-by-397 and XOR; unchecked lets the multiplication wrap
                // instead of throwing.
                int hashCode = (int)Control;
                hashCode = (hashCode * 397) ^ (FuncPositive != null ? FuncPositive.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (FuncNegative != null ? FuncNegative.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(ActionMappingPair left, ActionMappingPair right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ActionMappingPair left, ActionMappingPair right)
        {
            return !Equals(left, right);
        }
    }
}
