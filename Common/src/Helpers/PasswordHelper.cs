using System.Windows;
using System.Windows.Controls;

namespace Common.Helpers
{
    /// <summary>
    /// Makes the password of a <see cref="PasswordBox"/> bindable through an attached property.
    /// </summary>
    public static class PasswordHelper
    {
        /// <summary>
        /// The password, kept equal to the box's password in both directions.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordHelper),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordPropertyChanged));

        static PasswordHelper()
        {
            // Every password box reports its changes, so a box whose bound value never changed
            // still writes what the user types.
            EventManager.RegisterClassHandler(typeof(PasswordBox), PasswordBox.PasswordChangedEvent, new RoutedEventHandler(HandlePasswordChanged));
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <param name="element">The password box.</param>
        /// <returns>The password.</returns>
        public static string GetPassword(DependencyObject element)
        {
            return (string)element.GetValue(PasswordProperty);
        }

        /// <summary>
        /// Sets the password.
        /// </summary>
        /// <param name="element">The password box.</param>
        /// <param name="value">The password.</param>
        public static void SetPassword(DependencyObject element, string value)
        {
            element.SetValue(PasswordProperty, value);
        }

        private static void OnPasswordPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(sender is PasswordBox passwordBox))
            {
                return;
            }

            // The box is written only when the value differs, so typing does not move the caret.
            var password = (string)e.NewValue ?? string.Empty;
            if (passwordBox.Password != password)
            {
                passwordBox.Password = password;
            }
        }

        private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            // SetCurrentValue keeps the binding, which writes the value on its own trigger.
            var passwordBox = (PasswordBox)sender;
            passwordBox.SetCurrentValue(PasswordProperty, passwordBox.Password);
        }
    }
}
