using System;
using System.Globalization;
using System.Runtime.Serialization;
using Shared.Enumerations;

namespace Shared.Models
{
    /// <summary>
    /// Names a controller control by its type and index number. ID packs them like the 4-byte id
    /// block of a controller packet: index in bytes 0-1, flags in byte 2 (bit 0: the value needs
    /// unit conversion), type in byte 3. Equality and hash use type and index only, so the flag
    /// may change while the id is a dictionary or set key.
    /// </summary>
    [DataContract]
    public class CompositeID : IEquatable<CompositeID>
    {
        private const int FlagsShift = 16;
        private const int TypeShift = 24;
        private const uint UnitConversionFlag = 0x01;

        [DataMember]
        public PMControlType ControlType { get; private set; }

        [DataMember]
        public ushort IndexNumber { get; private set; }

        [DataMember]
        public bool UnitConversionNecessary { get; set; }

        /// <summary>
        /// Type, flags and index in one number, as laid out on the wire.
        /// </summary>
        public uint ID
        {
            get
            {
                uint flags = UnitConversionNecessary ? UnitConversionFlag : 0u;
                return ((uint)ControlType << TypeShift) | (flags << FlagsShift) | IndexNumber;
            }
        }

        /// <summary>
        /// An empty id: type NotDefined, index 0.
        /// </summary>
        public CompositeID()
        {
        }

        public CompositeID(PMControlType controlType, int indexNumber)
            : this(controlType, indexNumber, false)
        {
        }

        public CompositeID(PMControlType controlType, int indexNumber, bool unitConversionNecessary)
        {
            ControlType = controlType;
            IndexNumber = (ushort)indexNumber;
            UnitConversionNecessary = unitConversionNecessary;
        }

        /// <summary>
        /// Unpacks a number built as <see cref="ID"/> builds it.
        /// </summary>
        public CompositeID(int rawId)
            : this((PMControlType)((uint)rawId >> TypeShift),
                   rawId & 0xFFFF,
                   (((uint)rawId >> FlagsShift) & UnitConversionFlag) != 0)
        {
        }

        public bool Equals(CompositeID other)
        {
            return other != null && ControlType == other.ControlType && IndexNumber == other.IndexNumber;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CompositeID);
        }

        public override int GetHashCode()
        {
            return ((int)ControlType << TypeShift) | IndexNumber;
        }

        /// <summary>
        /// The packed <see cref="ID"/> in decimal, which <see cref="CompositeID(int)"/> reads back.
        /// </summary>
        public override string ToString()
        {
            return ID.ToString(CultureInfo.InvariantCulture);
        }
    }
}
