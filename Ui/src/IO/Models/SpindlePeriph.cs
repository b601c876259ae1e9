/*
 * Models the spindle motor peripheral as a thin subclass of PeriphBase: it holds no fields of its
 * own and hands its state, cloning and equality to the base class. Copies go through the base copy
 * constructor, and equality adds an exact runtime-type check on top of the base comparison.
 */
using System;
using System.Xml.Serialization;

namespace Ui.IO.Models
{
	/// <summary>
	///     Represents spindle motor semantics (e.g. PWM or CW/CCW)
	/// </summary>
	[XmlRoot("spindle_periph")]
	public class SpindlePeriph : PeriphBase, IEquatable<SpindlePeriph>
	{
		public SpindlePeriph(string configName) : base(configName)
		{ }

		public SpindlePeriph(PeriphBase other) : base(other)
		{ }

		/// <summary>
		/// Passes only the config name to the base constructor, then sets the remaining inherited
		/// properties one by one.
		/// </summary>
		public SpindlePeriph(int id, string configName, string displayName, SignalDirection direction, bool isVirtual) : base(configName)
		{
			Id = id;
			DisplayName = displayName;
			Direction = direction;
			Virtual = isVirtual;
		}

		public override PeriphBase DeepClone()
		{
			return new SpindlePeriph(this);
		}

		public override string ToString()
		{
			return $"{{SpindlePeriph {base.ToString()}}}";
		}

		public bool Equals(SpindlePeriph other)
		{
			// Defers entirely to the base comparison, because this class adds no state of its own
			// to compare.
			return base.Equals(other);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(obj, null)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires the exact same runtime type, so a subclass instance never equals a plain
			// SpindlePeriph, even with identical base state.
			if (obj.GetType() != GetType()) return false;
			return Equals((SpindlePeriph)obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static bool operator ==(SpindlePeriph left, SpindlePeriph right)
		{
			// With two arguments this resolves to the static object.Equals. It returns true for
			// the same reference or two nulls and false when only one side is null; otherwise it
			// calls the virtual Equals override.
			return Equals(left, right);
		}

		public static bool operator !=(SpindlePeriph left, SpindlePeriph right)
		{
			return !Equals(left, right);
		}
	}
}
