/*
 * Binds a series of numbered output settings in an XML configuration to integer properties of the
 * preferences element, and lets callers look up an output's enabled flag and pin by number.
 * XmlSerializer ties each property to the element named in its XmlElement attribute. That element
 * name, not the property name, decides what is read and written: property output N uses element
 * Output(N+9), so Output14Pin reads Output23Pin. The two lookup methods turn an output number from
 * 1 to 20 into the matching property, so callers can loop over outputs instead of naming each
 * property.
 */
namespace Ui.Models
{
    using System.Xml.Serialization;
    using System.Xml;
    
    public partial class Mach3XMLConfiguration {
    
        public partial class PreferencesAttribute
        { 
            /// <summary>
            /// Element Output22Neg feeds property Output13Inverted. The nine-step offset between
            /// element and property numbers holds for every property below, so renumbering either
            /// side changes which XML element is bound.
            /// </summary>
            [XmlElement("Output22Neg")]
            public int Output13Inverted { get; set; }

            /// <summary>
            /// Each output has four values: an Active flag, a Pin, a Port and a Neg flag, all typed
            /// int. Element text that is not an integer makes XmlSerializer deserialization fail.
            /// </summary>
            [XmlElement("Output23Active")]
            public int Output14Enabled { get; set; }

            [XmlElement("Output23Pin")]
            public int Output14Pin { get; set; }

            [XmlElement("Output23Port")]
            public int Output14Port { get; set; }

            [XmlElement("Output23Neg")]
            public int Output14Inverted { get; set; }

            [XmlElement("Output24Active")]
            public int Output15Enabled { get; set; }

            [XmlElement("Output24Pin")]
            public int Output15Pin { get; set; }

            [XmlElement("Output24Port")]
            public int Output15Port { get; set; }

            [XmlElement("Output24Neg")]
            public int Output15Inverted { get; set; }

            [XmlElement("Output25Active")]
            public int Output16Enabled { get; set; }

            [XmlElement("Output25Pin")]
            public int Output16Pin { get; set; }

            [XmlElement("Output25Port")]
            public int Output16Port { get; set; }

            [XmlElement("Output25Neg")]
            public int Output16Inverted { get; set; }

            [XmlElement("Output26Active")]
            public int Output17Enabled { get; set; }

            [XmlElement("Output26Pin")]
            public int Output17Pin { get; set; }

            [XmlElement("Output26Port")]
            public int Output17Port { get; set; }

            [XmlElement("Output26Neg")]
            public int Output17Inverted { get; set; }

            [XmlElement("Output27Active")]
            public int Output18Enabled { get; set; }

            [XmlElement("Output27Pin")]
            public int Output18Pin { get; set; }

            [XmlElement("Output27Port")]
            public int Output18Port { get; set; }

            [XmlElement("Output27Neg")]
            public int Output18Inverted { get; set; }

            [XmlElement("Output28Active")]
            public int Output19Enabled { get; set; }

            [XmlElement("Output28Pin")]
            public int Output19Pin { get; set; }

            [XmlElement("Output28Port")]
            public int Output19Port { get; set; }

            [XmlElement("Output28Neg")]
            public int Output19Inverted { get; set; }

            /// <summary>
            /// Output20 is the highest output the lookup methods reach, and its values come from
            /// the Output29 elements.
            /// </summary>
            [XmlElement("Output29Active")]
            public int Output20Enabled { get; set; }

            [XmlElement("Output29Pin")]
            public int Output20Pin { get; set; }

            [XmlElement("Output29Port")]
            public int Output20Port { get; set; }

            [XmlElement("Output29Neg")]
            public int Output20Inverted { get; set; }

            /// <summary>
            /// Returns the Active value for outputs 1 to 20 through a switch over the properties.
            /// For example, outputNumber 14 returns Output14Enabled, which was read from element
            /// Output23Active.
            /// </summary>
            private int GetOutputEnabled(int outputNumber)
            {
                switch (outputNumber)
                {
                    case 1: return Output1Enabled;
                    case 2: return Output2Enabled;
                    case 3: return Output3Enabled;
                    case 4: return Output4Enabled;
                    case 5: return Output5Enabled;
                    case 6: return Output6Enabled;
                    case 7: return Output7Enabled;
                    case 8: return Output8Enabled;
                    case 9: return Output9Enabled;
                    case 10: return Output10Enabled;
                    case 11: return Output11Enabled;
                    case 12: return Output12Enabled;
                    case 13: return Output13Enabled;
                    case 14: return Output14Enabled;
                    case 15: return Output15Enabled;
                    case 16: return Output16Enabled;
                    case 17: return Output17Enabled;
                    case 18: return Output18Enabled;
                    case 19: return Output19Enabled;
                    case 20: return Output20Enabled;
                    // Any number outside 1 to 20, including zero and negatives, gets
                    // PMConstants.Int32DefaultValue instead of an exception. Callers must compare
                    // the result with that constant to tell an unknown output from a stored value.
                    default: return Ui.Constants.PMConstants.Int32DefaultValue;
                }
            }

            /// <summary>
            /// Uses the same number-to-property mapping as GetOutputEnabled but for the pin. For
            /// example, outputNumber 20 returns Output20Pin, read from element Output29Pin.
            /// </summary>
            private int GetOutputPin(int outputNumber)
            {
                switch (outputNumber)
                {
                    case 1: return Output1Pin;
                    case 2: return Output2Pin;
                    case 3: return Output3Pin;
                    case 4: return Output4Pin;
                    case 5: return Output5Pin;
                    case 6: return Output6Pin;
                    case 7: return Output7Pin;
                    case 8: return Output8Pin;
                    case 9: return Output9Pin;
                    case 10: return Output10Pin;
                    case 11: return Output11Pin;
                    case 12: return Output12Pin;
                    case 13: return Output13Pin;
                    case 14: return Output14Pin;
                    case 15: return Output15Pin;
                    case 16: return Output16Pin;
                    case 17: return Output17Pin;
                    case 18: return Output18Pin;
                    case 19: return Output19Pin;
                    case 20: return Output20Pin;
                    // Returns the same out-of-range value as GetOutputEnabled, so both lookups
                    // accept the same output numbers.
                    default: return Ui.Constants.PMConstants.Int32DefaultValue;
                }
            }
        }
    }
}
