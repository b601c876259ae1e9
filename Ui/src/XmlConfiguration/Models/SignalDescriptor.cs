using System;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Ui.IO.Models;
using Ui.Models;

namespace Ui.XmlConfiguration.Models
{
    /// <summary>
    /// Used to specify a PIN which shall be available for use in a script.
    /// </summary>
    [XmlRootAttribute( "pin" )]
    public partial class SignalDescriptor : ObservableObject, IDeepCloneable<SignalDescriptor>, IEquatable<SignalDescriptor>, IXmlSerializable
    {
        #region Properties

        /// <summary>
        /// Contains all Information about the signal, need for the UI configuration
        /// </summary>
        private readonly PeriphBase _periphInfo;
        public PeriphBase PeriphInfo
        {
            get { return _periphInfo; }
        }

        /// <summary>
        /// Description of the signal set by the user, otherwise ""
        /// </summary>
        private string _description;
        public string Description
        {
            get { return _description; }
            set { Set( ref _description, value ); }
        }

        public string Name
        {
            get { return PeriphInfo.DisplayName; }
        }

        /// <summary>
        /// The pin to which the signal is assigned by the user
        /// </summary>
        private int _index;
        public int Index
        {
            get { return _index; }
            set
            {
                if ( !Set( ref _index, value ) )
                    return;
                // IsConfigured depends on Index, so bindings to it are told only when the index
                // actually changed.
                RaisePropertyChanged( () => IsConfigured );
            }
        }

        /// <summary>
        /// If the signal is inverted relative to the RTO firmware
        /// </summary>
        private bool _inverted;
        public bool Inverted
        {
            get { return _inverted; }
            set { Set( ref _inverted, value ); }
        }

        /// <summary>
        /// The mapped pin corresponding to the <see cref="Index"/>
        /// </summary>
        private HardwarePin _mappedPin;
        public HardwarePin MappedPin
        {
            get { return _mappedPin; }
            set
            {
                if ( Set( ref _mappedPin, value ) )
                {
                    // Same as for Index: IsConfigured also reads MappedPin, so it must be
                    // refreshed when the pin changes.
                    RaisePropertyChanged( () => IsConfigured );
                    // The configuration is written with Index, so a chosen pin's id goes there.
                    if ( value != null )
                        Index = value.Id;
                }
            }
        }

        /// <summary>
        /// Optional property to hide this signal in the diagnostics tab.
        /// </summary>
        private bool _hideInDiagnosticsTab;
        public bool HideInDiagnosticsTab
        {
            get { return _hideInDiagnosticsTab; }
            set { Set( ref _hideInDiagnosticsTab, value ); }
        }

        /// <summary>
        /// Status of the assignment by the user
        /// </summary>
        public bool IsConfigured
        {
            get
            {
                // True when either the stored index or the mapped pin's Id is 0 or more, so a
                // signal with Index -1 still counts as configured once a mapped pin with a
                // non-negative Id is set.
                return ( Index >= 0 || ( MappedPin != null && MappedPin.Id >= 0 ) );
            }
        }

        /// <summary>
        /// Only used in the UI
        /// </summary>
        public bool Virtual
        {
            get { return PeriphInfo.Virtual; }
        }

        /// <summary>
        /// Nullable, accessible names set in the app.xaml
        /// </summary>
        public string DisplayName
        {
            // Resource keys follow "<ConfigName>_Displayname"; the result is null when no string
            // resource with that key exists.
            get { return Application.Current.TryFindResource( string.Format( "{0}_Displayname", PeriphInfo.ConfigName ) ) as string; }
        }

        /// <summary>
        /// Nullable, accessible tooltips set in the app.xaml
        /// </summary>
        public string ToolTip
        {
            // Key pattern "<ConfigName>_Tooltip"; null when the resource is absent or not a
            // string.
            get { return Application.Current.TryFindResource( string.Format( "{0}_Tooltip", PeriphInfo.ConfigName ) ) as string; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// An unassigned signal with no periph, as the XML serializer creates it before reading.
        /// </summary>
        public SignalDescriptor()
            : this( -1, false, null )
        {
        }

        /// <summary>
        /// An unassigned signal of the given periph.
        /// </summary>
        public SignalDescriptor( PeriphBase periphInfo )
            : this( -1, false, periphInfo )
        {
        }

        /// <summary>
        /// A signal of the given periph on the given pin.
        /// </summary>
        public SignalDescriptor( int index, bool inverted, PeriphBase periphInfo )
        {
            _index = index;
            _inverted = inverted;
            _periphInfo = periphInfo;
        }

        /// <summary>
        /// A copy of another signal; the periph itself is shared.
        /// </summary>
        public SignalDescriptor( SignalDescriptor other )
            : this( other._index, other._inverted, other._periphInfo )
        {
            _description = other._description;
            _mappedPin = other._mappedPin;
            _hideInDiagnosticsTab = other._hideInDiagnosticsTab;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a clone of this object.
        /// </summary>
        public SignalDescriptor DeepClone()
        {
            return new SignalDescriptor( this );
        }

        public bool Equals( SignalDescriptor other )
        {
            if ( ( object ) other == null )
                return false;
            // Identity rests only on PeriphInfo; two descriptors for the same signal are equal
            // even when index, inversion or description differ.
            return ( ( object ) this == ( object ) other || Equals( PeriphInfo, other.PeriphInfo ) );
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance. Override because of <see cref="Equals(SignalDescriptor)"/>
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals( object obj )
        {
            if ( ReferenceEquals( null, obj ) ) return false;
            if ( ReferenceEquals( this, obj ) ) return true;
            // Exact type match keeps a derived instance from comparing equal to a base instance.
            if ( obj.GetType() != this.GetType() ) return false;
            return Equals( ( SignalDescriptor ) obj );
        }

        /// <summary>
        /// Override because of <see cref="Equals(SignalDescriptor)"/>
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes only PeriphInfo to stay consistent with Equals, so editing index or
            // description does not move the object inside a hash set.
            return ( PeriphInfo != null ? PeriphInfo.GetHashCode() : 0 );
        }

        public static bool operator ==( SignalDescriptor left, SignalDescriptor right )
        {
            // Goes through the static object.Equals, which handles null on either side before
            // calling the overrides.
            return Equals( left, right );
        }

        public static bool operator !=( SignalDescriptor left, SignalDescriptor right )
        {
            return !Equals( left, right );
        }

        #region IXmlSerializable Members

        /// <summary>
        /// see xml serialization design guide
        /// </summary>
        /// <returns>
        /// NULL
        /// </returns>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// See xml serialization design guide
        /// </summary>
        /// <param name="reader">The reader.</param>
        void IXmlSerializable.ReadXml( XmlReader reader )
        {
            reader.MoveToContent();
            // Loads the whole element at once, so the reader ends after the pin element as the
            // serializer expects.
            XElement pinEl = XElement.Load( reader );

            int index;
            // A missing or non-numeric "idx" attribute becomes -1, which IsConfigured treats as
            // not assigned to a pin; any value of 0 or more counts as assigned.
            Index = ( !int.TryParse( pinEl.AttributeValueOrEmpty( "idx" ), out index ) )
                   ? -1
                   : index;
            Inverted = HelperMethods.StringToBoolean( pinEl.AttributeValueOrEmpty( "invert" ) );
            HideInDiagnosticsTab = HelperMethods.StringToBoolean( pinEl.AttributeValueOrEmpty( "hideInDiagnosticsTab" ) );
            // The "signal" attribute written out is not read back here; PeriphInfo stays whatever
            // the instance already holds.
            Description = pinEl.AttributeValueOrEmpty( "description" );
        }

        /// <summary>
        /// See xml serialization design guide
        /// </summary>
        /// <param name="writer">The writer.</param>
        void IXmlSerializable.WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement( "pin" );

            // Writes the signal's config name so the file identifies which signal each pin entry
            // belongs to.
            writer.WriteAttributeString( "signal", PeriphInfo.ConfigName );

            // Invariant formatting keeps the index readable by int.TryParse regardless of the
            // user's culture.
            writer.WriteAttributeString( "idx", Index.ToInvariantString() );
            writer.WriteAttributeString( "invert", Inverted.ToLower() );
            // HideInDiagnosticsTab is read on load and written here.
            writer.WriteAttributeString( "hideInDiagnosticsTab", HideInDiagnosticsTab.ToLower() );
            writer.WriteAttributeString( "description", Description.ToEmptyIfNull() );
            writer.WriteEndElement();
        }

        #endregion

        #endregion
    }
}
