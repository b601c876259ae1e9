/*
 * Where a drawn anchor point sits: at the center or on one of four sides.
 */
namespace Plugins.Pendant.Drawing {
    public enum AnchorPointOrientation : byte {
        Center,

        Left,
        Top,
        Right,
        Bottom,
    }
}
