/*
 * LED bit flags; each button LED uses its button's bit position, and the axis LEDs use bits 7 to
 * 10.
 */
using System;

namespace Plugins.Pendant.Models {
    [Flags]
    public enum PLPendantLED : int {
        None = 0,

        F1 = 1 << 0,
        F2 = 1 << 1,
        F3 = 1 << 2,
        F4 = 1 << 3,
        Minus = 1 << 4,
        Plus = 1 << 5,
        F5 = 1 << 6,
        A = 1 << 7,
        Z = 1 << 8,
        Y = 1 << 9,
        X = 1 << 10,
    }
}
