/*
 * Lists the places a tab strip can take: Auto or one of four sides.
 */
namespace Ui.Enumerations
{
    public enum TabStripPlacement
    {
        Auto,
        Left,
        Top,
        Right,
        Bottom
    }
}
