/*
 * Places an owned window relative to its owner and places it again whenever the owner moves,
 * resizes or updates its layout. On Loaded the behavior demands an Owner, subscribes to the
 * owner's events and captures the DPI scale that every placement multiplies the owner's
 * client-rectangle coordinates by. OnDetaching removes the owner subscriptions. Each placement
 * takes the first route that applies: a TargetElement anchor, where a point on the element is
 * mapped into the owner and the window's chosen anchor is put on it; a CustomLeftTopPosition
 * offset from the client origin; or centring on the client area.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;
using Common.Helpers.Methods;
using Common.Helpers.Methods.OsInterop;
using JetBrains.Annotations;
using Point = System.Windows.Point;

namespace Common.Helpers.Behavior {
    [UsedImplicitly]public class AutoRepositionWindowBehavior : Behavior<Window> {
        /// <summary>
        /// Unset is the default of both anchor properties. An anchor that is still Unset after the
        /// fallback to the behavior's own value makes WindowStateUpdated return without moving the
        /// window.
        /// </summary>
        public enum AnchorPoint {
            Unset,
            TopLeft,
            TopRight,
            BottomRight,
            BottomLeft,
            Center
        }
        /// <summary>
        /// Set only after a Loaded call that found an Owner, and cleared in OnDetaching. A repeated
        /// Loaded returns early, so handlers are not added twice.
        /// </summary>
        bool _eventsAttached;
        /// <summary>
        /// Captured once at load and reused by every placement to scale the owner's
        /// client-rectangle Left, Top, Width and Height.
        /// </summary>
        ScaleTransform _scale;
        /// <summary>
        /// Null by default and consulted only when TargetElement is null. Its X and Y are scaled
        /// like the client origin before rounding.
        /// </summary>
        public static readonly DependencyProperty CustomLeftTopPositionProperty = DependencyProperty.
            Register("CustomLeftTopPosition",
                     typeof (Point?),
                     typeof (AutoRepositionWindowBehavior),new PropertyMetadata(null));
        [UsedImplicitly]public Point? CustomLeftTopPosition {
            get {return  (Point?) GetValue(CustomLeftTopPositionProperty);}
            set {SetValue(CustomLeftTopPositionProperty, value);}
        }

        /// <summary>
        /// Element whose anchor point the window follows. It has to be a visual descendant of the
        /// owner window, because TransformToAncestor(Owner) is called on it.
        /// </summary>
        public static readonly DependencyProperty TargetElementProperty = DependencyProperty.
            Register("TargetElement",
                     typeof (FrameworkElement),
                     typeof (AutoRepositionWindowBehavior),new PropertyMetadata(null));

        /// <summary>
        /// Registered as attached so it can be set on the window itself. The same property also
        /// backs AnchorPointOnElementNotStatic on the behavior, and the window's value wins unless
        /// it is Unset.
        /// </summary>
        public static readonly DependencyProperty AnchorPointOnElementProperty = DependencyProperty.RegisterAttached(
            "AnchorPointOnElement", typeof (AnchorPoint), typeof (AutoRepositionWindowBehavior), new PropertyMetadata(AnchorPoint.Unset));

        public static readonly DependencyProperty AnchorPointForWindowProperty = DependencyProperty.RegisterAttached(
            "AnchorPointForWindow", typeof (AnchorPoint), typeof (AutoRepositionWindowBehavior), new PropertyMetadata(AnchorPoint.Unset));

        /// <summary>
        /// Attached integer whose validation callback rejects negative values.
        /// </summary>
        public static readonly DependencyProperty AnchorPointWithMarginProperty = DependencyProperty.RegisterAttached(
            "AnchorPointWithMargin", typeof (int), typeof (AutoRepositionWindowBehavior), new PropertyMetadata(0), AnchorPointWithMarginValidateValue);

        /// <summary>
        /// Unboxes to int, so a value of another type throws. 0 or 5 pass, while -1 fails and makes
        /// the SetValue call throw ArgumentException.
        /// </summary>
        static bool AnchorPointWithMarginValidateValue(object value) {
            if((int) value >= 0)
                return true;

            return false;
        }

        [UsedImplicitly]public int CurentAnchorPointWithMargin {
            get { return (int)GetValue(AnchorPointWithMarginProperty); }
            set { SetValue(AnchorPointWithMarginProperty, value); }
        }

        [UsedImplicitly]public static int GetCurentAnchorPointWithMargin(DependencyObject obj) {
            return (int)obj.GetValue(AnchorPointWithMarginProperty);
        }

        [UsedImplicitly]public static void SetCurentAnchorPointWithMargin(DependencyObject obj, int value) {
            obj.SetValue(AnchorPointWithMarginProperty, value);
        }

        [UsedImplicitly]public FrameworkElement TargetElement {
            get {return (FrameworkElement) GetValue(TargetElementProperty);}
            set {SetValue(TargetElementProperty,value);}
        }

        /// <summary>
        /// Reads the property from the behavior instance. WindowStateUpdated uses this value only
        /// when the attached value on the window is Unset.
        /// </summary>
        [UsedImplicitly]public AnchorPoint AnchorPointOnElementNotStatic {
            get { return  (AnchorPoint) GetValue(AnchorPointOnElementProperty);}
            set { SetValue(AnchorPointOnElementProperty,value);}
        }

        [UsedImplicitly]public AnchorPoint AnchorPointForWindowNotStatic {
            get { return (AnchorPoint) GetValue(AnchorPointForWindowProperty); }
            set { SetValue(AnchorPointForWindowProperty,value); }
        }

        [UsedImplicitly]public static AnchorPoint GetAnchorPointForWindow(DependencyObject obj) {
            return (AnchorPoint)obj.GetValue(AnchorPointForWindowProperty);
        }

        [UsedImplicitly]public static void SetAnchorPointForWindow(DependencyObject obj, AnchorPoint value) {
            obj.SetValue(AnchorPointForWindowProperty, value);
        }
        [UsedImplicitly]public static AnchorPoint GetAnchorPointOnElement(DependencyObject obj) {
            return (AnchorPoint)obj.GetValue(AnchorPointOnElementProperty);
        }

        [UsedImplicitly]public static void SetAnchorPointOnElement(DependencyObject obj, AnchorPoint value) {
            obj.SetValue(AnchorPointOnElementProperty, value);
        }

        /// <summary>
        /// Subscription waits for Loaded, so Owner is read when the window loads rather than when
        /// the behavior is attached.
        /// </summary>
        protected override void OnAttached() {
            base.OnAttached();
            this.AssociatedObject.Loaded+=this.AssociatedObjectLoadedHandler;
        }

        /// <summary>
        /// Owner handlers are removed only if they were added and the owner is still set. The
        /// Loaded handler is removed in every case.
        /// </summary>
        protected override void OnDetaching() {
            base.OnDetaching();
            if(this._eventsAttached) {
                var window=this.AssociatedObject;
                if(window.Owner!=null) {
                    window.Owner.LocationChanged-=this.WindowStateUpdated;
                    window.Owner.SizeChanged-=this.WindowStateUpdated;
                    window.Owner.LayoutUpdated-=this.WindowStateUpdated;
                    this._eventsAttached=false;
                }
            }
            this.AssociatedObject.Loaded-=this.AssociatedObjectLoadedHandler;
        }

        void AssociatedObjectLoadedHandler(object sender,System.EventArgs e) {
            if(this._eventsAttached) {
                return;
            }

            var target=this.AssociatedObject;
            if(target.Owner!=null) {
                // Makes a size-to-content window size itself to its content again each time its
                // visibility changes.
                target.IsVisibleChanged+=DirtyHackToForceWindowUpdateItsSize;
                target.Owner.LocationChanged+=this.WindowStateUpdated;
                target.Owner.SizeChanged+=this.WindowStateUpdated;
                target.Owner.LayoutUpdated+=this.WindowStateUpdated;
                this._scale=Helpers.Methods.HelperMethods.GetDPIScale(this.AssociatedObject);

                this._eventsAttached=true;
            }
            else {
                // An ownerless window cannot be used with this behavior, because loading it
                // throws.
                throw new System.NotSupportedException("Owner window must be defined!");
            }
        }

        /// <summary>
        /// Switching SizeToContent to Manual and back forces WPF to size the window to its content
        /// again. It restores WidthAndHeight whichever non-Manual mode was set, and windows in
        /// Manual mode are left alone.
        /// </summary>
        private static void DirtyHackToForceWindowUpdateItsSize(object sender, DependencyPropertyChangedEventArgs e) {
            var window = sender as Window;
            if (window == null) {
                return;
            }
            if (window.SizeToContent != System.Windows.SizeToContent.Manual) {
                window.SizeToContent = System.Windows.SizeToContent.Manual;
                window.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            }
        }

        /// <summary>
        /// Runs on every owner move, resize and layout pass. A window that is not Visible is
        /// skipped and keeps its last position, and the owner's client rectangle is read afresh
        /// each time.
        /// </summary>
        void WindowStateUpdated(object sender, System.EventArgs e) {
            if(this.AssociatedObject.Visibility !=Visibility.Visible)
                return;

            WindowInfo windowInfo = this.AssociatedObject.Owner.GetWindowInfo();

            if(this.TargetElement!=null)
            {
                // Maps points in TargetElement's coordinates into the owner's coordinates. The
                // chosen corner or centre is then added to the scaled client origin.
                GeneralTransform transform=this.TargetElement.TransformToAncestor(this.AssociatedObject.Owner);
                Point anchorPointTranstorm;
                // The value set on the window takes precedence, and the behavior's own value is
                // used only when the window's value is Unset.
                AnchorPoint anchorPointOnElement = GetAnchorPointOnElement(this.AssociatedObject).Equals(AnchorPoint.Unset)
                                                       ? this.AnchorPointOnElementNotStatic
                                                       : GetAnchorPointOnElement(this.AssociatedObject);
                // Picks the point on the element: for a 120 by 40 element, TopRight maps (120, 0),
                // BottomLeft maps (0, 40) and Center maps (60, 20) through the transform.
                switch(anchorPointOnElement) {
                    case AnchorPoint.Unset:
                        return;
                    case AnchorPoint.TopLeft:
                        anchorPointTranstorm=transform.Transform(new Point(0,0));
                        break;
                    case AnchorPoint.TopRight:
                        anchorPointTranstorm=transform.Transform(new Point(this.TargetElement.ActualWidth,0));
                        break;
                    case AnchorPoint.BottomRight:
                        anchorPointTranstorm=transform.Transform(new Point(this.TargetElement.ActualWidth,this.TargetElement.ActualHeight));
                        break;
                    case AnchorPoint.BottomLeft:
                        anchorPointTranstorm=transform.Transform(new Point(0,this.TargetElement.ActualHeight));
                        break;
                    case AnchorPoint.Center:
                        anchorPointTranstorm=transform.Transform(new Point(this.TargetElement.ActualWidth/2,this.TargetElement.ActualHeight/2));
                        break;
                    default:
                        // Reached only by values outside the six named AnchorPoint members, such
                        // as a cast integer.
                        throw new ArgumentOutOfRangeException();
                }

                AnchorPoint anchorPointForWindow = GetAnchorPointForWindow(this.AssociatedObject).Equals(AnchorPoint.Unset)
                                                       ? this.AnchorPointForWindowNotStatic
                                                       : GetAnchorPointForWindow(this.AssociatedObject);
                // The window's anchor decides which part of the window lands on the point. With
                // client left 100, scale 1.25, mapped X 50 and ActualWidth 200, TopLeft gives Left
                // 175 and TopRight gives 175 - 200 = -25. These results are not rounded.
                switch(anchorPointForWindow) {
                    case AnchorPoint.Unset:
                        return;
                    case AnchorPoint.TopLeft:
                        this.AssociatedObject.Left=windowInfo.rcClient.Left*_scale.ScaleX+anchorPointTranstorm.X;
                        this.AssociatedObject.Top =windowInfo.rcClient.Top*_scale.ScaleY+anchorPointTranstorm.Y;
                        break;
                    case AnchorPoint.TopRight:
                        this.AssociatedObject.Left=windowInfo.rcClient.Left*_scale.ScaleX+anchorPointTranstorm.X-this.AssociatedObject.ActualWidth;
                        this.AssociatedObject.Top =windowInfo.rcClient.Top*_scale.ScaleY+anchorPointTranstorm.Y;
                        break;
                    case AnchorPoint.BottomRight:
                        this.AssociatedObject.Left=windowInfo.rcClient.Left*_scale.ScaleX+anchorPointTranstorm.X-this.AssociatedObject.ActualWidth;
                        this.AssociatedObject.Top =windowInfo.rcClient.Top*_scale.ScaleY+anchorPointTranstorm.Y-this.AssociatedObject.ActualHeight;
                        break;
                    case AnchorPoint.BottomLeft:
                        this.AssociatedObject.Left=windowInfo.rcClient.Left*_scale.ScaleX+anchorPointTranstorm.X;
                        this.AssociatedObject.Top =windowInfo.rcClient.Top*_scale.ScaleY+anchorPointTranstorm.Y-this.AssociatedObject.ActualHeight;
                        break;
                    case AnchorPoint.Center:
                        this.AssociatedObject.Left=windowInfo.rcClient.Left*_scale.ScaleX+anchorPointTranstorm.X-(this.AssociatedObject.ActualWidth/2);
                        this.AssociatedObject.Top =windowInfo.rcClient.Top*_scale.ScaleY+anchorPointTranstorm.Y-(this.AssociatedObject.ActualHeight/2);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else if(this.CustomLeftTopPosition!=null) {
                this.AssociatedObject.Left=Math.Round(windowInfo.rcClient.Left*_scale.ScaleX+this.CustomLeftTopPosition.Value.X*_scale.ScaleX);
                this.AssociatedObject.Top =Math.Round(windowInfo.rcClient.Top*_scale.ScaleY+this.CustomLeftTopPosition.Value.Y*_scale.ScaleY);
            }
            else {
                // Centres on the client area using the actual size of the window.
                // Client left 100, client width 800, scale 1 and ActualWidth 200 give Left = 400.
                this.AssociatedObject.Left=Math.Round(windowInfo.rcClient.Left*_scale.ScaleX+
                                                      ((windowInfo.rcClient.Width*_scale.ScaleX)-this.AssociatedObject.ActualWidth)/2);
                this.AssociatedObject.Top =Math.Round(windowInfo.rcClient.Top*_scale.ScaleY+
                                                      ((windowInfo.rcClient.Height*_scale.ScaleY)-this.AssociatedObject.ActualHeight)/2);
            }
        }
    }
}
