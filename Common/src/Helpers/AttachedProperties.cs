using System.Windows;

namespace Common.Helpers
{
    /// <summary>
    /// Attached properties that name the elements to focus in a window or content control.
    /// </summary>
    public static class AttachedProperties
    {
        /// <summary>
        /// The element focused by default when the container is shown or a value is entered.
        /// </summary>
        public static readonly DependencyProperty DefaultFocusedElementProperty =
            DependencyProperty.RegisterAttached("DefaultFocusedElement", typeof(FrameworkElement), typeof(AttachedProperties), new PropertyMetadata(null));

        /// <summary>
        /// The element focused when Enter is pressed in a text field of the container.
        /// </summary>
        public static readonly DependencyProperty FocusedElementOnEnterProperty =
            DependencyProperty.RegisterAttached("FocusedElementOnEnter", typeof(FrameworkElement), typeof(AttachedProperties), new PropertyMetadata(null));

        /// <summary>
        /// Gets the element focused by default.
        /// </summary>
        /// <param name="element">The container.</param>
        /// <returns>The element, or null.</returns>
        public static FrameworkElement GetDefaultFocusedElement(DependencyObject element)
        {
            return (FrameworkElement)element.GetValue(DefaultFocusedElementProperty);
        }

        /// <summary>
        /// Sets the element focused by default.
        /// </summary>
        /// <param name="element">The container.</param>
        /// <param name="value">The element.</param>
        public static void SetDefaultFocusedElement(DependencyObject element, FrameworkElement value)
        {
            element.SetValue(DefaultFocusedElementProperty, value);
        }

        /// <summary>
        /// Gets the element focused when Enter is pressed.
        /// </summary>
        /// <param name="element">The container.</param>
        /// <returns>The element, or null.</returns>
        public static FrameworkElement GetFocusedElementOnEnter(DependencyObject element)
        {
            return (FrameworkElement)element.GetValue(FocusedElementOnEnterProperty);
        }

        /// <summary>
        /// Sets the element focused when Enter is pressed.
        /// </summary>
        /// <param name="element">The container.</param>
        /// <param name="value">The element.</param>
        public static void SetFocusedElementOnEnter(DependencyObject element, FrameworkElement value)
        {
            element.SetValue(FocusedElementOnEnterProperty, value);
        }
    }
}
