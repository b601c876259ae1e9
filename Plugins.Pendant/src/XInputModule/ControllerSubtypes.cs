/*
 * Controller subtype codes, each member a distinct number, such as DrumKit at 8 and ArcadePad at
 * 19.
 */
using System;

namespace Plugins.Pendant.XInputModule {
    [Flags]
    public enum ControllerSubtypes : int {
        Unknown = 0,
        Wheel = 2,
        ArcadeStick = 3,
        FlightStick = 4,
        DancePad = 5,
        Guitar = 6,
        GuitarAlternate = 7,
        DrumKit = 8,
        GuitarBass = 11,
        ArcadePad = 19
    }
}
