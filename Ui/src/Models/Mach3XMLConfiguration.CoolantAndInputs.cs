/*
 * Binds the spindle speed, coolant and general input/output settings of a nested preferences class
 * to named XML elements through XmlSerializer attributes, and adds read-only computed properties
 * for the spindle reverse, mist and flood outputs. Each computed property takes a stored output
 * number, subtracts 6, and passes the result to GetPort, GetOutputPin, GetInverted or
 * GetOutputEnabled. It is recomputed on every read, so it follows any change to the stored number.
 * The serialized properties are plain ints, and an element missing from the XML leaves its
 * property at 0 after deserializing.
 */
namespace Ui.Models
{
    using System.Xml.Serialization;
    public partial class Mach3XMLConfiguration
    {
        public partial class PreferencesAttribute
        {
            /// <summary>
            /// Kept out of the XML so that only the stored output number is persisted and the port
            /// is derived on each read. Every derived output in this file uses the same offset of
            /// 6, so a stored value of 7 is looked up as 1.
            /// </summary>
            [XmlIgnore]
            public int SpindleCCWPort {
                get { return GetPort(this.SpindleCCWOutput - 6); }
            }

            [XmlIgnore]
            public int SpindleCCWPin {
                get { return GetOutputPin(this.SpindleCCWOutput - 6); }
            }

            [XmlIgnore]
            public int SpindleCCWInverted {
                get {
                    return GetInverted(this.SpindleCCWOutput - 6);
                }
            }

            /// <summary>
            /// Element names here don't follow the property names. Renaming a property is harmless,
            /// but changing an ElementName stops existing configuration files from filling that
            /// property.
            /// </summary>
            [XmlElement(ElementName = "LSPEED4")]
            public int SpindleRPMMin { get; set; }

            [XmlElement(ElementName = "SPEED4")]
            public int SpindleRPMMax { get; set; }

            [XmlElement(ElementName = "NoFlood")]
            public int CoolantNotUsed { get; set; }

            /// <summary>
            /// Holds the raw output number that all four Mist-derived properties below read, so
            /// setting it changes all of them at once.
            /// </summary>
            [XmlElement(ElementName = "Mist")]
            public int SpindleMistOutput { get; set; }

            /// <summary>
            /// Unlike the spindle reverse group, mist and flood also expose an enabled value from
            /// GetOutputEnabled, using the same stored value minus 6 as their other lookups.
            /// </summary>
            [XmlIgnore]
            public int SpindleMistOutputEnabled {
                get {
                    return GetOutputEnabled(this.SpindleMistOutput - 6);
                }
            }

            [XmlIgnore]
            public int SpindleMistPin {
                get {
                    return GetOutputPin(this.SpindleMistOutput - 6);
                }
            }

            [XmlIgnore]
            public int SpindleMistPort {
                get {
                    return GetPort(this.SpindleMistOutput - 6);
                }
            }

            [XmlIgnore]
            public int SpindleMistInverted {
                get {
                    return GetInverted(this.SpindleMistOutput - 6);
                }
            }

            /// <summary>
            /// Follows the same pattern as Mist: this stored number feeds the four flood properties
            /// that follow.
            /// </summary>
            [XmlElement(ElementName = "Flood")]
            public int SpindleFloodOutput { get; set; }

            [XmlIgnore]
            public int SpindleFloodOutputEnabled {
                get {
                    return GetOutputEnabled(this.SpindleFloodOutput - 6);
                }
            }

            [XmlIgnore]
            public int SpindleFloodPin {
                get {
                    return GetOutputPin(this.SpindleFloodOutput - 6);
                }
            }

            [XmlIgnore]
            public int SpindleFloodPort {
                get {
                    return GetPort(this.SpindleFloodOutput - 6);
                }
            }

            [XmlIgnore]
            public int SpindleFloodInverted {
                get {
                    return GetInverted(this.SpindleFloodOutput - 6);
                }
            }

            /// <summary>
            /// Each input is a group of four elements, Active, Pin, Port and Neg, mapped to
            /// Enabled, Pin, Port and Inverted. Input1 through Input4 read the elements numbered 18
            /// to 21, so the property number is the element number minus 17.
            /// </summary>
            [XmlElement(ElementName = "Input18Active")]
            public int Input1Enabled { get; set; }
            [XmlElement(ElementName = "Input18Pin")]
            public int Input1Pin { get; set; }

            [XmlElement(ElementName = "Input18Port")]
            public int Input1Port { get; set; }

            [XmlElement(ElementName = "Input18Neg")]
            public int Input1Inverted { get; set; }

            [XmlElement(ElementName = "Input19Active")]
            public int Input2Enabled { get; set; }

            [XmlElement(ElementName = "Input19Pin")]
            public int Input2Pin { get; set; }

            [XmlElement(ElementName = "Input19Port")]
            public int Input2Port { get; set; }

            [XmlElement(ElementName = "Input19Neg")]
            public int Input2Inverted { get; set; }

            [XmlElement(ElementName = "Input20Active")]
            public int Input3Enabled { get; set; }

            [XmlElement(ElementName = "Input20Pin")]
            public int Input3Pin { get; set; }

            [XmlElement(ElementName = "Input20Port")]
            public int Input3Port { get; set; }

            [XmlElement(ElementName = "Input20Neg")]
            public int Input3Inverted { get; set; }

            [XmlElement(ElementName = "Input21Active")]
            public int Input4Enabled { get; set; }

            [XmlElement(ElementName = "Input21Pin")]
            public int Input4Pin { get; set; }

            [XmlElement(ElementName = "Input21Port")]
            public int Input4Port { get; set; }

            [XmlElement(ElementName = "Input21Neg")]
            public int Input4Inverted { get; set; }

            /// <summary>
            /// The probe group reads the element numbered 22, straight after the one Input4 uses.
            /// </summary>
            [XmlElement(ElementName = "Input22Active")]
            public int InputProbeEnabled { get; set; }

            [XmlElement(ElementName = "Input22Pin")]
            public int InputProbePin { get; set; }

            [XmlElement(ElementName = "Input22Port")]
            public int InputProbePort { get; set; }

            [XmlElement(ElementName = "Input22Neg")]
            public int InputProbeInverted { get; set; }

            /// <summary>
            /// The estop group reads the element numbered 25, so numbers 23 and 24 have no
            /// properties here.
            /// </summary>
            [XmlElement(ElementName = "Input25Active")]
            public int InputEstopEnabled { get; set; }

            [XmlElement(ElementName = "Input25Pin")]
            public int InputEstopPin { get; set; }

            [XmlElement(ElementName = "Input25Port")]
            public int InputEstopPort { get; set; }

            [XmlElement(ElementName = "Input25Neg")]
            public int InputEstopInverted { get; set; }

            /// <summary>
            /// Outputs use the same four-element pattern. Output1 and Output2 read the elements
            /// numbered 7 and 8, so the property number is the element number minus 6.
            /// </summary>
            [XmlElement(ElementName = "Output7Active")]
            public int Output1Enabled { get; set; }

            [XmlElement(ElementName = "Output7Pin")]
            public int Output1Pin { get; set; }

            [XmlElement(ElementName = "Output7Port")]
            public int Output1Port { get; set; }

            [XmlElement(ElementName = "Output7Neg")]
            public int Output1Inverted { get; set; }

            [XmlElement(ElementName = "Output8Active")]
            public int Output2Enabled { get; set; }

            [XmlElement(ElementName = "Output8Pin")]
            public int Output2Pin { get; set; }

            [XmlElement(ElementName = "Output8Port")]
            public int Output2Port { get; set; }

            [XmlElement(ElementName = "Output8Neg")]
            public int Output2Inverted { get; set; }
        }
    }
}
