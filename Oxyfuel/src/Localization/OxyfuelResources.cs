namespace Oxyfuel.Localization
{
    /// <summary>
    /// Texts of the preset import and export dialogs.
    /// </summary>
    internal static class OxyfuelResources
    {
        /// <summary>
        /// Gets the filter of the preset file dialogs.
        /// </summary>
        internal static string STR_xmlFiles => "XML files (*.xml)|*.xml";

        /// <summary>
        /// Gets the file name the import dialog starts with.
        /// </summary>
        internal static string STR_dlgPresetImportFileName => "OxyfuelPresets.xml";

        /// <summary>
        /// Gets the file name the export dialog starts with.
        /// </summary>
        internal static string STR_dlgPresetExportFileName => "OxyfuelPresets.xml";

        /// <summary>
        /// Gets the name of a new preset.
        /// </summary>
        internal static string STR_newPresetName => "New preset";
    }
}
