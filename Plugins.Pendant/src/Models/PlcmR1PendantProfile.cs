using System;
using System.Collections.Generic;
using System.Linq;
using Plugins.Pendant.Abstract;
using Shared.Enumerations;

namespace Plugins.Pendant.Models {
    /// <summary>
    /// Profile that holds all of the mappings that are specific to an PLCM R1 pendant.
    /// </summary>
    [Serializable]
    public class PlcmR1PendantProfile : PendantProfile, IShuttleJogger, IButtonHolder, IAnalogAxisHolder {
        /// <summary>
        /// The name of this profile.
        /// </summary>
        /// <remarks>All profile names need to be unique</remarks>
        private string _name;

        /// <summary>
        /// Identity fields are get-only, so a different Id requires DeepCloneWithNewId.
        /// </summary>
        public override int Id { get; }

        public override ModuleType SupportedModules { get; }

        public override PendantInputType DeviceType { get; }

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
            return new PlcmR1PendantProfile(this);
        }

        public override PendantProfile DeepCloneWithNewId(int id) {
            return new PlcmR1PendantProfile(id, this);
        }

        /// <summary>
        /// MPG jog mappings to use while inside of the given module.
        /// </summary>
        public List<AxisMinMaxFunction> MpgJogMappings { get; set; }

        /// <summary>
        /// Step Jog mappings to use while inside of the given module.
        /// </summary>
        public Dictionary<PendantControl, ActionMappingPair> StepJogMappings { get; set; }

        /// <summary>
        /// Cont Jog Mappings to use while inside of the given module.
        /// </summary>
        public Dictionary<PendantControl, ActionMappingPair> ContJogMappings { get; set; }

        /// <summary>
        /// Holds all of the analog axis mappings (Used for a variety of modules).
        /// </summary>
        public List<AnalogAxisPendantFunction> AnalogAxisMappings { get; }

        /// <summary>
        /// The size of of the deadzone for the left thumbstick.
        /// </summary>
        public short LeftThumbDeadZone { get; }

        /// <summary>
        /// The size of of the deadzone for the right thumbstick.
        /// </summary>
        public short RightThumbDeadZone { get; }

        /// <summary>
        /// List of button mappings for the pendant's hotkeys.
        /// </summary>
        public List<ButtonFunction> ButtonShortcuts { get; set; }

        /// <summary>
        /// Modifier mappings to use while inside of the given module.
        /// </summary>
        public List<ModifierMapping> Modifiers { get; set; }

        /// <inheritdoc />
        public PendantJogMode SupportedJogModes { get; } = PendantJogMode.Mpg | PendantJogMode.Continuous | PendantJogMode.Step;

        /// <summary>
        /// Creates a profile for the given module types.
        /// </summary>
        /// <param name="id">The identifier to give this profile</param>
        /// <param name="supportedModules">The supported modules</param>
        /// <param name="type">the pendant device type</param>
        public PlcmR1PendantProfile(int id, ModuleType supportedModules = ModuleType.All, PendantInputType type = PendantInputType.PlPendant) {
            // Every collection is created here, so the copy constructor can enumerate them without
            // null checks.
            Id = id;
            SupportedModules = supportedModules;
            DeviceType = type;
            _name = string.Empty;
            MpgJogMappings = new List<AxisMinMaxFunction>();
            StepJogMappings = new Dictionary<PendantControl, ActionMappingPair>();
            ContJogMappings = new Dictionary<PendantControl, ActionMappingPair>();
            ButtonShortcuts = new List<ButtonFunction>();
            Modifiers = new List<ModifierMapping>();
            AnalogAxisMappings = new List<AnalogAxisPendantFunction>();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="obj">The object to copy</param>
        private PlcmR1PendantProfile(PlcmR1PendantProfile obj) {
            Id = obj.Id;
            SupportedModules = obj.SupportedModules;
            DeviceType = obj.DeviceType;
            _name = obj._name;
            MpgJogMappings = new List<AxisMinMaxFunction>(obj.MpgJogMappings.Select(x => x.DeepClone()));

            StepJogMappings = new Dictionary<PendantControl, ActionMappingPair>();
            // The indexer assignment copies the key/value references, so each ActionMappingPair
            // instance is shared between the source and the clone.
            foreach (var kvp in obj.StepJogMappings) StepJogMappings[kvp.Key] = kvp.Value;


            ContJogMappings = new Dictionary<PendantControl, ActionMappingPair>();
            foreach (var kvp in obj.ContJogMappings) ContJogMappings[kvp.Key] = kvp.Value;

            // Button, modifier and analog-axis mappings are cloned item by item, so the copies are
            // independent of the source.
            ButtonShortcuts = new List<ButtonFunction>(obj.ButtonShortcuts.Select(x => x.DeepClone()));
            Modifiers = new List<ModifierMapping>(obj.Modifiers.Select(x => x.DeepClone()));
            AnalogAxisMappings = new List<AnalogAxisPendantFunction>(obj.AnalogAxisMappings.Select(x => x.DeepClone()));
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="obj">The object to copy</param>
        /// <param name="id">The identifier to use</param>
        private PlcmR1PendantProfile(int id, PlcmR1PendantProfile obj) : this(obj) { Id = id; }
    }
}
