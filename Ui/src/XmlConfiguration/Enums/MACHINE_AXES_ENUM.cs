namespace Ui.XmlConfiguration.Enums
{
    /// <summary>
    /// Axis ids of the controller, in the order of its axis list; R, S and T are the rotary axes.
    /// </summary>
    public enum MACHINE_AXES_ENUM
    {
        X,
        Y,
        Z,
        R,
        S,
        T,
        U,
        V,
        W,
        SPINDLE
    }
}
