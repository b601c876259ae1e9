/*
 * Zero-based controller slots: One is 0 through Four is 3.
 */
namespace Plugins.Pendant.XInputModule {
    public enum UserIndex : int {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3,
    }
}
