/*
 * Byte-sized enum of parameter groups; Unknown is zero, so an unset value reads as Unknown.
 */
namespace Ui.Models
{
    public enum ParamGroup : byte
    {
        Unknown,
        WorkPlane,
        LengthUnit,
        CutterRadius,
        CoordSystem,
        PathMode,
        ModalMotionMode,
        LinePositionMode,
        ArcPositionMode
    }
}
