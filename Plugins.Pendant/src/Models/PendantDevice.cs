/*
 * Describes a USB device by interface path, input type, name, vendor/product IDs and an untyped
 * handle to the device object. Equality and hashing use only the interface path, so two instances
 * with the same path compare equal whatever their other fields hold. A deep clone copies the
 * descriptive fields but sets the handle to null, so a copy can be stored in settings without
 * holding the device. Device is marked IgnoreDataMember to keep it out of data-contract
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using HidSharp;
using Common.Cloneable;
using Shared.Enumerations;

namespace Plugins.Pendant.Models
{
    /// <summary>
    /// Encapsulates a device that resides on a USB port
    /// </summary>
    public class PendantDevice : IEquatable<PendantDevice>, IDeepCloneable<PendantDevice>
    {
        #region Members

        private String _interfacePath;
        private PendantInputType _type;
        private String _name;
        private DeviceId _deviceID;
        /// <summary>
        /// Untyped handle to the opened device; never copied by DeepClone.
        /// </summary>
        private Object _device;

        #endregion

        #region Properties

        public DeviceId DeviceID
        {
            get
            {
                return _deviceID;
            }
            set
            {
                _deviceID = value;
            }
        }

        public String InterfacePath
        {
            get
            {
                return _interfacePath;
            }
            set
            {
                _interfacePath = value;
            }
        }

        [IgnoreDataMember]
        public Object Device
        {
            get
            {
                return _device;
            }
            set
            {
                _device = value;
            }
        }

        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public PendantInputType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        #endregion

        #region IDeepCloneable Implementation

        /// <summary>
        /// A parameterless constructor, used by SystemSettings for its default device; every field
        /// keeps its default value.
        /// </summary>
        public PendantDevice()
        {
        }

        public PendantDevice(String interfacePath, PendantInputType type, String name, DeviceId deviceID, Object deviceObject)
        {
            _interfacePath = interfacePath;
            _type = type;
            _name = name;
            _deviceID = deviceID;
            _device = deviceObject;
        }

        /// <summary>
        /// Private copy constructor behind DeepClone.
        /// </summary>
        private PendantDevice(PendantDevice obj)
        {
            _interfacePath = obj._interfacePath;
            _type = obj._type;
            _name = obj._name;
            // Rebuilt from both numbers, so the clone has its own ID value with the same vendor
            // and product.
            _deviceID = new DeviceId(obj._deviceID.Vid, obj._deviceID.Pid);
            // The handle is not carried over; a clone describes the device but does not refer to
            // it.
            _device = null;
        }

        public PendantDevice DeepClone()
        {
            return new PendantDevice(this);
        }

        public override int GetHashCode()
        {
            // Only the interface path is hashed, which keeps the hash consistent with Equals.
            return _interfacePath.GetHashCode();
        }

        #endregion

        public override bool Equals(object obj)
        {
            // Any object that is not a PendantDevice becomes null and compares unequal.
            return Equals((obj as PendantDevice));
        }

        public bool Equals(PendantDevice obj)
        {
            // Compares through GetHashCode, so only InterfacePath matters; Type, Name, DeviceID
            // and Device are ignored.
            return (obj == null) ? false : (obj.GetHashCode() == this.GetHashCode());
        }

        public override string ToString()
        {
            // Lists the interface path and input type, not the name or the IDs.
            return String.Format("Pendant device: {0}, {1}", this._interfacePath, this._type);
        }
    }
}
