/*
 * Base model for peripherals read from configuration XML, supporting reading and copying but not
 * writing. The constructor that takes a config name builds a multicast parser chain, and ReadXml
 * runs it once over the loaded element, with each handler filling one property from its own
 * attribute. Identity is the config name compared case-insensitively.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Shared.Enumerations;

namespace Ui.IO.Models
{
    public abstract class PeriphBase : IXmlSerializable, IEquatable<PeriphBase>, IDeepCloneable<PeriphBase>
    {
        protected delegate void ParserChainHandler(XElement xElement);
        /// <summary>
        /// Handlers run in the order the constructor adds them; each reads a separate attribute, so
        /// none depends on another's result.
        /// </summary>
        private readonly ParserChainHandler _parserChain;

        public abstract PeriphBase DeepClone();
        public int Id { get; protected set; }
        public string ConfigName { get; private set; }
        public string DisplayName { get; protected set; }
        public SignalDirection Direction { get; protected set; }
        public bool Virtual { get; protected set; }

        public PeriphBase(string configName)
        {
            ConfigName = configName;
            // Stays Unknown when the direction attribute is missing or names no defined value.
            Direction = SignalDirection.Unknown;

            _parserChain += GetId;
            _parserChain += GetDisplayName;
            _parserChain += GetDirection;
            _parserChain += GetVirtual;
        }

        protected PeriphBase(PeriphBase other) 
        {
            Id = other.Id;
            ConfigName = other.ConfigName;
            DisplayName = other.DisplayName;
            Direction = other.Direction;
            Virtual = other.Virtual;
        }

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            var element = XElement.Load(reader) as XElement;
            _parserChain(element);
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // Writing always throws here, so these models can only be read through XmlSerializer
            // unless a subclass overrides this.
            throw new NotSupportedException();
        }
        
        private void GetId(XElement xElement)
        {
            var id = xElement.AttributeValueOrEmpty("id");
            Id = HelperMethods.GetInt32(id, -1);
        }

        private void GetDisplayName(XElement xElement)
        {
            var displayName = xElement.AttributeValueOrEmpty("name");
            DisplayName = displayName;
        }

        private void GetDirection(XElement xElement)
        {
            SignalDirection direction;
            // The true argument makes the parse case-insensitive, so a name in any letter case
            // matches; numeric strings that parse but are not defined members are then rejected by
            // IsDefined.
            if (!Enum.TryParse(xElement.AttributeValueOrEmpty("direction"), true, out direction))
            {
                return;
            }
            if (!Enum.IsDefined(typeof (SignalDirection), direction))
            {
                return;
            }

            Direction = direction;
        }

        private void GetVirtual(XElement xElement)
        {
            var virt = xElement.AttributeValueOrEmpty("virtual");
            Virtual = HelperMethods.StringToBoolean(virt);
        }
        
        public bool Equals(PeriphBase other)
        {
            if (ReferenceEquals(null, other)) return false;
            // Only the config name counts, so "Spindle" and "SPINDLE" are equal whatever their ids
            // or directions.
            return ReferenceEquals(this, other) ||
                String.Equals(ConfigName, other.ConfigName, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so instances of two different subclasses are
            // unequal here even with the same config name, though Equals(PeriphBase) alone would
            // accept them.
            if (obj.GetType() != GetType()) return false;
            return Equals((PeriphBase) obj);
        }
        
        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so objects that are equal also
            // have equal hashes; a null config name hashes to 0.
            return ConfigName != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(ConfigName) : 0;
        }

        public static bool operator ==(PeriphBase left, PeriphBase right)
        {
            // Static object.Equals handles null on either side before calling the virtual
            // Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(PeriphBase left, PeriphBase right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            return string.Format("PERIPH {{ Id: {0}, Configname: {1}, DisplayName: {2} }}", Id, ConfigName, DisplayName);
        }
    }
}
