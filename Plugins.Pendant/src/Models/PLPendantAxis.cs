/*
 * PL pendant axis codes: axis selectors take 2 to 6, and override and encoder readings take 20 to
 * 22.
 */
namespace Plugins.Pendant.Models {
    public enum PLPendantAxis : uint {
        A = 2,
        Z = 3,
        Y = 4,
        X = 5,
        Off = 6,
        FRO = 20,    //Feed Rate Override
        EncoderPosition = 21,
        EncoderVelocity = 22,
    };
}
