/*
 * Loads a set of COM port descriptions from a com_ports XML element, making one ComPortInfo for
 * each port child. The type only reads XML, since WriteXml throws NotSupportedException.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.ExtensionMethods;

namespace Ui.Modbus.Models
{
	[XmlRoot("com_ports")]
	public class ComPortsConfig : IXmlSerializable
	{
		private readonly HashSet<ComPortInfo> _ports;

		[XmlElement("port")]
		public HashSet<ComPortInfo> Ports => _ports;

		public ComPortsConfig()
		{
			_ports = new HashSet<ComPortInfo>();
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			// Each port child is handled on its own: if creating or reading a port throws
			// ArgumentException, a warning is logged and that entry is skipped, so the remaining
			// ports still load.
			foreach (XElement item in XElement.Load(reader).Elements("port"))
			{
				string port = item.AttributeValueOrEmpty("port");
				try
				{
					// Every port read from the config is marked as detected before its own XML is
					// read.
					ComPortInfo portInfo = new ComPortInfo(port)
					{
						IsDetected = true
					};
					portInfo.ReadXml(item.CreateReader());
					_ports.Add(portInfo);
				}
				catch (System.ArgumentException ex)
				{
					Shared.Core.Logger.LogWarn(string.Format("COM port error: {0}", ex.Message));
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			throw new System.NotSupportedException();
		}
	}
}
