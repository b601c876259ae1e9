/*
 * An immutable value that pairs a USB vendor ID with a product ID. Equality and hashing use both
 * numbers, so two IDs match only when vendor and product both agree, and equal IDs hash alike for
 * use as dictionary keys.
 */
using Common.Cloneable;
using Shared.Enumerations;
using System;

namespace Plugins.Pendant.Models
{
    /// <summary>
    /// VID and PID of USB device. Vendor and Product IDs
    /// </summary>
    [Serializable]
    public struct DeviceId : IEquatable<DeviceId>, IDeepCloneable<DeviceId>
    {
        #region Constructor

        public DeviceId(int vid, int pid)
        {
            Vid = vid;
            Pid = pid;
        }

        #region IDeepCloneable implementation

        /// <summary>
        /// Copy constructor behind DeepClone; since both members are ints, it is a field-by-field
        /// copy.
        /// </summary>
        private DeviceId(DeviceId obj)
        {
            this.Vid = obj.Vid;
            this.Pid = obj.Pid;
        }
        public DeviceId DeepClone()
        {
            return new DeviceId(this);
        }
        #endregion IDeepCloneable implementation

        #endregion constructor

        #region Properties
        /// <summary>
        /// Get-only and set only by the constructors, so a value never changes after creation.
        /// </summary>
        public int Vid { get; }
        public int Pid { get; }
        #endregion Properties

        #region object overrides

        public override int GetHashCode()
        {
            // Combines both IDs by multiply and XOR, so swapping Vid and Pid usually changes the
            // hash. The unchecked lets the constant product wrap instead of being rejected as an
            // overflow.
            return (unchecked(-2128831035 * 16777619) ^ Vid.GetHashCode()) * 16777619 ^ Pid.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // A null or a boxed value of any other type compares unequal.
            return obj is DeviceId && Equals((DeviceId)obj);
        }

        public bool Equals(DeviceId device)
        {
            // Two IDs are equal when both their vendor and product IDs match.
            return Vid == device.Vid && Pid == device.Pid;
        }
        #endregion
    }
}
