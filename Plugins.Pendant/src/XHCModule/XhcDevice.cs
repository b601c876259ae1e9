/*
 * Supported XHC device models with fixed numeric identifiers; Unknown is zero.
 */
namespace Plugins.Pendant.XHCModule {
    public enum XhcDevice {
        Unknown = 0,

        Whb04L = 0xeb70,
        Whb04B = 0xeb93,
    }
}
