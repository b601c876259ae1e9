/*
 * Keeps a Popup tracking its host window. On the first Opened event that finds a window, the
 * behavior subscribes to that window's LocationChanged, SizeChanged and LayoutUpdated events, and
 * each of those reassigns the popup's PlacementRectangle. EventsAttached keeps that subscription
 * to a single set.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using JetBrains.Annotations;

namespace Common.Helpers.Behavior {
    [UsedImplicitly]public class AutoRepositionPopupBehavior : Behavior<Popup> {
        private bool EventsAttached;
        protected override void OnAttached() {
            base.OnAttached();
            this.AssociatedObject.Opened+=this.AssociatedObject_Opened;
        }

        void AssociatedObject_Opened(object sender,System.EventArgs e) {
            if(this.EventsAttached) {
                return;
            }

            var window=Window.GetWindow(this.AssociatedObject);
            if(window!=null) {
                window.LocationChanged+=this.WindowStateUpdated;
                window.SizeChanged+=this.WindowStateUpdated;
                window.LayoutUpdated+=this.WindowStateUpdated;
                this.EventsAttached=true;
            }
        }

        void WindowStateUpdated(object sender,System.EventArgs e) {
            this.ResetHorizontalOffset();
        }

        void ResetHorizontalOffset() {
            var rand=new Random();
            // The X offset falls in [0, 0.001), for example 0.0004, so the rectangle almost always
            // differs from the previous one and the popup's placement is recomputed.
            this.AssociatedObject.PlacementRectangle=new Rect(new Point(rand.NextDouble()/1000.0d,0),new Size(7,25));
        }
    }
}
