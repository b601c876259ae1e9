using System;
using System.ComponentModel;
using Common.Cloneable;
using Plugins.Pendant.Models;
using Shared.Enumerations;

namespace Plugins.Pendant.Abstract
{
    /// <summary>
    /// Abstract base class for device-specific profiles
    /// </summary>
    [Serializable]
    public abstract class PendantProfile : IEquatable<PendantProfile>, IDeepCloneable<PendantProfile>, INotifyPropertyChanged
    {
        public abstract PendantProfile DeepClone();

        /// <summary>
        /// Creating clone of the object with new Id
        /// </summary> 
        public abstract PendantProfile DeepCloneWithNewId(int newId);

        /// <summary>
        /// Unique profile ID.
        /// </summary>
        public virtual int Id { get; }

        /// <summary>
        /// Type of pendant device
        /// </summary>
        public virtual PendantInputType DeviceType { get; }


        /// <summary>
        /// Supported modules by the device type
        /// </summary>
        public virtual ModuleType SupportedModules { get; }


        /// <summary>
        /// Device mapping profile name
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Equality compares hash codes only, so Id, DeviceType and SupportedModules decide it and
        /// Name does not.
        /// </summary>
        public bool Equals(PendantProfile other)
        {
            if (other == null) return false;
            return other.GetHashCode() == GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PendantProfile);
        }

        public override int GetHashCode()
        {
            // These are the 32-bit FNV prime and offset basis. Each step multiplies and then XORs,
            // and unchecked lets the product wrap instead of throwing.
            const int prime = 16777619;
            unchecked
            {
                var result = (int)2166136261;
                result = result * prime ^ Id.GetHashCode();
                result = result * prime ^ DeviceType.GetHashCode();
                result = result * prime ^ SupportedModules.GetHashCode();

                return result;
            }
        }

        /// <summary>
        /// Event raised when a property is changed on a component.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
