/*
 * WHB04B button codes: None is 0, and Reset through SwitchCoord take the consecutive values 0x01
 * to 0x0D, so casting any byte from 0 to 13 yields a named member.
 */
namespace Plugins.Pendant.XHCModule {
    public enum WHB04BPendantControl : byte {
        None = 0x00,
        Reset = 0x01,
        Stop = 0x02,        
        Start = 0x03,                
        FeedPlus = 0x04,        
        FeedMinus = 0x05,        
        SpindlePlus = 0x06,        
        SpindleMinus = 0x07,        
        MOrigin = 0x08,        
        SafeZ = 0x09,        
        WOrigin = 0x0A,
        SpindleToggle = 0x0B,
        Function = 0x0C,
        SwitchCoord = 0x0D,
    }
}
