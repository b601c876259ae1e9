using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;

namespace Ui.Modbus.Models
{
    /// <summary>
    /// Operational status of one register as the controller reports it; load-only, like
    /// <see cref="ModbusMasterStatus"/>.
    /// </summary>
    [XmlRoot("register")]
    public class ModbusRegisterStatus : ObservableObject, IXmlSerializable
    {
        private bool _isActive;

        private readonly ModbusRegister _register;

        public ModbusRegisterStatus(ModbusRegister register)
        {
            _register = register;
        }

        public ModbusRegister Register => _register;

        [XmlAttribute("active")]
        public bool IsActive
        {
            get { return _isActive; }
            set { Set(nameof(IsActive), ref _isActive, value); }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            IsActive = HelperMethods.StringToBoolean(XElement.Load(reader).AttributeValueOrEmpty("active"));
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }
}
