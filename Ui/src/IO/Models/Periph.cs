/*
 * Adds a module setting to the shared peripheral model. Reading XML first takes the
 * module_used_mask attribute from the element, then replays the same element into the base parser
 * for the other properties. Equality and hashing are left entirely to the base, so two Periph
 * objects with the same config name compare equal whatever their module values.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Shared.Enumerations;

namespace Ui.IO.Models
{
    [XmlRoot("periph")]
    public partial class Periph : PeriphBase, IEquatable<Periph>
    {
        /// <summary>
        /// Set only from a valid module_used_mask attribute or by copying; otherwise it keeps the
        /// enum's default.
        /// </summary>
        public ModuleType ModuleUsedMask { get; private set; }

        /// <summary>
        /// Name of the spindle speed (PWM) signal.
        /// </summary>
        public const string DefaultSpindleSignalName = "pwm";

        public Periph(string configName) : base(configName)
        {
        }

        public Periph(Periph other) : base(other)
        {
            ModuleUsedMask = other.ModuleUsedMask;
        }

        public bool Equals(Periph other)
        {
            return base.Equals(other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Periph) obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(Periph left, Periph right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Periph left, Periph right)
        {
            return !Equals(left, right);
        }

        public override void ReadXml(XmlReader reader)
        {
            // Loading the element uses it up from the incoming reader, so the base gets a fresh
            // reader over the loaded element instead of the spent one.
            var element = XElement.Load(reader);
            GetDeviceMask(element);
            base.ReadXml(element.CreateReader());
        }

        private void GetDeviceMask(XElement xElement)
        {
            var moduleUsedMask = xElement.AttributeValueOrEmpty("module_used_mask");
            ModuleType module;
            // Unlike the base's direction parse, this parse is case-sensitive. A numeric string
            // such as "99" parses, but IsDefined then refuses it unless 99 is a named value.
            // Either failure leaves the property unchanged.
            if (!Enum.TryParse(moduleUsedMask, out module))
            {
                return;
            }
            if (!Enum.IsDefined(typeof(ModuleType), module))
            {
                return;
            }

            ModuleUsedMask = module;
        }

        public override PeriphBase DeepClone()
        {
            return new Periph(this);
        }

        public override string ToString()
        {
            return string.Format("{0} (Energia modulo)", base.ToString());
        }
    }
}
