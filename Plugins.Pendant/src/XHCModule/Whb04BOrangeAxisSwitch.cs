/*
 * Orange WHB04B axis switch codes: Off is 0x06 and axes X to C take 0x11 to 0x16.
 */
namespace Plugins.Pendant.XHCModule {
    public enum Whb04BOrangeAxisSwitch : byte {
        Unknown = 0x00,
        Off = 0x06,
        X = 0x11,
        Y = 0x12,        
        Z = 0x13,        
        A = 0x14,        
        B = 0x15,        
        C = 0x16,        
    }
}
