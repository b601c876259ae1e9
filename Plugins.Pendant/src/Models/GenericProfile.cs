using System;
using Plugins.Pendant.Abstract;
using Shared.Enumerations;

namespace Plugins.Pendant.Models
{
    /// <summary>
    /// Blank Profile.
    /// </summary>
    [Serializable]
    public class GenericProfile : PendantProfile {
        /// <summary>
        /// The name of this profile.
        /// </summary>
        /// <remarks>All profile names need to be unique</remarks>
        private string _name;

        /// <summary>
        /// Id, modules and device type are fixed at construction. The private copy constructors are
        /// the only place they are set from another instance.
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
                if (_name == value) return;

                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public override PendantProfile DeepClone() {
            // This profile has no mappings, so a clone copies only its identity fields and its
            // name.
            return new GenericProfile(this);
        }

        public override PendantProfile DeepCloneWithNewId(int id) {
            return new GenericProfile(id, this);
        }

        /// <summary>
        /// Creates a blank profile
        /// </summary>
        /// <param name="id">The id to assign to this profile</param>
        /// <param name="suppModules">The supported modules</param>
        /// <param name="devType">The Pendant Device Type</param>
        public GenericProfile(int id, ModuleType suppModules = ModuleType.All, PendantInputType devType = PendantInputType.Unknown) {
            Id = id;
            DeviceType = devType;
            SupportedModules = suppModules;
            _name = string.Empty;
        }

        /// <summary>
        /// Used in creating a Deep Clone
        /// </summary>
        /// <param name="obj">The object to deep clone from</param>
        private GenericProfile(GenericProfile obj) {
            Id = obj.Id;
            DeviceType = obj.DeviceType;
            SupportedModules = obj.SupportedModules;
            _name = obj.Name;
        }

        /// <summary>
        /// Used in creating a Deep Clone
        /// </summary>
        /// <param name="id">The id to assign to the fresh clone</param>
        /// <param name="obj">The object to deep clone from</param>
        private GenericProfile(int id, GenericProfile obj) {
            // This constructor repeats the field copy instead of chaining, so any new field has to
            // be added here as well as in the copy constructor.
            Id = id;
            DeviceType = obj.DeviceType;
            SupportedModules = obj.SupportedModules;
            _name = obj.Name;
        }
    }
}
