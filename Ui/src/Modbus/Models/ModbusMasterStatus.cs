/*
 * Holds the runtime state of one Modbus master, whether it is active and its error message, as an
 * ObservableObject so bindings see changes. The master reference is set once in a constructor.
 * Both the copy constructor and DeepClone share that reference rather than cloning it. State is
 * loaded from a master element's attributes, and writing throws NotSupportedException.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common;
using Common.Cloneable;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;

namespace Ui.Modbus.Models
{
	[XmlRoot("master")]
	public partial class ModbusMasterStatus : ObservableObject, IXmlSerializable, IDeepCloneable<ModbusMasterStatus>
	{
		private bool _isActive;

		private string _errorMessage;

		private readonly ModbusMaster _master;

		public ModbusMaster Master => _master;

		public ModbusMasterStatus(ModbusMaster master)
		{
			_master = master;
		}

		/// <summary>
		/// Assigns the fields directly, so building a copy raises no PropertyChanged events.
		/// </summary>
		public ModbusMasterStatus(ModbusMasterStatus other)
		{
			_master = other.Master;
			_isActive = other.IsActive;
			_errorMessage = other.ErrorMessage;
		}

		[XmlAttribute("active")]
		public bool IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				Set(nameof(IsActive), ref _isActive, value);
			}
		}

		[XmlAttribute("error_message")]
		public string ErrorMessage
		{
			get
			{
				return _errorMessage;
			}
			set
			{
				Set(nameof(ErrorMessage), ref _errorMessage, value);
			}
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			XElement modbusMasterXml = XElement.Load(reader);
			string isActiveValue = modbusMasterXml.AttributeValueOrEmpty("active");
			// Setting through the properties raises PropertyChanged whenever the loaded value
			// differs from the current one.
			IsActive = HelperMethods.StringToBoolean(isActiveValue);
			ErrorMessage = modbusMasterXml.AttributeValueOrEmpty("error_message");
		}

		public void WriteXml(XmlWriter writer)
		{
			throw new NotSupportedException();
		}

		public ModbusMasterStatus DeepClone()
		{
			return new ModbusMasterStatus(this);
		}
	}
}
