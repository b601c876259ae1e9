/*
 * Orange WHB04B jog switch codes: percent steps take 0x0D to 0x10 and 0x1A to 0x1B, then Lead is
 * 0x1C.
 */
namespace Plugins.Pendant.XHCModule {
    public enum Whb04BOrangeJogModeSwitch : byte {
        Unknown = 0x00,        
        TwoPercent = 0x0D,
        FivePercent = 0x0E,
        TenPercent = 0x0F,
        ThirtyPercent = 0x10,
        SixtyPercent = 0x1A,
        HundredPercent = 0x1B,
        Lead = 0x1C,    //MPG
    }
}
