/*
 * Holds spindle configuration as a change-notifying object that can be deep-copied and read from
 * or written to an XML "spindle" element. The control type and the two delays are stored as
 * attributes, while the three mode objects read and write their own XML through their
 * IXmlSerializable members. Reading loads the element into an XElement first, then applies each
 * attribute only when it parses, so a missing or bad value leaves the current setting in place.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Ui.XmlConfiguration.Enums;

namespace Ui.XmlConfiguration.Models
{
    [XmlRoot("spindle")]
    public partial class SpindleSettings : GalaSoft.MvvmLight.ObservableObject, IDeepCloneable<SpindleSettings>, IXmlSerializable
    {
        private SpindleMode _controlType;
        private double? _spinUpDelay;
        private double? _spinDownDelay;

        private PwmMode _pwmMode;
        private StepDirMode _stepDirMode;
        private DiscreteMode _discreteMode;

        public DiscreteMode DiscreteSettings
        {
            [DebuggerStepThrough]
            get { return _discreteMode; }
            [DebuggerStepThrough]
            set { Set("DiscreteSettings", ref _discreteMode, value); }
        }

        public StepDirMode StepDirSettings
        {
            [DebuggerStepThrough]
            get { return _stepDirMode; }
            [DebuggerStepThrough]
            set { Set("StepDirSettings", ref _stepDirMode, value); }
        }

        public PwmMode PwmSettings
        {
            [DebuggerStepThrough]
            get { return _pwmMode; }
            [DebuggerStepThrough]
            set { Set("PwmSettings", ref _pwmMode, value); }
        }

        public double? SpinDownDelay
        {
            [DebuggerStepThrough]
            get { return _spinDownDelay; }
            [DebuggerStepThrough]
            set
            {
                // Uses an approximate comparison, so a tiny floating-point difference neither
                // replaces the value nor raises a change notification.
                if (_spinDownDelay.IsApproximatelyEqual(value)) return;
                _spinDownDelay = value;
                RaisePropertyChanged("SpinDownDelay");
            }
        }

        public double? SpinUpDelay
        {
            [DebuggerStepThrough]
            get { return _spinUpDelay; }
            [DebuggerStepThrough]
            set
            {
                if (_spinUpDelay.IsApproximatelyEqual(value)) return;
                _spinUpDelay = value;
                RaisePropertyChanged("SpinUpDelay");
            }
        }

        public SpindleMode ControlType
        {
            [DebuggerStepThrough]
            get { return _controlType; }
            [DebuggerStepThrough]
            set { Set("ControlType", ref _controlType, value); }
        }

        /// <summary>
        /// Creates all three mode objects, so the null checks in ReadXml and WriteXml pass and each
        /// mode handles its own XML.
        /// </summary>
        public SpindleSettings()
        {
            _pwmMode = new PwmMode();
            _stepDirMode = new StepDirMode();
            _discreteMode = new DiscreteMode();
        }

        /// <summary>
        ///     A deep copy of other spindle settings.
        /// </summary>
        public SpindleSettings(SpindleSettings other)
        {
            // Enum and nullable double values are copied directly; only the mode objects need
            // cloning.
            _controlType = other._controlType;
            _spinUpDelay = other._spinUpDelay;
            _spinDownDelay = other._spinDownDelay;
            // The mode objects are deep-cloned so that editing the copy never changes the source;
            // a null mode in the source stays null.
            _pwmMode = other._pwmMode?.DeepClone();
            _stepDirMode = other._stepDirMode?.DeepClone();
            _discreteMode = other._discreteMode?.DeepClone();
        }

        /// <summary>
        ///     Create a deep copy of SpindleSettings.
        /// </summary>
        /// <returns>A cloned instance of SpindleSettings.</returns>
        [DebuggerStepThrough]
        public SpindleSettings DeepClone()
        {
            return new SpindleSettings(this);
        }

        /// <summary>
        ///     Writes the xml.
        /// </summary>
        /// <param name="writer">The writer.</param>
        [DebuggerStepThrough]
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            WriteXml(writer);
        }

        /// <summary>
        ///     Reads the xml.
        /// </summary>
        /// <param name="reader">The reader.</param>
        [DebuggerStepThrough]
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            ReadXml(reader);
        }

        [DebuggerStepThrough]
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        [DebuggerStepThrough]
        private void ReadXml(XmlReader reader)
        {
            XElement root;
            // The subtree reader limits loading to the spindle element, and disposing it leaves
            // the outer reader on that element's end tag, or on the element itself if it is empty.
            using (var subtree = reader.ReadSubtree()) root = XElement.Load(subtree);
            // Moves the outer reader past the spindle element so the caller continues with the
            // next node.
            reader.Read();
            SpindleMode mode;
            // Enum.TryParse also accepts numeric strings, so "99" would parse to an undefined
            // value; IsDefined rejects that case and keeps the current ControlType.
            if (Enum.TryParse(root.AttributeValueOrEmpty("type"), out mode)
                && Enum.IsDefined(typeof (SpindleMode), mode)) ControlType = mode;
            double? v0;
            // The delay is assigned only when parsing succeeds, so an absent attribute keeps the
            // existing delay rather than clearing it.
            if (root.AttributeValueOrEmpty("spinUpDelay").TryParseAnyCulture(out v0)) SpinUpDelay = v0;
            double? v1;
            if (root.AttributeValueOrEmpty("spinDownDelay").TryParseAnyCulture(out v1)) SpinDownDelay = v1;
            // Each mode reads from its own named child element, looked up through ElementOrEmpty.
            if (PwmSettings != null) ((IXmlSerializable)PwmSettings).ReadXml(root.ElementOrEmpty("pwm").CreateReader());
            if (StepDirSettings != null) ((IXmlSerializable)StepDirSettings).ReadXml(root.ElementOrEmpty("stepdir").CreateReader());
            if (DiscreteSettings != null) ((IXmlSerializable)DiscreteSettings).ReadXml(root.ElementOrEmpty("discreteMode").CreateReader());
        }

        [DebuggerStepThrough]
        private void WriteXml(XmlWriter writer)
        {
            // All attributes are written before any mode object writes, because an XmlWriter
            // accepts attributes on the current element only before its content starts.
            writer.WriteAttributeString("type", _controlType.ToString(CultureInfo.InvariantCulture));
            // A null delay writes no attribute, which matches ReadXml leaving the property
            // unchanged when the attribute is missing.
            if (SpinUpDelay.HasValue) writer.WriteAttributeString("spinUpDelay", SpinUpDelay.ToConfigString());
            if (SpinDownDelay.HasValue) writer.WriteAttributeString("spinDownDelay", SpinDownDelay.ToConfigString());
            if (PwmSettings != null) ((IXmlSerializable)PwmSettings).WriteXml(writer);
            if (StepDirSettings != null) ((IXmlSerializable)StepDirSettings).WriteXml(writer);
            if (DiscreteSettings != null) ((IXmlSerializable)DiscreteSettings).WriteXml(writer);
        }
    }
}
