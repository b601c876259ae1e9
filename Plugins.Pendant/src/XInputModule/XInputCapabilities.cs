/*
 * Capabilities layout set by explicit byte offsets: type at 0, subtype at 1, 16-bit flags at 2,
 * gamepad at 4 and vibration at 16, which gives the gamepad bytes 4 to 15.
 */
using System.Runtime.InteropServices;

namespace Plugins.Pendant.XInputModule {
    [StructLayout(LayoutKind.Explicit)]
    public struct XInputCapabilities {
        [MarshalAs(UnmanagedType.I1)]
        [FieldOffset(0)]
        private byte Type;

        [MarshalAs(UnmanagedType.I1)]
        [FieldOffset(1)]
        public byte SubType;

        [MarshalAs(UnmanagedType.I2)]
        [FieldOffset(2)]
        public short Flags;

        [FieldOffset(4)]
        public XInputGamepad Gamepad;

        /// <summary>
        /// Vibration holds two 16-bit speeds, so the struct ends at byte 20.
        /// </summary>
        [FieldOffset(16)]
        public XInputVibration Vibration;
    }
}
