/*
 * Data contracts for a set of host parameter key/value pairs. The parameter fields are private and
 * read-only from outside, and are set through the constructor.
 */
using Shared.Enumerations;
using System.Runtime.Serialization;

namespace Shared.Models
{
    [DataContract()]
    public class VisualStatePackage
    {
        /// <summary>
        /// Data is stored as given and may be null.
        /// </summary>
        [DataMember()]
        public VisualStateParameter[] Data { get; set; }

        public VisualStatePackage(VisualStateParameter[] data)
        {
            Data = data;
        }
    }

    [DataContract()]
    public class VisualStateParameter
    {
        /// <summary>
        /// The DataMember attribute is on the private fields rather than the read-only properties,
        /// so the serializer reads and writes the fields directly.
        /// </summary>
        [DataMember()]
        private HostParameter _parameterKey;
        public HostParameter ParameterKey
        {
            get { return _parameterKey; }
        }

        [DataMember()]
        private string _parameterValue;
        public string ParameterValue
        {
            get { return _parameterValue; }
        }

        public VisualStateParameter(HostParameter parameterKey, string parameterValue)
        {
            _parameterKey = parameterKey;
            _parameterValue = parameterValue;
        }
    }
}
