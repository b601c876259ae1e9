namespace Ui.Constants
{
    /// <summary>
    /// Keys of the localized message box captions.
    /// </summary>
    public static class MessageBoxStrings
    {
        public const string MessageBoxErrorCaption = nameof(MessageBoxErrorCaption);
    }
}
