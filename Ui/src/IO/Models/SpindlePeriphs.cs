/*
 * Holds the spindle output pins keyed by id, starting from eight built-in defaults Pin1 to Pin8,
 * each an output with its own label. ReadXml then overlays pins from a spindle_periphs XML block.
 * Each pin element with a non-empty id is read into a new SpindlePeriph and stored under that id,
 * which either adds a pin or replaces a default. Lookups go through Pins or the indexer, and
 * writing is not supported.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.ExtensionMethods;
using VisualizationControl;

namespace Ui.IO.Models
{
    /// <summary>
    /// Spindle configuration.
    /// </summary>
    [XmlRoot("spindle_periphs")]
    public class SpindlePeriphs : IXmlSerializable
    {
        #region Constructor

        /// <summary>
        /// Creates configuration.
        /// </summary>
        public SpindlePeriphs()
        {
            // Each key matches the second constructor argument, so an XML pin with id Pin3 lands
            // on the same entry as the Pin3 default.
            pins = new Dictionary<string, SpindlePeriph>
            {
                                      {"Pin1", new SpindlePeriph(1, "Pin1", "RPM", SignalDirection.Output, false)},
                                      {"Pin2", new SpindlePeriph(2, "Pin2", "A/B Pulses",SignalDirection.Output, false)},
                                      {"Pin3", new SpindlePeriph(3, "Pin3", "Fixed CW",SignalDirection.Output, false)},
                                      {"Pin4", new SpindlePeriph(4, "Pin4", "Fixed CCW",SignalDirection.Output, false)},
                                      {"Pin5", new SpindlePeriph(5, "Pin5", "SpindleMotor Volts",SignalDirection.Output, false)},
                                      {"Pin6", new SpindlePeriph(6, "Pin6", "Output 6",SignalDirection.Output, false)},
                                      {"Pin7", new SpindlePeriph(7, "Pin7", "Output 7",SignalDirection.Output, false)},
                                      {"Pin8", new SpindlePeriph(8, "Pin8", "Output 8",SignalDirection.Output, false)}
                                  };
        }

        #endregion

        #region Properties

        internal Dictionary<string, SpindlePeriph> Pins
        {
            get { return pins; }
        }

        internal SpindlePeriph this[string index]
        {
            // Throws KeyNotFoundException for an id that is neither a default nor read from XML.
            get { return Pins[index]; }
        }

        #endregion

        #region IXmlSerializable implementation

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var root = XElement.Load(reader);
            // Descendants also finds pin elements nested deeper than the direct children of the
            // root.
            foreach (var pinElem in root.Descendants("pin"))
            {
                var key = pinElem.AttributeValueOrEmpty("id");
                if (string.IsNullOrEmpty(key))
                    continue;

                // A new object is built for each element, so a later pin element with an id
                // already seen replaces the earlier one instead of merging with it.
                var periph = new SpindlePeriph(key);
                periph.ReadXml(pinElem.CreateReader());

                // A pin element reusing one of the default ids Pin1 to Pin8 replaces that
                // default.
                Pins[key] = periph;
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // The configuration is load-only, so serializing this object through XmlSerializer
            // fails here.
            throw new NotSupportedException();
        }

        #endregion

        #region Fields

        private readonly Dictionary<string, SpindlePeriph> pins;

        #endregion
    }
}
