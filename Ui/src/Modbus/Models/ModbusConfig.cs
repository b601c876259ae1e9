/*
 * Wraps a single ModbusSettings object as the modbus_config XML root. Deep cloning copies those
 * settings, and reading and writing are passed on to the same settings object.
 */
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using Common.ExtensionMethods;

namespace Ui.Modbus.Models
{
	[XmlRoot("modbus_config")]
	public class ModbusConfig : IXmlSerializable, IDeepCloneable<ModbusConfig>
	{
		private ModbusSettings _settings;

		public ModbusSettings Settings
		{
			get
			{
				return _settings;
			}
			set
			{
				_settings = value;
			}
		}

		public ModbusConfig()
		{
			_settings = new ModbusSettings();
		}

		/// <summary>
		/// Used only by DeepClone, so the clone gets its own copy of the settings instead of
		/// sharing them; other.Settings must not be null.
		/// </summary>
		private ModbusConfig(ModbusConfig other)
		{
			_settings = other.Settings.DeepClone();
		}

		public ModbusConfig DeepClone()
		{
			return new ModbusConfig(this);
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// Reads the "modbus" child that WriteXml writes; if it is absent, settings read from an
			// empty element.
			XElement elem = XElement.Load(reader).ElementOrEmpty("modbus");
			// The existing settings object is updated in place, so anything holding the Settings
			// reference sees the new values.
			_settings.ReadXml(elem.CreateReader());
		}

		public void WriteXml(XmlWriter writer)
		{
			_settings.WriteXml(writer);
		}
	}
}
