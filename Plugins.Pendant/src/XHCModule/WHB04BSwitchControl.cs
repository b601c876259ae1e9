/*
 * WHB04B selector switch codes: Off is 0x06, axes X to C take 0x11 to 0x16, jog steps One to MPG
 * take 0x0D to 0x10, and JogLead is 0x1A.
 */
namespace Plugins.Pendant.XHCModule {
    public enum WHB04BSwitchControl : byte {
        Unknown = 0x00,

        Off = 0x06,
        X = 0x11,
        Y = 0x12,        
        Z = 0x13,        
        A = 0x14,        
        B = 0x15,        
        C = 0x16,        
        JogOne = 0x0D,        
        JogTen = 0x0E,        
        JogHundred = 0x0F,        
        JogMPG = 0x10,      
        JogLead = 0x1A,
    }
}
