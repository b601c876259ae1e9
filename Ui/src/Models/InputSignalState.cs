/*
 * Holds the live state of one input signal in one of two modes, fixed by the constructor: digital,
 * identified by a SignalDescriptor and carrying an on/off flag, or analog, identified by a pin
 * number and carrying a double value. Setting the value that belongs to the other mode throws.
 * Value setters raise PropertyChanged only on a real change. Equality follows the mode's identity
 * (descriptor or pin), not the current value, so PassValues can copy fresh readings onto the
 * matching existing instance and bound views update.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ui.XmlConfiguration.Models;

using Common.Helpers.Methods;

namespace Ui.Models
{
    public class InputSignalState : INotifyPropertyChanged, IEquatable<InputSignalState>
    {
        private bool _isActive;
        private double _analogValue;
        private SignalDescriptor _descriptor;
        /// <summary>
        /// Digital states store -1 here; the pin only means something when _isAnalog is true.
        /// </summary>
        private readonly int _analogPinId;
        /// <summary>
        /// Fixed at construction, so the mode never changes during the object's lifetime.
        /// </summary>
        private readonly bool _isAnalog;

        /// <summary>
        /// Digital mode has no pin, so _analogPinId is -1 and _analogValue stays 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InputSignalState(SignalDescriptor descriptor, bool isActive)
        {
            _descriptor = descriptor;
            _analogPinId = -1;
            _isAnalog = false;
            _isActive = isActive;
        }

        /// <summary>
        /// Analog mode has no descriptor, and _isActive stays false for good because the IsActive
        /// setter throws in this mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InputSignalState(int analogPinId, double analogValue)
        {
            _descriptor = null;
            _analogPinId = analogPinId;
            _isAnalog = true;
            _analogValue = analogValue;
            _isActive = false;
        }

        public SignalDescriptor Descriptor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _descriptor;

            // Raises PropertyChanged on every assignment, even when PassValues assigns the same
            // descriptor again.
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _descriptor = value;
                OnPropertyChanged(nameof(Descriptor));
            }
        }

		public int AnalogPinId
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => _analogPinId;
		}

		public bool IsAnalog
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => _isAnalog;
		}

        public bool IsActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isActive;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (IsAnalog)
                    throw new InvalidOperationException("Cannot set digital activation on an analog input");

                if (_isActive == value)
                    return;

                _isActive = value;
                OnPropertyChanged(nameof(IsActive));
            }
        }

        public double AnalogValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _analogValue;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!IsAnalog)
                    throw new InvalidOperationException("Cannot set analog activation value on a digital input");

                // Returns early when IsApproximatelyEqual reports a match, so near-identical
                // readings raise no notification.
                if (_analogValue.IsApproximatelyEqual(value))
                    return;

                _analogValue = value;
                OnPropertyChanged(nameof(AnalogValue));
            }
        }

        /// <summary>
        /// For analog pin 3 this yields "Analog signal from pin 3". For digital states it uses the
        /// descriptor's Description unless that is null or empty, and otherwise the peripheral
        /// display name.
        /// </summary>
        public string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (IsAnalog)
                    return $"Analog signal from pin {AnalogPinId}";
                if (!String.IsNullOrEmpty(Descriptor.Description))
                    return Descriptor.Description;
                return Descriptor.PeriphInfo.DisplayName;
            }
        }

        /// <summary>
        /// Copies state only from a signal equal to this one, meaning the same mode and the same
        /// pin or descriptor. Otherwise it returns false and changes nothing. Equality guarantees
        /// matching IsAnalog, so the mode-specific setter below never throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool PassValues(InputSignalState signal)
        {
            if (signal == null) return false;
            if (!Equals(signal)) return false;

            Descriptor = signal.Descriptor;

            if (!IsAnalog)
                IsActive = signal.IsActive;
            else
                AnalogValue = signal.AnalogValue;

            return true;
        }

		/// <summary>
		/// Ignores IsActive and AnalogValue, so two states for the same pin with different readings
		/// are equal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(InputSignalState other)
		{
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (IsAnalog != other.IsAnalog)
                return false;

            return IsAnalog ? (AnalogPinId == other.AnalogPinId) : Descriptor.Equals(other.Descriptor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact type match keeps a derived instance from ever equalling a base one.
			return obj.GetType() == GetType() && Equals((InputSignalState) obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			// For a digital state this is the descriptor hash XOR -1. For an analog state it is 0
			// XOR the pin, so pin 5 hashes to 5.
			return (Descriptor != null ? Descriptor.GetHashCode() : 0) ^ AnalogPinId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator ==(InputSignalState left, InputSignalState right)
		{
			// Static object.Equals handles nulls first, then dispatches to the overridden
			// Equals(object).
			return Equals(left, right);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator !=(InputSignalState left, InputSignalState right)
		{
			return !Equals(left, right);
		}

		public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propertyName)
        {
	        // Copying the delegate to a local first keeps the null check and the invoke on the
	        // same delegate if a handler unsubscribes meanwhile.
	        var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
