/*
 * Holds the axis drives read from a motor_periphs XML block, keyed by their id attribute. ReadXml
 * loads the element and builds one MotorPeriph for each motor element that has a non-empty id,
 * letting each drive read its own element. Callers then look drives up through the indexer or
 * FindPeriph. Writing is not supported, so the type only loads configuration.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.ExtensionMethods;

namespace Ui.IO.Models
{
    /// <summary>
    /// Collection of all axis drives.
    /// </summary>
    [XmlRoot("motor_periphs")]
    public class MotorPeriphs : IXmlSerializable
    {
        #region Constructor

        /// <summary>
        /// Creates configuration info.
        /// </summary>
        public MotorPeriphs()
        {
            motors = new Dictionary<string, MotorPeriph>();
        }

        #endregion

        #region Properties

        internal Dictionary<string, MotorPeriph> Motors
        {
            get { return motors; }
        }

        internal MotorPeriph this[string index]
        {
            // Throws KeyNotFoundException for an unknown id; FindPeriph is the lookup that does
            // not throw.
            get { return Motors[index]; }
        }

        /// <summary>
        /// The drive read under that id, or null when there is none.
        /// </summary>
        internal MotorPeriph FindPeriph(string index)
        {
            MotorPeriph periph;
            return Motors.TryGetValue(index, out periph) ? periph : null;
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
            // Descendants matches motor elements at any depth below the root, not only direct
            // children.
            foreach (var motorElem in root.Descendants("motor"))
            {
                var key = motorElem.AttributeValueOrEmpty("id");
                if (string.IsNullOrEmpty(key))
                    continue;

                var periph = new MotorPeriph(key);
                periph.ReadXml(motorElem.CreateReader());

                // Add throws ArgumentException when two motor elements share an id. Entries from
                // earlier reads are kept, so reading twice with the same ids also throws.
                Motors.Add(key, periph);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Fields

        private readonly Dictionary<string, MotorPeriph> motors;

        #endregion
    }
}
