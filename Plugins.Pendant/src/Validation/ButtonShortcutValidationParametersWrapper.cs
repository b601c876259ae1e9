/*
 * Holds the existing button shortcuts in a dependency property, so XAML can bind that collection
 * and pass it to ButtonShortcutEntityValidationRule.Wrapper. A ValidationRule is not a
 * DependencyObject and cannot take such a binding directly.
 */
using System.Collections.Generic;
using System.Windows;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Validation
{
    public class ButtonShortcutValidationParametersWrapper : DependencyObject
    {
        public IEnumerable<XInputButtonShortcutEntity> ExistingButtonShortcuts
        {
            get { return (IEnumerable<XInputButtonShortcutEntity>)GetValue(ExistingButtonShortcutsProperty); }
            set { SetValue(ExistingButtonShortcutsProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the value is null until it is bound or assigned.
        /// </summary>
        public static readonly DependencyProperty ExistingButtonShortcutsProperty =
            DependencyProperty.Register("ExistingButtonShortcuts",
                typeof(IEnumerable<XInputButtonShortcutEntity>),
                typeof(ButtonShortcutValidationParametersWrapper),
                null);
    }
}
