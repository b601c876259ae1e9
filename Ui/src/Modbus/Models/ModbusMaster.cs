/*
 * Holds the serial settings of a Modbus master (port, baud rate, data bits, parity, stop bits)
 * plus an operational status, and raises change notifications when a setting changes. Identity
 * rests on the port alone: equality, hashing and the operators compare only Port, so masters with
 * different settings on the same port count as equal. The XML methods write the settings as
 * attributes of a port element and read them back, while the port name is fixed at construction.
 * Deep cloning goes through the copy constructor, which clones the port and then copies every
 * other value with CopyFrom.
 */
using System;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using JetBrains.Annotations;
using Ui.Modbus.Constants;

namespace Ui.Modbus.Models
{
    /// <summary>
    /// Modbus master configuration 
    /// </summary>
    [XmlRoot( "master" )]
    public partial class ModbusMaster : ObservableObject, IEquatable< ModbusMaster >, IXmlSerializable, IDeepCloneable< ModbusMaster >
    {
        private Parity parity;
        private StopBits stopBits;
        private int baudrate;
        private int dataBits;
        private ModbusMasterStatus status;
        /// <summary>
        /// Readonly, so the port cannot be swapped after construction; equality and hashing rely on
        /// this staying stable.
        /// </summary>
        private readonly ComPortInfo port;

        /// <summary>
        /// A master on the named port, with all serial settings still unset.
        /// </summary>
        public ModbusMaster( string portName )
        {
            port = new ComPortInfo( portName );
        }

        /// <summary>
        /// A copy with its own port object and the same settings.
        /// </summary>
        public ModbusMaster( ModbusMaster other )
        {
            // The port is cloned before CopyFrom runs, because CopyFrom copies only the settings
            // and status and never the port.
            port = other.Port.DeepClone();
            CopyFrom( other );
        }

        [NotNull]
        public ComPortInfo Port
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return port;
            }
        }

        /// <summary>
        /// Operational status
        /// </summary>
        [PublicAPI]
        public ModbusMasterStatus Status
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return status;
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                // Set stores the value and raises a change notification for Status only when the
                // value differs, so repeated assignments of the same status stay silent.
                this.Set( () => Status, ref status, value );
            }
        }

        public Parity Parity
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return parity;
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.Set( () => Parity, ref parity, value );
            }
        }

        public StopBits StopBits
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return stopBits;
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.Set( () => StopBits, ref stopBits, value );
            }
        }

        /// <summary>
        /// Bit rate
        /// </summary>
        [PublicAPI]
        public int Baudrate
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return baudrate;
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.Set( () => Baudrate, ref baudrate, value );
            }
        }

        public int DataBits
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return dataBits;
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.Set( () => DataBits, ref dataBits, value );
            }
        }

        /// <inheritdoc />
        [MethodImpl( MethodImplOptions.NoInlining )]
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( Port.Name )
                   .Append( ", " )
                   .Append( Baudrate )
                   .Append( ", " )
                   .Append( DataBits )
                   .Append( ", " )
                   .Append( Parity.ToString().Substring( 0, 1 ).ToUpper() )
                   .Append( ", " )
                   .Append( ModbusConstants.StopBitsToDisplayStringMapping.TryGetValue( StopBits, out string stopBitsValue ) ? stopBitsValue : "<none>" );
            return builder.ToString();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        internal void CopyFrom( ModbusMaster source )
        {
            switch( source )
            {
            case null:
                throw new ArgumentNullException( "source" );
            default:

                Parity    = source.Parity;
                StopBits  = source.StopBits;
                Baudrate  = source.Baudrate;
                DataBits  = source.DataBits;
                Status    = source.Status;

                break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlSchema GetSchema()
        {
            return null;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public void ReadXml( XmlReader reader )
        {
            // Loads the whole element at once, which moves the reader past it before any attribute
            // is parsed.
            XElement element = XElement.Load( reader );
            // Missing or unreadable numbers fall back to the 0 passed as the second argument, so a
            // bare element yields baud rate 0 and data bits 0.
            int baudrate = HelperMethods.GetInt32( element.AttributeValueOrEmpty( ModbusXmlTags.Baudrate ), 0 );
            int dataBits = HelperMethods.GetInt32( element.AttributeValueOrEmpty( ModbusXmlTags.DataBits ), 0 );
            // A parity or stop-bits string that is not in the mapping leaves the local at whatever
            // the lookup puts in its out value instead of throwing.
            ModbusConstants.StringToParityMapping.TryGetValue( element.AttributeValueOrEmpty( ModbusXmlTags.Parity ), out Parity parity );
            ModbusConstants.StringToStopBitsMapping.TryGetValue( element.AttributeValueOrEmpty( ModbusXmlTags.StopBits ), out StopBits stopBits );
            // The port name and Status are not read back; the port comes from the constructor and
            // Status keeps its current value.
            Parity = parity;
            Baudrate = baudrate;
            DataBits = dataBits;
            StopBits = stopBits;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement( ModbusXmlTags.Port ); //port
            // The name is written for the XML output, but ReadXml ignores it.
            writer.WriteAttributeString( ModbusXmlTags.Name, Port.Name );
            writer.WriteAttributeString( ModbusXmlTags.Baudrate, baudrate.ToString() );
            writer.WriteAttributeString( ModbusXmlTags.DataBits, dataBits.ToString() );
            writer.WriteAttributeString( ModbusXmlTags.Parity, ModbusConstants.ParityToStringMapping[ parity ] );
            writer.WriteAttributeString( ModbusXmlTags.StopBits, ModbusConstants.StopBitsToStringMapping[ stopBits ] );
            writer.WriteEndElement(); //port
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public bool Equals( ModbusMaster other )
        {
            switch( other )
            {
            case null:
                return false;
            default:

                if( ReferenceEquals( this, other ) )
                    return true;

                // Only the ports are compared, so baud rate, data bits, parity, stop bits and
                // status play no part in equality.
                return Equals( Port, other.Port );
            }
        }

        /// <inheritdoc />
        [MethodImpl( MethodImplOptions.NoInlining )]
        public override bool Equals( object obj )
        {
            switch( obj )
            {
            case null:
                return false;
            case ModbusMaster master when ReferenceEquals( this, obj ):
                return true;
            // The exact runtime type must match, so an instance of a derived type never equals a
            // plain ModbusMaster.
            case object _ when obj.GetType() != GetType():
                return false;
            default:
                return Equals( (ModbusMaster)obj );
            }
        }

        /// <inheritdoc />
        [MethodImpl( MethodImplOptions.NoInlining )]
        public override int GetHashCode()
        {
            // Hashes the port alone, which keeps it in line with Equals: masters that are equal by
            // port get the same hash.
            return Port.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==( ModbusMaster left, ModbusMaster right )
        {
            // Resolves to the static object.Equals, which returns true when both sides are null,
            // false when only one is, and otherwise calls the overridden Equals.
            return Equals( left, right );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=( ModbusMaster left, ModbusMaster right )
        {
            return !Equals( left, right );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public ModbusMaster DeepClone()
        {
            // Returns a new master with its own port clone and the same settings and status.
            return new ModbusMaster( this );
        }
    }
}
