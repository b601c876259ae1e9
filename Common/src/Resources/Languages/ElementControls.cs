namespace Common.Resources.Languages
{
    /// <summary>
    /// Resource keys of the texts shown by element controls, grouped by element.
    /// </summary>
    public static class ElementControls
    {
        /// <summary>
        /// Texts of the device settings.
        /// </summary>
        public static class Device
        {
            /// <summary>
            /// Tool tip when a device tag is too long.
            /// </summary>
            public const string TagValueIsInvalidToolTip = "ElementControls_Device_TagValueIsInvalidToolTip";

            /// <summary>
            /// Message when a name is already in the list.
            /// </summary>
            public const string OrganizationNameInvalid = "ElementControls_Device_OrganizationNameInvalid";
        }
    }
}
