/*
 * Holds the existing axis shortcuts in a dependency property, so XAML can bind that list and hand
 * it to AxisShortcutEntityValidationRule.Wrapper. A ValidationRule is not a DependencyObject and
 * cannot host such a binding itself.
 */
using System.Collections.Generic;
using System.Windows;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Validation
{
    public class AxisShortcutValidationParametersWrapper : DependencyObject
    {
        public IEnumerable<XInputAxisShortcutEntity> ExistingAxisShortcuts
        {
            get { return (IEnumerable<XInputAxisShortcutEntity>)GetValue(ExistingAxisShortcutsProperty); }
            set { SetValue(ExistingAxisShortcutsProperty, value); }
        }

        /// <summary>
        /// No metadata is passed, so the value stays null until it is bound or set.
        /// </summary>
        public static readonly DependencyProperty ExistingAxisShortcutsProperty =
            DependencyProperty.Register("ExistingAxisShortcuts", 
            typeof(IEnumerable<XInputAxisShortcutEntity>), 
            typeof(AxisShortcutValidationParametersWrapper), 
            null);
    }
}
