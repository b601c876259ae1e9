using System.Runtime.Serialization;
using Common.Collections;
using Shared.Enumerations;

namespace Shared.Models
{
    /// <summary>
    /// Describes a control action the host offers, with the module it needs and how a shortcut
    /// triggers it. The host sets ID when it hands the entry out.
    /// </summary>
    [DataContract]
    public class ControlActionData
    {
        [DataMember]
        public CompositeID ID { get; set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string Description { get; private set; }

        [DataMember]
        public ControlActionFilter Filter { get; private set; }

        [DataMember]
        public ModuleType ModuleRequired { get; private set; }

        [DataMember]
        public ShortcutActionType ActionType { get; private set; }

        public ControlActionData(string name, string description, ControlActionFilter filter, ModuleType moduleRequired, ShortcutActionType actionType)
        {
            Name = name;
            Description = description;
            Filter = filter;
            ModuleRequired = moduleRequired;
            ActionType = actionType;
        }
    }

    /// <summary>
    /// The control actions the host sends to a plug-in.
    /// </summary>
    [DataContract]
    public class ControlActionsPackage
    {
        [DataMember]
        public ControlActionData[] Data { get; private set; }

        public ControlActionsPackage(ControlActionData[] data)
        {
            Data = data;
        }
    }
}
