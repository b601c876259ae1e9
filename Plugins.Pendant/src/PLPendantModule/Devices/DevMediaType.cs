/*
 * Transport media for devices; USB is 0 and Unknown is 4.
 */
namespace Plugins.Pendant.PLPendantModule.Devices {
    public enum DevMediaType : int {
        USB = 0,
        Ethernet,
        UART,
        FTDI,

        Unknown,
    }
}
