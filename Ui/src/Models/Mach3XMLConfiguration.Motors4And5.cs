/*
 * Maps XML elements of a Mach3 preferences document onto integer properties for motors 4 and 5,
 * plus the last low and home input fields of motor 3, as part of the nested partial class
 * PreferencesAttribute. XmlSerializer fills and writes these properties. Where an XmlElement
 * attribute is given, the element name is used in place of the property name. Properties without
 * one use their own name as the element name.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Ui.Models
{
    public partial class Mach3XMLConfiguration
    {
        public partial class PreferencesAttribute
        {
            /// <summary>
            /// Motor 3's low limit reads Input10 and its home reads Input11, following the 3N+1 and
            /// 3N+2 input pattern used by motors 4 and 5 below.
            /// </summary>
            [XmlElement("Input10Port")]
            public int Motor3LowPort { get; set; }

            [XmlElement("Input10Neg")]
            public int Motor3LowInverted { get; set; }

            [XmlElement("Input11Active")]
            public int Motor3HomeEnabled { get; set; }

            [XmlElement("Input11Pin")]
            public int Motor3HomePin { get; set; }

            [XmlElement("Input11Port")]
            public int Motor3HomePort { get; set; }

            [XmlElement("Input11Neg")]
            public int Motor3HomeInverted { get; set; }

            /// <summary>
            /// A constant motor number that is marked XmlIgnore, so the serializer never reads or
            /// writes an element for it.
            /// </summary>
            [XmlIgnore]
            public int Motor4ID { get { return 4; } }

            /// <summary>
            /// Mach3 calls this element Motor4Active, so the attribute maps it onto the IsEnabled
            /// property.
            /// </summary>
            [XmlElement("Motor4Active")]
            public int Motor4IsEnabled { get; set; }

            //
            // Direction output signal
            //
            public int Motor4DirNeg { get; set; }

            /// <summary>
            /// The direction and step properties have no XmlElement attribute, so their property
            /// names must match the element names exactly, for example Motor4DirPort.
            /// </summary>
            public int Motor4DirPort { get; set; }

            public int Motor4DirPin { get; set; }

            //
            // Step Output Signal
            //
            public int Motor4StepNeg { get; set; }

            public int Motor4StepPort { get; set; }

            public int Motor4StepPin { get; set; }

            //
            // Enable output signal
            //
            [XmlElement("Output5Active")]
            public int Motor4EnableEnabled { get; set; }

            /// <summary>
            /// Enable outputs are numbered one above the motor, so motor 4 uses Output5 and motor 5
            /// uses Output6.
            /// </summary>
            [XmlElement("Output5Pin")]
            public int Motor4EnablePin { get; set; }

            [XmlElement("Output5Port")]
            public int Motor4EnablePort { get; set; }

            [XmlElement("Output5Neg")]
            public int Motor4EnableInverted { get; set; }

            //
            // High Limit Signal
            //
            [XmlElement("Input12Active")]
            public int Motor4HighEnabled { get; set; }

            /// <summary>
            /// Each motor owns three consecutive inputs: high at 3N, low at 3N+1 and home at 3N+2.
            /// For motor 4 these are 12, 13 and 14.
            /// </summary>
            [XmlElement("Input12Pin")]
            public int Motor4HighPin { get; set; }

            [XmlElement("Input12Port")]
            public int Motor4HighPort { get; set; }

            [XmlElement("Input12Neg")]
            public int Motor4HighInverted { get; set; }

            //
            // Low Limit (a/k/a "HOME") Signal
            //
            [XmlElement("Input13Active")]
            public int Motor4LowEnabled { get; set; }

            /// <summary>
            /// Input13 is 3×4+1, the second of motor 4's three inputs.
            /// </summary>
            [XmlElement("Input13Pin")]
            public int Motor4LowPin { get; set; }

            [XmlElement("Input13Port")]
            public int Motor4LowPort { get; set; }

            [XmlElement("Input13Neg")]
            public int Motor4LowInverted { get; set; }

            //
            // Home Limit (a/k/a "REF" or "Two-way Limit") Signal
            //
            [XmlElement("Input14Active")]
            public int Motor4HomeEnabled { get; set; }

            /// <summary>
            /// Input14 is 3×4+2, the last of motor 4's three inputs. Motor 5's inputs begin at 15.
            /// </summary>
            [XmlElement("Input14Pin")]
            public int Motor4HomePin { get; set; }

            [XmlElement("Input14Port")]
            public int Motor4HomePort { get; set; }

            [XmlElement("Input14Neg")]
            public int Motor4HomeInverted { get; set; }

            /// <summary>
            /// Like Motor4ID, this is a fixed value that the serializer excludes.
            /// </summary>
            [XmlIgnore]
            public int Motor5ID { get { return 5; } }

            [XmlElement("Motor5Active")]
            public int Motor5IsEnabled { get; set; }

            //
            // Direction output signal
            //
            public int Motor5DirNeg { get; set; }

            public int Motor5DirPort { get; set; }

            public int Motor5DirPin { get; set; }

            //
            // Step Output Signal
            //
            public int Motor5StepNeg { get; set; }

            public int Motor5StepPort { get; set; }

            public int Motor5StepPin { get; set; }

            //
            // Enable output signal
            //
            [XmlElement("Output6Active")]
            public int Motor5EnableEnabled { get; set; }

            /// <summary>
            /// The enable group uses the Output6 elements for motor 5, one above its motor number.
            /// </summary>
            [XmlElement("Output6Pin")]
            public int Motor5EnablePin { get; set; }

            [XmlElement("Output6Port")]
            public int Motor5EnablePort { get; set; }

            [XmlElement("Output6Neg")]
            public int Motor5EnableInverted { get; set; }

            //
            // High Limit Signal
            //
            [XmlElement("Input15Active")]
            public int Motor5HighEnabled { get; set; }

            /// <summary>
            /// Motor 5's high limit is Input15, which is 3×5. Its pin and port fields follow the
            /// same Active, Pin, Port and Neg element suffixes as the other signals.
            /// </summary>
            [XmlElement("Input15Pin")]
            public int Motor5HighPin { get; set; }

            [XmlElement("Input15Port")]
            public int Motor5HighPort { get; set; }
        }

    }
}
