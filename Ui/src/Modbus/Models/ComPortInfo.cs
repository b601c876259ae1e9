/*
 * Describes one serial port by its name, a description read from XML, and two flags whose changes
 * raise property-change notifications. Identity is the name alone, compared case-insensitively, so
 * equality and hashing ignore the description and both flags. The type can be read from XML but
 * not written. Cloning goes through the copy constructor.
 */
using Common.Cloneable;
using System;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common;
using Common.ExtensionMethods;
using GalaSoft.MvvmLight;
using Shared;

namespace Ui.Modbus.Models
{
    [XmlRoot("port")]
    public partial class ComPortInfo : ObservableObject, IEquatable<ComPortInfo>, IXmlSerializable, IDeepCloneable<ComPortInfo>
    {
        private bool _isMappedToMaster;
        private bool _isDetected;

        public string Name { get; }
        public string Descr { get; private set; }

        public bool IsMappedToMaster
        {
            get => _isMappedToMaster;
            // MvvmLight's Set raises PropertyChanged only when the new value differs from the
            // stored one.
            set => Set(nameof(IsMappedToMaster), ref _isMappedToMaster, value);
        }

        public bool IsDetected
        {
            get => _isDetected;
            set => Set(nameof(IsDetected), ref _isDetected, value);
        }

        /// <summary>
        /// Descr stays null until ReadXml fills it.
        /// </summary>
        public ComPortInfo(string name)
        {
            ValidateNotNullOrWhiteSpace(name);
            Name = name;
        }

        /// <summary>
        /// Assigns backing fields directly, so copying raises no change notifications; a null
        /// argument throws NullReferenceException.
        /// </summary>
        public ComPortInfo(ComPortInfo other)
        {
            Name = other.Name;
            Descr = other.Descr;
            _isMappedToMaster = other.IsMappedToMaster;
            _isDetected = other.IsDetected;
        }
        
        /// <summary>
        /// Throws ArgumentException for a null, empty or whitespace port name.
        /// </summary>
        private static void ValidateNotNullOrWhiteSpace(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException(nameof(Name), nameof(value));
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(Name);
            // With no description, a port named COM3 prints as "COM3 (<Unspecified>)".
            sb.Append(string.Format(" ({0})", Descr ?? "<Unspecified>"));
            return sb.ToString();
        }

        public bool Equals(ComPortInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // "com3" and "COM3" compare equal.
            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (ReferenceEquals(null, obj)) return false;
            // Requires the exact runtime type, so a derived instance never equals a base instance
            // through this overload.
            if (obj.GetType() != GetType()) return false;
            return Equals((ComPortInfo)obj);
        }

        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so names that compare equal also
            // hash equal.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        public static bool operator ==(ComPortInfo left, ComPortInfo right)
        {
            // The static object.Equals handles null operands before calling the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(ComPortInfo left, ComPortInfo right)
        {
            return !Equals(left, right);
        }

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();

            // Loading the element consumes it and advances the reader past it; the name is not
            // read here and comes from the constructor instead.
            var portElement = XElement.Load(reader);
            Descr = portElement.AttributeValueOrEmpty("descr");
        }

        public void WriteXml(XmlWriter writer)
        {
            // Serialization is read-only, so any attempt to write this type as XML throws.
            throw new NotSupportedException();
        }

        public ComPortInfo DeepClone()
        {
            return new ComPortInfo(this);
        }
    }
}
