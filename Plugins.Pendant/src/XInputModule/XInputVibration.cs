/*
 * Two 16-bit motor speeds for vibration, left then right.
 */
using System.Runtime.InteropServices;

namespace Plugins.Pendant.XInputModule {
    public struct XInputVibration {
        [MarshalAs(UnmanagedType.I2)]
        public ushort LeftMotorSpeed;

        [MarshalAs(UnmanagedType.I2)]
        public ushort RightMotorSpeed;
    }
}
