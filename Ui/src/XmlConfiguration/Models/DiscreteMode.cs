/*
 * Models a spindle's discrete mode as a clockwise and a counterclockwise signal descriptor, each
 * raising change notifications when replaced. SetDiscreteModel builds a descriptor for a
 * recognised signal key. The XML reader reuses it to create each descriptor before that descriptor
 * reads its own pin element. Writing emits a discreteMode element that wraps each present
 * descriptor's XML, clockwise first. DeepClone copies the descriptors so a clone can be edited
 * without touching the source.
 */
using Ui.IO;
using Ui.IO.Models;
using GalaSoft.MvvmLight;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using Common.ExtensionMethods;
using System.Xml.Linq;

namespace Ui.XmlConfiguration.Models
{
    /// <summary>
    /// Discrte Mode Model class.
    /// </summary>
    [XmlType("discrete")]
    public class DiscreteMode : ObservableObject, IDeepCloneable<DiscreteMode>, IXmlSerializable
    {
        #region Public Properties

        /// <summary>
        /// Counterclockwise Signal
        /// </summary>
        public SignalDescriptor CcwSignal
        {
            get { return ccwSignal; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs from the
            // stored one.
            set { Set(nameof(CcwSignal), ref ccwSignal, value); }
        }
        /// <summary>
        /// Clockwise Signal
        /// </summary>
        public SignalDescriptor CwSignal
        {
            get { return cwSignal; }
            set { Set(nameof(CwSignal), ref cwSignal, value); }
        }
        #endregion Public Properties

        #region Constructors

        public DiscreteMode()
        {
        }

        /// <summary>
        /// Assigns the fields directly, so building a clone raises no change notifications; a null
        /// descriptor stays null in the clone.
        /// </summary>
        private DiscreteMode(DiscreteMode obj)
        {
            cwSignal = obj.cwSignal?.DeepClone();
            ccwSignal = obj.ccwSignal?.DeepClone();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Method to create clone of this object
        /// </summary>
        /// <returns>clone of this object</returns>
        public DiscreteMode DeepClone()
        {
            return new DiscreteMode(this);
        }
        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Replaces the descriptor for the given key with a new one built from a peripheral for
        /// that key. With the default arguments the output number is -1 and positive logic is used.
        /// </summary>
        internal void SetDiscreteModel(string model, int outputNumber = -1, bool isNegativeLogic = false)
        {
            if (string.IsNullOrEmpty(model))
            {
                throw new ArgumentException("Model must not be null or empty.", "model");
            }

            // Only the two spindle operate keys are accepted; any other non-empty key throws
            // before either property is changed.
            switch (model)
            {
                case SignalConstants.SpindleOperateCwSignalKey:
                    {
                        CwSignal = new SignalDescriptor(outputNumber, isNegativeLogic, new SpindlePeriph(model));
                        break;
                    }
                case SignalConstants.SpindleOperateCcwSignalKey:
                    {
                        CcwSignal = new SignalDescriptor(outputNumber, isNegativeLogic, new SpindlePeriph(model));
                        break;
                    }

                default:
                    throw new ArgumentOutOfRangeException("model");
            }
        }
        #endregion Internal Methods

        #region private 

        private SignalDescriptor cwSignal;


        private SignalDescriptor ccwSignal;

        #endregion private

        #region XML Serialization & Deserialization

        private void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("discreteMode");
            // An absent descriptor writes nothing, so reading the output back leaves that property
            // null.
            if (CwSignal != null)
                ((IXmlSerializable)CwSignal).WriteXml(writer);
            if (CcwSignal != null)
                ((IXmlSerializable)CcwSignal).WriteXml(writer);
            writer.WriteEndElement();
        }

        private void ReadXml(XmlReader reader)
        {
            // Skips any declaration or whitespace so that XElement.Load starts on the element
            // itself.
            reader.MoveToContent();

            // Loading the whole element also moves the reader past it, as an IXmlSerializable
            // reader must.
            XElement discreteModeChild = XElement.Load(reader);

            foreach (XElement childElement in discreteModeChild.Elements(XName.Get("pin")))
            {
                // Pins whose signal value matches neither key are ignored. A repeated key replaces
                // the descriptor built for the earlier pin.
                string model = childElement.AttributeValueOrEmpty("signal");

                switch (model)
                {
                    case SignalConstants.SpindleOperateCwSignalKey:
                        {
                            // Creates the descriptor with default values first, because the cast
                            // and ReadXml below need a non-null CwSignal.
                            SetDiscreteModel(model);
                            ((IXmlSerializable)this.CwSignal).ReadXml(childElement.CreateReader());
                            break;
                        }
                    case SignalConstants.SpindleOperateCcwSignalKey:
                        {
                            SetDiscreteModel(model);
                            ((IXmlSerializable)this.CcwSignal).ReadXml(childElement.CreateReader());
                            break;
                        }
                }
           }
      }

        XmlSchema IXmlSerializable.GetSchema()
        {
            // Returning null is the usual result for IXmlSerializable.GetSchema.
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // The explicit interface members only forward to the private methods.
            ReadXml(reader);
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            WriteXml(writer);
        }
        #endregion
    }
}
