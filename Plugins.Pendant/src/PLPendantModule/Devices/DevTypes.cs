/*
 * Device type codes, each with an explicit number: 0 is Unknown, codes run from 1 to 13, 14 to 22
 * are skipped, 23 to 30 follow, and UnsupportedDevice is 31.
 */
namespace Plugins.Pendant.PLPendantModule.Devices {
    public enum DevTypes : int {
        Unknown = 0,
        PLCM4x = 1,
        PLCMLPT = 2,
        PLCMLPT2 = 3,
        PLCME1 = 4, 
        PLCME1b = 5,
        PLCME3 = 6,
        PLC230 = 7,
        Pendant = 8,
        TH1 = 9,
        GC1 = 10,

        PLCME4 = 11,
        PLD880_G2 = 12, 
        THC_THC1 = 13,

        // rsv
        PLDS880 = 23,
        PLD545_G4 = 24,

        PLX1 = 25,

        PLD8220_G3 = 26,
        PLCS_L = 27,
        PLS15220 = 28,
        PLC002 = 29,
        PLC001 = 30,

        UnsupportedDevice = 31
    }
}
