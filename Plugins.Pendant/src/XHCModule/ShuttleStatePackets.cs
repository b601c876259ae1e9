/*
 * Defines the decoded input state for three pendant kinds: WHB04L, and the gray and orange
 * modifications of WHB04B. Each constructor records the buttons, the switch positions and the
 * signed encoder velocity, and stamps DeviceModel; no member changes these values afterwards.
 * GetHashCode starts from the 32-bit FNV offset basis and, field by field, multiplies by the FNV
 * prime and then XORs in the field's hash. Every typed Equals compares only the two hash codes, so
 * two packets count as equal exactly when their hashes match.
 */
using System;

namespace Plugins.Pendant.XHCModule
{
    /// <summary>
    /// All four values are private fields with getters only, so a packet is fixed once built; every
    /// constructor argument defaults to None or zero.
    /// </summary>
    public class WHB04LStatePacket : ShuttleStatePacket, System.IEquatable<WHB04LStatePacket>
    {
        private WHBPendantControl _firstButton;
        private WHBPendantControl _secondButton;
        private WHBPendantControl _switchPosition;
        /// <summary>
        /// Range is -128 to 127, as sbyte; the value is stored as given.
        /// </summary>
        private sbyte _encoderVelocity;

        public sbyte EncoderVelocity
        {
            get
            {
                return this._encoderVelocity;
            }
        }
        public WHBPendantControl SwitchPosition
        {
            get
            {
                return this._switchPosition;
            }
        }
        public WHBPendantControl SecondButton
        {
            get
            {
                return this._secondButton;
            }
        }
        public WHBPendantControl FirstButton
        {
            get
            {
                return this._firstButton;
            }
        }

        public WHB04LStatePacket(WHBPendantControl firstButton = WHBPendantControl.None, WHBPendantControl secondButton = WHBPendantControl.None, WHBPendantControl switchPosition = WHBPendantControl.None, sbyte encoderVelocity = 0)
        {
            this._firstButton = firstButton;
            this._secondButton = secondButton;
            this._switchPosition = switchPosition;
            this._encoderVelocity = encoderVelocity;

            // DeviceModel is inherited from ShuttleStatePacket and is left out of the hash, so it
            // plays no part in equality.
            this.DeviceModel = XhcDevice.Whb04L;
        }

        public override int GetHashCode()
        {
            int result;
            unchecked
            {
                // 2166136261 does not fit in an int; inside unchecked the cast wraps it to
                // -2128831035, and each multiply below may overflow and wrap rather than throw.
                result = (int)2166136261;
                // Field order matters: each step multiplies the running value before XOR-ing the
                // next field, so swapping two fields changes the result.
                result = (result * 16777619) ^ this._firstButton.GetHashCode();
                result = (result * 16777619) ^ this._secondButton.GetHashCode();
                result = (result * 16777619) ^ this._switchPosition.GetHashCode();
                result = (result * 16777619) ^ this._encoderVelocity.GetHashCode();
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            // Null or any other type fails the is test, so only another WHB04LStatePacket reaches
            // the hash comparison.
            return obj is WHB04LStatePacket && Equals((WHB04LStatePacket)obj);
        }

        public bool Equals(WHB04LStatePacket device)
        {
            if (device != null)
            {
                // Equality is decided by the hash alone; the individual fields are never compared
                // directly.
                return GetHashCode().Equals(device.GetHashCode());
            }

            return false;
        }
    }
    /// <summary>
    /// Same shape as the orange packet but with the WHB04B button and switch enums; Modification is
    /// fixed to Gray, which sets it apart from the orange packet even though both report
    /// XhcDevice.Whb04B.
    /// </summary>
    public class Whb04BGrayStatePacket : ShuttleStatePacket, System.IEquatable<Whb04BGrayStatePacket>
    {

        public Whb04BModification Modification { get; }
        public WHB04BPendantControl FirstButton { get; }
        public WHB04BPendantControl SecondButton { get; }
        public sbyte EncoderVelocity { get; }
        public WHB04BSwitchControl AxisSwitchPosition { get; }
        public WHB04BSwitchControl JogModeSwitchPosition { get; }

        /// <summary>
        /// The jog mode switch comes before the axis switch in the parameter list, so positional
        /// callers must pass them in that order.
        /// </summary>
        public Whb04BGrayStatePacket(WHB04BPendantControl firstButton = WHB04BPendantControl.None
            , WHB04BPendantControl secondButton = WHB04BPendantControl.None,
            WHB04BSwitchControl jogModeSwitchPosition = WHB04BSwitchControl.Unknown
            , WHB04BSwitchControl axisSwitchPosition = WHB04BSwitchControl.Unknown,
            sbyte encoderVelocity = 0)
        {
            this.Modification = Whb04BModification.Gray;
            this.FirstButton = firstButton;
            this.SecondButton = secondButton;

            this.AxisSwitchPosition = axisSwitchPosition;
            this.JogModeSwitchPosition = jogModeSwitchPosition;
            this.EncoderVelocity = encoderVelocity;

            this.DeviceModel = XhcDevice.Whb04B;
        }

        public override int GetHashCode()
        {
            int result;
            unchecked
            {
                result = (int)2166136261;
                // Modification is the same for every instance of this class, so it only adds a
                // fixed first step to the hash.
                result = (result * 16777619) ^ Modification.GetHashCode();
                result = (result * 16777619) ^ FirstButton.GetHashCode();
                result = (result * 16777619) ^ SecondButton.GetHashCode();
                result = (result * 16777619) ^ AxisSwitchPosition.GetHashCode();
                result = (result * 16777619) ^ JogModeSwitchPosition.GetHashCode();
                result = (result * 16777619) ^ EncoderVelocity.GetHashCode();
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            // as yields null for null or for another type, and the && then returns false without
            // calling the typed overload.
            Whb04BGrayStatePacket device = obj as Whb04BGrayStatePacket;
            return device != null && Equals(device);
        }

        public bool Equals(Whb04BGrayStatePacket device)
        {
            if (device != null)
            {
                return GetHashCode().Equals(device.GetHashCode());
            }

            return false;
        }
    }
    /// <summary>
    /// Orange variant of the WHB04B packet: its buttons and both switches use orange-specific
    /// enums, and Modification is fixed to Orange while DeviceModel is still XhcDevice.Whb04B.
    /// </summary>
    public class Whb04BOrangeStatePacket : ShuttleStatePacket, System.IEquatable<Whb04BOrangeStatePacket>
    {

        public Whb04BModification Modification { get; }
        public Whb04BOrangePendantButton FirstButton { get; }
        public Whb04BOrangePendantButton SecondButton { get; }
        public sbyte EncoderVelocity { get; }
        public Whb04BOrangeAxisSwitch AxisSwitchPosition { get; }
        public Whb04BOrangeJogModeSwitch JogModeSwitchPosition { get; }

        public Whb04BOrangeStatePacket(Whb04BOrangePendantButton firstButton = Whb04BOrangePendantButton.None
            , Whb04BOrangePendantButton secondButton = Whb04BOrangePendantButton.None,
            Whb04BOrangeJogModeSwitch jogModeSwitchPosition = Whb04BOrangeJogModeSwitch.Unknown
            , Whb04BOrangeAxisSwitch axisSwitchPosition = Whb04BOrangeAxisSwitch.Unknown,
            sbyte encoderVelocity = 0)
        {
            this.Modification = Whb04BModification.Orange;
            this.FirstButton = firstButton;
            this.SecondButton = secondButton;

            this.AxisSwitchPosition = axisSwitchPosition;
            this.JogModeSwitchPosition = jogModeSwitchPosition;
            this.EncoderVelocity = encoderVelocity;

            this.DeviceModel = XhcDevice.Whb04B;
        }

        public override int GetHashCode()
        {
            int result;
            unchecked
            {
                result = (int)2166136261;
                // Same field order as the gray packet; Equals(object) rejects a gray packet before
                // any hashes are compared.
                result = (result * 16777619) ^ Modification.GetHashCode();
                result = (result * 16777619) ^ FirstButton.GetHashCode();
                result = (result * 16777619) ^ SecondButton.GetHashCode();
                result = (result * 16777619) ^ AxisSwitchPosition.GetHashCode();
                result = (result * 16777619) ^ JogModeSwitchPosition.GetHashCode();
                result = (result * 16777619) ^ EncoderVelocity.GetHashCode();
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            Whb04BOrangeStatePacket device = obj as Whb04BOrangeStatePacket;
            return device != null && Equals(device);
        }

        public bool Equals(Whb04BOrangeStatePacket device)
        {
            if (device != null)
            {
                // As in the other packets, equal hashes are taken as equal state.
                return GetHashCode().Equals(device.GetHashCode());
            }

            return false;
        }
    }
}
