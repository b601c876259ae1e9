/*
 * Stores optional step/dir motion settings and maps them to and from a stepdir XML element.
 * Setters raise change notifications only on a real change. The copy constructor and DeepClone
 * duplicate the values. ReadXml fills a property only from an attribute that parses, so missing
 * attributes keep the current values. FilterCommand supplies a view filter that admits only
 * spindle motors.
 */
using System;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using Common.ExtensionMethods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Common.Helpers.Methods;

namespace Ui.XmlConfiguration.Models
{
    [XmlType("stepdir")]
    public partial class StepDirMode : ObservableObject, IDeepCloneable<StepDirMode>, IXmlSerializable
    {
        public ICommand FilterCommand { get; private set; }
        /// <summary>
        /// All settings are nullable; null means unset, and WriteXml leaves it out of the XML.
        /// </summary>
        private double? acceleration;
        private double? stepsPerUnit;
        private int? rpmMin;
        private int? rpmMax;
        private bool? autoCalcDelay;
        
        public double? StepsPerUnit
        {
            get { return stepsPerUnit; }
            set
            {
                // Doubles are compared with the approximate-equality extension, so a value it
                // treats as equal is ignored and raises no notification.
                if (stepsPerUnit.IsApproximatelyEqual(value))
                    return;

                stepsPerUnit = value;
                RaisePropertyChanged("StepsPerUnit");
            }
        }

        public double? Acceleration
        {
            get { return acceleration; }
            set
            {
                if (acceleration.IsApproximatelyEqual(value))
                    return;

                acceleration = value;
                RaisePropertyChanged("Acceleration");
            }
        }

        public bool? AutoCalcDelay
        {
            get { return autoCalcDelay; }
            set { Set("AutoCalcDelay", ref autoCalcDelay, value); }
        }

        public int? RpmMin
        {
            get { return rpmMin; }
            set { Set("RpmMin", ref rpmMin, value); }
        }

        public int? RpmMax
        {
            get { return rpmMax; }
            set { Set("RpmMax", ref rpmMax, value); }
        }

        /// <summary>
        /// This expects a FilterEventArgs whose Item is a ConfigMotor; any other argument or item
        /// type makes the casts throw.
        /// </summary>
        private static void FilterCommandExecute(object o)
        {
            var filter = (FilterEventArgs)o;
            filter.Accepted = ((ConfigMotor)filter.Item).IsSpindleMotor;
        }

        public StepDirMode()
        {
            // The command is created here so that both constructors get it, including the copy
            // constructor through this().
            FilterCommand = new RelayCommand<object>(FilterCommandExecute);
        }

        /// <summary>
        /// A copy of other step/dir settings.
        /// </summary>
        public StepDirMode(StepDirMode other)
            : this()
        {
            // Fields are copied directly, bypassing the setters, so the new instance raises no
            // PropertyChanged.
            acceleration = other.acceleration;
            stepsPerUnit = other.stepsPerUnit;
            rpmMin = other.rpmMin;
            rpmMax = other.rpmMax;
            autoCalcDelay = other.autoCalcDelay;
        }

        #region DeepClone
        public StepDirMode DeepClone()
        {
            return new StepDirMode(this);
        }
        #endregion

        #region XML

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // The loop body runs once and always ends at the break.
            while (true)
            {
                reader.MoveToContent();
                
                var el = XElement.Load(reader);
                // WriteXml nests a stepdir element inside whatever element the serializer writes,
                // so a nested stepdir child is preferred; otherwise the loaded element itself
                // carries the attributes.
                el = el.Element("stepdir") ?? el;

                double? dbl;
                // A missing attribute yields an empty string, which fails to parse and leaves the
                // property unchanged.
                if (el.AttributeValueOrEmpty("accel").TryParseAnyCulture(out dbl))
                    Acceleration = dbl;

                if (el.AttributeValueOrEmpty("stepsperunit").TryParseAnyCulture(out dbl))
                    StepsPerUnit = dbl;
                
                int? i32;
                if (el.AttributeValueOrEmpty("rpmmin").TryParseAnyCulture(out i32))
                    RpmMin = i32;

                if (el.AttributeValueOrEmpty("rpmmax").TryParseAnyCulture(out i32))
                    RpmMax = i32;

                bool bol;
                // bool.TryParse accepts true or false in any letter case; for example, "True" sets
                // AutoCalcDelay to true.
                if (bool.TryParse(el.AttributeValueOrEmpty("autocalcdelay"), out bol))
                    AutoCalcDelay = bol;

                
                break;
            }
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("stepdir");
            if (Acceleration != null) writer.WriteAttributeString("accel", Acceleration.ToConfigString());
            if (StepsPerUnit != null) writer.WriteAttributeString("stepsperunit", StepsPerUnit.ToConfigString());
            if (RpmMin != null) writer.WriteAttributeString("rpmmin", RpmMin.ToInvariantString());
            if (RpmMax != null) writer.WriteAttributeString("rpmmax", RpmMax.ToInvariantString());
            // The value is written lower-cased as true or false, which bool.TryParse in ReadXml
            // accepts.
            if (AutoCalcDelay != null) writer.WriteAttributeString("autocalcdelay", AutoCalcDelay.ToLower());
            writer.WriteEndElement();
        }

        #endregion
    }
}
