/*
 * Jog mode bit flags, so a single value can hold several supported modes.
 */
using System;

namespace Plugins.Pendant.Models {
    [Flags]
    public enum PendantJogMode {
        Analog = 1,
        Mpg = 1 << 1,
        Continuous = 1 << 2,
        Step = 1 << 3,
    }
}
