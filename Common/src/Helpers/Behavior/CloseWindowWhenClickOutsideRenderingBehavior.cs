using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Common.Helpers.Behavior
{
    /// <summary>
    /// Closes the window when the user clicks in another window outside the dead zone.
    /// </summary>
    public class CloseWindowWhenClickOutsideRenderingBehavior : Behavior<Window>
    {
        private Window _outsideWindow;

        /// <summary>
        /// Gets or sets the window whose clicks close the associated window; the owner when not set.
        /// </summary>
        public Window OutsideWindow
        {
            get { return _outsideWindow; }
            set
            {
                if (_outsideWindow != null)
                {
                    _outsideWindow.PreviewMouseDown -= OutsideWindowPreviewMouseDown;
                }

                _outsideWindow = value;
                if (_outsideWindow != null)
                {
                    _outsideWindow.PreviewMouseDown += OutsideWindowPreviewMouseDown;
                }
            }
        }

        /// <summary>
        /// Gets or sets the element whose clicks leave the window open, e.g. the button that opened it.
        /// </summary>
        public FrameworkElement DeadZone { get; set; }

        /// <inheritdoc />
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObjectLoaded;
        }

        /// <inheritdoc />
        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObjectLoaded;
            OutsideWindow = null;
            base.OnDetaching();
        }

        private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
        {
            if (OutsideWindow == null)
            {
                OutsideWindow = AssociatedObject.Owner;
            }
        }

        private void OutsideWindowPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (AssociatedObject == null || (DeadZone?.IsMouseOver ?? false))
            {
                return;
            }

            OutsideWindow = null;
            AssociatedObject.Close();
        }
    }
}
