using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Shared.Enumerations;

namespace Plugins.Pendant.Models {
    /// <summary>
    /// Profile that holds all of the mappings that are specific to a WHB04B pendant (gray or
    /// orange), including its jog mode switch.
    /// </summary>
    [Serializable]
    public class Whb04BPendantProfile : PendantProfile, IShuttleJogger, IAnalogAxisHolder, IButtonHolder, IJogModeSwitchHolder {
        /// <summary>
        /// The name of this profile.
        /// </summary>
        /// <remarks>All profile names need to be unique</remarks>
        private string _name;

        private double _encoderFullSpeedValue;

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
                if (_name == value) return;

                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public override PendantProfile DeepClone() {
            return new Whb04BPendantProfile(this);
        }

        public override PendantProfile DeepCloneWithNewId(int newId) {
            return new Whb04BPendantProfile(newId, this);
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
        /// Maps each position of the jog mode switch to the change it makes.
        /// </summary>
        public Dictionary<PendantControl, JogModeSwitchFunction> JogModeMapping { get; }

        /// <summary>
        /// Holds all of the analog axis mappings.
        /// </summary>
        public List<AnalogAxisPendantFunction> AnalogAxisMappings { get; }

        public short LeftThumbDeadZone { get; }

        public short RightThumbDeadZone { get; }

        /// <summary>
        /// List of button mappings for the pendant's hotkeys.
        /// </summary>
        public List<ButtonFunction> ButtonShortcuts { get; set; }

        /// <summary>
        /// Modifier mappings to use while inside of the given module.
        /// </summary>
        public List<ModifierMapping> Modifiers { get; set; }

        /// <summary>
        /// A list of PIDs and VIDs that this profile is valid for.
        /// </summary>
        public List<DeviceId> DevicesSupported { get; set; }

        /// <summary>
        /// The encoder value at which we are considered at a full speed increment.
        /// </summary>
        public double EncoderFullSpeedValue {
            get { return _encoderFullSpeedValue; }

            set {
                if (Math.Abs(_encoderFullSpeedValue - value) < CommonSharedConstants.DoubleValueDifference) return;

                _encoderFullSpeedValue = value;
                RaisePropertyChanged("EncoderFullSpeedValue");
            }
        }

        /// <inheritdoc />
        public PendantJogMode SupportedJogModes { get; } = PendantJogMode.Mpg | PendantJogMode.Continuous | PendantJogMode.Step;

        /// <summary>
        /// Creates a profile for the given module types.
        /// </summary>
        /// <param name="id">The unique identifier</param>
        /// <param name="suppModules">The supported modules</param>
        /// <param name="devType">The Pendant Device Type</param>
        public Whb04BPendantProfile(int id, ModuleType suppModules = ModuleType.All, PendantInputType devType = PendantInputType.Whb04BGray) {
            Id = id;
            DeviceType = devType;
            SupportedModules = suppModules;
            _name = string.Empty;
            _encoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerDefault;
            DevicesSupported = new List<DeviceId>();
            ButtonShortcuts = new List<ButtonFunction>();
            Modifiers = new List<ModifierMapping>();
            MpgJogMappings = new List<AxisMinMaxFunction>();
            StepJogMappings = new Dictionary<PendantControl, ActionMappingPair>();
            ContJogMappings = new Dictionary<PendantControl, ActionMappingPair>();
            JogModeMapping = new Dictionary<PendantControl, JogModeSwitchFunction>();
            AnalogAxisMappings = new List<AnalogAxisPendantFunction>();
        }

        /// <summary>
        /// Used in creating a Deep Clone
        /// </summary>
        /// <param name="obj">The object to deep clone from</param>
        private Whb04BPendantProfile(Whb04BPendantProfile obj) {
            Id = obj.Id;
            DeviceType = obj.DeviceType;
            SupportedModules = obj.SupportedModules;

            _name = obj._name;
            _encoderFullSpeedValue = obj._encoderFullSpeedValue;

            DevicesSupported = new List<DeviceId>(obj.DevicesSupported.Select(x => x.DeepClone()));
            ButtonShortcuts = new List<ButtonFunction>(obj.ButtonShortcuts.Select(x => x.DeepClone()));
            Modifiers = new List<ModifierMapping>(obj.Modifiers.Select(x => x.DeepClone()));
            MpgJogMappings = new List<AxisMinMaxFunction>(obj.MpgJogMappings.Select(x => x.DeepClone()));
            StepJogMappings = new Dictionary<PendantControl, ActionMappingPair>(obj.StepJogMappings);
            ContJogMappings = new Dictionary<PendantControl, ActionMappingPair>(obj.ContJogMappings);
            JogModeMapping = new Dictionary<PendantControl, JogModeSwitchFunction>(obj.JogModeMapping);
            AnalogAxisMappings = new List<AnalogAxisPendantFunction>(obj.AnalogAxisMappings.Select(x => x.DeepClone()));
        }

        /// <summary>
        /// Used in creating a Deep Clone
        /// </summary>
        /// <param name="id">The id to give to this value</param>
        /// <param name="obj">The object to deep clone from</param>
        private Whb04BPendantProfile(int id, Whb04BPendantProfile obj) : this(obj) { Id = id; }
    }
}
