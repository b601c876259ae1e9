/*
 * Holds one Modbus register's settings (name, master, slave address, number, direction, read-only
 * flag, auto-poll flag, read function code) as an observable object, so bound views see each
 * change. The name is fixed at construction and is the register's whole identity: equality and
 * hashing compare only it, ignoring case. The settings go to and from a single XML element with
 * one attribute per setting. Copies come from the copying constructor, which shares the master
 * instance with the source.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using GalaSoft.MvvmLight;
using Ui.Modbus.Constants;
using Ui.Annotations;
using JetBrains.Annotations;
using Common.ExtensionMethods;
using Common.Helpers.Methods;

namespace Ui.Modbus.Models
{
    [XmlRoot(ModbusConstants.Elements.Register)]
    public partial class ModbusRegister : ObservableObject, IEquatable<ModbusRegister>, IXmlSerializable, IDeepCloneable<ModbusRegister>
    {
        private ModbusMaster _master;
        private int _slaveAddr;

        private int _number;
        private Direction _direction;
        private ModbusRegisterStatus _status;
        private bool _readOnly;
        private bool _autoPoll;
        private ReadFunctionCode _readFunctionCode;
        private readonly string _name;

        /// <summary>
        /// Rejects a null or blank name before storing it; read function code starts as
        /// ReadHoldingRegister and the other fields keep their type defaults.
        /// </summary>
        public ModbusRegister(string name)
        {
            CheckIsValidName(name);
            _name = name;
            _readFunctionCode = ReadFunctionCode.ReadHoldingRegister;
        }

        /// <summary>
        /// A copy of <paramref name="other"/> under <paramref name="name"/>, or under its own name
        /// when that is null. The master object is shared.
        /// </summary>
        public ModbusRegister(ModbusRegister other, string name)
        {
            // The name is not validated here, so callers passing a new name must check it first,
            // as DeepCloneWithNewName does.
            _name = name ?? other.Name;
            _master = other.Master;
            _slaveAddr = other.SlaveAddr;
            _number = other.Number;
            _direction = other.Direction;
            _status = other.Status;
            _readOnly = other.ReadOnly;
            _autoPoll = other.AutoPoll;
            _readFunctionCode = other.ReadFunctionCode;
        }

        public string Name
        {
            get { return _name; }
        }
        public ModbusRegisterStatus Status
        {
            get { return _status; }
            // MvvmLight's Set assigns and raises PropertyChanged only when the new value differs
            // from the stored one.
            set { Set(() => Status, ref _status, value); }
        }

        public ModbusMaster Master
        {
            get { return _master; }
            // Masters are equal by port, so Set would keep an equal but other object: the
            // instance is always taken, so a register shares the object of its master in the list.
            set
            {
                _master = value;
                RaisePropertyChanged(() => Master);
            }
        }

        public int SlaveAddr
        {
            get { return _slaveAddr; }
            set { Set(() => SlaveAddr, ref _slaveAddr, value); }
        }

        public int Number
        {
            get { return _number; }
            set { Set(() => Number, ref _number, value); }
        }

        public Direction Direction
        {
            get { return _direction; }
            set { Set(() => Direction, ref _direction, value); }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { Set(() => ReadOnly, ref _readOnly, value); }
        }

        public bool AutoPoll
        {
            get { return _autoPoll; }
            set { Set(() => AutoPoll, ref _autoPoll, value); }
        }

        public ReadFunctionCode ReadFunctionCode
        {
            get { return _readFunctionCode; }
            set { Set(() => ReadFunctionCode, ref _readFunctionCode, value); }
        }

        private static void CheckIsValidName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException(@"Name must not be null or whitespace.", nameof(name));
        }

        /// <summary>
        /// Gives tab-separated name, master port name (or the text "null" without a master), slave
        /// address, number and direction text, e.g. "Pump\tCOM3\t1\t40\t" plus the mapped
        /// direction.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(Name);
            builder.Append("\t");
            builder.Append(Master?.Port.Name ?? "null");
            builder.Append("\t");
            builder.Append(SlaveAddr);
            builder.Append("\t");
            builder.Append(Number);
            builder.Append("\t");
            builder.Append(ModbusConstants.DirectionToStringMapping[Direction]);
            return builder.ToString();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Loads the whole element, so every attribute below is read from it by name; the name
            // attribute is not read because the name is fixed by the constructor.
            var elem = XElement.Load(reader);

            {
                string m;
                // An empty or absent master attribute leaves Master unchanged; otherwise a new
                // master is built from the port name, not the list's shared instance.
                if (!string.IsNullOrEmpty(m = elem.AttributeValueOrEmpty(ModbusConstants.Attributes.Master)))
                {
                    Master  = new ModbusMaster(m);
                }
            }
            {
                var s = elem.AttributeValueOrEmpty(ModbusConstants.Attributes.SlaveAddress);
                // A slave address that is absent comes in as an empty string, handed to GetInt32
                // with 0 as its second argument.
                SlaveAddr = HelperMethods.GetInt32(s, 0);
            }

            {
                var s = elem.AttributeValueOrEmpty(ModbusConstants.Attributes.RegisterNumber);
                Number = HelperMethods.GetInt32(s, 0);
            }

            { //Direction
                var s = elem.AttributeValueOrEmpty(ModbusConstants.Attributes.Direction);
                Direction tmp;
                // When the text is not in the mapping, TryGetValue leaves tmp at the enum's
                // default value, which is then stored.
                ModbusConstants.StringToDirectionMapping.TryGetValue(s, out tmp);
                Direction = tmp;
            }
            {
                var s = elem.AttributeValueOrEmpty(ModbusConstants.Attributes.ReadWrite);
                // The ReadWrite attribute feeds ReadOnly, with false as the helper's second
                // argument; AutoPoll below passes true.
                ReadOnly = HelperMethods.StringToBoolean(s, false);
            }
            {
                var s = elem.AttributeValueOrEmpty(ModbusConstants.Attributes.AutoPoll);
                AutoPoll = HelperMethods.StringToBoolean(s, true);
            }
            {
                ReadFunctionCode tmp;
                bool result = Enum.TryParse(elem.AttributeValueOrEmpty(ModbusConstants.Attributes.ReadFunctionCode), true, out tmp)  && Enum.IsDefined(typeof(ReadFunctionCode), tmp);
                // Assigned to the field, not the property, so no PropertyChanged is raised for
                // this value; a failed parse leaves tmp at the enum's default.
                _readFunctionCode = tmp;
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(ModbusConstants.Elements.Register);
            writer.WriteAttributeString(ModbusConstants.Attributes.Name, Name);
            // Without a master an empty string is written, which ReadXml treats as no master.
            writer.WriteAttributeString(ModbusConstants.Attributes.Master, Master?.Port.Name ?? string.Empty);
            writer.WriteAttributeString(ModbusConstants.Attributes.SlaveAddress, SlaveAddr.ToString());
            writer.WriteAttributeString(ModbusConstants.Attributes.RegisterNumber, Number.ToString());
            writer.WriteAttributeString(ModbusConstants.Attributes.Direction, ModbusConstants.DirectionToStringMapping[Direction]);
            writer.WriteAttributeString(ModbusConstants.Attributes.ReadWrite, ReadOnly.ToString());
            writer.WriteAttributeString(ModbusConstants.Attributes.AutoPoll, AutoPoll.ToString());
            // Format "D" writes the enum's numeric value, which Enum.TryParse in ReadXml accepts
            // back.
            writer.WriteAttributeString(ModbusConstants.Attributes.ReadFunctionCode, ReadFunctionCode.ToString("D"));
            writer.WriteEndElement();
        }

        public bool Equals(ModbusRegister other)
        {
            if ((object)other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Only names count, ignoring case: registers "Pump" and "PUMP" are equal even with
            // different masters or numbers.
            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match is required, so an instance of a derived type never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((ModbusRegister)obj);
        }

        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so "Pump" and "PUMP" hash alike,
            // as dictionaries and sets need.
            return Name == null? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        public static bool operator ==(ModbusRegister left, ModbusRegister right)
        {
            // The static object.Equals handles one or both nulls, then calls the override above.
            return Equals(left, right);
        }

        public static bool operator !=(ModbusRegister left, ModbusRegister right)
        {
            return !Equals(left, right);
        }

        public ModbusRegister DeepClone()
        {
            // Null keeps the source's name, so the clone equals the original.
            return new ModbusRegister(this, null);
        }

        public ModbusRegister DeepCloneWithNewName([NotNull] string name)
        {
            // Checked here because the copying constructor does not validate names.
            CheckIsValidName(name);
            return new ModbusRegister(this, name);
        }
    }
}
