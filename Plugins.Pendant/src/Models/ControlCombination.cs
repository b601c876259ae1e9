/*
 * Describes a pendant control together with the modifier flags held with it. It offers value
 * equality over both and a readable text label. Clear and the parameterless constructor both reset
 * the control and the modifiers to None.
 */
using System;
using System.Text;
using Common.Helpers.Methods;

namespace Plugins.Pendant.Models
{
	public class ControlCombination : IEquatable<ControlCombination>
	{
		public ModifierButtons Modifiers { get; set; }
		public PendantControl Control { get; set; }

		public ControlCombination(PendantControl control, ModifierButtons modifiers)
		{
			this.Control = control;
			this.Modifiers = modifiers;
		}

		public ControlCombination(PendantControl control) : this(control, ModifierButtons.None)
		{
		}

		public ControlCombination()
		{
			this.Control = PendantControl.None;
			this.Modifiers = ModifierButtons.None;
		}

		public void Clear()
		{
			this.Control = PendantControl.None;
			this.Modifiers = ModifierButtons.None;
		}

		public bool Equals(ControlCombination other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return this.Modifiers == other.Modifiers && this.Control == other.Control;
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

			// The exact-type comparison stops an instance of a derived type from ever equaling a
			// base instance through this overload.
			if (obj.GetType() != this.GetType())
			{
				return false;
			}

			return this.Equals((ControlCombination)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Modifiers is multiplied before XOR with Control, so swapping the two numeric
				// values generally changes the hash.
				return ((int)this.Modifiers * 397) ^ (int)this.Control;
			}
		}

		public static bool operator ==(ControlCombination left, ControlCombination right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(ControlCombination left, ControlCombination right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Writes each set modifier flag in enum order followed by "+", then the control's name.
		/// For example, flags X and Y with control Z give "X+Y+Z", and no modifiers gives just "Z".
		/// </summary>
		public override string ToString()
		{
			StringBuilder strBuilder = new StringBuilder();
			if (this.Modifiers != ModifierButtons.None)
			{
				foreach (ModifierButtons item in HelperMethods.GetAllValuesOfEnum<ModifierButtons>())
				{
					// HasFlag always returns true for a zero flag, so None must be excluded
					// explicitly.
					if (this.Modifiers.HasFlag(item) && item != ModifierButtons.None)
					{
						strBuilder.Append(item + "+");
					}
				}
			}

			return strBuilder.Append(this.Control).ToString();
		}
	}
}
