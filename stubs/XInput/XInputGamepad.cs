// Stand-in for the XInput gamepad state of the system xinput DLL (XINPUT_GAMEPAD), not served as a package.
using System.Runtime.InteropServices;

namespace Plugins.Pendant.XInputModule {
    /// <summary>
    /// Buttons, triggers and thumb sticks of a gamepad, laid out as the xinput DLL fills them
    /// (12 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct XInputGamepad {
        [FieldOffset(0)]
        private ushort _buttons;

        [FieldOffset(2)]
        public byte LeftTrigger;

        [FieldOffset(3)]
        public byte RightTrigger;

        [FieldOffset(4)]
        public short LeftThumbX;

        [FieldOffset(6)]
        public short LeftThumbY;

        [FieldOffset(8)]
        public short RightThumbX;

        [FieldOffset(10)]
        public short RightThumbY;

        public GamepadButtonFlags Buttons {
            get { return (GamepadButtonFlags)_buttons; }
        }
    }

    /// <summary>
    /// A state read from the xinput DLL: a packet number that changes with every new state, and
    /// the gamepad.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct XInputState {
        public uint PacketNumber;
        public XInputGamepad Gamepad;
    }
}
