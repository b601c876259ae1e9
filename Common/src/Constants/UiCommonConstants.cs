namespace Common.Constants
{
    /// <summary>
    /// Message texts shared by the user interface parts.
    /// </summary>
    public static class UiCommonConstants
    {
        /// <summary>
        /// Message of the error thrown when a collection is filled a second time.
        /// </summary>
        public const string Message_CollectionAlreadyExists = "The collection already exists:";
    }
}
