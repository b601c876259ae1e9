/*
 * Holds one output signal's on/off state for UI binding, raising PropertyChanged when the
 * descriptor or active flag is set through the properties. Equality, hashing and the operators
 * depend on the descriptor only, so two instances with different IsActive values still compare
 * equal. PassValues relies on that: it copies another instance's values into this one only when
 * both describe the same signal.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ui.Models
{
    public class OutputSignalState : INotifyPropertyChanged, IEquatable<OutputSignalState>
    {
        private bool isActive;

        private XmlConfiguration.Models.SignalDescriptor descriptor;

        public XmlConfiguration.Models.SignalDescriptor Descriptor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return descriptor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                descriptor = value;
                // Raised on every assignment, even when the same descriptor is passed again,
                // unlike IsActive.
                OnPropertyChanged("Descriptor");
            }
        }

        public bool IsActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isActive;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Skipping equal values keeps bound views from getting redundant change
                // notifications.
                if (isActive != value)
                {
                    isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }

        public string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A null or empty description falls back to the peripheral's display name; no
                // change event is raised for this property.
                if (string.IsNullOrEmpty(Descriptor.Description))
                    return Descriptor.PeriphInfo.DisplayName;

                return Descriptor.Description;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OutputSignalState(XmlConfiguration.Models.SignalDescriptor descriptor, bool isActive)
        {
            // Fields are set directly, so construction raises no PropertyChanged.
            this.descriptor = descriptor;
            this.isActive = isActive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool PassValues(OutputSignalState other)
        {
            if (other == null)
                return false;

            // Returns false and changes nothing when the descriptors differ; a match always
            // re-raises Descriptor, and raises IsActive only if the flag actually changed.
            if (Equals(other))
            {
                Descriptor = other.Descriptor;
                IsActive = other.isActive;

                return true;
            }

            return false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(string propertyName)
        {
            // Copying to a local keeps a handler removed on another thread from becoming null
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(OutputSignalState other)
        {
            // The overloaded operator goes through static object.Equals, which returns false for a
            // null side without calling back into this method.
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Descriptor.Equals(other.Descriptor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires an exact type match, so a derived instance never equals a base one.
            if (obj.GetType() != GetType())
                return false;

            return Equals((OutputSignalState)obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Consistent with Equals, which compares descriptors only.
            if (Descriptor == null)
                return 0;

            return Descriptor.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(OutputSignalState left, OutputSignalState right)
        {
            // Resolves to static object.Equals, which handles nulls first and then calls the
            // virtual Equals override.
            return Equals(left, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(OutputSignalState left, OutputSignalState right)
        {
            return !Equals(left, right);
        }
    }
}
