/*
 * WHB pendant button and switch codes, listed out of numeric order; together they give each value
 * from 0x00 to 0x19 exactly one member, for example 0x05 is Macro3 and 0x18 is SwitchA.
 */
namespace Plugins.Pendant.XHCModule {
    public enum WHBPendantControl : byte {
        Reset = 0x17,
        Stop = 0x16,
        GoToZero = 0x01,
        GoToZeroSecondState = 0x19,
        Start = 0x02,
        Rewind = 0x03,
        ProbeZ = 0x04,
        Spindle = 0x0C,
        SafeZ = 0x08,
        GoHome = 0x09,
        Macro1 = 0x0A,
        Macro2 = 0x0B,
        Macro3 = 0x05,
        Macro6 = 0x0F,
        Macro7 = 0x10,
        DivideByTwo = 0x06,
        ZeroAxis = 0x07,
        Step = 0x0D,
        MPG = 0x0E,
        None = 0x00,
        SwitchX = 0x11,
        SwitchY = 0x12,
        SwitchZ = 0x13,
        SwitchA = 0x18,
        SwitchSpindle = 0x14,
        SwitchFeed = 0x15,
    }
}
