namespace Ui.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Common.Helpers;

    /// <summary>
    /// Interaction logic for stDeviceSettings.xaml
    /// </summary>
    public partial class stDeviceSettings : UserControl
    {
        /// <summary>
        /// Конструктор страницы.
        /// </summary>
        public stDeviceSettings()
        {
            this.InitializeComponent();
            // PreviewKeyDown tunnels from the root down, so this handler sees Enter and Escape
            // before the focused child control handles them.
            this.PreviewKeyDown += this._keyDown;
        }

        /// <summary>
        /// Обработчик события загрузки окна.
        /// </summary>
        /// <param name="sender">Объект, вызывавший событие.</param>
        /// <param name="e">Аргументы маршрутизируемого события.</param>
        private void ExtWnd_Loaded(object sender, RoutedEventArgs e)
        {
            // A hidden panel must not take focus away from the visible one when it loads.
            if (this.Visibility != Visibility.Visible)
            {
                return;
            }

            // The element is read from an attached property set on this control; if it is unset or
            // not a FrameworkElement, focus stays where it is.
            FrameworkElement element = this.GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;

            if (element != null)
            {
                element.Focus();
            }
        }

        /// <summary>
        /// Обработчик событий нажатия кнопки клавиатурой.
        /// </summary>
        /// <param name="sender">Объект, вызывавший событие.</param>
        /// <param name="e">Аргументы маршрутизируемого события.</param>
        private void _keyDown(object sender, KeyEventArgs e)
        {
            // Escape returns focus to the default element; the key is not marked handled, so the
            // focused control still receives it.
            if (e.Key.Equals(Key.Escape))
            {
                FrameworkElement element = this.GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;

                if (element != null)
                {
                    element.Focus();
                }
            }
            else if (e.Key.Equals(Key.Return))
            {
                // Enter moves focus to a separate target, which can commit the field being edited.
                FrameworkElement element = this.GetValue(AttachedProperties.FocusedElementOnEnterProperty) as FrameworkElement;
                if (element != null)
                {
                    element.Focus();
                }
            }
        }
    }
}
