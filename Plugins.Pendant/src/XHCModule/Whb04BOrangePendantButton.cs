/*
 * Orange WHB04B button codes: Reset, Stop and Start take 0x01 to 0x03, MacroOne to MacroEight take
 * 0x04 to 0x0B, and Function is 0x0C; MacroNine (0x0D) and MacroTen (0x10) sit on either side of
 * Continuous (0x0E) and Step (0x0F).
 */
namespace Plugins.Pendant.XHCModule {
    public enum Whb04BOrangePendantButton : byte {
        None = 0x00,
        Reset = 0x01,
        Stop = 0x02,
        Start = 0x03,
        
        MacroOne = 0x04,
        MacroTwo = 0x05,
        MacroThree = 0x06,
        MacroFour = 0x07,
        MacroFive = 0x08,
        MacroSix = 0x09,
        MacroSeven = 0x0A,
        MacroEight = 0x0B,

        Function = 0x0C,
        MacroNine = 0x0D,
        MacroTen = 0x10,

        Continuous = 0x0E,
        Step = 0x0F,
    }
}
