/*
 * Validates a WPF BindingGroup of axis shortcuts and gathers localized error texts from the
 * application resources into one newline-separated message. For each XInputAxisShortcutEntity in
 * the group, it flags a missing action, a missing main control, and any other existing shortcut
 * with an equal Shortcut. The list of existing shortcuts comes from Wrapper.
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
    public class AxisShortcutEntityValidationRule : ValidationRule
    {
        public AxisShortcutValidationParametersWrapper Wrapper { get; set; }

        public AxisShortcutEntityValidationRule()
        {
            // UpdatedValue makes the check run after the group has written its edits to the source
            // objects, so the entity properties read below hold the new values.
            ValidationStep = ValidationStep.UpdatedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The rule must be attached to a BindingGroup, or this cast throws
            // InvalidCastException.
            var bindingGroup = (BindingGroup)value;
            StringBuilder builder = null;
            foreach (var item in bindingGroup.Items)
            {
                if (!(item is XInputAxisShortcutEntity axisShortcut)) continue;

                // A Func equal to PluginConstants.DefaultCompositeId produces the
                // ErrNoActionDefined message.
                if (axisShortcut.Shortcut.Func.Equals(PluginConstants.DefaultCompositeId))
                {
                    builder = new StringBuilder();
                    builder.Append(Application.Current.FindResource("ErrNoActionDefined") + Environment.NewLine);
                }

                if (axisShortcut.Shortcut.Control.Equals(PendantControl.None))
                {
                    if (builder == null)
                    {
                        builder = new StringBuilder();
                    }
                    builder.Append(Application.Current.FindResource("ErrNoMainButtonDefined") + Environment.NewLine);
                }

                // The duplicate check is skipped when the control is None, so two unset shortcuts
                // never raise ErrAxisInUse. When a control is set, Wrapper and its list must be
                // set.
                if (axisShortcut.Shortcut.Control != PendantControl.None)
                {
                    foreach (var existingAxisShortcut in Wrapper.ExistingAxisShortcuts)
                    {
                        // Skipping the same Id stops the entity from matching its own entry when
                        // it is already in the existing list.
                        if (existingAxisShortcut.Id.Equals(axisShortcut.Id)) continue;

                        // Each other matching shortcut appends its own ErrAxisInUse line, so two
                        // clashes give two lines.
                        if (existingAxisShortcut.Shortcut.Equals(axisShortcut.Shortcut))
                        {
                            if (builder == null)
                            {
                                builder = new StringBuilder();
                            }
                            builder.Append(Application.Current.FindResource("ErrAxisInUse") + Environment.NewLine);
                        }
                    }
                }
            }

            // builder stays null when no check failed, which leads to ValidResult.
            if (builder != null)
            {
                var result = builder.ToString();
                // Drops the final separator, so "A\r\nB\r\n" becomes "A\r\nB".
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
