/*
 * Holds a gesture and a collection of existing gestures as dependency properties, so XAML bindings
 * can feed them to shortcut validation; a ValidationRule is not a DependencyObject and cannot host
 * bindable properties itself.
 */
namespace Ui.Validation
{
    using Ui.Models;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;

    using System.Windows;

    /// <summary>
    /// Wrapper to work around ValidationRule DependencyProperty limitation
    /// </summary>
    public class ShortcutValidationParametersWrapper : DependencyObject
    {
        /// <summary>
        /// Both properties are registered without metadata, so each defaults to null until a
        /// binding or setter assigns it.
        /// </summary>
        public static readonly DependencyProperty GestureProperty = DependencyProperty.Register("Gesture", typeof(GestureInfo), typeof(ShortcutValidationParametersWrapper), null);
        public static readonly DependencyProperty ExistingShortcutsProperty = DependencyProperty.Register("ExistingShortcuts", typeof(IEnumerable<GestureInfo>), typeof(ShortcutValidationParametersWrapper), null);

        public GestureInfo Gesture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (GestureInfo)this.GetValue(GestureProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(GestureProperty, value); }
        }

        /// <summary>
        /// Consumers enumerating this must handle null, the registered default when no value was
        /// set.
        /// </summary>
        public IEnumerable<GestureInfo> ExistingShortcuts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (IEnumerable<GestureInfo>)this.GetValue(ExistingShortcutsProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(ExistingShortcutsProperty, value); }
        }
    }
}
