using System.Runtime.Serialization;
using Shared.Enumerations;

namespace Shared.Models
{
    /// <summary>
    /// An event of a plug-in, with the request or action it carries, if any.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ControlAction))]
    [KnownType(typeof(PluginAvailableControlsRequest))]
    [KnownType(typeof(ControlsSubscriptionPackage))]
    public class PluginState
    {
        [DataMember]
        public PluginEventType PluginEvent { get; private set; }

        [DataMember]
        public object Payload { get; private set; }

        public PluginState(PluginEventType pluginEvent, object payload = null)
        {
            PluginEvent = pluginEvent;
            Payload = payload;
        }
    }

    /// <summary>
    /// A plug-in event as the plug-in host sends it to the Ui, with the plug-in that raised it.
    /// </summary>
    [DataContract]
    public class PluginEventContext
    {
        [DataMember]
        public string PluginGUID { get; set; }

        [DataMember]
        public string PluginVersion { get; set; }

        [DataMember]
        public string PluginName { get; set; }

        [DataMember]
        public PluginState PluginState { get; set; }
    }

    /// <summary>
    /// Asks the host for the control actions of one control type and module.
    /// </summary>
    [DataContract]
    public class PluginAvailableControlsRequest
    {
        [DataMember]
        public PMControlType ControlTypeNeeded { get; private set; }

        [DataMember]
        public ModuleType ModuleNeeded { get; private set; }

        public PluginAvailableControlsRequest(PMControlType controlTypeNeeded, ModuleType moduleNeeded)
        {
            ControlTypeNeeded = controlTypeNeeded;
            ModuleNeeded = moduleNeeded;
        }
    }

    /// <summary>
    /// The controls a plug-in wants updates for; empty means all it may use.
    /// </summary>
    [DataContract]
    public class ControlsSubscriptionPackage
    {
        [DataMember]
        public CompositeID[] Data { get; private set; }

        public ControlsSubscriptionPackage(CompositeID[] data)
        {
            Data = data ?? new CompositeID[0];
        }
    }
}
