namespace Ui.Models
{
    using System;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using Common.ExtensionMethods;

    using Ui.Enumerations;

    /// <summary>
    ///     The result of a service operation as the controller reports it under the operation_result root. Read
    ///     alone it only tells which operation it belongs to; the result of each operation derives from it.
    /// </summary>
    [XmlRoot("operation_result")]
    public class OperationResultBase : IXmlSerializable
    {
        /// <summary>
        ///     Gets or sets the operation this result belongs to.
        /// </summary>
        public OperationType OperationType { get; set; }

        /// <inheritdoc />
        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        ///     Reads the operation type from the "operation_type" element; a missing or unknown one leaves Unknown.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            this.ReadOperationType(XElement.Load(reader));
        }

        /// <summary>
        ///     Results are only read; writing one is not supported.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        ///     Sets <see cref="OperationType"/> from the "operation_type" element of a loaded result.
        /// </summary>
        protected void ReadOperationType(XElement element)
        {
            OperationType operationType;
            Enum.TryParse(element.ElementOrEmpty("operation_type").Value, true, out operationType);
            this.OperationType = operationType;
        }
    }
}
