/*
 * Maps the settings of the first two motors onto XML elements so that XmlSerializer can read and
 * write them as members of the nested PreferencesAttribute type. Each motor's step and direction
 * signals are stored under that motor's own MotorN element names. Its enable output and its high,
 * low and home inputs are stored under shared OutputN and InputN names, so the property names
 * differ from the element names. Every value is a plain Int32.
 */
namespace Ui.Models {
    using System.Xml.Serialization;
    
     public partial class Mach3XMLConfiguration {
        
        public partial class PreferencesAttribute {

            /// <summary>
            /// The file format only sees the ElementName strings. Renaming a property does not
            /// change the XML, but changing an ElementName means values in existing files are no
            /// longer read into that property. An element missing from the XML leaves the property
            /// at 0, and element text that is not an integer makes deserialization fail.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor0Active")]
            public System.Int32 Motor0IsEnabled { get; set; }
            
            /// <summary>
            /// This is a constant motor index that XmlIgnore keeps out of the XML. It has no
            /// setter, so every instance reports 0. The index matches the digit in this motor's
            /// MotorN element names.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public System.Int32 Motor0ID { get { return 0; } }
            
            /// <summary>
            /// Neg, Port and Pin describe the direction signal: a polarity flag, then the port and
            /// pin it uses. All three are kept as raw integers, and nothing in these properties
            /// limits their range.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor0DirNeg")]
            public System.Int32 Motor0DirNeg { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor0DirPort")]
            public System.Int32 Motor0DirPort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor0DirPin")]
            public System.Int32 Motor0DirPin { get; set; }
            
            /// <summary>
            /// The step signal uses the same Neg, Port and Pin layout as the direction signal
            /// above.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor0StepNeg")]
            public System.Int32 Motor0StepNeg { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor0StepPort")]
            public System.Int32 Motor0StepPort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor0StepPin")]
            public System.Int32 Motor0StepPin { get; set; }
            
            /// <summary>
            /// Motor 0's enable output is stored under Output1, not Output0, because motor n uses
            /// Output(n+1); motor 1 therefore maps to Output2. The element suffixes Active, Pin,
            /// Port and Neg become the property suffixes Enabled, Pin, Port and Inverted.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Output1Active")]
            public System.Int32 Motor0EnableEnabled { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Output1Pin")]
            public System.Int32 Motor0EnablePin { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Output1Port")]
            public System.Int32 Motor0EnablePort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Output1Neg")]
            public System.Int32 Motor0EnableInverted { get; set; }
            
            /// <summary>
            /// Inputs come in blocks of three per motor, starting at Input(3n) and ordered high,
            /// low, home. Motor 0 takes Input0, Input1 and Input2, and motor 1 takes Input3, Input4
            /// and Input5.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input0Active")]
            public System.Int32 Motor0HighEnabled { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input0Pin")]
            public System.Int32 Motor0HighPin { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input0Port")]
            public System.Int32 Motor0HighPort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input0Neg")]
            public System.Int32 Motor0HighInverted { get; set; }
            
            /// <summary>
            /// The low input is the second slot of the block, Input(3n+1); for motor 0 that is
            /// Input1.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input1Active")]
            public System.Int32 Motor0LowEnabled { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input1Pin")]
            public System.Int32 Motor0LowPin { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input1Port")]
            public System.Int32 Motor0LowPort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input1Neg")]
            public System.Int32 Motor0LowInverted { get; set; }
            
            /// <summary>
            /// The home input is the third slot of the block, Input(3n+2); for motor 0 that is
            /// Input2.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input2Active")]
            public System.Int32 Motor0HomeEnabled { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input2Pin")]
            public System.Int32 Motor0HomePin { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input2Port")]
            public System.Int32 Motor0HomePort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input2Neg")]
            public System.Int32 Motor0HomeInverted { get; set; }

            /// <summary>
            /// Motor 1's properties mirror motor 0's, with the motor digit changed in the names and
            /// the shared Output and Input indices shifted by the rules above.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor1Active")]
            public System.Int32 Motor1IsEnabled { get; set; }
            
            /// <summary>
            /// This constant returns 1 and, like Motor0ID, is kept out of the XML; the empty
            /// parentheses on XmlIgnore have no effect.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore()]
            public System.Int32 Motor1ID { get { return 1; } }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor1DirNeg")]
            public System.Int32 Motor1DirNeg { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor1DirPort")]
            public System.Int32 Motor1DirPort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor1DirPin")]
            public System.Int32 Motor1DirPin { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor1StepNeg")]
            public System.Int32 Motor1StepNeg { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor1StepPort")]
            public System.Int32 Motor1StepPort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Motor1StepPin")]
            public System.Int32 Motor1StepPin { get; set; }
            
            /// <summary>
            /// Motor 1's enable output maps to Output2, from n+1 with n = 1.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Output2Active")]
            public System.Int32 Motor1EnableEnabled { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Output2Pin")]
            public System.Int32 Motor1EnablePin { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Output2Port")]
            public System.Int32 Motor1EnablePort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Output2Neg")]
            public System.Int32 Motor1EnableInverted { get; set; }
            
            /// <summary>
            /// Motor 1's high input maps to Input3, from 3n with n = 1.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input3Active")]
            public System.Int32 Motor1HighEnabled { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input3Pin")]
            public System.Int32 Motor1HighPin { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input3Port")]
            public System.Int32 Motor1HighPort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input3Neg")]
            public System.Int32 Motor1HighInverted { get; set; }
            
            /// <summary>
            /// Motor 1's low input maps to Input4, from 3n+1 with n = 1.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input4Active")]
            public System.Int32 Motor1LowEnabled { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input4Pin")]
            public System.Int32 Motor1LowPin { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input4Port")]
            public System.Int32 Motor1LowPort { get; set; }
            
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input4Neg")]
            public System.Int32 Motor1LowInverted { get; set; }
            
            /// <summary>
            /// Input5, from 3n+2 with n = 1, is motor 1's home slot; this property maps its Active
            /// element to Motor1HomeEnabled.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName="Input5Active")]
            public System.Int32 Motor1HomeEnabled { get; set; }
        }
    }
}
