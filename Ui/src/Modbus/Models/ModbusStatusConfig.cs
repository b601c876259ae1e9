using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.ExtensionMethods;

namespace Ui.Modbus.Models
{
    /// <summary>
    /// The masters' status list the controller reports: one "master" element per master, named by
    /// its port in "name". Load-only.
    /// </summary>
    [XmlRoot("masters_status")]
    public class ModbusMasterStatusConfig : IXmlSerializable
    {
        private readonly List<ModbusMasterStatus> _statuses = new List<ModbusMasterStatus>();

        public List<ModbusMasterStatus> Statuses => _statuses;

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            foreach (XElement item in XElement.Load(reader).Elements("master"))
            {
                var status = new ModbusMasterStatus(new ModbusMaster(item.AttributeValueOrEmpty("name")));
                status.ReadXml(item.CreateReader());
                _statuses.Add(status);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The registers' status list the controller reports: one "register" element per register,
    /// named in "name". Load-only.
    /// </summary>
    [XmlRoot("registers_status")]
    public class ModbusRegisterStatusConfig : IXmlSerializable
    {
        private readonly List<ModbusRegisterStatus> _statuses = new List<ModbusRegisterStatus>();

        public List<ModbusRegisterStatus> Statuses => _statuses;

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            foreach (XElement item in XElement.Load(reader).Elements("register"))
            {
                var status = new ModbusRegisterStatus(new ModbusRegister(item.AttributeValueOrEmpty("name")));
                status.ReadXml(item.CreateReader());
                _statuses.Add(status);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }
}
