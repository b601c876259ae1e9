/*
 * Holds a spindle's PWM settings (an optional RPM range, an optional PWM range and up to four
 * optional signal descriptors) as observable properties that raise change notifications, and reads
 * and writes them as XML. Reading parses the range attributes, then, for each recognised pin
 * element, calls DefineSpindleSignal to put a fresh descriptor in the matching slot before that
 * descriptor reads its own element. Writing emits a nested element with only the values that are
 * set. Deep cloning goes through the copy constructor, which clones each descriptor.
 */
namespace Ui.XmlConfiguration.Models {
    using System;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Common.Cloneable;
    using Common.ExtensionMethods;
    using Common.Helpers.Methods;
    using GalaSoft.MvvmLight;
    using Ui.IO.Models;

    [XmlType(TypeName = "pwm")]
    public partial class PwmMode : ObservableObject, IDeepCloneable<PwmMode>, IXmlSerializable {
        /// <summary>
        /// Null means no RPM bound is configured, and WriteXml then omits the attribute.
        /// </summary>
        int? rpmMin;
        int? rpmMax;
        /// <summary>
        /// Each signal slot may be null; WriteXml skips null slots, and ReadXml fills a slot only
        /// when a pin with the matching signal name is present.
        /// </summary>
        SignalDescriptor pwmSignal;
        SignalDescriptor dirSignal;
        SignalDescriptor cwSignal;
        SignalDescriptor ccwSignal;
        /// <summary>
        /// Null means the bound is unset; a set value is written with ToConfigString, while the RPM
        /// values use ToInvariantString.
        /// </summary>
        double? pwmMin;
        double? pwmMax;

        public SignalDescriptor CcwSignal {
            get { return ccwSignal; }
            set { Set(() => CcwSignal, ref ccwSignal, value); }
        }

        public SignalDescriptor CwSignal {
            get { return cwSignal; }
            set { Set(() => CwSignal, ref cwSignal, value); }
        }

        public SignalDescriptor DirSignal {
            get { return dirSignal; }
            set { Set(() => DirSignal, ref dirSignal, value); }
        }

        public SignalDescriptor PwmSignal {
            get { return pwmSignal; }
            set { Set(() => PwmSignal, ref pwmSignal, value); }
        }

        public int? RpmMax {
            get { return rpmMax; }
            set { Set(() => RpmMax, ref rpmMax, value); }
        }

        public int? RpmMin {
            get { return rpmMin; }
            set { Set(() => RpmMin, ref rpmMin, value); }
        }

        public double? PwmMin {
            get { return pwmMin; }
            set {
                // Uses approximate equality, so assigning a value that differs only by
                // floating-point noise raises no PropertyChanged and keeps the old value.
                if(pwmMin.IsApproximatelyEqual(value)) {
                    return;
                }

                pwmMin = value;
                RaisePropertyChanged(() => PwmMin);
            }
        }

        public double? PwmMax {
            get { return pwmMax; }
            set {
                if(pwmMax.IsApproximatelyEqual(value)) {
                    return;
                }

                pwmMax = value;
                RaisePropertyChanged(() => PwmMax);
            }
        }

        public PwmMode() {
        }

        /// <summary>
        /// A deep copy of other PWM settings.
        /// </summary>
        public PwmMode(PwmMode other) {
            // The nullable numbers are value types, so assigning them gives the clone its own
            // values.
            rpmMin = other.rpmMin;
            rpmMax = other.rpmMax;
            // A null descriptor stays null in the copy; any other descriptor is cloned so the copy
            // can change without touching this instance.
            pwmSignal = other.pwmSignal?.DeepClone();
            dirSignal = other.dirSignal?.DeepClone();
            cwSignal = other.cwSignal?.DeepClone();
            ccwSignal = other.ccwSignal?.DeepClone();
            pwmMin = other.pwmMin;
            pwmMax = other.pwmMax;
        }

        /// <summary>
        /// Delegates to the copy constructor, so a new field must be copied there to take part in
        /// cloning.
        /// </summary>
        public PwmMode DeepClone() {
            return new PwmMode(this);
        }

        void IXmlSerializable.ReadXml(XmlReader reader) {
            reader.MoveToContent();

            // Loads the whole current element so its attributes and pin children can be queried in
            // any order.
            var pair = XElement.Load(reader);
            int? n;
            // Assigns only when parsing succeeds, so a missing or unparsable attribute leaves the
            // current value, including any value set before the read.
            if(pair.AttributeValueOrEmpty("rpmMin").TryParseAnyCulture(out n)) { RpmMin = n; }
            if(pair.AttributeValueOrEmpty("rpmMax").TryParseAnyCulture(out n)) { RpmMax = n; }

            double? d;
            if(pair.AttributeValueOrEmpty("pwmMin").TryParseAnyCulture(out d)) { PwmMin = d; }
            if(pair.AttributeValueOrEmpty("pwmMax").TryParseAnyCulture(out d)) { PwmMax = d; }

            // Pins are matched by their signal attribute, not by position; pins with other names
            // are ignored, and a repeated name replaces the earlier descriptor.
            foreach(var e in pair.Elements("pin")) {
                var name = e.AttributeValueOrEmpty("signal");
                if(name == Periph.DefaultSpindleSignalName) {
                    // DefineSpindleSignal must run first, because it puts a non-null descriptor in
                    // the slot (index -1, disabled) for ReadXml to fill.
                    DefineSpindleSignal(name);
                    ((IXmlSerializable)PwmSignal).ReadXml(e.CreateReader());
                } else if(name == "pwm_dir") {
                    DefineSpindleSignal(name);
                    ((IXmlSerializable)DirSignal).ReadXml(e.CreateReader());
                } else if(name == "pwm_cw") {
                    DefineSpindleSignal(name);
                    ((IXmlSerializable)CwSignal).ReadXml(e.CreateReader());
                } else if(name == "pwm_ccw") {
                    DefineSpindleSignal(name);
                    ((IXmlSerializable)CcwSignal).ReadXml(e.CreateReader());
                }
            }
        }

        void IXmlSerializable.WriteXml(XmlWriter writer) {
            // Every attribute and signal below is written inside this element, which is closed at
            // the end of the method.
            writer.WriteStartElement(Periph.DefaultSpindleSignalName);

            // A null bound is left out rather than written as an empty attribute, matching
            // ReadXml's skip-on-failure parsing.
            if(RpmMin != null) { writer.WriteAttributeString("rpmMin", RpmMin.ToInvariantString()); }
            if(RpmMax != null) { writer.WriteAttributeString("rpmMax", RpmMax.ToInvariantString()); }

            if(PwmMin != null) { writer.WriteAttributeString("pwmMin", PwmMin.Value.ToConfigString()); }
            if(PwmMax != null) { writer.WriteAttributeString("pwmMax", PwmMax.Value.ToConfigString()); }

            // Signals are written in the order cw, ccw, pwm, dir; ReadXml finds them by name, so
            // the order does not matter when reading back.
            var sig = CwSignal;
            if(sig != null) { ((IXmlSerializable)sig).WriteXml(writer); }

            sig = CcwSignal;
            if(sig != null) { ((IXmlSerializable)sig).WriteXml(writer); }

            sig = PwmSignal;
            if(sig != null) { ((IXmlSerializable)sig).WriteXml(writer); }

            sig = DirSignal;
            if(sig != null) { ((IXmlSerializable)sig).WriteXml(writer); }

            writer.WriteEndElement();
        }

        XmlSchema IXmlSerializable.GetSchema() {
            // Returning null is the usual result for IXmlSerializable.GetSchema.
            return null;
        }

        /// <summary>
        /// Replaces the slot chosen by name with a new descriptor; the optional arguments default
        /// to index -1 and disabled, which is what ReadXml relies on.
        /// </summary>
        internal void DefineSpindleSignal(string name, int descriptor = -1, bool enabled = false) {
            if(string.IsNullOrEmpty(name)) {
                throw new ArgumentException("Spindle signal name must not be null or empty.", "name");
            }

            if(name == Periph.DefaultSpindleSignalName) {
                PwmSignal = new SignalDescriptor(descriptor, enabled, new SpindlePeriph(name));
            } else if(name == "pwm_cw") {
                CwSignal = new SignalDescriptor(descriptor, enabled, new SpindlePeriph(name));
            } else if(name == "pwm_ccw") {
                CcwSignal = new SignalDescriptor(descriptor, enabled, new SpindlePeriph(name));
            } else if(name == "pwm_dir") {
                DirSignal = new SignalDescriptor(descriptor, enabled, new SpindlePeriph(name));
            } else {
                // Any name other than the four known signal names is rejected rather than ignored,
                // unlike in ReadXml.
                throw new ArgumentOutOfRangeException("name");
            }
        }
    }
}
