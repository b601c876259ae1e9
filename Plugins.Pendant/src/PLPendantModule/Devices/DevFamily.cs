/*
 * Device families; Any is 0, then PLCM is 1 and the list counts up to Unknown at 9.
 */
namespace Plugins.Pendant.PLPendantModule.Devices {
    public enum DevFamily : int {
        Any = 0,    
        PLCM = 1,
        Pendant,
        THC,
        Gordeo,
        PLD,
        PLCS,
        PLC002,
        PLC001,
        Unknown
    }
}
