/*
 * Holds the Modbus configuration (an enabled flag, masters and registers) as an observable model
 * that reads and writes itself as a "modbus" XML element and can be deep-copied. Registers refer
 * to masters, so both XML reading and cloning build the masters list first and then repoint each
 * register at an equal master from that list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Shared.Core;

namespace Ui.Modbus.Models
{
    [XmlRoot("modbus")]
    public partial class ModbusSettings : ObservableObject, IXmlSerializable, IDeepCloneable<ModbusSettings>
    {
        private bool isEnabled;
        private List<ModbusMaster> masters;
        private List<ModbusRegister> registers;

        public ModbusSettings()
        {
            masters = new List<ModbusMaster>();
            registers = new List<ModbusRegister>();
        }

        /// <summary>
        /// Copies the masters and registers; each copied register points at the copied master.
        /// </summary>
        private ModbusSettings(ModbusSettings other)
        {
            isEnabled = other.IsEnabled;
            masters = other.Masters.Select(m => m.DeepClone()).ToList();
            registers = other.Registers.Select(r => r.DeepClone()).ToList();
            foreach (ModbusRegister register in registers)
            {
                // Points the copied register at the cloned master rather than the original; if no
                // cloned master is equal, Master becomes null.
                register.Master = masters.FirstOrDefault(m => m.Equals(register.Master));
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            // Set raises PropertyChanged only when the value changes.
            set { Set("IsEnabled", ref isEnabled, value); }
        }

        public List<ModbusMaster> Masters
        {
            get { return masters; }
            set { Set("Masters", ref masters, value); }
        }

        public List<ModbusRegister> Registers
        {
            get { return registers; }
            set { Set("Registers", ref registers, value); }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // ReadSubtree limits loading to the current element, so the caller's reader is not
            // read past it.
            XElement xElement = XElement.Load(reader.ReadSubtree());
            IsEnabled = HelperMethods.StringToBoolean(xElement.AttributeValueOrEmpty("isenabled"));
            // Masters must be read before registers, because register linking searches the masters
            // list. Both lists are appended to, not cleared first.
            ReadXmlMasters(xElement.Elements("m"));
            ReadXmlRegisters(xElement.Elements("r"));
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("modbus");
            // Writes "true" or "false" in lowercase. Masters go out before registers, matching the
            // read order.
            writer.WriteAttributeString("isenabled", IsEnabled.ToString().ToLowerInvariant());
            foreach (ModbusMaster item in masters)
            {
                item.WriteXml(writer);
            }

            foreach (ModbusRegister item2 in registers)
            {
                item2.WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        private void ReadXmlMasters(IEnumerable<XElement> masterElements)
        {
            foreach (XElement masterElement in masterElements)
            {
                try
                {
                    ModbusMaster modbusMaster = new ModbusMaster(masterElement.AttributeValueOrEmpty("name"));
                    modbusMaster.ReadXml(masterElement.CreateReader());
                    masters.Add(modbusMaster);
                }
                catch (System.ArgumentException ex)
                {
                    Logger.Log(ex, Logger.Level.Error, "");
                }
            }
        }

        private void ReadXmlRegisters(IEnumerable<XElement> registerElements)
        {
            foreach (XElement registerElement in registerElements)
            {
                try
                {
                    ModbusRegister register = new ModbusRegister(registerElement.AttributeValueOrEmpty("name"));
                    register.ReadXml(registerElement.CreateReader());
                    // Replaces the master read from XML with the equal instance already in
                    // masters, or null if none matches.
                    register.Master = masters.FirstOrDefault((ModbusMaster m) => m.Equals(register.Master));
                    registers.Add(register);
                }
                catch (System.ArgumentException ex)
                {
                    Logger.Log(ex, Logger.Level.Error, "");
                }
            }
        }

        public ModbusSettings DeepClone()
        {
            // The private copy constructor clones both lists and relinks each register to its
            // cloned master.
            return new ModbusSettings(this);
        }
    }
}
