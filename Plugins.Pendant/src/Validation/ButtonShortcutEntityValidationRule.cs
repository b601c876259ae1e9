/*
 * Validates a WPF BindingGroup of button shortcuts and joins the localized error texts from the
 * application resources into one message. For each XInputButtonShortcutEntity in the group, it
 * checks that Function has an action and a main control, and that no other existing shortcut has
 * an equal Function. The list of existing shortcuts comes from Wrapper.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Validation
{
    public class ButtonShortcutEntityValidationRule : ValidationRule
    {
        public ButtonShortcutValidationParametersWrapper Wrapper { get; set; }

        public ButtonShortcutEntityValidationRule()
        {
            // Validation runs after the binding group has pushed its edits to the source, so
            // Function already reflects the user's changes.
            ValidationStep = ValidationStep.UpdatedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Throws InvalidCastException unless the rule is attached to a BindingGroup.
            var bindingGroup = (BindingGroup)value;
            StringBuilder builder = null;
            foreach (var item in bindingGroup.Items)
            {
                if (!(item is XInputButtonShortcutEntity buttonShortcut)) continue;

                // When Func equals PluginConstants.DefaultCompositeId, ErrNoActionDefined is
                // reported.
                if (buttonShortcut.Function.Func.Equals(PluginConstants.DefaultCompositeId))
                {
                    builder = new StringBuilder();
                    builder.Append(Application.Current.FindResource("ErrNoActionDefined") + Environment.NewLine);
                }
                
                if (buttonShortcut.Function.Control.Equals(PendantControl.None))
                {
                    if (builder == null)
                    {
                        builder = new StringBuilder();
                    }
                    builder.Append(Application.Current.FindResource("ErrNoMainButtonDefined") + Environment.NewLine);
                }

                // Only shortcuts with a control are compared, so unassigned ones never collide
                // with each other. In that case Wrapper.ExistingButtonShortcuts must be set.
                if (buttonShortcut.Function.Control != PendantControl.None)
                {
                    foreach (var existingButtonShortcut in Wrapper.ExistingButtonShortcuts)
                    {
                        // Entries with the same ID are skipped, so an entity that is already in
                        // the list does not conflict with itself.
                        if (existingButtonShortcut.ID.Equals(buttonShortcut.ID)) continue;

                        // One ErrShortcutInUse line is added for every other entry whose Function
                        // is equal.
                        if (existingButtonShortcut.Function.Equals(buttonShortcut.Function))
                        {
                            if (builder == null)
                            {
                                builder = new StringBuilder();
                            }
                            builder.Append(Application.Current.FindResource("ErrShortcutInUse") + Environment.NewLine);
                        }
                    }
                }
            }

            // A null builder means every check passed.
            if (builder != null)
            {
                var result = builder.ToString();
                // Trims the last separator, so "A\r\nB\r\n" becomes "A\r\nB" and the error text
                // has no trailing blank line.
                if (result.EndsWith(Environment.NewLine))
                {
                    result = result.Substring(0, result.Length - Environment.NewLine.Length);
                }
                
                return new ValidationResult(false, result);
            }

            return ValidationResult.ValidResult;
        }
    }
}
