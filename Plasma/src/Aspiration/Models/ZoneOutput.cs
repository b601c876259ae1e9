using System;
using System.Xml;
using System.Xml.Serialization;
using GalaSoft.MvvmLight;

using Common.Cloneable;
using Ui;

namespace Plasma.Aspiration.Models
{
	/// <summary>
	/// The Canal: AV Zone or AV Output class
	/// </summary>
	[XmlRoot("output")]
	public class ZoneOutput: ObservableObject, IXmlSerializable, IEquatable<ZoneOutput>, IDeepCloneable<ZoneOutput>
	{
		private int _index;

		/// <summary>
		/// Id (index) for Zone/Output
		/// </summary>
		public int Index
		{
			get	{ return _index; }
			// Set raises PropertyChanged only when the value actually changes.
			set { Set("Index", ref _index, value); }
		}

		/// <summary>
		/// CTOR
		/// </summary>
		public ZoneOutput()
		{
			// The field is written directly, so construction never raises PropertyChanged.
			_index = -1; // default is -1 (InvalidIndex)
		}
		/// <summary>
		/// Overloaded CTOR
		/// </summary>
		public ZoneOutput(int index)
		{
			_index = index;
		}
		/// <summary>
		/// Copy CTOR
		/// </summary>
		private ZoneOutput(ZoneOutput other)
		{
			_index = other._index;
		}

		#region IXmlSerializable

		#region GetSchema
		/// <summary>
		/// Implements <see cref="IXmlSerializable.GetSchema "/>
		/// </summary>
		/// <returns>null</returns>
		public System.Xml.Schema.XmlSchema GetSchema()
		{ 
			return null;
		}
		#endregion

		#region ReadXml
		/// <summary>
		/// Implements <see cref="IXmlSerializable.ReadXml"/>
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			Index = Common.Helpers.Methods.HelperMethods.GetInt32(reader.GetAttribute("Index"), -1);
		}
		#endregion

		#region WriteXml
		/// <summary>
		/// Implements <see cref="IXmlSerializable.WriteXml"/>
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("ZoneOutput");
			writer.WriteAttributeString("Index", _index.ToString());
			writer.WriteEndElement();
		}
		#endregion

		#endregion

		#region IEquatable

		#region Equals
		/// <summary>
		/// Implements <see cref="IEquatable{T}.Equals(T)"/>
		/// </summary>
		public bool Equals(ZoneOutput other)
		{
			// This uses the overloaded ==, which is null-safe through object.Equals.
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			return ((_index == other._index));
		}
		/// <summary>
		/// Overload <see cref="Object.Equals(Object)"/>
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// An exact type match is required, so a derived instance with the same index is not
			// equal.
			if (obj.GetType() != this.GetType())
				return false;

			return Equals((ZoneOutput)obj);
		}
		/// <summary>
		/// Overload <see cref="Object.GetHashCode"/>
		/// </summary>
		public override int GetHashCode()
		{
			// The hash is the index, so changing Index while the object sits in a hash set or
			// dictionary key leaves it under the old bucket.
			return _index;
		}
		/// <summary>
		/// Equality operator overload
		/// </summary>
		public static bool operator ==(ZoneOutput left, ZoneOutput right)
		{
			// This resolves to the static object.Equals, which handles null on either side and
			// then calls the virtual Equals(object), so operators never recurse.
			return Equals(left, right);
		}
		/// <summary>
		/// Inequality operator overload
		/// </summary>
		public static bool operator != (ZoneOutput left, ZoneOutput right)
		{
			return !(Equals(left, right));
		}
		#endregion

		#endregion

		#region DeepCloneable
		/// <summary>
		/// Implements <see cref="IDeepCloneable{T}"/>
		/// </summary>
		public ZoneOutput DeepClone()
		{
			// The copy shares only the index; it starts with no PropertyChanged subscribers.
			return new ZoneOutput(this);
		}
		#endregion

		#region Overload
		/// <summary>
		/// Overloads ToString
		/// </summary>
		public override string ToString()
		{
			// For example, index 3 gives "[output: 3]".
			return string.Format("[output: {0}]", _index);
		}
		#endregion
	}
}
