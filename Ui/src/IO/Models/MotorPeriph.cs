/*
 * Describes one axis drive as a PeriphBase subtype with no state of its own. Equality, hashing,
 * text and cloning all defer to the base class; its only additions are an exact type check and a
 * "motor " prefix.
 */
using System;
using System.Xml.Serialization;

namespace Ui.IO.Models
{
    /// <summary>
    /// Axis drive configuration.
    /// </summary>
    [XmlRoot("motor_periph")]
    public class MotorPeriph : PeriphBase, IEquatable<MotorPeriph>
    {
        #region Constructors

        public MotorPeriph(string configName) : base(configName)
        {
        }

        private MotorPeriph(MotorPeriph other) : base(other)
        {
        }

        #endregion

        #region IEquatable implementation

        public bool Equals(MotorPeriph other)
        {
            return base.Equals(other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so an instance of a subclass never equals a plain
            // MotorPeriph even when the base fields match.
            return obj.GetType() == GetType() && Equals((MotorPeriph) obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(MotorPeriph left, MotorPeriph right)
        {
            // object.Equals returns true for two nulls and false for one null, otherwise it calls
            // the Equals(object) override above.
            return Equals(left, right);
        }

        public static bool operator !=(MotorPeriph left, MotorPeriph right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            return string.Format("motor {0}", base.ToString());
        }

        public override PeriphBase DeepClone()
        {
            // The private copy constructor passes the source to the base copy constructor, which
            // decides what gets copied.
            return new MotorPeriph(this);
        }

        #endregion
    }
}
