/*
 * Defines an 8-byte keystroke record with fixed byte offsets, so each field keeps its exact
 * position when marshalled to or from native memory.
 */
using System.Runtime.InteropServices;

namespace Plugins.Pendant.XInputModule {
    /// <summary>
    /// Explicit offsets must match the native keystroke structure.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct XInputKeystroke {
        [MarshalAs(UnmanagedType.I2)]
        [FieldOffset(0)]
        public short VirtualKey;

        /// <summary>
        /// The char is marshalled as a 16-bit integer, filling the two bytes between VirtualKey and
        /// Flags.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        [FieldOffset(2)]
        public char Unicode;

        [MarshalAs(UnmanagedType.I2)]
        [FieldOffset(4)]
        public short Flags;

        [MarshalAs(UnmanagedType.I1)]
        [FieldOffset(6)]
        public byte UserIndex;

        [MarshalAs(UnmanagedType.I1)]
        [FieldOffset(7)]
        public byte HidCode;
    }
}
