/*
 * Validates a typed keyboard shortcut string for a WPF binding and returns a localized error when
 * the string fails. Validate passes the string to DidShortcutValidate. That method checks the
 * string's form against the edited gesture held in Wrapper, then compares it with each other entry
 * in Wrapper.ExistingShortcuts that applies to the module loaded when the rule was built. Error
 * texts come from application resources, and GetModuleString supplies the module name for the
 * duplicate message.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.Collections;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using Shared.Enumerations;
using Ui.ViewModels;
using Ui.Constants;
using Ui.Models;

namespace Ui.Validation
{
    /// <summary>
    /// Checks if the specified gesture is valid.
    /// </summary>
    public class ShortcutValidationRule : ValidationRule
    {
        /// <summary>
        /// Read once in the constructor, so a module change after the rule is created is not seen
        /// by this instance.
        /// </summary>
        private ModuleType _loadedModule;

        public ShortcutValidationRule()
        {
            _loadedModule = SimpleIoc.Default.GetInstance<ClientVisualState>().LoadedModule;

            // Runs the rule on the value after binding conversion and before it is written to the
            // source.
            ValidationStep = ValidationStep.ConvertedProposedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A value that is not a string makes this cast throw; a null stays null.
            var shortcut = (string)value;

            Console.WriteLine(shortcut);

            string error = String.Empty;
            if (DidShortcutValidate(shortcut, out error))
            {
                return new ValidationResult(true, null);
            }
            return new ValidationResult(false, error);
        }

        /// <summary>
        /// Returns false if any check fails. The error holds the message of the last failed check,
        /// because later failures overwrite earlier ones.
        /// </summary>
        private bool DidShortcutValidate(string shortcut, out string error)
        {
            error = String.Empty;

            var validationPassed = true;

            // A trailing separator means a modifier was entered with no key after it.
            if (shortcut.EndsWith(PMConstants.SupportedShortcutSeparator))
            {
                error = Application.Current.TryFindResource("UI_Shortcut_Missing_Key") as string;
                validationPassed = false;
            }
            else if (Wrapper.Gesture != null)
            {
                // A press-and-release gesture allows one plain key, so any supported modifier text
                // found anywhere in the string fails it.
                if (Wrapper.Gesture.Gesture.Type == ShortcutActionType.PressAndRelease)
                {
                    foreach (var key in PMConstants.SupportedShortcutModifiers)
                    {
                        if (shortcut.Contains(key.Value))
                        {
                            validationPassed = false;
                            error = Application.Current.TryFindResource("UI_Shortcut_Only_One_Key") as string;
                            break;
                        }
                    }
                }
            }

            if (Wrapper.ExistingShortcuts != null)
            {
                foreach (var shortcutInfo in Wrapper.ExistingShortcuts)
                {
                    // Skips the gesture being edited, so it is not compared with its own stored
                    // entry.
                    if (Wrapper.Gesture != null && Wrapper.Gesture.ID.Equals(shortcutInfo.ID))
                    {
                        continue;
                    }

                    if (String.IsNullOrEmpty(shortcut))
                    {
                        continue;
                    }

                    if (String.IsNullOrEmpty(shortcutInfo.GestureToEdit))
                    {
                        continue;
                    }

                    // Ignores stored shortcuts from another module. A stored entry is skipped only
                    // when neither the edited gesture nor the stored one is for all modules, and
                    // the stored one neither equals nor includes the loaded module. For example,
                    // with Plasma loaded, a stored Oxyfuel shortcut is skipped unless the edited
                    // gesture is for all modules.
                    if ((Wrapper.Gesture == null || !Wrapper.Gesture.ModuleRequired.Equals(ModuleType.All))
                        && !shortcutInfo.ModuleRequired.Equals(ModuleType.All)
                        && !shortcutInfo.ModuleRequired.Equals(_loadedModule)
                        && !shortcutInfo.ModuleRequired.HasFlag(_loadedModule))
                    {
                        continue;
                    }

                    // An exact match is recorded, but the loop goes on, so a later check can
                    // replace this message.
                    if (shortcut.Equals(shortcutInfo.GestureToEdit))
                    {
                        validationPassed = false;
                        var format = (string)Application.Current.TryFindResource("UI_Shortcut_Already_Exists_In_Module");
                        var gestureName = Application.Current.TryFindResource(shortcutInfo.Name);
                        var moduleName = GetModuleString(shortcutInfo.ModuleRequired);
                        error = String.Format(format, gestureName, moduleName);
                    }

                    // Only stored press-and-release gestures are checked part by part below.
                    if (!shortcutInfo.Gesture.Type.Equals(ShortcutActionType.PressAndRelease))
                    {
                        continue;
                    }

                    // Each part of the typed shortcut is compared with the stored gesture's key
                    // name. For example, a shortcut whose parts are Ctrl and S fails against a
                    // stored press-and-release key S.
                    var shortcutArray = shortcut.Split(new string[] { PMConstants.SupportedShortcutSeparator }, StringSplitOptions.RemoveEmptyEntries);
                    var shortcutCheck = 0;
                    bool exists;
                    
                    while (true)
                    {
                        if (shortcutCheck >= shortcutArray.Length)
                        {
                            break;
                        }
                        exists = shortcutArray[shortcutCheck].Equals(shortcutInfo.Gesture.Key.ToString());
                        if (exists)
                        {
                            validationPassed = false;
                            error = Application.Current.TryFindResource("UI_Shortcut_Already_Exists") as string;
                        }
                        shortcutCheck++;
                    }
                }
            }
            return validationPassed;
        }

        /// <summary>
        /// Only Oxyfuel and Plasma map to a resource name; any other value gives an empty string.
        /// </summary>
        private string GetModuleString(ModuleType type)
        {
            string moduleName;
            switch (type)
            {
                case ModuleType.Oxyfuel:
                    moduleName = Application.Current.TryFindResource("UI_Module_Oxyfuel") as string;
                    break;

                case ModuleType.Plasma:
                    moduleName = Application.Current.TryFindResource("UI_Module_Plasma") as string;
                    break;

                default:
                    moduleName = String.Empty;
                    break;
            }
            return moduleName;
        }

        /// <summary>
        /// Gets or sets the wrapper which contains all required parameters to verify the shortcut validity.
        /// </summary>
        public ShortcutValidationParametersWrapper Wrapper { get; set; }
    }
}
