/*
 * Modifier button bit flags that can combine, for example M1 | M3 = 5.
 */
using System;

namespace Plugins.Pendant.Models {
    [Flags]
    public enum ModifierButtons : byte {
        None = 0,

        M1 = 1,
        M2 = 2,
        M3 = 4,
        M4 = 8,
    }
}
