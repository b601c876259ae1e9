using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Common.EventArgs;
using Common.Helpers;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Command;

namespace Common.ViewModels
{
    /// <summary>
    /// Base class for text input view model.
    /// </summary>
    /// <remarks>
    /// Clase base para la entrada de texto al momento de generar el modelo de la vista.
    /// </remarks>
    public class CommonTextInputViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property whose value has changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Events

        /// <summary>
        /// Event raised when user input state is changed.
        /// </summary>
        public event EventHandler<EventArgs<bool>> UserInputStateChanged;

        /// <summary>
        /// Raises the <see cref="UserInputStateChanged" /> event.
        /// </summary>
        /// <param name="state">The flag indicating whether the user is inputting from keyboard.</param>
        protected virtual void OnUserInputStateChanged(bool state)
        {
            UserInputStateChanged?.Invoke(this, new EventArgs<bool>(state));
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <remarks>
        /// Constructor de la clase que inicializa un ambiente para la entrada del texto generando un modelo del mismo.
        /// </remarks>
        public CommonTextInputViewModel()
        {
            // The view passes routed event arguments, or the element itself for value-entered and
            // background clicks. The text handlers act only on TextBox and PasswordBox sources.
            TextControlGotFocusCommand = new RelayCommand<RoutedEventArgs>(HandleTextControlGotFocus);
            TextControlTextChangedCommand = new RelayCommand<RoutedEventArgs>(HandleTextControlTextChanged);
            TextControlLostFocusCommand = new RelayCommand<RoutedEventArgs>(HandleTextControlLostFocus);
            TextControlValueEnteredCommand = new RelayCommand<FrameworkElement>(HandleTextControlValueEntered);
            BackgroundMouseDownCommand = new RelayCommand<FrameworkElement>(HandleBackgroundMouseDown);
        }

        #region Properties

        /// <summary>
        /// Gets the command to handle the GotFocus event for the text control.
        /// </summary>
        /// <remarks>
        /// Método para gestionar el evento GotFocus del control de texto.
        /// </remarks>
        public virtual ICommand TextControlGotFocusCommand { get; }

        /// <summary>
        /// Gets the command to handle the control text changed event for the text control.
        /// </summary>
        /// <remarks>
        /// Método para gestionar el evento de texto cambiado del control de texto.
        /// </remarks>
        public virtual ICommand TextControlTextChangedCommand { get; }

        /// <summary>
        /// Gets the command to handle the LostFocus event for the text control.
        /// </summary>
        /// <remarks>
        /// Método para gestionar el evento LostFocus del control de texto.
        /// </remarks>
        public virtual ICommand TextControlLostFocusCommand { get; }

        /// <summary>
        /// Gets a command to handle the value entered.
        /// </summary>
        /// <remarks>
        /// Método para gestionar el valor del control de texto.
        /// </remarks>
        public virtual ICommand TextControlValueEnteredCommand { get; }

        /// <summary>
        /// Gets a command to handle the background mouse down event.
        /// </summary>
        /// <remarks>
        /// Método para gestionar el evento background cuando el mouse está activado presionando el botón izquierdo, derecho o central.
        /// </remarks>
        public virtual ICommand BackgroundMouseDownCommand { get; }
        #endregion Properties

        #region Event Handlers

        private void HandleTextControlGotFocus(RoutedEventArgs e)
        {
            // This is paired with UserInputStateChanged(false) at the end of the lost-focus
            // handler.
            OnUserInputStateChanged(true);
        }

        private static void HandleTextControlTextChanged(RoutedEventArgs e)
        {
            // Validation runs on every keystroke without writing to the source, which is written
            // only when focus leaves. A PasswordBox has no bindable Password property, so its
            // binding is looked up on PasswordHelper.PasswordProperty.
            var txtBox = e.Source as TextBox;
            if (txtBox != null)
            {
                var expression = txtBox.GetBindingExpression(TextBox.TextProperty);
                expression?.ValidateWithoutUpdate();
            }
            else
            {
                var passwordBox = e.Source as PasswordBox;

                var expression = passwordBox?.GetBindingExpression(PasswordHelper.PasswordProperty);
                expression?.ValidateWithoutUpdate();
            }
        }

        private void HandleTextControlLostFocus(RoutedEventArgs e)
        {
            var txtBox = e.Source as TextBox;
            if (txtBox != null)
            {
                // When the value cannot be committed because there is no binding or a validation
                // error, UpdateTarget reloads the text from the source and discards the typed
                // input.
                if (!UpdateTextBox(txtBox))
                {
                    // A box with no Text binding has nothing to reload; UserInputStateChanged(false)
                    // below is raised for it all the same.
                    txtBox.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
                }
            }
            else
            {
                var passwordBox = e.Source as PasswordBox;
                if (passwordBox != null && !UpdateTextBox(passwordBox))
                {
                    // Likewise for a PasswordBox without a binding.
                    passwordBox.GetBindingExpression(PasswordHelper.PasswordProperty)?.UpdateTarget();
                }
            }

            // Raised however the box was left, also when the source is neither a TextBox nor a
            // PasswordBox.
            OnUserInputStateChanged(false);
        }

        private static void HandleTextControlValueEntered(FrameworkElement e)
        {
            if (e is TextBox textBox)
            {
                // Invalid input keeps focus and has its text selected, so the next keystrokes
                // replace it. No value is written to the source in this handler.
                if (textBox.GetBindingExpression(TextBox.TextProperty)?.HasError ?? false)
                {
                    HelperMethods.RunInDispatcherThread(() => { textBox.SelectAll(); });
                    return;
                }

                MoveFocus(textBox);
            }
            else if (e is PasswordBox passwordBox)
            {
                if (passwordBox.GetBindingExpression(PasswordHelper.PasswordProperty)?.HasError ?? false)
                {
                    HelperMethods.RunInDispatcherThread(() => { passwordBox.SelectAll(); });
                    return;
                }

                MoveFocus(passwordBox);
            }
        }

        private static void HandleBackgroundMouseDown(FrameworkElement element)
        {
            // Null or non-focusable elements are ignored. Focusing the background element takes
            // focus away from the text control.
            if (element != null && element.Focusable)
            {
                element.Focus();
            }
        }

        private static void MoveFocus(DependencyObject source)
        {
            // Focus goes first to FocusedElementOnEnter on the nearest ContentControl ancestor
            // that sets it, then to DefaultFocusedElement found the same way, then to the next
            // element in tab order.
            bool focused;

            FocusParentElementForEnterKey(source, out focused);

            if (!focused)
            {
                FocusDefaultElementForContentControl(source, out focused);
            }

            if (!focused)
            {
                (source as FrameworkElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        private static void FocusParentElementForEnterKey(DependencyObject originalSource, out bool focused)
        {
            // This walks up through ContentControl ancestors, one per recursive call, until one
            // sets FocusedElementOnEnter or none is left. focused is reported true whatever
            // Focus() returns, so the later fallbacks are then skipped.
            var contentControl = HelperMethods.FindVisualParent<ContentControl>(originalSource);

            if (contentControl != null)
            {
                var element = contentControl.GetValue(AttachedProperties.FocusedElementOnEnterProperty) as FrameworkElement;

                if (element != null)
                {
                    element.Focus();
                    focused = true;
                }
                else
                {
                    FocusParentElementForEnterKey(contentControl, out focused);
                }
            }
            else
            {
                focused = false;
            }
        }

        private static void FocusDefaultElementForContentControl(DependencyObject originalSource, out bool focused)
        {
            // This is the same upward walk, looking for DefaultFocusedElement instead.
            var contentControl = HelperMethods.FindVisualParent<ContentControl>(originalSource);

            if (contentControl != null)
            {
                var element = contentControl.GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;

                if (element != null)
                {
                    element.Focus();
                    focused = true;
                }
                else
                {
                    FocusDefaultElementForContentControl(contentControl, out focused);
                }
            }
            else
            {
                focused = false;
            }
        }

        #endregion Event Handlers

        #region Private Method

        private static bool UpdateTextBox(FrameworkElement control)
        {
            // Returns true only when a binding exists, has no validation error, and the value was
            // pushed to the source. Other control types get false.
            if (control == null)
            {
                return false;
            }

            BindingExpression expression = null;
            if (control is TextBox)
            {
                expression = control.GetBindingExpression(TextBox.TextProperty);
            }
            else if (control is PasswordBox)
            {
                expression = control.GetBindingExpression(PasswordHelper.PasswordProperty);
            }

            if (expression == null)
            {
                return false;
            }

            // A value that fails validation is never written to the source.
            if (expression.HasError)
            {
                return false;
            }

            expression.UpdateSource();
            return true;
        }

        #endregion Private Method
    }
}
