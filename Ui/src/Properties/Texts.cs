namespace Ui.Properties
{
    /// <summary>
    /// Texts of the program's own log messages.
    /// </summary>
    internal static class Texts
    {
        /// <summary>
        /// Logged when a panel registers a command for a control that has no keyboard shortcut;
        /// {0} is the control's name.
        /// </summary>
        internal static string Texts_KeyboardShortcutUnknownControlId_Text => "No keyboard shortcut is defined for the control {0}.";
    }
}
