namespace Common.Collections
{
    /// <summary>
    /// How a keyboard shortcut acts on its control.
    /// </summary>
    public enum ShortcutActionType
    {
        /// <summary>
        /// No special handling.
        /// </summary>
        Normal,

        /// <summary>
        /// Acts once when the key is pressed.
        /// </summary>
        Press,

        /// <summary>
        /// Acts when the key is pressed and again when it is released.
        /// </summary>
        PressAndRelease,

        /// <summary>
        /// Repeats while the key is held.
        /// </summary>
        HoldToRepeat,

        /// <summary>
        /// Shows a state only.
        /// </summary>
        Status
    }
}
