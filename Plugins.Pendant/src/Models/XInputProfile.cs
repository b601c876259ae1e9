using System;
using System.Collections.Generic;
using System.Linq;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Shared.Enumerations;

namespace Plugins.Pendant.Models {
    /// <summary>
    /// Holds the profile for the XInput pendants.
    /// </summary>
    [Serializable]
    public class XInputProfile : PendantProfile, IButtonHolder, IGamepadJogger, IAnalogAxisHolder {
        /// <summary>
        /// The name of this profile.
        /// </summary>
        /// <remarks>All profile names need to be unique</remarks>
        private string _name;

        /// <summary>
        /// List of button mappings for handling XInput buttons.
        /// </summary>
        public List<ButtonFunction> ButtonShortcuts { get; set; }

        /// <summary>
        /// Modifier mappings to use while inside of the profile.
        /// </summary>
        public List<ModifierMapping> Modifiers { get; set; }

        /// <summary>
        /// Holds all of the analog axis mappings.
        /// </summary>
        public List<AnalogAxisPendantFunction> AnalogAxisMappings { get; }

        /// <summary>
        /// Holds the mappings for our jog functions.
        /// </summary>
        public Dictionary<ControlCombination, ActionMappingPair> StickMapping { get; }

        /// <summary>
        /// Identity fields are get-only and are set only by the constructors.
        /// </summary>
        public override int Id { get; }

        public override PendantInputType DeviceType { get; }

        public override ModuleType SupportedModules { get; }

        /// <summary>
        /// The name of this profile.
        /// </summary>
        /// <remarks>All profile names need to be unique</remarks>
        public override string Name {
            get { return _name; }

            set {
                // Assigning an unchanged name raises no notification.
                if (_name == value) return;

                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public override PendantProfile DeepClone() {
            return new XInputProfile(this);
        }

        public override PendantProfile DeepCloneWithNewId(int id) {
            return new XInputProfile(id, this);
        }

        /// <summary>
        /// The device ids of the devices/controllers that this profile is designed for use with.
        /// </summary>
        public List<DeviceId> DevicesSupported { get; set; }

        /// <summary>
        /// Holds a list of all Axis shortcuts
        /// </summary>
        public List<AxisShortcutRates> AxisShortcuts { get; set; }

        /// <summary>
        /// The amount in which the left stick must be moved in order to start registering jogs.
        /// </summary>
        public short LeftThumbDeadZone { get; set; } = PluginConstants.XInputLeftThumbDeadZone;

        /// <summary>
        /// The amount in which the right stick must be moved in order to start registering jogs.
        /// </summary>
        public short RightThumbDeadZone { get; set; } = PluginConstants.XInputRightThumbDeadZone;

        /// <summary>
        /// Creates an XInput profile
        /// </summary>
        /// <param name="id">The id</param>
        /// <param name="supportedModules">The Supported Modules</param>
        /// <param name="type">The type of device</param>
        public XInputProfile(int id, ModuleType supportedModules = ModuleType.All, PendantInputType type = PendantInputType.XInput) {
            Id = id;
            DeviceType = type;
            SupportedModules = supportedModules;
            _name = string.Empty;
            DevicesSupported = new List<DeviceId>();
            Modifiers = new List<ModifierMapping>();
            ButtonShortcuts = new List<ButtonFunction>();
            AxisShortcuts = new List<AxisShortcutRates>();
            AnalogAxisMappings = new List<AnalogAxisPendantFunction>();
            // StickMapping is get-only and is created here, so callers can change its entries but
            // can never replace it or make it null.
            StickMapping = new Dictionary<ControlCombination, ActionMappingPair>();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="obj">The object to copy</param>
        private XInputProfile(XInputProfile obj) {
            Id = obj.Id;
            DeviceType = obj.DeviceType;
            SupportedModules = obj.SupportedModules;
            _name = obj._name;
            // List mappings are cloned item by item, so a clone's edits do not reach the source.
            DevicesSupported = new List<DeviceId>(obj.DevicesSupported.Select(x => x.DeepClone()));
            Modifiers = new List<ModifierMapping>(obj.Modifiers.Select(x => x.DeepClone()));
            ButtonShortcuts = new List<ButtonFunction>(obj.ButtonShortcuts.Select(x => x.DeepClone()));
            AxisShortcuts = new List<AxisShortcutRates>(obj.AxisShortcuts.Select(x => x.DeepClone()));
            AnalogAxisMappings = new List<AnalogAxisPendantFunction>(obj.AnalogAxisMappings.Select(x => x.DeepClone()));

            StickMapping = new Dictionary<ControlCombination, ActionMappingPair>();
            // StickMapping copies only the key/value references, so each ActionMappingPair is
            // shared between the source and the clone.
            foreach (var kvp in obj.StickMapping)
                StickMapping[kvp.Key] = kvp.Value;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="id">The id</param>
        /// <param name="obj">The object to copy</param>
        private XInputProfile(int id, XInputProfile obj) : this(obj) { Id = id; }
    }
}
