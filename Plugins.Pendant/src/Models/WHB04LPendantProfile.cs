using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Shared.Enumerations;

namespace Plugins.Pendant.Models {
    /// <summary>
    /// Profile that holds all of the mappings that are specific to an WHB04L Pendant device.
    /// </summary>
    [Serializable]
    public class Whb04LPendantProfile : PendantProfile, IShuttleJogger, IAnalogAxisHolder, IButtonHolder {
        /// <summary>
        /// The name of this profile.
        /// </summary>
        /// <remarks>All profile names need to be unique</remarks>
        private string _name;

        /// <summary>
        /// Id, device type and supported modules are get-only, so they are fixed at construction;
        /// only the private copy constructors change them, which is how a clone can take a new Id.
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
                // The early return on an equal name keeps RaisePropertyChanged from firing when
                // nothing changed, so bound views do not refresh or loop on a same-value
                // assignment.
                if (_name == value) return;

                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public override PendantProfile DeepClone() {
            // The clone keeps the same Id, so the copy and the source still compare as the same
            // profile wherever the Id is used as the key.
            return new Whb04LPendantProfile(this);
        }

        public override PendantProfile DeepCloneWithNewId(int newId) {
            // The id-taking constructor runs the full copy first and then overwrites Id, so every
            // field except Id matches the source.
            return new Whb04LPendantProfile(newId, this);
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

        /// <summary>
        /// A list of PIDs and VIDs that this profile is valid for.
        /// </summary>
        public List<DeviceId> DevicesSupported { get; set; }

        private double _encoderFullSpeedValue;

        /// <summary>
        /// The encoder value at which we are considered at a full speed increment.
        /// </summary>
        public double EncoderFullSpeedValue {
            get { return _encoderFullSpeedValue; }

            set {
                // Values that differ by less than the shared tolerance count as equal and raise no
                // change notification; this stops float noise from tripping bindings.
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
        public Whb04LPendantProfile(int id, ModuleType suppModules = ModuleType.All, PendantInputType devType = PendantInputType.Whb04LPendant) {
            Id = id;
            DeviceType = devType;
            SupportedModules = suppModules;
            _name = string.Empty;
            // The default full-speed encoder value is 20 until a caller sets one.
            _encoderFullSpeedValue = PluginConstants.WhbEncoderSpeedDividerDefault;
            DevicesSupported = new List<DeviceId>();
            ButtonShortcuts = new List<ButtonFunction>();
            Modifiers = new List<ModifierMapping>();
            MpgJogMappings = new List<AxisMinMaxFunction>();
            StepJogMappings = new Dictionary<PendantControl, ActionMappingPair>();
            ContJogMappings = new Dictionary<PendantControl, ActionMappingPair>();
            AnalogAxisMappings = new List<AnalogAxisPendantFunction>();
        }

        /// <summary>
        /// Used in creating a Deep Clone
        /// </summary>
        /// <param name="obj">The object to deep clone from</param>
        private Whb04LPendantProfile(Whb04LPendantProfile obj) {
            Id = obj.Id;
            DeviceType = obj.DeviceType;
            SupportedModules = obj.SupportedModules;

            _name = obj._name;
            _encoderFullSpeedValue = obj._encoderFullSpeedValue;

            // The lists are rebuilt from per-item DeepClone calls, so editing a mapping in the
            // clone leaves the source profile unchanged.
            DevicesSupported = new List<DeviceId>(obj.DevicesSupported.Select(x => x.DeepClone()));
            ButtonShortcuts = new List<ButtonFunction>(obj.ButtonShortcuts.Select(x => x.DeepClone()));
            Modifiers = new List<ModifierMapping>(obj.Modifiers.Select(x => x.DeepClone()));
            MpgJogMappings = new List<AxisMinMaxFunction>(obj.MpgJogMappings.Select(x => x.DeepClone()));

            StepJogMappings = new Dictionary<PendantControl, ActionMappingPair>();

            // Both jog dictionaries copy only the key/value references, so each ActionMappingPair
            // is shared between the source and the clone. Add throws on a repeated key, but the
            // keys come from another dictionary and so are already distinct.
            foreach (var kvp in obj.StepJogMappings) {
                StepJogMappings.Add(kvp.Key, kvp.Value);
            }

            ContJogMappings = new Dictionary<PendantControl, ActionMappingPair>();

            foreach (var kvp in obj.ContJogMappings) {
                ContJogMappings.Add(kvp.Key, kvp.Value);
            }

            AnalogAxisMappings = new List<AnalogAxisPendantFunction>(obj.AnalogAxisMappings.Select(x => x.DeepClone()));
        }

        /// <summary>
        /// Used in creating a Deep Clone
        /// </summary>
        /// <param name="id">The id to give to this value</param>
        /// <param name="obj">The object to deep clone from</param>
        private Whb04LPendantProfile(int id, Whb04LPendantProfile obj) : this(obj) { Id = id; }
    }
}
