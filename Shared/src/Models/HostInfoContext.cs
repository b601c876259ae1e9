using System.Runtime.Serialization;
using Shared.Enumerations;

namespace Shared.Models
{
    /// <summary>
    /// A message from the host to a plug-in; InfoType tells which package Payload holds.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ControlActionsPackage))]
    [KnownType(typeof(VisualStatePackage))]
    [KnownType(typeof(ControlStatePackage))]
    public class HostInfoContext
    {
        [DataMember]
        public HostInfoType InfoType { get; private set; }

        [DataMember]
        public object Payload { get; private set; }

        public HostInfoContext(HostInfoType infoType, object payload)
        {
            InfoType = infoType;
            Payload = payload;
        }
    }
}
