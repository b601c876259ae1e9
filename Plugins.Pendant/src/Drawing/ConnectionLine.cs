/*
 * A control that draws a line between two AnchorPoints and rebuilds its PathGeometry whenever
 * either anchor reports a new Position. The Source and Destination setters move one shared handler
 * from the old anchor to the new one. Unloaded clears both, so the anchors stop holding references
 * to the line. PathGenerator.GetConnectionLine supplies the points: the first becomes the figure's
 * start and the rest form one polyline segment. The finished geometry is published through
 * LineGeometry, which notifies bindings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Plugins.Pendant.Drawing
{
    public class ConnectionLine : Control, INotifyPropertyChanged
    {
        #region Members

        private AnchorPoint _source;
        private AnchorPoint _destination;
        private PathGeometry _lineGeometry;

        #endregion

        #region Properties

        /// <summary>
        /// Kept as one stored delegate so the handler attached to an anchor is also the one removed
        /// from it.
        /// </summary>
        public PropertyChangedEventHandler AnchorPointPropertyChangedEventHandler { get; private set; }
        public AnchorPoint Source
        {
            get
            {
                return _source;
            }
            set
            {
                // Assigning the current anchor again does nothing, so the handler is never
                // attached twice.
                if (_source != value)
                {
                    //If there was existing value
                    if (_source != null)
                    {
                        // Detaching the old anchor stops its position changes from redrawing this
                        // line.
                        _source.PropertyChanged -= AnchorPointPropertyChangedEventHandler;
                    }

                    _source = value;

                    if (_source != null)
                    {
                        _source.PropertyChanged += AnchorPointPropertyChangedEventHandler;
                    }
                }
            }
        }
        public AnchorPoint Destination
        {
            get
            {
                return _destination;
            }
            set
            {
                // There is no equality check here; assigning the same anchor detaches and
                // re-attaches it, leaving one subscription.
                if (_destination != null)
                {
                    _destination.PropertyChanged -= AnchorPointPropertyChangedEventHandler;
                }

                _destination = value;

                if (_destination != null)
                {
                    _destination.PropertyChanged += AnchorPointPropertyChangedEventHandler;
                }
            }
        }

        public PathGeometry LineGeometry
        {
            get
            {
                return _lineGeometry;
            }
            set
            {
                if (_lineGeometry != value)
                {
                    _lineGeometry = value;

                    RaisePropertyChanged("LineGeometry");
                }
            }
        }

        #endregion

        public ConnectionLine(AnchorPoint source, AnchorPoint destination)
        {
            // Must run before Source and Destination are assigned, since their setters subscribe
            // this delegate. The constructor builds no geometry; the first one appears when an
            // anchor's Position changes.
            AnchorPointPropertyChangedEventHandler = new PropertyChangedEventHandler(HandleAnchorPointPositionChanged);

            Source = source;
            Destination = destination;

            Unloaded += new RoutedEventHandler(ConnectionLine_Unloaded);
        }

        #region EventHandlers

        private void ConnectionLine_Unloaded(object sender, RoutedEventArgs e)
        {
            // Setting both ends to null unsubscribes the line from the anchors' events.
            Source = null;
            Destination = null;
        }

        private void HandleAnchorPointPositionChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only Position changes trigger a redraw; any other property name from an anchor is
            // ignored.
            if (args.PropertyName.Equals("Position"))
            {
                UpdatePathGeometry();
            }
        }

        #endregion

        private void UpdatePathGeometry()
        {
            // Until both ends are set, LineGeometry keeps its previous value.
            if (Source != null && Destination != null)
            {
                PathGeometry geometry = new PathGeometry();

                List<Point> points = PathGenerator.GetConnectionLine(Source, Destination, true, false);

                // An empty point list also leaves the previous geometry in place.
                if (points.Count > 0)
                {
                    PathFigure figure = new PathFigure();
                    figure.StartPoint = points[0];
                    // The start point is taken out so the polyline holds only the remaining
                    // points. For example, [A, B, C] gives start A and a segment through B and C.
                    points.Remove(points[0]);
                    // The second argument marks the segment as stroked, so it is drawn.
                    figure.Segments.Add(new PolyLineSegment(points, true));

                    // Add the figure to the geometry.
                    geometry.Figures.Add(figure);

                    // Set the geometry of the path
                    LineGeometry = geometry;
                }
            }
        }

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Raised with "LineGeometry" each time a new geometry replaces the old one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Helpers

        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion
    }
}
