/*
 * A WPF control that marks one end of a connection and keeps its own center in the coordinates of
 * the nearest enclosing DrawingCanvas. On every layout pass it walks up the visual tree to find
 * that canvas, transforms its center into canvas space and stores the result in Position. Position
 * raises PropertyChanged only when the point moves, and listeners such as ConnectionLine redraw on
 * that notification. ParentControl takes the DataContext as a ContentControl and caches it.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Plugins.Pendant.Drawing
{
    public class AnchorPoint : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Registered as a dependency property, defaulting to false, so styles and bindings can set
        /// it; this class never reads it.
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty =
                                              DependencyProperty.Register("IsHighlighted",
                                                                          typeof(Boolean),
                                                                          typeof(AnchorPoint),
                                                                          new PropertyMetadata(false));
        /// <summary>
        /// Registered as a dependency property whose default orientation is Center.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
                                             DependencyProperty.Register("Orientation",
                                                                         typeof(AnchorPointOrientation),
                                                                         typeof(AnchorPoint),
                                                                         new PropertyMetadata(AnchorPointOrientation.Center));
        #region Members

        /// <summary>
        /// Center of this control in canvas coordinates, written by the layout handler through
        /// Position.
        /// </summary>
        private Point _position;
        private ContentControl _parentControl;

        #endregion

        #region Properties

        public Point Position
        {
            get
            {
                return _position;
            }
            set
            {
                // Repeated layout passes that leave the anchor in place raise no event, so
                // connected lines are not rebuilt for nothing.
                if (_position != value)
                {
                    _position = value;
                    RaisePropertyChanged("Position");
                }
            }
        }

        public ContentControl ParentControl
        {
            get
            {
                // The cast result is cached only once it is non-null. A null or non-ContentControl
                // DataContext makes this return null and retry on the next call. After a value is
                // cached, later DataContext changes are not seen.
                if (_parentControl == null)
                    _parentControl = this.DataContext as ContentControl;

                return _parentControl;
            }
        }

        public Boolean IsHighlighted
        {
            get
            {
                return (Boolean)GetValue(IsHighlightedProperty);
            }
            set
            {
                SetValue(IsHighlightedProperty, value);
            }
        }

        public AnchorPointOrientation Orientation
        {
            get
            {
                return (AnchorPointOrientation)GetValue(OrientationProperty);
            }
            set
            {
                SetValue(OrientationProperty, value);
            }
        }

        #endregion

        public AnchorPoint()
        {
            // LayoutUpdated fires after any layout pass in the tree, not only this element's, so
            // the position is re-checked whenever anything around it moves.
            LayoutUpdated += new EventHandler(AnchorPoint_LayoutUpdated);
        }

        #region EventHandlers

        private void AnchorPoint_LayoutUpdated(object sender, EventArgs e)
        {
            DrawingCanvas parent = GetDrawingCanvas(this);

            //Get location of anchor point in relation to drawing-canvas      
            if (parent != null)
            {
                // The local center is mapped through every transform up to the canvas. For
                // example, a 10 by 10 anchor placed at offset (100, 50) with no other transforms
                // gives Position (105, 55).
                Position = this.TransformToAncestor(parent).Transform(new Point(this.Width / 2, this.Height / 2));
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Walks upward through the visual tree until it finds the parent
        /// DrawingCanvas control.
        /// </summary>
        private DrawingCanvas GetDrawingCanvas(DependencyObject element)
        {
            // Stops at the first DrawingCanvas, which may be the element itself, and returns null
            // once the top of the visual tree is passed.
            while (element != null && !(element is DrawingCanvas))
                element = VisualTreeHelper.GetParent(element);

            return element as DrawingCanvas;
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string property)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion
    }
}
