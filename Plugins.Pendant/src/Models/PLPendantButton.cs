/*
 * PL pendant button bit flags, one bit each, for example F1 | Plus = 0x21.
 */
using System;

namespace Plugins.Pendant.Models {
    [Flags]
    public enum PLPendantButton : uint {
        None = 0,

        F1 = 1 << 0,
        F2 = 1 << 1,
        F3 = 1 << 2,
        F4 = 1 << 3,
        Minus = 1 << 4,
        Plus = 1 << 5,
        F5 = 1 << 6,
    }
}
