using System.Collections.Generic;
using System.Windows;

namespace Plugins.Pendant.Drawing
{
    /// <summary>
    /// Computes the points of the line that joins two anchor points.
    /// </summary>
    public static class PathGenerator
    {
        /// <summary>
        /// Gives the line from source to destination. With a bend, the line leaves the source
        /// along its orientation (sideways for Left/Right, up or down for Top/Bottom) and turns
        /// once towards the destination; a Center source is joined straight. Reversed gives the
        /// same points from the destination to the source.
        /// </summary>
        public static List<Point> GetConnectionLine(AnchorPoint source, AnchorPoint destination, bool withBend, bool reversed)
        {
            var start = source.Position;
            var end = destination.Position;
            var points = new List<Point> { start };

            if (withBend)
            {
                switch (source.Orientation)
                {
                    case AnchorPointOrientation.Left:
                    case AnchorPointOrientation.Right:
                        points.Add(new Point(end.X, start.Y));
                        break;
                    case AnchorPointOrientation.Top:
                    case AnchorPointOrientation.Bottom:
                        points.Add(new Point(start.X, end.Y));
                        break;
                }
            }

            points.Add(end);
            if (reversed) points.Reverse();
            return points;
        }
    }
}
