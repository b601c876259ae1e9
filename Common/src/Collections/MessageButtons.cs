namespace Common.Collections
{
    /// <summary>
    /// Buttons shown by a message dialog.
    /// </summary>
    public enum MessageButtons
    {
        /// <summary>
        /// The default set: an OK button.
        /// </summary>
        Default,

        /// <summary>
        /// An OK button.
        /// </summary>
        Ok,

        /// <summary>
        /// Same as <see cref="Ok"/>.
        /// </summary>
        OK = Ok,

        /// <summary>
        /// OK and Cancel buttons.
        /// </summary>
        OKCancel,

        /// <summary>
        /// Same as <see cref="OKCancel"/>.
        /// </summary>
        OkCancel = OKCancel,

        /// <summary>
        /// Yes and No buttons.
        /// </summary>
        YesNo,

        /// <summary>
        /// A Cancel button.
        /// </summary>
        Cancel
    }
}
