/*
 * Adds a bottom-right drag thumb that resizes a loaded FrameworkElement up to the given maximum
 * height and width. The constructor puts a new Canvas in the element's old place in the visual
 * tree and moves the element into it. The element's margin and alignment move to the canvas, and
 * the element sits at canvas position 0,0. Dragging the thumb sets the element's Width and Height.
 * During a drag the canvas keeps 100 units of slack, and when the drag completes it snaps back to
 * the element's rendered size. The thumb is the adorner's only visual child.
 */
using Common.Helpers.Methods;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace Shared.Helpers
{
    public class ResizeAdorner : Adorner
    {
        public FrameworkElement adornedElement;
        public Window window_;
        public double maxHeightRR;
        public double maxWidthRR;
        public Canvas parentCanvas = new Canvas();
        VisualCollection visualChildren;
        public Thumb bottomRight = new Thumb();

        public ResizeAdorner(FrameworkElement element, double maxHeight, double maxWidth) : base(element)
        {
            // If the element is not loaded, the constructor returns here, leaving the fields unset
            // and nothing attached.
            if (!element.IsLoaded) return;
            visualChildren = new VisualCollection(this);
            adornedElement = element;
            maxHeightRR = maxHeight;
            maxWidthRR = maxWidth;
            window_ = Window.GetWindow(adornedElement);
            parentCanvas.Height = adornedElement.RenderSize.Height;
            parentCanvas.Width = adornedElement.RenderSize.Width;
            DependencyObject previousParent = VisualTreeHelper.GetParent(adornedElement);
            // In WPF a visual can have only one parent, so the element is detached before the
            // canvas takes its place and the element is added under the canvas.
            HelperMethods.DisconnectVisualChild(previousParent, adornedElement);
            HelperMethods.AddVisualChild(previousParent, parentCanvas);
            HelperMethods.AddVisualChild(parentCanvas, adornedElement);
            parentCanvas.HorizontalAlignment = adornedElement.HorizontalAlignment;
            parentCanvas.VerticalAlignment = adornedElement.VerticalAlignment;
            // The element's margin moves to the canvas and the element's own margin is cleared, so
            // its position on screen stays the same.
            parentCanvas.Margin = new Thickness(adornedElement.Margin.Left, adornedElement.Margin.Top, adornedElement.Margin.Right, adornedElement.Margin.Bottom);
            adornedElement.Margin = new Thickness(0, 0, 0, 0);
            Canvas.SetTop(adornedElement, 0);
            Canvas.SetLeft(adornedElement, 0);

            AdornerLayer.GetAdornerLayer(adornedElement).Add(this);
            BuildAdornerCorner();
            bottomRight.DragDelta += new DragDeltaEventHandler(HandleResizing);

            this.bottomRight.DragCompleted += (d, e) =>
            {
                // When the drag ends, the canvas shrinks to the element's rendered size, dropping
                // the 100 units of slack.
                this.parentCanvas.Height = this.adornedElement.RenderSize.Height;
                this.parentCanvas.Width = this.adornedElement.RenderSize.Width;
            };
        }

        public void HandleResizing(object sender, DragDeltaEventArgs args)
        {
            Thumb hitThumb = sender as Thumb;
            double height = Math.Max(adornedElement.RenderSize.Height + args.VerticalChange, hitThumb.RenderSize.Height);
            double width = Math.Max(adornedElement.RenderSize.Width + args.HorizontalChange, hitThumb.RenderSize.Width);
            adornedElement.Height = Math.Min(height, maxHeightRR);
            adornedElement.Width = Math.Min(width, maxWidthRR);


            // RenderSize is updated by the next layout pass, so these sizes come from before the
            // change just made. The 100 units of slack leave the element room to grow.
            this.parentCanvas.Height = this.adornedElement.RenderSize.Height + 100;
            this.parentCanvas.Width = this.adornedElement.RenderSize.Width + 100;
        }

        public void PositionThumb()
        {
            double Height = adornedElement.RenderSize.Height;
            double Width = adornedElement.RenderSize.Width;
            // Example: for a 200x100 element and the 14x14 thumb, the slot starts at (93, 43) and
            // is 200x100 in size. Centered in that slot, the thumb lands at (186, 86), the
            // element's bottom-right corner.
            bottomRight.Arrange(new Rect((Width - bottomRight.Height) / 2, (Height - bottomRight.Width) / 2, Width, Height));
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            PositionThumb();
            return finalSize;
        }

        public void BuildAdornerCorner()
        {
            // A missing resource key gives null and the default thumb style.
            bottomRight.Style = (Style)System.Windows.Application.Current.Resources["ResizeAdornerThumbStyle"];
            bottomRight.Cursor = System.Windows.Input.Cursors.SizeNWSE;
            // PositionThumb subtracts these sizes, so the corner placement depends on them.
            bottomRight.Height = 14;
            bottomRight.Width = 14;
            bottomRight.Opacity = .5;

            // Adding the thumb here is what lets VisualChildrenCount and GetVisualChild expose it
            // for rendering and hit testing.
            visualChildren.Add(bottomRight);
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return visualChildren.Count;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return visualChildren[index];
        }
    }
}
