/*
 * Lists four probing shapes, round and square holes and workpieces, each tagged with its own
 * description constant.
 */
using System.ComponentModel;

namespace Ui.Enumerations
{
    public enum VisibilityProbingControl
    {
        /// <summary>
        /// Implicit values run 0 to 3 in declaration order.
        /// </summary>
        [Description(Description.VisibilityProbingRoundHole)]
        RoundHole,
        [Description(Description.VisibilityProbingSquareHole)]
        SquareHole,
        [Description(Description.VisibilityProbingSquareWorkpiece)]
        SquareWorkpiece,
        [Description(Description.VisibilityProbingRoundWorkpiece)]
        RoundWorkpiece
    }
}
