/*
 * Holds the aspiration settings (an enable flag, zone timing values, aspirator timing values and a
 * Zones collection) as a bindable model that can be written to XML, read back and deep-copied. The
 * public setters notify bindings through ObservableObject. ReadXml loads the whole element and
 * looks up each value by name. WriteXml emits the values in a fixed order, with Zones writing its
 * own content in the middle. DeepClone goes through a private copy constructor that assigns fields
 * directly, so no change notifications are raised on the new instance.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using Common.Cloneable;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;

namespace Plasma.Aspiration.Models
{
    [XmlRootAttribute("aspiration_config")]
    public class AspirationConfig : ObservableObject, IXmlSerializable, IDeepCloneable<AspirationConfig>
    {
        private double zoneTurnOffDelay;
        private double zoneOverlap;
        private double aspiratorTurnOffDelay;
        private bool isEnabled;
        private double aspiratorSlowdownTime;
        private Zones zones;

        public double ZoneTurnOffDelay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return zoneTurnOffDelay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(() => ZoneTurnOffDelay, ref zoneTurnOffDelay, value); }
        }

        public double ZoneOverlap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return zoneOverlap; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(() => ZoneOverlap, ref zoneOverlap, value); }
        }

        public double AspiratorTurnOffDelay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return aspiratorTurnOffDelay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(() => AspiratorTurnOffDelay, ref aspiratorTurnOffDelay, value); }
        }

        public double AspiratorSlowdownTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return aspiratorSlowdownTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(() => AspiratorSlowdownTime, ref aspiratorSlowdownTime, value); }
        }

        public bool IsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(() => IsEnabled, ref isEnabled, value); }
        }

        public Zones Zones
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return zones; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { zones = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AspirationConfig()
        {
            // Zones must exist before ReadXml runs, because ReadXml fills the existing instance
            // rather than creating a new one.
            this.Zones = new Zones();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private AspirationConfig(AspirationConfig other)
        {
            this.zoneTurnOffDelay = other.zoneTurnOffDelay;
            this.zoneOverlap = other.zoneOverlap;
            this.aspiratorTurnOffDelay = other.aspiratorTurnOffDelay;
            this.isEnabled = other.isEnabled;
            this.aspiratorSlowdownTime = other.aspiratorSlowdownTime;
            // Zones is deep-cloned rather than assigned, so the clone and the source do not share
            // one Zones instance that edits on either would change.
            this.Zones = ((IDeepCloneable<Zones>) other.Zones).DeepClone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AspirationConfig DeepClone()
        {
            return new AspirationConfig(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable expects when no schema is supplied.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadXml(XmlReader reader)
        {
            // XElement.Load consumes the current element and its subtree from the reader. After
            // that, values are found by name, so their order in the input does not matter.
            XElement element = XElement.Load(reader);
            this.IsEnabled = element.ElementOrEmpty(GeneralConfigConstants.AspirationIsEnabled).Value.StringToBoolean();
            this.ZoneTurnOffDelay = element.ElementOrEmpty(GeneralConfigConstants.AspirationZoneTurnOffDelay).Value.GetDoubleOrDefault();
            this.ZoneOverlap = element.ElementOrEmpty(GeneralConfigConstants.AspirationZoneOverlap).Value.GetDoubleOrDefault();
            this.AspiratorTurnOffDelay = element.ElementOrEmpty(GeneralConfigConstants.AspirationASPTurnOffDelay).Value.GetDoubleOrDefault();
            // Zones reads from a fresh reader over its own child element, not from the outer
            // reader, which XElement.Load has already moved past this element.
            this.Zones.ReadXml(element.ElementOrEmpty(GeneralConfigConstants.AspirationZones).CreateReader());
            this.AspiratorSlowdownTime = element.ElementOrEmpty(GeneralConfigConstants.AspirationASPSlowdownTime).Value.GetDoubleOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteXml(XmlWriter writer)
        {
            // bool.ToString gives "True" or "False", so it is lowered to write "true" or "false".
            writer.WriteElementString(GeneralConfigConstants.AspirationIsEnabled, this.IsEnabled.ToString().ToLower());
            this.Zones.WriteXml(writer);
            // Invariant formatting keeps '.' as the decimal separator whatever the current culture
            // is, so 1.5 is written as "1.5" and never as "1,5".
            writer.WriteElementString(GeneralConfigConstants.AspirationZoneTurnOffDelay, FormattableString.Invariant($"{this.ZoneTurnOffDelay}"));
            writer.WriteElementString(GeneralConfigConstants.AspirationZoneOverlap, FormattableString.Invariant($"{this.ZoneOverlap}"));
            writer.WriteElementString(GeneralConfigConstants.AspirationASPTurnOffDelay, FormattableString.Invariant($"{this.AspiratorTurnOffDelay}"));
            writer.WriteElementString(GeneralConfigConstants.AspirationASPSlowdownTime, FormattableString.Invariant($"{this.AspiratorSlowdownTime}"));
        }
    }
}
