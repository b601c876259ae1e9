/*
 * WHB04B variants; Unknown is zero, Gray is 1 and Orange is 2.
 */
namespace Plugins.Pendant.XHCModule {
    public enum Whb04BModification : int {
        Unknown = 0,

        Gray = 1,
        Orange = 2,
    }
}
