/*
 * Binds a pendant control and a set of modifier flags to a function identifier, and turns raw
 * control input into a ControlAction for that function. Two instances are equal when Control, Func
 * and ModifiersApplied all match. GetHashCode combines the same three values, so equal instances
 * hash alike and can serve as dictionary keys or set members.
 */
using System;
using System.ComponentModel;
using Common.Cloneable;
using Common.Constants;
using Plugins.Pendant.Abstract;
using Shared.Models;

namespace Plugins.Pendant.Models
{
	[Serializable]
	public sealed class ButtonFunction : PendantFunction, IEquatable<ButtonFunction>, IDeepCloneable<ButtonFunction>, INotifyPropertyChanged
	{
		public override PendantControl Control { get; set; }

		/// <summary>
		/// Any input whose magnitude exceeds CommonSharedConstants.DoubleValueDifference counts as
		/// pressed and gives 1. Inputs of 1 and -1 both give 1, and an input of 0 gives 0.
		/// </summary>
		public override ControlAction CreateAction(float arg)
		{
			if (Math.Abs(arg) > CommonSharedConstants.DoubleValueDifference)
			{
				return new ControlAction(this.Func, 1);
			}

			return new ControlAction(this.Func, 0);
		}

		public CompositeID Func { get; set; }
		public ModifierButtons ModifiersApplied { get; set; }

		/// <summary>
		/// Leaves Func, Control and ModifiersApplied at their default values.
		/// </summary>
		public ButtonFunction()
		{
		}

		public ButtonFunction(CompositeID func, PendantControl control)
		{
			this.Control = control;
			this.Func = func;
			this.ModifiersApplied = ModifierButtons.None;
		}

		public ButtonFunction(CompositeID func, PendantControl control, ModifierButtons modifiersApplied)
		{
			this.Control = control;
			this.Func = func;
			this.ModifiersApplied = modifiersApplied;
		}

		private ButtonFunction(ButtonFunction other)
		{
			this.Control = other.Control;
			this.Func = other.Func;
			this.ModifiersApplied = other.ModifiersApplied;
		}

		public ButtonFunction DeepClone()
		{
			return new ButtonFunction(this);
		}

		public bool Equals(ButtonFunction other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// The static object.Equals is used for Func so that two null Funcs compare equal
			// instead of throwing.
			return this.Control == other.Control && Equals(this.Func, other.Func) && this.ModifiersApplied == other.ModifiersApplied;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Because the class is sealed, the is-check is enough to rule out subclasses.
			return obj is ButtonFunction && this.Equals((ButtonFunction)obj);
		}

		public override int GetHashCode()
		{
			// Multiplying by 397 spreads the fields across the bits. Unchecked lets the
			// multiplication wrap on overflow instead of throwing.
			unchecked
			{
				int hashCode = (int)this.Control;
				hashCode = (hashCode * 397) ^ (this.Func != null ? this.Func.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (int)this.ModifiersApplied;
				return hashCode;
			}
		}

		/// <summary>
		/// Routing through object.Equals handles nulls: two null operands are equal, and one null
		/// operand is not.
		/// </summary>
		public static bool operator ==(ButtonFunction left, ButtonFunction right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(ButtonFunction left, ButtonFunction right)
		{
			return !Equals(left, right);
		}

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string property)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}
	}
}
