/*
 * Jog step sizes shown on the display; the trailing comments give each step.
 */
namespace Plugins.Pendant.XHCModule {
    public enum JogStepDisplayMode : byte {
        Continuous,
        One,    //.001
        Ten,    //.010
        Hundred, //.100
        Thousand, //1.000
        MPG, //MPG
    }
}
