namespace Ui.Models
{
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    using Common.ExtensionMethods;
    using Common.Helpers.Methods;

    /// <summary>
    ///     An operation result that only tells whether the operation succeeded, such as the forced config dump.
    /// </summary>
    [XmlRoot("operation_result")]
    public class OperationResult : OperationResultBase
    {
        /// <summary>
        ///     Gets or sets a value indicating whether the operation succeeded.
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        ///     Reads the operation type and the "result" element.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            var element = XElement.Load(reader);
            this.ReadOperationType(element);
            this.Result = HelperMethods.StringToBoolean(element.ElementOrEmpty("result").Value);
        }
    }
}
